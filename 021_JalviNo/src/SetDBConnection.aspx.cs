/*
 * On the first request only, reads setDBConnection.xml from the application root with external
 * resolution switched off. It then takes the startpano attribute of the root's connectionStrings
 * child into a local string. Postbacks skip this read, and the save button handler has an empty
 * body.
 */
using JalviNo.eShop.PosModel;
using System;
using System.Xml;

public partial class SetDBConnection : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txServer;
    protected System.Web.UI.WebControls.TextBox txDatabase;
    protected System.Web.UI.WebControls.TextBox txSaName;
    protected System.Web.UI.WebControls.TextBox txSaPwd;
    protected System.Web.UI.WebControls.Button btnSave;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            string str = string.Empty;
            XmlDocument document = new XmlDocument();
            // A null resolver stops the loader from fetching any external DTD or entity the file
            // refers to.
            document.XmlResolver = null;
            document.Load(base.Server.MapPath("~/setDBConnection.xml"));
            XmlElement documentElement = document.DocumentElement;
            // SelectSingleNode with a bare name matches only a direct child of the root element;
            // when there is none, str stays empty.
            XmlElement connectionStrings = (XmlElement) documentElement.SelectSingleNode("connectionStrings");
            if (connectionStrings != null)
            {
                str = str + connectionStrings.GetAttribute("startpano");
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
    }
}
