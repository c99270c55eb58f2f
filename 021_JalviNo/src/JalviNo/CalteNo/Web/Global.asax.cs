/*
 * Hooks the application lifecycle. Application_Start runs once, in this order: it hooks assembly
 * resolution, loads the log4net config, builds the container, configures Web API, pre-generates
 * the Entity Framework mapping views, reads startup flags from t_sys_system into GlobalContext,
 * then starts timed tasks and job consumers. For each request, Init attaches a handler that picks
 * the session behaviour from the URL, and BeginRequest redirects four-digit paths to DCLogin.aspx.
 * Application_Error logs unhandled errors and keeps the first message in Application["exError"],
 * which ErrorPage clears.
 */
using JalviNo.CalteNo.Domain.Entities;
using JalviNo.CalteNo.Domain.Admin.IServices;
using JalviNo.CalteNo.PublicComponent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Text;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.ExceptionHandling;
using System.Data.Entity.Core.Objects;
using JalviNo.CalteNo.Web.MainPage;
using System.Web.Http.Results;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Mapping;
using JalviNo.CalteNo.WebApi;
using System.Reflection;
using log4net.Config;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.WebApi;
using JalviNo.CalteNo.WebApi.Timingtask;
using JalviNo.CalteNo.Application.Common;
using JalviNo.eShop.FrameWorkLib.Configurations;
using JalviNo.eShop.FrameWorkLib.Logging;
using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib.Log4Net;
using JalviNo.eShop.FrameWorkLib.JsonNet;
using System.Web.Http.Dependencies;

