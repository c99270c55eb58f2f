/*
 * Receives one logo image for the operation command centre. The upload type comes from the uptype
 * query string on first load and is kept in hidUpType. The click handler checks the file's
 * extension and size and saves it under ~/Photo/Operate. It stores the app-relative path as
 * oper_cen_logo for type "1" or oper_cen_mainlogo for type "2", then calls the parent window to
 * close and refresh the image.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
/// <summary>
///功能：运营指挥中心logo上传
/// </summary> 
public partial class ProCode_Adm_OperationLogoUpFile : BasePage
{
    /// <summary>
    /// An app-relative folder: MapPath turns it into the physical one, and the same ~ form goes
    /// into the stored system value.
    /// </summary>
    private string saveImagPath = "~/Photo/Operate";//保存图片的路径	
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                // A missing uptype throws and is swallowed, leaving hidUpType empty, so a later
                // upload saves the file but sets no system value.
                hidUpType.Text = Request.QueryString["uptype"].ToString().Trim().ToUpper();
            }
            catch (Exception) { }
        }
    }

    protected void btnUpload_ServerClick(object sender, EventArgs e)
    {
        try
        {
            //判断文件是否为空
            if (this.FileUpload1.HasFile)
            {
                //设置保存图片的路径
                String strSavePath = Server.MapPath(saveImagPath);//物理路径
                String filename = FileUpload1.FileName;
                String[] arrKZM = FileUpload1.FileName.Split('.');
                // The extension is the text after the last dot, uppercased, e.g. "logo.Png" gives
                // "PNG". A name with no dot yields the whole name, which then fails the check
                // below.
                String strKZM = arrKZM[arrKZM.Length - 1].ToUpper();

                if (!System.IO.Directory.Exists(strSavePath))
                    System.IO.Directory.CreateDirectory(strSavePath);
                try
                {
                    if (strKZM != "JPG" && strKZM != "JPEG" && strKZM != "GIF" && strKZM != "PNG")
                    {
                        Alert("请选择正确的图片文件格式，如JPG、JPEG等！", this.Page);
                        return;
                    }
                    // 2097152 bytes is 2 × 1024 × 1024, i.e. 2 MB.
                    if (FileUpload1.PostedFile.ContentLength > 2097152)
                    {
                        Alert("上传图片文件大小不能2M，请重新选择！", this.Page);
                        return;
                    }
                    //保存文件到文件夹中
                    FileUpload1.SaveAs(strSavePath + "/" + filename);

                    //将数据保存到系统变量
                    if (hidUpType.Text == "1") //系统登录窗口的logo
                    {
                        PubClass.SetSystemValue("oper_cen_logo", saveImagPath + "/" + filename);
                    }
                    else if (hidUpType.Text == "2")//系统主页面顶部的logo图
                    {
                        PubClass.SetSystemValue("oper_cen_mainlogo", saveImagPath + "/" + filename);
                    }

                    Alert("上传成功！", this.Page);
                    // The parent's refreshimg receives the upload type and the page-relative path
                    // of the saved file.
                    RegisterJs("parent.close();parent.refreshimg('" + HttpUtility.JavaScriptStringEncode(hidUpType.Text.ToString()) + "','../../Photo/Operate/" + HttpUtility.JavaScriptStringEncode(filename) + "');", this.Page);
                }
                catch (Exception ex)
                {
                    Alert("上传失败，原因：" + ex.Message.ToString(), this.Page);
                }
            }
            else
            {
                Alert("请选择相应需上传的文件！", this.Page);
            }
        }
        catch (Exception ex)
        {
            Alert("上传失败，原因：" + ex.Message.ToString(), this.Page);
        }
    }
}
