// Stands in for AjaxControlToolkit (not served here): ToolkitScriptManager, the toolkit's script manager that the
// site's master page declares; the nearest plain ASP.NET control is ScriptManager itself, which it is.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : ScriptManager
    {
    }
}
