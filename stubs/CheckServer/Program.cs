// Stand-in for the warehouse server that receives the light-check result (HttpUrl), which can't be
// had here. It takes the JSON that CallHttpReturnInfo posts, prints it, appends it to a file, and
// answers {"Result":"0","Msg":"..."} when the body was JSON and was recorded, "1" otherwise.
// Usage: CheckServer <prefix, e.g. http://127.0.0.1:8088/lightcheck/> <record file>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

namespace CheckServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8088/lightcheck/";
            string record = Path.GetFullPath(args.Length > 1 ? args[1] : "lightcheck.jsonl");
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("check-result receiver on " + prefix + ", recording to " + record);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                string result;
                string msg;
                try
                {
                    using (JsonDocument.Parse(body)) { }
                    File.AppendAllText(record, body.Replace("\n", " ") + Environment.NewLine);
                    Console.WriteLine("recorded: " + body);
                    result = "0";
                    msg = "recorded";
                }
                catch (Exception ex)
                {
                    Console.WriteLine("refused: " + body + " (" + ex.Message + ")");
                    result = "1";
                    msg = ex.Message;
                }
                byte[] answer = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { Result = result, Msg = msg }));
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }
}
