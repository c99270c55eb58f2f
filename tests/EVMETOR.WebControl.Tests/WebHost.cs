using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace EVMETOR.WebControl.Tests
{
    /// <summary>
    /// An ASP.NET application domain over a temporary site root holding this test's assemblies, where a page
    /// is compiled from its markup and run through its whole request cycle: a first GET, then posts carrying the
    /// fields it rendered.
    /// </summary>
    public sealed class WebHost : IDisposable
    {
        private readonly string _site = Path.Combine(Path.GetTempPath(), "webcontrol-" + Guid.NewGuid().ToString("N"));
        private readonly Runner _runner;

        public WebHost()
        {
            Directory.CreateDirectory(Path.Combine(_site, "bin"));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(file, Path.Combine(_site, "bin", Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(_site, "web.config"), "<?xml version=\"1.0\"?><configuration><system.web><compilation debug=\"true\" /></system.web></configuration>");
            _runner = (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", _site);
        }


        public void Run(CrossAppDomainDelegate test)
        {
            string failure = _runner.Run(test);
            if (failure != null)
                throw new Xunit.Sdk.XunitException(failure);
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_site, true);
            }
            catch (IOException)
            {
            }
        }

        public sealed class Runner : MarshalByRefObject
        {
            public string Run(CrossAppDomainDelegate test)
            {
                try
                {
                    test();
                    return null;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }
        }

        /// <summary>Writes a page's markup at the site root, so that requests compile it as the site does.</summary>
        public void Page(string name, string markup)
        {
            File.WriteAllText(Path.Combine(_site, name), markup);
        }

        /// <summary>Runs one request of a page of the site root and answers the HTML it wrote.</summary>
        public static string Request(string page, string form)
        {
            StringWriter output = new StringWriter();
            Worker worker = new Worker(page, form, output);
            HttpRuntime.ProcessRequest(worker);
            worker.Done.WaitOne(TimeSpan.FromMinutes(2));
            return output.ToString();
        }

        /// <summary>A GET of a page, or a form post of it when form is given.</summary>
        private sealed class Worker : SimpleWorkerRequest
        {
            private readonly byte[] _body;
            public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

            public Worker(string page, string form, TextWriter output) : base(page, string.Empty, output)
            {
                _body = form == null ? null : Encoding.UTF8.GetBytes(form);
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Done.Set();
            }

            public override string GetHttpVerbName()
            {
                return _body == null ? "GET" : "POST";
            }

            public override string GetKnownRequestHeader(int index)
            {
                if (_body != null && index == HeaderContentType)
                    return "application/x-www-form-urlencoded; charset=utf-8";
                if (_body != null && index == HeaderContentLength)
                    return _body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody()
            {
                return _body;
            }

            public override int GetPreloadedEntityBodyLength()
            {
                return _body == null ? 0 : _body.Length;
            }

            public override bool IsEntireEntityBodyIsPreloaded()
            {
                return true;
            }
        }
    }
}
