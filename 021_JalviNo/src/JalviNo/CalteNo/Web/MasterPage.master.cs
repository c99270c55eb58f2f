/*
 * Master page that, on every load, stores the DataBase_Version system value in the public ver
 * field with all spaces removed, passing a fallback text to GetSystemValue. It also turns
 * exceptions from asynchronous postbacks into a short message for the script manager.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;

namespace JalviNo.CalteNo.Web
{
    public partial class MasterPage : System.Web.UI.MasterPage
    {
        public string ver = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            ver = CommonBLL.GetSystemValue("DataBase_Version", "版本错误").Replace(" ", "");
        }

        /// <summary>
        /// 如果是同步就从http协议显示异常，异步就单独为ScriptManager构造异常信息打对话框显示出来
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ScriptManager_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
        {
            // The client message is the exception message plus the first stack trace line that
            // contains both 位置 and 行号. When no line matches, only the message is sent.
            string[] traceInfo = e.Exception.StackTrace.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string traceInfoLine = string.Empty;
            for (int i = 0; i < traceInfo.Length; i++)
            {
                if (traceInfo[i].Contains("位置") && traceInfo[i].Contains("行号"))
                {
                    traceInfoLine = traceInfo[i];
                    break;
                }
            }
            ToolkitScriptManager1.AsyncPostBackErrorMessage = e.Exception.Message + "\r\n" + traceInfoLine;
        }
    }
}
