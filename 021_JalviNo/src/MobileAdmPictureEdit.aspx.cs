/*
 * Backs the add and edit dialog for one mobile picture record, which has a name, a sort number, a
 * position and an image path. On first load it reads the parent's refresh-button id and the record
 * key from the query string. For an existing key it fills the form from the BLL. Uploading checks
 * the file's first two bytes and its decoded format, applies the per-position limits, saves the
 * image under /Photo/PhoneWeb/ and puts the web path into txtPath. Saving writes the form through
 * Insert or Update, applies the same limits, then closes the dialog and clicks the parent's
 * refresh button.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Imaging;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_Adm_MobileAdmPictureEdit : BasePage
{
    /// <summary>
    /// 图片存储路径
    /// </summary>
    private string SaveImgPath
    {
        // This is a site-root path: MapPath turns it into the disk folder, and the same string is
        // used unchanged as the image URL and the stored path.
        get { return "/Photo/PhoneWeb/"; }
    }

    /// <summary>
    /// PhoneWeb图片轮播管理BLL类
    /// </summary>
    private PhonePituresBll bll = new PhonePituresBll();

    /// <summary>
    /// 子页面输出Js--》刷新父窗口的控件Id
    /// </summary>
    public string Refreshid
    {
        // The id is kept in view state so the value read from the first request's query string
        // survives postbacks. Without one, it falls back to a placeholder id.
        get { return Convert.ToString(ViewState["Refreshid"] ?? "noRefreshid"); }
        set { ViewState["Refreshid"] = value; }
    }

    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        //初始化页面数据
        if (!IsPostBack)
        {
            #region 传参
            if (Request.QueryString["Refreshid"] != null)
            {
                Refreshid = Request.QueryString["Refreshid"].ToString();
            }
            // hidId here is the record key, passed by the parent as the row's Id, and is empty for
            // a new record. The hidden box carries it to btnSave_Click, which chooses between
            // insert and update.
            string hidId =  EVMETOR.Common.SIString.TryStr(Request.QueryString["hidId"]).Trim();
            this.hidId.Text = hidId;

            Label1.Text = "最多可上传三张Banner图";

            #endregion

            if (!string.IsNullOrWhiteSpace(hidId))
            {
                //根据主键ID加载关键信息
                SetData();
            }

        }
    }
    #endregion

    #region btnSave按钮 -->保存按钮事件（新增/编辑）
    /// <summary>
    /// 保存按钮事件（新增/编辑）
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {

            string id = this.hidId.Text.Trim();
            t_bd_phone_pitures model = new t_bd_phone_pitures();
            model.sort = JalviNo.CalteNo.Common.SIConverter.TryInt(txtSort.Text.Trim());
            model.position = ddlPosition.SelectedValue;
            model.name = txtName.Text;
            model.pitures_path = txtPath.Text;

            if (string.IsNullOrWhiteSpace(model.name))
            {
                Alert("请填写名称", Page);
                return;
            }

            #region 不能超过3个位置

            // The count covers existing records at the chosen position, with one subtracted for
            // the record being edited. Position "3" allows one record and position "2" allows
            // three; other positions have no limit. For example, adding a banner when three exist
            // gives 3 and is refused, while editing one of them gives 2 and passes.
            Dictionary<string, object> dictCheckIsPositionExist = new Dictionary<string, object>();
            dictCheckIsPositionExist.Add("position", ddlPosition.SelectedValue.Trim());
            int count = bll.CountBy(dictCheckIsPositionExist);
            if (!string.IsNullOrWhiteSpace(this.hidId.Text))
            {
                count--;
            }
            if (ddlPosition.SelectedValue.Trim() == "3")
            {
                if (count > 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script language='javascript'>alert('您已上传过LOGO');</script>", false);
                    return;
                }
            }
            else if (ddlPosition.SelectedValue.Trim() == "2")
            {
                if (count > 2)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script language='javascript'>alert('Banner最多可上传3张,您已上传三张！');</script>", false);
                    return;
                }
            }
            #endregion

            if (string.IsNullOrWhiteSpace(id))
            {
                // A new record gets a GUID in "N" form (32 hex digits, no hyphens) as its key and
                // is stamped with the operator and time. Updates keep the existing key and leave
                // those two fields unset on the model.
                model.Id = Guid.NewGuid().ToString("N");
                model.oper_date = DateTime.Now;
                model.oper_id = GVar.OperId;
                if (bll.Insert(model) < 1)
                {
                    Alert("保存失败", Page);
                    return;
                }
            }
            else
            {
                model.Id = id;
                if (bll.Update(model) < 1)
                {
                    Alert("保存失败", Page);
                    return;
                }
            }
            Alert("保存成功", Page);
            // The refresh id is JavaScript-encoded before it is placed in the script. The script
            // closes the dialog and then clicks the parent's refresh button, which rebinds the
            // parent grid.
            System.Web.UI.ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>parent.close();parent.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Refreshid) + "').click();</script>", false);
        }
        catch (Exception ex)
        {
            Alert("保存失败!", Page);
        }


    }
    #endregion

    #region btnClose按钮 -->关闭当前页面
    protected void btnClose_Click(object sender, EventArgs e)
    {
        //关闭当前窗口
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>parent.close();</script>", false);
    }
    #endregion

    #region btnUpfile按钮-->上传图片事件
    /// <summary>
    /// The checks run in order: byte signature, decoded format, logo size, then position limit.
    /// Each failure shows an alert and returns before anything is written.
    /// </summary>
    protected void btnUpLogoPic_Click(object sender, EventArgs e)
    {
        //是否存在图片
        if (fud_UpPic.HasFile)
        {
            if (ddlPosition.SelectedValue == "3")
            {
                // Position "3" accepts only the single signature listed here. Other positions use
                // the default list inside IsAllowedExtension.
                if (!IsAllowedExtension(fud_UpPic, new[] { "13780" }))
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script language='javascript'>alert('上传的图片的格式不对，只能为png格式!');</script>", false);
                    return;
                }
            }
            else if (!IsAllowedExtension(fud_UpPic))
            {
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script language='javascript'>alert('上传的图片的格式不对，只能为jpg,bmp,gif,png!');</script>", false);
                return;
            }
            //图片格式 
            fud_UpPic.PostedFile.InputStream.Position = 0;
            System.Drawing.Image tupian = System.Drawing.Image.FromStream(fud_UpPic.PostedFile.InputStream);
            // The saved extension follows the decoded format, and the client's own extension is
            // kept only when it fits that format. For example, a PNG uploaded as logo.jpg is saved
            // with .png.
            string extension = GetImageExtension(tupian, Path.GetExtension(fud_UpPic.PostedFile.FileName).ToLower());
            if (extension == null)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script language='javascript'>alert('上传的图片的格式不对，只能为jpg,bmp,gif,png!');</script>", false);
                return;
            }
            if (ddlPosition.SelectedValue == "3") {
                // A position "3" image must be exactly 560 by 100 pixels.
                if (tupian.Width != 560 || tupian.Height != 100)
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script language='javascript'>alert('图片尺寸应保持560*100');</script>", false);
                    return;
                }            
            }
            #region 不能超过3个位置
            Dictionary<string, object> dictCheckIsPositionExist = new Dictionary<string, object>();
            dictCheckIsPositionExist.Add("position", ddlPosition.SelectedValue.Trim());
            int count = bll.CountBy(dictCheckIsPositionExist);
            if (!string.IsNullOrWhiteSpace(this.hidId.Text))
            {
                count--;
            }
            if (ddlPosition.SelectedValue.Trim() == "3")
            {
                if (count>0)
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script language='javascript'>alert('您已上传过LOGO');</script>", false);
                    return;
                }
            }
            else if (ddlPosition.SelectedValue.Trim() == "2")
            {
                if (count >2)
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script language='javascript'>alert('Banner最多可上传3张,您已上传三张！');</script>", false);
                    return;
                }
            }
            #endregion

            string timestamp = Guid.NewGuid().ToString("N");
            string path = Server.MapPath(SaveImgPath);
            // The GUID prefix keeps names unique: banner.JPG decoded as JPEG becomes
            // <guid>_banner.jpg.
            string name = timestamp + "_" + Path.GetFileNameWithoutExtension(fud_UpPic.PostedFile.FileName) + extension;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            //超过500kb压缩
            if (fud_UpPic.PostedFile.ContentLength / 1024 > 500)
            {
                Thumbnail(path + name);
            }
            else
            {
                fud_UpPic.SaveAs(path + name);
            }
            // Only the preview and txtPath receive the web path; nothing reaches the database
            // until Save is clicked.
            img_UpPic.ImageUrl = SaveImgPath + name;
            this.txtPath.Text = SaveImgPath + name;
        }
    }

    /// <summary>
    /// 根据图片实际格式确定文件扩展名
    /// </summary>
    private static string GetImageExtension(System.Drawing.Image image, string extension)
    {
        ImageFormat format = image.RawFormat;
        string[] allowed;
        if (format.Equals(ImageFormat.Jpeg))
            allowed = new[] { ".jpg", ".jpeg" };
        else if (format.Equals(ImageFormat.Png))
            allowed = new[] { ".png" };
        else if (format.Equals(ImageFormat.Gif))
            allowed = new[] { ".gif" };
        else if (format.Equals(ImageFormat.Bmp))
            allowed = new[] { ".bmp" };
        else
            return null;
        // Inputs with any other decoded format return null, which the upload handler rejects.
        return allowed.Contains(extension) ? extension : allowed[0];
    }

    #region IsAllowedExtension
    /// <summary>
    /// 判断是否是允许上传的图片类型
    /// </summary>
    /// <returns></returns>
    public bool IsAllowedExtension(FileUpload hifile, string[] fileType = null)
    {
        // The whole upload is read into memory, and the decimal values of its first two bytes are
        // joined into one string that is compared with the allowed list. For example, bytes 10 and
        // 20 give "1020". A file shorter than two bytes fails the read and returns false.
        int fileLen = hifile.PostedFile.ContentLength;
        byte[] imgArray = new byte[fileLen];
        hifile.PostedFile.InputStream.Read(imgArray, 0, fileLen);
        MemoryStream ms = new MemoryStream(imgArray);
        System.IO.BinaryReader br = new System.IO.BinaryReader(ms);
        string fileclass = "";
        byte buffer;
        try
        {
            buffer = br.ReadByte();
            fileclass = buffer.ToString();
            buffer = br.ReadByte();
            fileclass += buffer.ToString();
        }
        catch
        {
            return false;
        }
        br.Close();
        ms.Close();
        bool flag = false;
        if (fileType == null)
        {
            fileType = new[] { "255216", "6677", "7173","13780" };
        }
        foreach (var type in fileType)
        {
            if (type == fileclass)
            {
                flag = true;
                break;
            }
        }
        return flag;
    }
    #endregion

    #endregion


    #region 私有方法

    #region SetData -->加载关键信息
    /// <summary>
    /// 加载关键信息
    /// </summary>
    /// <returns></returns>
    private void SetData()
    {
        // The record is looked up by key and its fields are copied into the form. A position of
        // "3" switches the hint to the logo size rule.
        string id = this.hidId.Text.Trim();
        if (!string.IsNullOrWhiteSpace(id))
        {
            Dictionary<string, object> dictCondition = new Dictionary<string, object>();
            dictCondition.Add("id", id);
            DataTable dt = bll.Select(dictCondition);
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                txtName.Text = dt.Rows[0]["name"] == null ? string.Empty : dt.Rows[0]["name"].ToString();
                txtSort.Text = dt.Rows[0]["sort"] == null ? string.Empty : dt.Rows[0]["sort"].ToString();
                ddlPosition.Text = dt.Rows[0]["position"] == null ? "1" : dt.Rows[0]["position"].ToString();
                txtPath.Text = dt.Rows[0]["pitures_path"] == null ? string.Empty : dt.Rows[0]["pitures_path"].ToString();
                img_UpPic.ImageUrl = txtPath.Text;
                if (dt.Rows[0]["position"] != null && dt.Rows[0]["position"].ToString().Trim() == "3")
                {
                    Label1.Text = "宽高像素560*100,需透明底图";
                }
                else if (dt.Rows[0]["position"] != null && dt.Rows[0]["position"].ToString().Trim() == "2")
                {
                    Label1.Text = "最多可上传三张Banner图";
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// 检查图片大小约束
    /// </summary>
    /// <returns></returns>
    private bool CheckPitureSize()
    {
        return true;
    }
    /// <summary>
    /// The upload is decoded again from the start of the stream and copied into a Bitmap of the
    /// same size. That bitmap is then written to path with the JPEG encoder at quality 50.
    /// </summary>
    private void Thumbnail(string path)
    {
        fud_UpPic.PostedFile.InputStream.Position = 0;
        System.Drawing.Image tupian = System.Drawing.Image.FromStream(fud_UpPic.PostedFile.InputStream);

        System.Drawing.Bitmap bt = new System.Drawing.Bitmap(tupian, tupian.Width, tupian.Height);
        Compress(bt, path, 50L);
    }
    /// <summary>
    /// 固定压缩图片质量
    /// </summary>       
    /// <param name="srcBitMap">目标图片</param>
    /// <param name="destFile">文件存储路径名 genc.jpg </param>
    /// <param name="level">需要压缩的比例</param>     
    public static void Compress(Bitmap srcBitMap, string destFile, long level)
    {
        // destFile is created or overwritten, and the stream is closed after encoding.
        Stream s = new FileStream(destFile, FileMode.Create);
        Compress(srcBitMap, s, level);
        s.Close();
    }

    /// <summary>
    /// 获取图片编码信息
    /// </summary>
    /// <param name="mimeType"></param>      
    /// <returns></returns>
    private static ImageCodecInfo GetEncoderInfo(string mimeType)
    {
        // This returns the first installed encoder whose MIME type matches exactly, or null when
        // none does.
        int j;
        ImageCodecInfo[] encoders;
        encoders = ImageCodecInfo.GetImageEncoders();
        for (j = 0; j < encoders.Length; ++j)
        {
            if (encoders[j].MimeType == mimeType)
                return encoders[j];
        }
        return null;
    }

    /// <summary>
    /// 固定压缩图片质量
    /// </summary>
    /// <param name="srcBitmap">目标图片</param>
    /// <param name="destStream">文件存储流</param>
    /// <param name="level">需要压缩的比例1-100</param>
    private static void Compress(Bitmap srcBitmap, Stream destStream, long level)
    {
        ImageCodecInfo myImageCodecInfo;
        System.Drawing.Imaging.Encoder myEncoder;
        EncoderParameter myEncoderParameter;
        EncoderParameters myEncoderParameters;

        // Only the quality parameter is set. It uses a 0 to 100 scale, where lower values give
        // smaller files.
        myImageCodecInfo = GetEncoderInfo("image/jpeg");
        myEncoder = System.Drawing.Imaging.Encoder.Quality;
        myEncoderParameters = new EncoderParameters(1);

        // Save the bitmap as a JPEG file with quality level "level" 
        myEncoderParameter = new EncoderParameter(myEncoder, level);
        myEncoderParameters.Param[0] = myEncoderParameter;
        srcBitmap.Save(destStream, myImageCodecInfo, myEncoderParameters);
    }
    #endregion



}
