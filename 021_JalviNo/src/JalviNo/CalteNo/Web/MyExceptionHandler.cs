/*
 * Handles Web API exceptions globally. MyExceptionHandler logs every unhandled exception to the
 * errorAppender logger and sets an ErrorResult as the response. That result returns a 500 whose
 * plain-text body is the full exception text when the request allows error detail, and a generic
 * message otherwise.
 */
using JalviNo.CalteNo.Common;
using JalviNo.eShop.FrameWorkLib.Components;
using JalviNo.eShop.FrameWorkLib.Logging;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.ExceptionHandling;
using System.Web.Http.Results;

namespace JalviNo.CalteNo.Web
{
    public class MyExceptionHandler : ExceptionHandler
    {
        ILogger logger = null;
        public MyExceptionHandler()
        {
            // The logger is resolved once, in the constructor, so ObjectContainer must be able to
            // resolve ILoggerFactory before this handler is created.
            this.logger = ObjectContainer.Resolve<ILoggerFactory>().Create("errorAppender");
        }

        public override void Handle(ExceptionHandlerContext context)
        {
            var exception = context.ExceptionContext.Exception;
            logger.Error("发生未处理异常：", exception);
            context.Result = new ErrorResult("", context);// 构建一个新的消息
        }
    }
    public class ErrorResult : IHttpActionResult
    {
        private string _value;
        private ExceptionHandlerContext _context;

        public ErrorResult(string value, ExceptionHandlerContext context)
        {
            _value = value;
            _context = context;
        }

        public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
        {

            var exception = _context.ExceptionContext.Exception;
            var request = _context.Request;
            // ShouldIncludeErrorDetail follows the configured IncludeErrorDetailPolicy; a null
            // request always gets the generic text.
            var errorData = request != null && request.ShouldIncludeErrorDetail()
                ? exception.ToString()
                : "An error has occurred.";

            var send = new HttpResponseMessage(HttpStatusCode.InternalServerError)
            {
                Content = new StringContent(errorData),
            };
            return Task.FromResult(send);
        }
    }
}
