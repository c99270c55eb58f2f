/*
 * The caller sets SettingData and NewLocation before showing the form, and Load places the form
 * and copies the four values into the controls. Save builds a new FaceSettingData and hands it,
 * with SaveCallBack, to FaceMarager.SaveSettingData. The form stays open until the callback
 * reports: on success it closes with OK, on failure it shows a message and enables save again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FaceRecognition.Model;

namespace FaceRecognition
{
    /// <summary>
    /// 人脸识别分店设置窗体: 硬件编号、数据时间跨度、门店编号、会员分组编号,
    /// 经 FaceMarager.SaveSettingData 交宿主保存
    /// </summary>
    internal partial class FrmSetting : Form
    {
        #region Properties

        /// <summary>
        /// 当前人脸识别设置
        /// </summary>
        internal FaceSettingData SettingData { get; set; }

        /// <summary>
        /// 窗体显示位置
        /// </summary>
        internal Point NewLocation { get; set; }

        #endregion

        #region Constractors

        internal FrmSetting()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void FrmSetting_Load(object sender, EventArgs e)
        {
            Location = NewLocation;
            if (SettingData != null)
            {
                txtDeviceId.Text = SettingData.DeviceId;
                // NumericUpDown throws if TimeSpace is outside the designer's range of 1 to 86400.
                nudTimeSpace.Value = SettingData.TimeSpace;
                txtShopId.Text = SettingData.ShopId;
                txtVipGroupId.Text = SettingData.VipGroupId;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // 新的设置对象只带分店参数; 宿主保存成功后才更新内存中的设置
            FaceSettingData data = new FaceSettingData();
            // The form does not edit DeviceType, so it is carried over, or set to qiangji when
            // there are no current settings.
            data.DeviceType = SettingData != null ? SettingData.DeviceType : DeviceType.qiangji;
            data.DeviceId = txtDeviceId.Text.Trim();
            data.TimeSpace = (int)nudTimeSpace.Value;
            data.ShopId = txtShopId.Text.Trim();
            data.VipGroupId = txtVipGroupId.Text.Trim();

            // Disabled so a second click cannot start another save, and only the callback enables
            // it again.
            btnSave.Enabled = false;
            FuncParamData<bool, FaceSettingData> param = new FuncParamData<bool, FaceSettingData>();
            param.Param = data;
            param.CallBack = SaveCallBack;
            FaceMarager.SaveSettingData(param);
        }

        /// <summary>
        /// 保存结果在后台线程回调, 转到界面线程处理
        /// </summary>
        private void SaveCallBack(bool result)
        {
            // A result that arrives after the form has closed and been disposed is dropped, so
            // Invoke never runs on a dead handle.
            if (Created && !IsDisposed)
            {
                if (InvokeRequired)
                {
                    // Re-enters this method on the UI thread, which then takes the branch below.
                    Invoke(new Action<bool>(SaveCallBack), result);
                    return;
                }
                btnSave.Enabled = true;
                if (result)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show(this, "保存设置失败", "人脸识别设置");
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
