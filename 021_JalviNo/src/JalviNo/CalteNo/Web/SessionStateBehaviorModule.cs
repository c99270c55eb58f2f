using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.SessionState;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.Web
{
    /// <summary>
    /// Global sets each request's session behaviour with HttpContext.SetSessionStateBehavior (Required
    /// for login and ProCode pages, ReadOnly for the rest), which is what gives the Web API
    /// controllers a session. Mono's SessionStateModule ignores that call and only looks at whether
    /// the handler implements IRequiresSessionState / IReadOnlySessionState, so this module (web.config,
    /// system.web/httpModules) hands such requests a handler that says so, by the same rule.
    /// </summary>
    public class SessionStateBehaviorModule : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.PostMapRequestHandler += (sender, e) =>
            {
                HttpContext context = ((HttpApplication)sender).Context;
                IHttpHandler handler = context.Handler;
                if (handler == null || handler is IRequiresSessionState || handler is IReadOnlySessionState)
                {
                    return;
                }
                bool required = (SessionStateBehavior)GlobalContext.GetSessionBehivior(context.Request.RawUrl) == SessionStateBehavior.Required;
                context.Handler = required ? (IHttpHandler)new RequiredSessionHandler(handler) : new ReadOnlySessionHandler(handler);
            };
        }

        public void Dispose()
        {
        }

        private class SessionHandler : IHttpAsyncHandler
        {
            private readonly IHttpHandler _inner;

            public SessionHandler(IHttpHandler inner)
            {
                _inner = inner;
            }

            public bool IsReusable
            {
                get { return false; }
            }

            public void ProcessRequest(HttpContext context)
            {
                _inner.ProcessRequest(context);
            }

            public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData)
            {
                IHttpAsyncHandler async = _inner as IHttpAsyncHandler;
                if (async != null)
                {
                    return async.BeginProcessRequest(context, cb, extraData);
                }
                // a plain handler runs here and its request ends before this returns, as Mono's pipeline runs a handler
                // that is not asynchronous: Mono resumes the pipeline from cb, and a cb from another thread that came just
                // after this returned found the pipeline still running and was lost, and the request never ended
                _inner.ProcessRequest(context);
                var done = new TaskCompletionSource<object>(extraData);
                done.SetResult(null);
                cb(done.Task);
                return done.Task;
            }

            public void EndProcessRequest(IAsyncResult result)
            {
                IHttpAsyncHandler async = _inner as IHttpAsyncHandler;
                if (async != null)
                {
                    async.EndProcessRequest(result);
                }
            }
        }

        private sealed class RequiredSessionHandler : SessionHandler, IRequiresSessionState
        {
            public RequiredSessionHandler(IHttpHandler inner) : base(inner)
            {
            }
        }

        private sealed class ReadOnlySessionHandler : SessionHandler, IReadOnlySessionState
        {
            public ReadOnlySessionHandler(IHttpHandler inner) : base(inner)
            {
            }
        }
    }
}
