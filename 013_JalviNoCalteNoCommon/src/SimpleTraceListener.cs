/*
 * A TraceListener that appends each message to a per-day file under the web application's ~/log
 * folder, prefixed by the bracketed local time and a tab. Every write calls CheckLogFile again, so
 * messages written after midnight go to the next day's file. Each write opens and closes the file
 * in append mode.
 */
using Newtonsoft.Json;
using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Web;

namespace JalviNo.CalteNo.Common
{
    public class SimpleTraceListener : TraceListener
    {
        private string filepath = "";

        public SimpleTraceListener()
        {
            filepath = CheckLogFile();
        }

        public SimpleTraceListener(string name)
            : base(name)
        {
            filepath = CheckLogFile();
        }

        /// <summary>
        /// Write adds no line break, so consecutive Write calls end up on one line of the file.
        /// </summary>
        public override void Write(string message)
        {
            filepath = CheckLogFile();
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            sb.Append(DateTime.Now.ToString());
            sb.Append("]\t");
            sb.Append(message);

            using (StreamWriter sw = new StreamWriter(filepath, true))
            {
                sw.Write(sb.ToString());
                sw.Flush();
            }
        }

        public override void WriteLine(string message)
        {
            filepath = CheckLogFile();
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            sb.Append(DateTime.Now.ToString());
            sb.Append("]\t");
            sb.Append(message);
            using (StreamWriter sw = new StreamWriter(filepath, true))
            {
                sw.WriteLine(sb.ToString());
                sw.Flush();
            }
        }

        /// <summary>
        /// Objects are serialized with Json.NET and logged through WriteLine(string). A null object
        /// writes nothing.
        /// </summary>
        public override void WriteLine(object o)
        {
            if (o != null)
            {
                var json = JsonConvert.SerializeObject(o);
                this.WriteLine(json);
            }
        }


        private string CheckLogFile()
        {
            // This needs HttpContext.Current, so the listener and its constructors work only on a
            // thread that is serving an ASP.NET request.
            var logFilePath = HttpContext.Current.Server.MapPath("~/log");
            if (!Directory.Exists(logFilePath))
            {
                Directory.CreateDirectory(logFilePath);
            }
            var filename = Path.Combine(logFilePath, string.Format("trace{0}.log", DateTime.Now.ToString("yyyyMMdd")));

            if (!File.Exists(filename))
            {
                try
                {
                    var fs = File.Create(filename);
                    fs.Close();
                }
                catch (Exception err)
                {
                    throw err;
                }
            }
            return filename;
        }
    }
}
