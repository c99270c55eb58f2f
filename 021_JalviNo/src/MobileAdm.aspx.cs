/*
 * Stores the URL of the phone web login page and shows a QR code image for it. The image file name
 * is saved as the system value "sys_mobile_name". The page URL is saved as "sys_mobile_rul".
 * Pressing the button saves the URL, deletes the old image, encodes a new PNG under a unique name,
 * stores that name and shows the image.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.Common;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.UI.HtmlControls;

using Com.Google.Zxing.Qrcode;
using Com.Google.Zxing;


public partial class ProCode_Adm_MobileAdm : BasePage
{
    /// <summary>
    /// Relative to this page. Server.MapPath resolves it to the folder that "~/PhoneWeb/image/"
    /// names when the image is displayed.
    /// </summary>
    private string _dicPath = "../../PhoneWeb/image/";//手机网页中的图片路径
    private string _mobileName = "PhoneWeb.png";
    #region 页面方法
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitSrvInfo();//初始化信息
        }
        else
        {
            // The field goes back to its initializer on every request, so a postback reloads the
            // stored name. GetQrCode can then delete the image that is really current.
            string mobileName = GetValueByPramId("sys_mobile_name");
            _mobileName = mobileName == "" ? "PhoneWeb.png" : mobileName;
        }
        

    }

    /// <summary>
    /// 初始化信息
    /// </summary>
    public void InitSrvInfo()
    {
        string wwwAdress = GetValueByPramId("sys_mobile_rul");
        if (string.IsNullOrEmpty(wwwAdress))
        {
            string qpfUrl = SIString.TryStr(Request.Url).Trim().ToLower();
            int qpfIndex = qpfUrl.IndexOf("procode/adm");
            // A match at index 0 or no match (-1) both lead to the failure text.
            if (qpfIndex > 0)
            {
                txtWWW.Text = qpfUrl.Substring(0, qpfIndex).Trim().ToLower() + "phoneweb/login.html";
            }
            else
            {
                txtWWW.Text = "网址截取失败！";
            }
            
        }
        else
        {
            txtWWW.Text = wwwAdress;
        }

        //初始化图片
        string mobileName = GetValueByPramId("sys_mobile_name");
         _mobileName = mobileName == "" ? "PhoneWeb.png" : mobileName;
        // The image and its caption are shown only when the named file exists on disk.
        FileInfo fi = new FileInfo(Server.MapPath(_dicPath + _mobileName));//文件路径
        if (fi.Exists)//如果此图片存在
        {
            imgMobile.ImageUrl = "~/PhoneWeb/image/" + _mobileName;
            imgMobile.Visible = true;
            lbShow.Visible = true;
        }
        else
        {
            imgMobile.Visible = false;
            lbShow.Visible = false;
        }
    }
    #endregion

    #region 公共函数
    private void SaveShowMobile()
    {
        //保存网址
        SetValueByPramId("sys_mobile_rul", txtWWW.Text);//保存网址

        //保存生成二维码图片名称
        string qrCode = GetQrCode(txtWWW.Text);//产生二维码
        // A blank name from GetQrCode leaves both the stored value and _mobileName unchanged.
        if(qrCode.Trim()!="")//存储新图片名称
        {
            SetValueByPramId("sys_mobile_name", qrCode);
            _mobileName = qrCode.Trim();
        }
        FileInfo fi = new FileInfo(Server.MapPath(_dicPath + _mobileName));//文件路径
        if (fi.Exists)//如果此图片存在
        {
            imgMobile.ImageUrl = "~/PhoneWeb/image/" + _mobileName;
            imgMobile.Visible = true;
            lbShow.Visible = true;
        }
        else
        {
            imgMobile.Visible = false;
            lbShow.Visible = false;
        } 
    }

    /// <summary>
    /// 生成二维码
    /// </summary>
    public string GetQrCode(string QrCodeStr)
    {
        // The previous image is removed before a new one is written, so only one QR image is kept
        // per stored name.
        FileInfo fi = new FileInfo(Server.MapPath(_dicPath + _mobileName));//文件路径
        if (fi.Exists)//如果此图片存在
        {
            File.Delete(Server.MapPath(_dicPath + _mobileName));//删除现在的图片
        }

        //图片以操作员加当前时间组合在一起防止有重复
        string savePhotoName= GVar.OperId + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "PhoneWeb.png";//公共网页名称
        // The name joins the operator id, the time to the millisecond and "PhoneWeb.png", so saves
        // in quick succession do not collide.
        string savePhotoUrl = Server.MapPath(_dicPath + savePhotoName);//物理路径

        //产生二维码
        try
        {
            // Uses the QrCode.Net encoder at error correction level L. Each module is drawn as 5
            // pixels with a two-module quiet zone, black on white, and written as PNG.
            Gma.QrCodeNet.Encoding.QrEncoder _QrEncoder = new Gma.QrCodeNet.Encoding.QrEncoder(Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.L); //编码格式与纠错
            Gma.QrCodeNet.Encoding.QrCode qrCode = new Gma.QrCodeNet.Encoding.QrCode();
            _QrEncoder.TryEncode(QrCodeStr, out qrCode);//进行编码
            var rend = new Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer(new Gma.QrCodeNet.Encoding.Windows.Render.FixedModuleSize(5, Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules.Two),
            System.Drawing.Brushes.Black, System.Drawing.Brushes.White);
            using (var stream = new FileStream(savePhotoUrl, FileMode.Create))
            {
                rend.WriteToStream(qrCode.Matrix, ImageFormat.Png, stream);
            }

        }
        catch(Exception ex)
        {
            // The exception is rethrown, so the caller gets the exception and not an empty name.
            savePhotoName = "";
            throw ex;
        }
        return savePhotoName;
    }

    protected void btnDownload_Click(object sender, EventArgs e)
    {
        SaveShowMobile();
    }
    #endregion

    #region 数据库存储信息
    /// <summary>
    /// 通过键值对得到信息
    /// </summary>
    /// <param name="pramId"></param>
    /// <returns></returns>
    private string GetValueByPramId(string pramId)
    {
        // Values are trimmed, so a stored value of only spaces reads as "" and falls back to the
        // default image name.
        return CommonBLL.GetSystemValue(pramId).Trim();
    }

    /// <summary>
    /// 通过键值对保存相应的值
    /// </summary>
    /// <param name="key">键</param>
    /// <param name="value">值</param>
    /// <returns></returns>
    private bool SetValueByPramId(string key, string value)
    {
        return CommonBLL.SetSystemValue(key, value);
    }

    #endregion
}
