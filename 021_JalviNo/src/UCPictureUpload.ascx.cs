/*
 * Lets a host page upload, show and delete one picture under ~/Photo. An upload is checked for
 * size, its first two bytes and its extension, is saved under a GUID name, and img_UpPic points to
 * it; img_UpPic1 is the larger copy shown in the divDetail panel. After each load, upload and
 * delete, MakeZeroImage resizes both images from the file's real pixel size. Each handler also
 * registers a TabShowDiv call chosen by PageName and ImageIndex.
 */
using System;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.PublicComponent;
using System.IO;

public partial class Controls_UCPictureUpload : System.Web.UI.UserControl
{
    /// <summary>
    /// "Pic" hides the upload and delete controls, "VipInfoInput" uses PicMaxSize, and "WInfoInput"
    /// picks its block from ImageIndex; any other value falls to divBlock6.
    /// </summary>
    private string _PageName = "";
    private string tradeVersion = "";
    /// <summary>
    /// SaveImgPath replaces the "Item" part, so a value of "Vip" gives "~/Photo/Vip".
    /// </summary>
    private string tempPath = "~/Photo/" + "Item";
    /// <summary>
    /// Only "1" is tested, so every other value, null included, takes the small-picture block.
    /// </summary>
    private string _imageIndex;//图片标识：1:大图，2：小图
    /// <summary>
    /// Measured in KB and used only when PageName is "VipInfoInput"; other pages use a fixed 300.
    /// </summary>
    private int _PicMaxSize = 2048;

