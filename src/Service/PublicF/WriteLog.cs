using System;
using System.IO;

namespace PTLSystems.Service.PublicF
{
    /// <summary>
    /// 写日志：每个名字每天一个文件，放在程序目录下的指定文件夹
    /// </summary>
    public class WriteLog
    {
        private static readonly object lockobj = new object();

        /// <summary>
        /// 写一条日志
        /// </summary>
        /// <param name="folder">文件夹，如 "\\log\\" 或 "/LightAddresslog/"</param>
        /// <param name="name">日志名</param>
        /// <param name="message">内容</param>
        public static void writeLog(string folder, string name, string message)
        {
            // The callers write the folder with either slash, so it is split on both and joined
            // again under the program's folder.
            string[] parts = folder.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(parts));
            lock (lockobj)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, name + DateTime.Today.ToString("yyyyMMdd") + ".log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
            }
        }

        /// <summary>
        /// 写异常日志
        /// </summary>
        public static void WriteLogEx(Exception ex, string name, string info, string remark)
        {
            writeLog("\\log\\", name, info + remark + ex);
        }
    }
}
