// Stands in for AjaxPro.2 (Ajax.NET Professional, not served here): the [AjaxMethod] attribute that marks the
// page methods the browser may call through ajaxpro/<type>,<assembly>.ashx, and the session state such a call gets.
using System;

namespace AjaxPro
{
    /// <summary>The session state an Ajax method call runs with.</summary>
    public enum HttpSessionStateRequirement
    {
        ReadWrite,
        Read,
        None
    }

    /// <summary>Marks a public method of a page as callable from the page's script.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class AjaxMethodAttribute : Attribute
    {
        // The pages' methods read the operator from Session (BasePage.GVar), so a call gets read/write session
        // unless its attribute asks for less.
        public AjaxMethodAttribute()
            : this(HttpSessionStateRequirement.ReadWrite)
        {
        }

        public AjaxMethodAttribute(HttpSessionStateRequirement requireSessionState)
        {
            RequireSessionState = requireSessionState;
        }

        public HttpSessionStateRequirement RequireSessionState { get; private set; }
    }
}
