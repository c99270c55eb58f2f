/*
 * Enables or disables the store-and-marketing page controls according to two add-on feature
 * checks. It also lets a message picker dialog fill the salesperson message box. ResetStoreUI
 * reads each flag once and sets Enabled on a fixed control group for each, so it has to run again
 * whenever either flag may have changed.
 */
using System;
using System.Windows.Forms;

namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 智慧门店与营销：增值功能开关与界面状态
    /// </summary>
    public partial class AutoSendMsg
    {
        /// <summary>
        /// 营销增值功能（vafunc_19）是否已注册：t_sys_system 中 vafunc_19 有注册值即为开启
        /// </summary>
        private bool IsVafunc19on()
        {
            // The empty default makes a missing parameter and an empty value both count as off,
            // while any non-empty value counts as on.
            return !string.IsNullOrEmpty(SIGfunc.GetSysParm("vafunc_19", ""));
        }

        /// <summary>
        /// 按增值功能的开启情况启用“智慧门店与营销”页上的设置：
        /// 进店提醒（人脸识别 is_UseFace）与营销发送、商品使用说明（vafunc_19）
        /// </summary>
        private void ResetStoreUI()
        {
            bool faceOn = IsFaceFuncOn();
            // Enabled is assigned rather than toggled, so calling this again after a flag change
            // leaves each group in a consistent state.
            foreach (Control c in new Control[] { cbxStoreSendVipMsg, labStoreSendVipMsg, txtStoreSendVipMsg, btnStoreSendVipMsg,
                cbxStoreSendVipProMsg, labStoreSendVipProMsg, cbxStoreSendSaleManMsg, labStoreSendSaleManMsg,
                txtStoreSendSaleManMsg, btnStoreSendSaleManMsg, cbxStoreSendSaleManClsMsg, labStoreSendSaleManClsMsg })
            {
                c.Enabled = faceOn;
            }

            bool markOn = IsVafunc19on();
            foreach (Control c in new Control[] { cbxMarkingSend, lblMarkingSend, tbMarkingSend, btnMarkingSend,
                cbxVipItemInstructions, labVipItemInstructions, txtVipItemInstructions, btnVipItemInstructions })
            {
                c.Enabled = markOn;
            }
        }

        private void btnStoreSendSaleManMsg_Click(object sender, EventArgs e)
        {
            frmSelectMsg frm = new frmSelectMsg();
            // The handler must be attached before ShowDialog because ShowDialog blocks until the
            // dialog closes.
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(txtStoreSendSaleManMsg_DataArrivalEventHandler);
            frm.ShowDialog();
        }

        private void txtStoreSendSaleManMsg_DataArrivalEventHandler(string msg)
        {
            this.txtStoreSendSaleManMsg.Text = msg;
        }
    }
}
