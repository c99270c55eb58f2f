// Stands in for AjaxPro.2 (Ajax.NET Professional, not served here): AjaxPro.AjaxHandlerFactory, the handler that
// web.config maps to ajaxpro/*.ashx.
//   GET  ajaxpro/core.ashx               the client script (AjaxPro.invoke)
//   GET  ajaxpro/<Type>,<Assembly>.ashx  the proxy object for the type: one function per [AjaxMethod] method
//   POST ajaxpro/<Type>,<Assembly>.ashx  with header X-AjaxPro-Method: <method> and a JSON object of named
//        arguments as body: calls the method on a new instance of the type and answers its result as JSON
//        (status 500 and {"error":{"Message","Type"}} when it throws).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AjaxPro
{
    public class AjaxHandlerFactory : IHttpHandlerFactory
    {
        public const string MethodHeader = "X-AjaxPro-Method";

        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            string name = HttpUtility.UrlDecode(Path.GetFileNameWithoutExtension(context.Request.FilePath));
            // The core script in this stub defines only AjaxPro.invoke; the real core.ashx also
            // supplies AjaxPro.AjaxClass, request queuing and timeout handling, which page script
            // finds undefined here.
            if (string.Equals(name, "core", StringComparison.OrdinalIgnoreCase))
                return new ScriptHandler(CoreScript);

            Type type = ResolveType(name);
            if (type == null)
                throw new HttpException(404, "AjaxPro: no type " + name);

            if (!string.Equals(requestType, "POST", StringComparison.OrdinalIgnoreCase))
                return new ScriptHandler(TypeScript(type));

            string methodName = context.Request.Headers[MethodHeader];
            MethodInfo method = AjaxMethods(type).FirstOrDefault(m => m.Name == methodName);
            if (method == null)
                throw new HttpException(404, "AjaxPro: " + type.FullName + " has no [AjaxMethod] " + methodName);

            switch (method.GetCustomAttribute<AjaxMethodAttribute>().RequireSessionState)
            {
                case HttpSessionStateRequirement.None: return new MethodHandler(type, method);
                case HttpSessionStateRequirement.Read: return new ReadOnlySessionMethodHandler(type, method);
                default: return new SessionMethodHandler(type, method);
            }
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }

        /// <summary>Finds "Namespace.Type,Assembly" (or a full name alone) among the application's assemblies; a type
        /// without [AjaxMethod] methods (BasePage, which every page registers) gets an empty proxy.</summary>
        public static Type ResolveType(string name)
        {
            Type type = Type.GetType(name, false);
            if (type == null)
            {
                string[] parts = name.Split(new[] { ',' }, 2);
                string typeName = parts[0].Trim();
                string assemblyName = parts.Length > 1 ? parts[1].Trim() : null;
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => assemblyName == null || a.GetName().Name == assemblyName)
                    .Select(a => a.GetType(typeName, false))
                    .FirstOrDefault(t => t != null);
            }
            return type;
        }

        public static MethodInfo[] AjaxMethods(Type type)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true))
                .ToArray();
        }

        /// <summary>The proxy object named after the type, with one function per [AjaxMethod] method.</summary>
        public static string TypeScript(Type type)
        {
            string url = Utility.HandlerUrl(Utility.TypeKey(type));
            string[] path = type.FullName.Replace('+', '.').Split('.');
            StringBuilder js = new StringBuilder();
            js.Append("(function(){var ns=window;");
            js.AppendFormat("var path={0};", JsonConvert.SerializeObject(path.Take(path.Length - 1)));
            js.Append("for(var i=0;i<path.length;i++){ns=ns[path[i]]=ns[path[i]]||{};}");
            js.AppendFormat("var url={0};var o={{url:url}};", JsonConvert.SerializeObject(url));
            foreach (MethodInfo m in AjaxMethods(type))
            {
                ParameterInfo[] ps = m.GetParameters();
                string args = string.Join(",", ps.Select((p, i) => JsonConvert.SerializeObject(p.Name) + ":a[" + i + "]"));
                js.AppendFormat("o[{0}]=function(){{var a=arguments;return AjaxPro.invoke(url,{0},{{{1}}},a[{2}],a[{3}]);}};",
                    JsonConvert.SerializeObject(m.Name), args, ps.Length, ps.Length + 1);
            }
            js.AppendFormat("ns[{0}]=o;}})();", JsonConvert.SerializeObject(path[path.Length - 1]));
            return js.ToString();
        }

        /// <summary>AjaxPro.invoke(url, method, args, callback, context): without a callback the call is synchronous and
        /// returns {value, error}; with one, the callback gets that object when the answer comes.</summary>
        public const string CoreScript =
            "var AjaxPro=window.AjaxPro||{};\n" +
            "AjaxPro.invoke=function(url,method,args,callback,context){\n" +
            " var x=new XMLHttpRequest(),async=typeof callback=='function';\n" +
            " x.open('POST',url,async);\n" +
            " x.setRequestHeader('Content-Type','application/json; charset=utf-8');\n" +
            " x.setRequestHeader('" + MethodHeader + "',method);\n" +
            " var done=function(){var r={value:null,error:null,context:context,request:x},o=null;\n" +
            "  try{o=JSON.parse(x.responseText);}catch(e){o={error:{Message:x.responseText}};}\n" +
            "  if(x.status==200)r.value=o;else r.error=(o&&o.error)||o;return r;};\n" +
            " if(async)x.onreadystatechange=function(){if(x.readyState==4)callback(done());};\n" +
            " x.send(JSON.stringify(args));\n" +
            " return async?x:done();\n" +
            "};\n";

        private class ScriptHandler : IHttpHandler
        {
            private readonly string _script;

            public ScriptHandler(string script)
            {
                _script = script;
            }

            public bool IsReusable { get { return false; } }

            public void ProcessRequest(HttpContext context)
            {
                context.Response.ContentType = "application/x-javascript";
                context.Response.ContentEncoding = Encoding.UTF8;
                context.Response.Write(_script);
            }
        }

        /// <summary>Calls one [AjaxMethod] method with the JSON arguments of the request body.</summary>
        public class MethodHandler : IHttpHandler
        {
            private readonly Type _type;
            private readonly MethodInfo _method;

            public MethodHandler(Type type, MethodInfo method)
            {
                _type = type;
                _method = method;
            }

            public bool IsReusable { get { return false; } }

            public void ProcessRequest(HttpContext context)
            {
                HttpResponse response = context.Response;
                response.ContentType = "application/json";
                response.ContentEncoding = Encoding.UTF8;
                response.Cache.SetCacheability(HttpCacheability.NoCache);
                string answer;
                try
                {
                    object result = Invoke(ReadArguments(context.Request));
                    answer = _method.ReturnType == typeof(void) ? "null" : JsonConvert.SerializeObject(result);
                }
                catch (Exception ex)
                {
                    Exception inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    response.StatusCode = 500;
                    answer = JsonConvert.SerializeObject(new { error = new { Message = inner.Message, Type = inner.GetType().FullName } });
                }
                response.Write(answer);
            }

            private static JObject ReadArguments(HttpRequest request)
            {
                string body;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                return string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
            }

            private object Invoke(JObject args)
            {
                ParameterInfo[] ps = _method.GetParameters();
                object[] values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    JToken token = args.GetValue(ps[i].Name, StringComparison.Ordinal)
                                   ?? args.GetValue(ps[i].Name, StringComparison.OrdinalIgnoreCase);
                    Type pt = ps[i].ParameterType;
                    if (token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
                        values[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
                    else
                        values[i] = token.ToObject(pt);
                }
                object target = _method.IsStatic ? null : Activator.CreateInstance(_type);
                return _method.Invoke(target, values);
            }
        }

        public class SessionMethodHandler : MethodHandler, IRequiresSessionState
        {
            public SessionMethodHandler(Type type, MethodInfo method) : base(type, method) { }
        }

        public class ReadOnlySessionMethodHandler : MethodHandler, IReadOnlySessionState
        {
            public ReadOnlySessionMethodHandler(Type type, MethodInfo method) : base(type, method) { }
        }
    }
}