    public string PageName
    {
        set { _PageName = value; }
        get { return _PageName; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        tradeVersion = PubClass.GetSystemValue("TradeVersions");
        //显示图片
        this.img_UpPic.Attributes.Add("onclick", "$('#" + this.divDetail.ClientID + "').toggle('slow');" + "document.getElementById('" + this.divDetail.ClientID + "').style.pixelLeft=200;" + "document.getElementById('" + this.divDetail.ClientID + "').style.pixelTop=8;");
        //隐藏图片
        this.img_UpPic1.Attributes.Add("onclick", "$('#" + this.divDetail.ClientID + "').fadeOut('slow');");
        // Only the image stays visible, so the control becomes a viewer.
        if (PageName == "Pic")
        {
            fud_UpPic.Visible = false;
            this.btnUpPic.Visible = false;
            this.btnDelPic.Visible = false;
        }
        //最后校准微图的大小
        MakeZeroImage();
    }

    /// <summary>
    /// 图片最大值大小（单位：KB）
    /// </summary>
    public int PicMaxSize
    {
        set { _PicMaxSize = value; }
        get { return _PicMaxSize; }
    }

    /// <summary>
    /// 返回图片的URl路径
    /// </summary>
    public string imgUrl
    {
        get
        {
            return this.img_UpPic.ImageUrl;
        }
    }

    /// <summary>
    /// 图片控件样式名（大图、小图）
    /// </summary>
    public string ImageIndex
    {
        get { return _imageIndex; }
        set { _imageIndex = value; }
    }

    /// <summary>
    /// 设置图片
    /// </summary>
    /// <param name="imgUrl"></param>
    public void SetImage(string imgUrl)
    {
        // Blank or whitespace means no picture: only the file picker and the upload button are
        // shown.
        if (imgUrl.Trim().Equals(""))
        {
            this.img_UpPic.ImageUrl = "";
            fud_UpPic.Visible = true;
            this.btnUpPic.Visible = true;
            this.img_UpPic.Visible = false;
            this.btnDelPic.Visible = false;
        }
        else
        {
            // Whether the mapped disk file exists decides between the full display and a
            // zero-sized image.
            string url = Server.MapPath(imgUrl);
            if (File.Exists(url))
            {
                this.img_UpPic.ImageUrl = imgUrl;
                this.img_UpPic1.ImageUrl = imgUrl;
                fud_UpPic.Visible = false;
                this.btnUpPic.Visible = false;
                this.img_UpPic.Visible = true;
                this.btnDelPic.Visible = true;
                MakeZeroImage();
            }
            else
            {
                // The URL is kept, but every size is set to 0 and button visibility is left as it
                // was.
                this.img_UpPic.ImageUrl = imgUrl;
                this.img_UpPic1.ImageUrl = imgUrl;
                this.img_UpPic.Width = 0;
                this.img_UpPic.Height = 0;
                this.img_UpPic1.Width = 0;
                this.img_UpPic1.Height = 0;
            }
        }
    }

    /// <summary>
    /// 保存图片的路径
    /// </summary>
    public string SaveImgPath
    {
        // Only a setter exists; the value is always prefixed with "~/Photo/".
        set { this.tempPath = "~/Photo/" + value; }
    }

    /// <summary>
    /// 上传商品图片
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpLogoPic_Click(object sender, EventArgs e)
    {
        // This script is registered before the file is checked, so every path below shows the same
        // block even when it returns early.
        if (PageName == "VipInfoInput")
        {
            if (tradeVersion == "A")
            {
                BasePage.RegisterJs("TabShowDiv('divBlock5','btn1Picture');", this.Page);
            }
            else
            {
                BasePage.RegisterJs("TabShowDiv('divBlock5','btn1Picture');", this.Page);
            }
        }
        else if (PageName == "WInfoInput")
        {
            //微网设置
            if (ImageIndex == "1")
            {
                BasePage.RegisterJs("TabShowDiv('divBlock1','btn1bigpic');", this.Page);
            }
            else
            {
                BasePage.RegisterJs("TabShowDiv('divBlock2','btn1smallpic');", this.Page);
            }
        }
        else
        {
            BasePage.RegisterJs("TabShowDiv('divBlock6','btn1Picture');", this.Page);
        }

        //判断大小
        if (fud_UpPic.HasFile)
        {
            if (PageName == "VipInfoInput")
            {
                // Integer division rounds down: 2,098,175 bytes is 2048 KB and passes a 2048
                // limit, while 2,098,176 bytes is 2049 KB and is refused.
                if (fud_UpPic.PostedFile.ContentLength / 1024 > PicMaxSize)
                {
                    this.Page.ClientScript.RegisterStartupScript(e.GetType(), "logo", "<script language='javascript'>alert('图片文件过大，文件大小限制在" + PicMaxSize + "K以内');</script>");
                    return;
                }
            }
            else
            {
                // Fixed at 300 regardless of PicMaxSize, so up to 308,223 bytes passes.
                if (fud_UpPic.PostedFile.ContentLength / 1024 > 300)   //添加止300K大图
                {
                    this.Page.ClientScript.RegisterStartupScript(e.GetType(), "logo", "<script language='javascript'>alert('图片文件过大，文件大小限制在300K以内');</script>");
                    return;
                }
            }
            string ErrorInfo = "";

            // The file is saved as GUID + "logo" + extension, and on success img_UpPic.ImageUrl
            // holds its virtual path.
            if (this.UploadImage(tempPath, "logo", fud_UpPic.FileName, this.fud_UpPic, this.img_UpPic, out ErrorInfo))
            {
                fud_UpPic.Visible = false;
                this.btnUpPic.Visible = false;
                this.img_UpPic.Visible = true;
                // The panel image is pointed at the new file so that both image controls show the
                // same picture.
                this.img_UpPic1.ImageUrl = img_UpPic.ImageUrl;
                this.btnDelPic.Visible = true;
                if (PageName == "VipInfoInput")
                {
                    {
                        TextBox objCardId = this.Parent.FindControl("card_id") as TextBox;
                        if (objCardId != null)
                        {
                            string cardId = objCardId.Text;
                            if (!string.IsNullOrEmpty(cardId))
                            {
                                if (cardId.Trim() != "")
                                {
                                }
                            }
                        }
                    }
                    if (tradeVersion == "A")
                    {
                        BasePage.RegisterJs2("successTip", "TabShowDiv('divBlock5','btn1Picture');alert('上传成功！');", this.Page);
                    }
                    else
                    {
                        BasePage.RegisterJs2("successTip", "TabShowDiv('divBlock5','btn1Picture');alert('上传成功！');", this.Page);
                    }
                }
                else if (PageName == "WInfoInput")
                {
                    //微网设置
                    if (ImageIndex == "1")
                    {
                        BasePage.RegisterJs("TabShowDiv('divBlock1','btn1bigpic');", this.Page);
                    }
                    else
                    {
                        BasePage.RegisterJs("TabShowDiv('divBlock2','btn1smallpic');", this.Page);
                    }
                }
                else
                {
                    TextBox objItemNo = this.Parent.FindControl("txtItemNo") as TextBox;
                    if (objItemNo != null)
                    {
                        string itemNo = objItemNo.Text;
                        if (!string.IsNullOrEmpty(itemNo))
                        {
                            if (itemNo.Trim() != "")
                            {
                            }
                        }
                    }

                    BasePage.RegisterJs2("successTip", "TabShowDiv('divBlock6','btn1Picture');alert('上传成功！');", this.Page);
                }
                btnDelPic.Focus();
            }
            else
            {
                if (PageName == "VipInfoInput")
                {
                    if (tradeVersion == "A")
                    {
                        BasePage.RegisterJs("TabShowDiv('divBlock5','btn1Picture');", this.Page);
                    }
                    else
                    {
                        BasePage.RegisterJs("TabShowDiv('divBlock5','btn1Picture');", this.Page);
                    }
                }
                else
                {
                    BasePage.RegisterJs("TabShowDiv('divBlock6','btn1Picture');", this.Page);
                }

                // ErrorInfo is set by UploadImage and shown in the browser alert.
                this.Page.ClientScript.RegisterStartupScript(e.GetType(), "logotype3", "<script language='javascript'>alert('" + ErrorInfo + "');</script>");
            }
        }
        else
        {
            // Runs when no file was posted, including an empty picker.
            this.Page.ClientScript.RegisterStartupScript(e.GetType(), "logotype3", "<script language='javascript'>alert('上传失败！图片找不到相应的路径，请检查图片路径是否正确！');</script>");
            if (PageName == "VipInfoInput")
            {
                if (tradeVersion == "A")
                {
                    BasePage.RegisterJs("TabShowDiv('divBlock5','btn1Picture');", this.Page);
                }
                else
                {
                    BasePage.RegisterJs("TabShowDiv('divBlock5','btn1Picture');", this.Page);
                }
            }
            else
            {
                BasePage.RegisterJs("TabShowDiv('divBlock6','btn1Picture');", this.Page);
            }
        }

        // Runs on every path, so the images are resized even after a failed upload.
        MakeZeroImage();
    }

    /// <summary>
    /// 上传图片
    /// </summary>
    /// <param name="VirtualPath"></param>
    /// <param name="PartPicName"></param>
    /// <param name="OldFileName"></param>
    /// <param name="CurrentUpload"></param>
    /// <param name="CurrentImage"></param>
    /// <param name="ErrorInfo"></param>
    private bool UploadImage(string VirtualPath, string PartPicName, string OldFileName,
                                 FileUpload CurrentUpload, Image CurrentImage, out string ErrorInfo)
    {
        // Both tests must pass: the first two content bytes, then the name's extension, which is
        // lowercased so "a.JPG" matches ".jpg".
        ErrorInfo = "";
        if (!IsAllowedExtension(CurrentUpload))
        {
            ErrorInfo = "上传的图片的格式不对，只能为jpg,bmp,gif,png!";
            return false;
        }

        string guid = Guid.NewGuid().ToString();
        string serverFolder = Server.MapPath(VirtualPath);

        string fileExtension = Path.GetExtension(OldFileName).ToLower();
        if (Array.IndexOf(new string[] { ".jpg", ".jpeg", ".bmp", ".gif", ".png" }, fileExtension) < 0)
        {
            ErrorInfo = "上传的图片的格式不对，只能为jpg,bmp,gif,png!";
            return false;
        }
        // A new GUID on each upload keeps repeated uploads of the same name from overwriting each
        // other.
        string fileName = guid + PartPicName + fileExtension;
        //建立当前上传图片的文件路径
        if (!Directory.Exists(serverFolder))
        {
            Directory.CreateDirectory(serverFolder);
        }

        //上传图片到文件路径
        CurrentUpload.SaveAs(serverFolder + "/" + fileName);

        //显示该图片到程序里
        CurrentImage.ImageUrl = VirtualPath + "/" + fileName;

        return true;

    }

    /// <summary>
    /// 删除图片
    /// 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnlogo_Click(object sender, EventArgs e)
    {
        {
            // Deletes the file that img_UpPic currently points to, and then resets the control
            // whether or not that file existed.
            string url = Server.MapPath(img_UpPic.ImageUrl.Trim());
            if (File.Exists(url))
            {
                File.Delete(url);
                if (PageName == "VipInfoInput")
                {
                    {
                        TextBox objCardId = this.Parent.FindControl("card_id") as TextBox;
                        if (objCardId != null)
                        {
                            string cardId = objCardId.Text;
                            if (!string.IsNullOrEmpty(cardId))
                            {
                                if (cardId.Trim() != "")
                                {
                                }
                            }
                        }
                    }
                    if (tradeVersion == "A")
                    {
                        BasePage.RegisterJs("TabShowDiv('divBlock5','btn1Picture');alert('删除图片成功！')", this.Page);
                    }
                    else
                    {
                        BasePage.RegisterJs("TabShowDiv('divBlock5','btn1Picture');alert('删除图片成功！')", this.Page);
                    }
                }
                else if (PageName == "WInfoInput")
                {
                    //微网设置
                    if (ImageIndex == "1")
                    {
                        BasePage.RegisterJs("TabShowDiv('divBlock1','btn1bigpic');", this.Page);
                    }
                    else
                    {
                        BasePage.RegisterJs("TabShowDiv('divBlock2','btn1smallpic');", this.Page);
                    }
                }
                else
                {
                    TextBox objItemNo = this.Parent.FindControl("txtItemNo") as TextBox;
                    if (objItemNo != null)
                    {
                        string itemNo = objItemNo.Text;
                        if (!string.IsNullOrEmpty(itemNo))
                        {
                            if (itemNo.Trim() != "")
                            {
                            }
                        }
                    }

                    BasePage.RegisterJs("TabShowDiv('divBlock6','btn1Picture');alert('删除图片成功！')", this.Page);
                }
            }
            else
            {
                if (PageName == "VipInfoInput")
                {
                    if (tradeVersion == "A")
                    {
                        BasePage.RegisterJs("TabShowDiv('divBlock5','btn1Picture');", this.Page);
                    }
                    else
                    {
                        BasePage.RegisterJs("TabShowDiv('divBlock5','btn1Picture');", this.Page);
                    }
                }
                else
                {
                    BasePage.RegisterJs("TabShowDiv('divBlock6','btn1Picture');", this.Page);
                }
            }

            // With ImageUrl empty, MakeZeroImage below does nothing and only the picker and upload
            // button remain.
            this.img_UpPic.ImageUrl = "";
            this.img_UpPic1.ImageUrl = "";
            this.img_UpPic.Visible = false;
            this.btnDelPic.Visible = false;
            fud_UpPic.Visible = true;
            this.btnUpPic.Visible = true;

            MakeZeroImage();
        }
    }

    /// <summary>
    /// 判断当前上传的图片类型是允许的图片类型is what type picture can be upload,
    /// </summary>
    /// <param name="hifile"></param>
    /// <returns></returns>
    public bool IsAllowedExtension(FileUpload hifile)
    {
        // Reads the whole posted file into memory but keeps only its first two bytes.
        int fileLen = hifile.PostedFile.ContentLength;

        byte[] imgArray = new byte[fileLen];

        hifile.PostedFile.InputStream.Read(imgArray, 0, fileLen);

        MemoryStream ms = new MemoryStream(imgArray);

        BinaryReader br = new BinaryReader(ms);

        string fileclass = "";

        byte buffer;

        try
        {

            buffer = br.ReadByte();

            // Each byte becomes decimal text and the two are joined, so bytes 1 and 2 give "12".
            fileclass = buffer.ToString();

            buffer = br.ReadByte();

            fileclass += buffer.ToString();

        }

        catch
        {
            // A file under two bytes makes ReadByte throw EndOfStreamException, which is reported
            // as not allowed.
            return false;
        }

        br.Close();

        ms.Close();

        bool ret = false;

        // Only these joined strings are accepted.
        string[] fileType = { "255216", "6677", "7173", "13780" };

        foreach (string type in fileType)
        {
            if (type == fileclass)
            {
                ret = true;
                break;
            }

        }
        return ret;
    }

    /// <summary>
    /// 图片控件样式设置
    /// </summary>
    private void MakeZeroImage()
    {
        ///检测图片是否存在
        if (!string.IsNullOrEmpty(this.img_UpPic.ImageUrl))
        {
            // Reads the real pixel size from the file; nothing happens if the URL is empty or the
            // file is missing.
            string url = Server.MapPath(this.img_UpPic.ImageUrl);
            if (File.Exists(url))
            {
                ///求图片的长宽比例(最大320X240)
                System.Drawing.Bitmap oBitmap = new System.Drawing.Bitmap(url);
                decimal ldec_Width = oBitmap.Width;
                decimal ldec_Height = oBitmap.Height;
                int li_NewWidth = 0;  //真实图片缩略后大小
                int li_NewHeight = 0;  //真实图片缩略后大小

                int li_NewWidth1 = 0; //小图片容器大小
                int li_NewHeight1 = 0; //小图片容器大小

                // Scaling starts when either side reaches its limit; a 319x239 picture keeps its
                // own size in both controls.
                if (ldec_Width >= 320 || ldec_Height >= 240)
                {
                    // Compares width/height with 320/240 by cross-multiplying. For 800x400,
                    // 192,000 > 128,000, so the picture becomes 320x160 and the panel copy
                    // 400x200. For 300x600 the else branch runs, giving 120x240 and 150x300.
                    if (ldec_Width * 240 > ldec_Height * 320)  ///以宽度为依据设置新图片的宽度
                    {
                        // Math.Round on decimal uses banker's rounding, so a value of 2.5 becomes
                        // 2.
                        decimal temp = Math.Round(320 * ldec_Height / ldec_Width, 0);
                        li_NewHeight = int.Parse(temp.ToString());
                        li_NewWidth = 320;

                        decimal temp2 = Math.Round(400 * ldec_Height / ldec_Width, 0);
                        li_NewHeight1 = int.Parse(temp2.ToString());
                        li_NewWidth1 = 400;
                    }
                    else   ///以高度为依据设置新图片的高度
                    {
                        decimal temp = Math.Round(ldec_Width * 240 / ldec_Height);
                        li_NewWidth = int.Parse(temp.ToString());
                        li_NewHeight = 240;

                        li_NewWidth1 = int.Parse(Math.Round(ldec_Width * 300 / ldec_Height).ToString());
                        li_NewHeight1 = 300;
                    }
                }
                else
                {
                    li_NewWidth = (int)ldec_Width;
                    li_NewHeight = (int)ldec_Height;
                    li_NewWidth1 = (int)ldec_Width;
                    li_NewHeight1 = (int)ldec_Height;
                }

                ///设置新图片的宽度与高度值
                this.img_UpPic.Width = li_NewWidth;
                this.img_UpPic.Height = li_NewHeight;

                this.img_UpPic1.Width = li_NewWidth1;
                this.img_UpPic1.Height = li_NewHeight1;
                // Bitmap keeps the file locked while it is open, so it must be disposed before the
                // delete handler can remove the file.
                oBitmap.Dispose();
                oBitmap = null;
            }
        }
    }
}
