/*
 * Sends HTTP requests with HttpWebRequest and returns the response body as a UTF-8 string. The
 * POST method logs any error and returns null. Both GET methods instead let exceptions reach the
 * caller, such as the WebException raised for a 4xx or 5xx status.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace PTLSystems.Service.PublicF
{
    public class HttpHelper
    {
        #region post请求方法
        /// <summary>
        /// post请求方法
        /// </summary>
        /// <param name="Url">请求url</param>
        /// <param name="postDataStr">请求数据JSON</param>
        /// <returns></returns>
        public static string HttpPost(string Url, string postDataStr = "")
        {
            string strContent = "";
            try
            {
                byte[] postBytes = Encoding.UTF8.GetBytes(postDataStr);
                CookieContainer cookieContainer = new CookieContainer();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                request.Method = "POST";
                request.ContentType = "application/json";
                // ContentLength must be the byte count rather than the character count; one
                // Chinese character, for example, takes 3 bytes in UTF-8.
                request.ContentLength = postBytes.Length;
                // A new cookie container per call means no cookies carry over from one request to
                // the next.
                request.CookieContainer = cookieContainer;
                Stream outstream = request.GetRequestStream();
                outstream.Write(postBytes, 0, postBytes.Length);
                outstream.Close();
                //发送请求并获取相应回应数据            
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                response.Cookies = cookieContainer.GetCookies(response.ResponseUri);
                Stream instream = response.GetResponseStream();
                StreamReader sr = new StreamReader(instream, Encoding.GetEncoding("utf-8"));
                //返回结果网页(html)代码
                strContent = sr.ReadToEnd();
                sr.Close();
                instream.Close();
                return strContent;
            }
            catch (Exception ex)
            {
                //写错误日志文本
                WriteLog.WriteLogEx(ex, "Process", "", "");
                // Every failure ends here, whether a connection error or an error status answered
                // by the server, so callers get null and cannot tell the causes apart.
                return null;
            }
        }
        #endregion

        #region get请求方法
        /// <summary>
        /// get请求方法
        /// </summary>
        /// <param name="Url">请求Url</param>
        /// <param name="postDataStr">请求参数</param>
        /// <returns></returns>
        public static string HttpGet(string Url, string postDataStr)
        {
            //构建请求
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url + (postDataStr == "" ? "" : "?") + postDataStr);
            // The "?" is added only when postDataStr is non-empty, and the string must already be
            // encoded as name=value pairs joined by "&". For example, "id=5&type=1" yields
            // Url?id=5&type=1.
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";
            //发送请求并获取相应回应数据
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream instream = response.GetResponseStream();
            StreamReader sr = new StreamReader(instream, Encoding.GetEncoding("utf-8"));
            //返回结果网页(html)代码
            string content = sr.ReadToEnd();
            sr.Close();
            instream.Close();
            return content;
        }
        /// <summary>
        /// get请求方法新方法 标准用法
        /// </summary>
        /// <param name="url">链接</param>
        /// <returns>连接返回结果</returns>
        public static string HttpGet(string url)
        {
            HttpWebRequest httpRequest = (HttpWebRequest)HttpWebRequest.Create(url);
            httpRequest.Method = "GET";
            httpRequest.ContentType = "application/json";
            httpRequest.Accept = "*/*";
            // Waits at most 15000 ms, that is 15 seconds, for the response. With redirects
            // disabled, a 3xx answer is returned with its own body rather than followed.
            httpRequest.Timeout = 15000;
            httpRequest.AllowAutoRedirect = false;

            WebResponse webResponse = null;
            string responseText = null;
            try
            {
                webResponse = httpRequest.GetResponse();
                if(webResponse != null)
                {
                    StreamReader streamReader = new StreamReader(webResponse.GetResponseStream(),Encoding.UTF8);
                    responseText = streamReader.ReadToEnd();
                    streamReader.Close();
                }
            }
            catch(Exception)
            {
                throw;
            }
            finally
            {
                // Closing the response also closes its stream, so a failed read holds no
                // connection.
                if (webResponse != null) webResponse.Close();
            }
            return responseText;
        }
        #endregion
    }
}
