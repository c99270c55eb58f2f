// Stands in for AjaxPro.2 (Ajax.NET Professional, not served here): Utility.RegisterTypeForAjax, which the pages call
// in Page_Load so that their [AjaxMethod] methods can be called from script as <TypeName>.<Method>(args[, callback]).
using System;
using System.Web;
using System.Web.UI;

namespace AjaxPro
{
    public static class Utility
    {
        /// <summary>The folder (under the application root) that web.config maps to AjaxHandlerFactory.</summary>
        public const string HandlerFolder = "ajaxpro";

        /// <summary>Writes the script includes for the type into the page that is being served.</summary>
        public static void RegisterTypeForAjax(Type type)
        {
            Page page = HttpContext.Current == null ? null : HttpContext.Current.Handler as Page;
            if (page == null)
                throw new InvalidOperationException("RegisterTypeForAjax(Type) needs a page being served; pass the page.");
            RegisterTypeForAjax(type, page);
        }

        /// <summary>Writes the script includes for the type into the page: the core script once, then the type's proxy.</summary>
        public static void RegisterTypeForAjax(Type type, Page page)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (page == null) throw new ArgumentNullException("page");
            ClientScriptManager cs = page.ClientScript;
            cs.RegisterClientScriptInclude(typeof(Utility), "ajaxpro.core", HandlerUrl("core"));
            cs.RegisterClientScriptInclude(typeof(Utility), "ajaxpro." + type.AssemblyQualifiedName, HandlerUrl(TypeKey(type)));
        }

        /// <summary>The name a type goes by in a handler URL: "Namespace.Type,Assembly".</summary>
        public static string TypeKey(Type type)
        {
            return type.FullName + "," + type.Assembly.GetName().Name;
        }

        /// <summary>The absolute URL of ajaxpro/&lt;name&gt;.ashx in this application.</summary>
        public static string HandlerUrl(string name)
        {
            string root = HttpRuntime.AppDomainAppVirtualPath;
            if (string.IsNullOrEmpty(root)) root = "/";
            if (!root.EndsWith("/")) root += "/";
            return root + HandlerFolder + "/" + HttpUtility.UrlPathEncode(name) + ".ashx";
        }
    }
}