namespace JalviNo.CalteNo.Web
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            // Registered before anything loads a WebLibrary assembly, so Resovle can serve it from
            // the bin folder that matches the process bitness.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Resovle);
            //支持修改Log配置文件(不重启服务路径)
            XmlConfigurator.Configure(new System.IO.FileInfo(Server.MapPath("~/log4net.config")));

            // Runs before the Web API setup below, where the MyExceptionHandler constructor
            // resolves an ILoggerFactory through ObjectContainer.
            Configuration.Create().UseAutofac().RegistServices().RegisterCommonComponents().UseAutofacDefaultRegist().UseJsonNet().UseLog4Net(Server.MapPath("~/log4net.config")).BuildContainer();

            // Web API setup failures are logged and swallowed, so database initialisation and task
            // startup still run.
            try
            {
                //自定义异常处理
                var config = GlobalConfiguration.Configuration;
                // Every unhandled API exception then goes through MyExceptionHandler, which logs
                // it and answers with ErrorResult's 500 response.
                config.Services.Replace(typeof(IExceptionHandler), new MyExceptionHandler());
                //删除xml输出
                config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{action}");
                // With no supported media types the XML formatter never matches, so content
                // negotiation uses the remaining formatters.
                config.Formatters.XmlFormatter.SupportedMediaTypes.Clear();
            }
            catch (Exception ex)
            {
                Logger.Error("webapi配置错误", ex);
            }
            //数据库初始化
            using (EvmetorRepository context = new EvmetorRepository())
            {
                // Mapping views are generated at startup instead of on the first query; the errors
                // collected into the new list are not inspected.
                ObjectContext objectContext = ((IObjectContextAdapter)context).ObjectContext;
                //获取视图文件引发的错误，需要及时升级sp，修改此处内容
                StorageMappingItemCollection mapping = (StorageMappingItemCollection)objectContext.MetadataWorkspace.GetItemCollection(DataSpace.CSSpace);
                mapping.GenerateViews(new List<EdmSchemaError>());

                //初始化读取公众号
                t_sys_system wx = context.t_sys_system.FirstOrDefault(f => f.sys_var_id == "wx_shopCode");
                // The mere presence of the wx_shopCode row turns on WeChat login. Its value
                // becomes the token that Login.aspx writes into the wxpt cookie.
                if (wx != null)
                {
                    GlobalContext.EnableWeiXinLogin = true;
                    GlobalContext.PublicShopCodeToken = wx.sys_var_value;
                }

                //初始化时还原同步后台锁
                t_sys_system rep_busying = context.t_sys_system.FirstOrDefault(f => f.sys_var_id == "vafunc_19");//后台回传锁
                if (rep_busying != null)
                {
                    context.Database.ExecuteSqlCommand("UPDATE t_sys_system SET sys_var_value='0' WHERE sys_var_id='rep_busying'");
                }


            }

            //开启计划任务
            TimingtaskControl.Start();
            //注册消费者
            SysJobAppService.Instance.RegisterConsumeService();
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            try
            {
                Exception lastError = Server.GetLastError();
                string errorMsg = lastError.Message;
                // Chains messages at most two inner levels deep, e.g. 'Outer-->Inner-->Root';
                // deeper inner exceptions are left out.
                if (lastError.InnerException != null)
                {
                    errorMsg += "-->" + lastError.InnerException.Message;
                    if (lastError.InnerException.InnerException != null)
                    {
                        errorMsg += "-->" + lastError.InnerException.InnerException.Message;
                    }
                }
                // Only the first message is kept, until ErrorPage sets Application["exError"] back
                // to null.
                if (Application["exError"] == null)
                {
                    Application["exError"] = lastError.Message;
                }
                string path = Request.UserHostAddress + "|" + Request.Url;
                StringBuilder log = new StringBuilder();
                log.Append(" ================================================================================---- ");
                log.AppendFormat(" 时间---- {0}", DateTime.Now.ToString());
                log.AppendFormat(" IP---- {0} machine---- {1}", Request.ServerVariables["Remote_Addr"], Request.ServerVariables["Remote_Host"]);
                log.AppendFormat(" 路径---- {0}", path);
                log.AppendFormat(" 错误---- {0}", errorMsg);
                log.Append(" ================================================================================---- ");
                // The surrounding catch swallows any failure in this body, so the error handler
                // itself never throws.
                Logger.Fatal(log.ToString());
            }
            catch
            {
            }
        }

        public override void Init()
        {
            // Init runs for each HttpApplication instance the runtime creates, so each instance
            // attaches its own handler.
            this.PostAuthenticateRequest += new EventHandler(Global_PostAuthenticateRequest);
            base.Init();
        }

        private void Global_PostAuthenticateRequest(object sender, EventArgs e)
        {
            HttpApplication app = sender as HttpApplication;
            string url = app.Request.RawUrl;
            // The integer is cast straight to SessionStateBehavior (0 Default, 1 Required, 2
            // ReadOnly, 3 Disabled). SetSessionStateBehavior only takes effect before session
            // state is acquired, which is why this runs at PostAuthenticateRequest.
            int status = GlobalContext.GetSessionBehivior(url);

            HttpContext.Current.SetSessionStateBehavior((SessionStateBehavior)status);
        }

        protected void Application_End(object sender, EventArgs e)
        {
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Response.Redirect("login.aspx");
            }
        }

        /// <summary>
        /// 解决报表无法实时编译bug
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private Assembly Resovle(object sender, ResolveEventArgs args)
        {

            // Returning null for any other name lets normal assembly probing continue.
            if (!args.Name.Contains("WebLibrary"))
            {
                return null;
            }


            string st = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "bin", Environment.Is64BitProcess ? "x64" : "x86");

            // For 'WebLibrary.X, Version=...' in a 64-bit process, the simple name before the
            // first comma gives bin\x64\WebLibrary.X.dll.
            st = System.IO.Path.Combine(st, args.Name.Split(',')[0]);

            st = string.Format("{0}.dll", st);
            return Assembly.LoadFrom(st);
        }




        /// <summary>
        /// 直接访问增加后缀名
        /// 限制aspx与images文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            string url = HttpContext.Current.Request.RawUrl;
            // Because the test is IndexOf <= 0, a match at position 0 counts as absent. URLs
            // containing .aspx, .html, .js or .css later on are left alone.
            if (url.IndexOf(".aspx") <= 0 && url.IndexOf(".html") <= 0 && url.IndexOf(".js") <= 0)
            {
                if (url.IndexOf(".css") > 0)
                {
                    return;
                }

                // The pattern needs '/' plus exactly four digits at the end, so it matches at most
                // once. For example, /site/1234 redirects to /site/DCLogin.aspx?tsid=1234, while
                // /12345 does not match.
                System.Text.RegularExpressions.Regex regObj = new System.Text.RegularExpressions.Regex(@"\/(\d{4})$");
                System.Text.RegularExpressions.MatchCollection matches = regObj.Matches(url);
                if (matches.Count == 1)
                {
                    // When the application path is '/', the empty prefix avoids a double slash,
                    // giving /DCLogin.aspx?tsid=1234.
                    Response.Redirect((Request.ApplicationPath.EndsWith("/") ? "" : Request.ApplicationPath) + "/" + "DCLogin.aspx" + "?tsid=" + matches[0].ToString().Substring(1, 4));
                }

            }

        }

    }
}
