/*
 * ItemInstructionsSetting page code-behind. Its only declared handler, Page_Load, has an empty
 * body and runs nothing on first load or postback.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using NPOI.XSSF.UserModel;
using JalviNo.CalteNo.Domain;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.eShop.FrameWorkLib.Autofac;
namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class ItemInstructionsSetting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }     

    }
}
