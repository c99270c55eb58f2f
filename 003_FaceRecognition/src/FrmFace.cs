/*
 * Runs a face lookup when the form loads and again on each click of the recognise button. Each run
 * hides and clears the six picture boxes, checks the settings and, if they are complete, calls the
 * factory-built function on a worker thread through an asynchronous delegate call. The worker
 * hands its result to CallBack, which moves onto the UI thread with Invoke, fills the boxes in
 * order and sets the status text that flpMain_Paint draws centred. The worker checks the IsCancel
 * flag on the shared func field before reporting, and both a new run and Cancel set that flag.
 * Clicking a filled box stores its data in ResultData and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FaceRecognition.Common;
using FaceRecognition.Func;
using FaceRecognition.Model;

namespace FaceRecognition
{
    /// <summary>
    /// 人脸识别窗体
    /// </summary>
    internal partial class FrmFace : Form
    {
        #region Fields

        /// <summary>
        /// 识别结果
        /// </summary>
        private FaceData _resultData;
        /// <summary>
        /// The current data function, replaced on every run that passes validation; the worker
        /// reads it both to run the call and to check IsCancel before reporting.
        /// </summary>
        private FuncBase<List<FaceData>, VipAndSetData> func;
        /// <summary>
        /// Built in FrmFace_Load and kept as a field so CallBack can pass itself to Invoke when it
        /// is reached from the worker thread.
        /// </summary>
        private Action<FuncResult<List<FaceData>>> callBack;
        /// <summary>
        /// Status text drawn over flpMain; an empty value draws nothing, and a change only shows
        /// once flpMain is refreshed.
        /// </summary>
        private string msg = string.Empty;
        private Font msgFont = new Font("微软雅黑", 12f);

        private SolidBrush msgBrush = new SolidBrush(Color.FromArgb(249, 3, 0));
        /// <summary>
        /// Recomputed on every paint from the current text and panel size, so these carry no state
        /// between paints.
        /// </summary>
        private SizeF msgSize;
        private float msgX;
        private float msgY;

        #endregion

        #region Properties

        /// <summary>
        /// 识别结果
        /// </summary>
        internal FaceData ResultData { get { return _resultData; } }

        /// <summary>
        /// 人脸识别设备信息
        /// </summary>
        internal FaceSettingData SettingData { get; set; }

        /// <summary>
        /// 窗体显示位置
        /// </summary>
        internal Point NewLocation { get; set; }

        #endregion

        #region Constractors

        /// <summary>
        /// Load reads SettingData and NewLocation, so the caller must set both before showing the
        /// form.
        /// </summary>
        internal FrmFace()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void FrmFace_Load(object sender, EventArgs e)
        {
            // Created before the btnDo_Click call at the end of Load, because that call can start
            // a worker that invokes this delegate.
            callBack = new Action<FuncResult<List<FaceData>>>(CallBack);//构造触发回调的委托

            try
            {
                // Each region is wrapped in its own try, so a failure leaves only that control
                // rectangular and the next steps still run.
                using (GraphicsPath path1 = CreatePath(this.ClientRectangle, 10, false))
                {
                    this.Region = new Region(path1);
                }
            }
            catch { }
            try
            {
                using (GraphicsPath path = CreatePath(btnDo.ClientRectangle, 10, false))
                {
                    btnDo.Region = new Region(path);
                }
            }
            catch { }
            try
            {
                using (GraphicsPath path = CreatePath(btnCancel.ClientRectangle, 10, false))
                {
                    btnCancel.Region = new Region(path);
                }
            }
            catch { }

            Location = NewLocation;
            // Starts recognition as soon as the form opens; the handler never reads its EventArgs,
            // so null is passed.
            btnDo_Click(btnDo, null);
        }

        private void FrmFace_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// 画出圆角路径
        /// </summary>
        /// <param name="rect">画路径的矩形</param>
        /// <param name="radius">半径</param>
        /// <param name="correction">手动纠正偏差（当不加偏移时，从左上开始的弧完全正常,而从右下角开始的弧向右下偏了一个像素（DPI:100%,仅Frame时）,若显示完全正常则为true）</param>
        /// <returns></returns>
        internal static GraphicsPath CreatePath(Rectangle rect, int radius, bool correction)
        {
            // Radius is the width and height of each arc's bounding box, so every corner curve
            // spans radius pixels. Example for a 70x30 rect at the origin with radius 10: the
            // top-right arc box starts at x 60, the bottom-right at (60, 20), and with correction
            // true both shift to 59 and 19. The caller owns the returned path and must dispose it.
            GraphicsPath path = new GraphicsPath();
            int offsetOfRightBottom = correction ? 1 : 0;
            // Arcs are added clockwise from the left edge; GraphicsPath joins each arc's end to
            // the next arc's start with a straight line, and these lines form the four edges.
            path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);//左上角
            path.AddArc(rect.Right - radius - offsetOfRightBottom, rect.Y, radius, radius, 270, 90);//右上角
            path.AddArc(rect.Right - radius - offsetOfRightBottom, rect.Bottom - radius - offsetOfRightBottom, radius, radius, 0, 90);//右下角
            path.AddArc(rect.X, rect.Bottom - radius - offsetOfRightBottom, radius, radius, 90, 90);//左下角
            path.CloseFigure();
            return path;
        }

        private void flpMain_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    msgSize = e.Graphics.MeasureString(msg, this.msgFont);

                    // Centres the text in the panel; the clamps keep text wider or taller than the
                    // panel starting at the left or top edge instead of a negative offset.
                    msgX = (this.flpMain.Width - msgSize.Width) / 2;
                    msgY = (this.flpMain.Height - msgSize.Height) / 2;
                    if (msgX < 0) { msgX = 0; }
                    if (msgY < 0) { msgY = 0; }

                    e.Graphics.DrawString(msg, msgFont, msgBrush, msgX, msgY);
                }
            }
            catch { }
        }

        private void btnDo_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled so a second run cannot start while one is pending; it is re-enabled
                // after validation fails, after an error, or at the end of CallBack.
                btnDo.Enabled = false;
                //移除显示图片
                FacePictureBox fpic;
                // Every box is hidden and cleared first, so boxes left unused by a smaller result
                // stay hidden.
                for (int i = 0; i < flpMain.Controls.Count; i++)
                {
                    fpic = flpMain.Controls[i] as FacePictureBox;
                    if (fpic != null)
                    {
                        fpic.Visible = false;
                        fpic.IsSelected = false;
                        fpic.CurrentData = null;
                        fpic.ImageLocation = null;
                    }
                }

                // The first failing check sets the message and later checks are skipped. The
                // address check uses Url for cx devices and Url2 for qiangji devices; any other
                // device type skips it.
                bool start = false;
                if (this.SettingData == null)
                {
                    msg = "人脸识别设置信息为[null]";
                }
                else if (this.SettingData.ModelType == ModelType.None)
                {
                    msg = "未开通人脸识别";
                }
                else if (this.SettingData.DeviceType == DeviceType.cx && string.IsNullOrEmpty(this.SettingData.Url))
                {
                    msg = "人脸识别地址为空";
                }
                else if (this.SettingData.DeviceType == DeviceType.qiangji && string.IsNullOrEmpty(this.SettingData.Url2))
                {
                    msg = "人脸识别地址为空";
                }
                else if (string.IsNullOrEmpty(this.SettingData.Acc))
                {
                    msg = "人脸识别账号为空";
                }
                else if (string.IsNullOrEmpty(this.SettingData.Pwd))
                {
                    msg = "人脸识别密码为空";
                }
                else if (string.IsNullOrEmpty(this.SettingData.DeviceId))
                {
                    msg = "人脸识别硬件编号为空";
                }
                else
                {
                    msg = "正在识别中...";
                    // Flags the previous function so a worker still running from an earlier click
                    // does not report back through it.
                    if (func != null)
                    {
                        func.IsCancel = true;
                    }
                    func = FuncFactory.Create_Sta_FaceDataFunc(new VipAndSetData()
                    {
                        FaceSettingData = this.SettingData
                    });
                    if (func == null)
                    {
                        msg = "接口未实现";
                        return;
                    }
                    start = true;
                }
                // Refresh repaints now, so the validation message or the in-progress text shows
                // before the worker starts.
                flpMain.Refresh();

                if (start)
                {
                    Action<FaceSettingData> createFace = null;
                    createFace = new Action<FaceSettingData>((FaceSettingData sData) =>
                    {
                        FuncResult<List<FaceData>> data = null;
                        try
                        {
                            // Runs on the worker thread and blocks it until the call returns.
                            data = func.Func(new VipAndSetData()
                            {
                                FaceSettingData = this.SettingData,
                            });
                        }
                        catch (Exception ex)
                        {
                            LogWriter.WriteErrLog("执行人脸识别出错", ex);
                            // data is only assigned when Func returns, so an exception here always
                            // leaves it null and a new Fail result is built.
                            if (data == null)
                            {
                                data = new FuncResult<List<FaceData>>();
                            }
                            data.Status = FuncResultStatus.Fail;
                            data.Msg = "人脸识别失败";
                        }
                        try
                        {
                            // A cancelled run ends silently without touching the form.
                            if (!func.IsCancel)
                            {
                                callBack(data);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogWriter.WriteErrLog("执行人脸识别回调出错", ex);
                        }
                    });

                    // Starts createFace asynchronously with no completion callback, so the UI
                    // thread returns at once and the result arrives only through callBack.
                    createFace.BeginInvoke(SettingData, null, null);
                }
                else
                {
                    btnDo.Enabled = true;
                }
            }
            catch (Exception ex1)
            {
                msg = "识别出错";
                flpMain.Refresh();
                LogWriter.WriteErrLog("启动人脸识别出错", ex1);
                btnDo.Enabled = true;
            }
        }

        private void CallBack(FuncResult<List<FaceData>> data)
        {
            try
            {
                // The form may be closed or disposed before the worker finishes; this guard keeps
                // Invoke from running on a destroyed form. Invoke waits and re-enters CallBack on
                // the UI thread, where InvokeRequired is false.
                if (Created && !IsDisposed)
                {
                    if (InvokeRequired)
                    {
                        Invoke(callBack, data);
                    }
                    else
                    {
                        #region comm UI
                        try
                        {
                            //检查执行状态是否成功
                            if (data.Status == FuncResultStatus.Fail)
                            {
                                msg = data.Msg;
                            }
                            //检查是否有识别到的人脸数据
                            else if (data.Data != null && data.Data.Count > 0)
                            {

                                FacePictureBox fpic;
                                Image tempImage;
                                //显示识别到的人脸数据
                                for (int i = 0; i < data.Data.Count && i < flpMain.Controls.Count; i++)
                                {
                                    fpic = flpMain.Controls[i] as FacePictureBox;
                                    if (fpic != null && data.Data[i] != null
                                        && data.Data[i].PicUrl != null && !string.IsNullOrEmpty(data.Data[i].FaceID)
                                        && !string.IsNullOrEmpty(data.Data[i].PicUrl))
                                    {
                                        fpic.CurrentData = data.Data[i];
                                        // The old image is detached and disposed before a new one
                                        // is set.
                                        if (fpic.Image != null)
                                        {
                                            try
                                            {
                                                tempImage = fpic.Image;
                                                fpic.Image = null;
                                                tempImage.Dispose();
                                            }
                                            catch { }
                                        }
                                        //检查是否已下载图片
                                        if (data.Data[i].Pic != null)
                                        {
                                            // An image already loaded in memory is shown directly,
                                            // with ImageLocation cleared first so the box does not
                                            // also load from a URL.
                                            fpic.ImageLocation = string.Empty;
                                            fpic.Image = data.Data[i].Pic;
                                        }
                                        else
                                        {
                                            // Otherwise the picture box loads the image from the
                                            // URL itself.
                                            fpic.ImageLocation = data.Data[i].PicUrl;
                                        }
                                        fpic.Visible = true;
                                    }
                                }
                                // Cleared whenever the list is non-empty, even if every entry was
                                // skipped.
                                msg = string.Empty;
                            }
                            else
                            {
                                msg = "未识别到人脸";
                            }
                        }
                        catch (Exception ex1)
                        {
                            msg = "处理数据时出错";
                            LogWriter.WriteErrLog("处理人脸识别回调数据时出错", ex1);
                        }
                        #endregion
                        // Reached after success, failure and data errors alike, so the button is
                        // always re-enabled once a result has been handled on the UI thread.
                        flpMain.Refresh();
                        btnDo.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog("人脸识别回方法出错", ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A null result tells the caller that no face was chosen.
            _resultData = null;
            if (func != null)
            {
                func.IsCancel = true;
            }
            Close();
        }

        private void fpic_Click(object sender, EventArgs e)
        {
            try
            {
                FacePictureBox fpic = sender as FacePictureBox;
                // Hidden or empty boxes are ignored, so clicking them neither selects anything nor
                // closes the form.
                if (fpic != null && fpic.Visible && fpic.CurrentData != null)
                {
                    // Marks this box, clears and repaints any other selected box, then stores the
                    // data and closes the form.
                    fpic.IsSelected = true;
                    //取消其他人员选择
                    FacePictureBox fpic2;
                    for (int i = 0; i < flpMain.Controls.Count; i++)
                    {
                        fpic2 = flpMain.Controls[i] as FacePictureBox;
                        if (fpic2 != null)
                        {
                            if (fpic2.IsSelected && !fpic2.Equals(fpic))
                            {
                                fpic2.IsSelected = false;
                                fpic2.Refresh();
                            }
                        }
                    }
                    fpic.Refresh();

                    _resultData = fpic.CurrentData;
                    Close();
                }
            }
            catch { }
        }

        #endregion
    }
}
