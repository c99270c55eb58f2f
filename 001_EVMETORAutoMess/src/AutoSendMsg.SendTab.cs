/*
 * This partial form holds the send tab of the messaging window. Key-press filters build the text
 * as it would look after each key and reject keys that break a byte limit or a numeric pattern.
 * The send button checks the subject, phone and content, then passes content and phone to
 * SendMessage.SendMessageByJxt and shows the text it returns. GetCoustName scans registry subkeys
 * chosen by GlobalVar.AppCode, fills comboBox1 with customer names and writes IsMiu to the config
 * file. Choosing one sets GlobalVar.CustomerName and the window title, while each template button
 * opens frmSelectMsg modally and copies the text it raises into one textbox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Web;

using EVMETOR.AutoMess.BLL;
using EVMETOR.AutoMess.Model;
using Comm = EVMETOR.AutoMess.Comm;

namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 发送界面
    /// </summary>
    public partial class AutoSendMsg : System.Windows.Forms.Form
    {
        #region event:txt6_KeyPress  txtMoblie_KeyPress  txtInterval_KeyPress
        /// <summary>
        /// 发送选项卡上发送内容文本框的键盘输入事件要求为数字跟点组成，点不能多于1个，小数点后可以输4位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt6_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Builds the text as it would be if the key were accepted: the text before the caret,
            // the key, then the text after the selection. A selection is therefore replaced, not
            // kept. Example: "12.3" with the caret at 2 and nothing selected, plus '5', gives
            // "125.3".
            string str = txt6.Text.Substring(0, txt6.SelectionStart) + e.KeyChar.ToString() + txt6.Text.Substring(txt6.SelectionStart + txt6.SelectionLength, txt6.Text.Length - txt6.SelectionStart - txt6.SelectionLength);
            // Length is counted in Encoding.Default bytes, so one character may count as more than
            // one byte against _byteCount. Backspace is exempt so the user can always shorten text
            // that is already too long.
            if ((e.KeyChar != ((char)Keys.Back)) && (Encoding.Default.GetByteCount(str) > _byteCount))
            {
                e.Handled = true;
                return;
            }

            // Char 8 is backspace; returning without setting Handled lets it through and skips the
            // pattern check.
            if (e.KeyChar == 8)
            {
                return;
            }

            // Rejects characters above 128, so all non-ASCII input stops here.
            if (e.KeyChar > 128)
            {
                e.Handled = true;
                return;
            }

            // A dot returns before the regex, because a trailing dot such as "12." could not pass
            // the digit pattern on its own.
            if (e.KeyChar == '.')
            {
                // A dot typed into an empty box would be the whole text, so it is refused.
                if (str == e.KeyChar.ToString())
                {
                    e.Handled = true;
                }
                int pos; 
                pos = str.IndexOf(".");    //得到第一个 "." 的位置 
                if (pos >= 0) //如果存在点 
                {
                    // Searching again from just after the first dot finds any second one. Example:
                    // "1.2" plus '.' gives "1.2.", so the key is refused.
                    if (str.IndexOf(".", pos + 1) > 0) //如果存在第二个点 
                    {
                        e.Handled = true;
                    }
                }
                return;
            }
            // Allows up to 12 integer digits and an optional dot with up to 4 decimals. Example:
            // "1.2345" passes, "1.23456" fails. Control characters other than backspace also fail
            // here.
            Match m = Regex.Match(str, @"^(\d{0,12})(\.\d{0,4})?$");
            if (!m.Success)
            {
                e.Handled = true; 
            }
        }

        /// <summary>
        /// 手机号码键盘输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtMoblie_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same prospective text as in txt6_KeyPress: the key is put in place of the current
            // selection.
            string str = txtMoblie.Text.Substring(0, txtMoblie.SelectionStart) + e.KeyChar.ToString() + txtMoblie.Text.Substring(txtMoblie.SelectionStart + txtMoblie.SelectionLength, txtMoblie.Text.Length - txtMoblie.SelectionStart - txtMoblie.SelectionLength);
            if ((e.KeyChar != ((char)Keys.Back)) && (Encoding.Default.GetByteCount(str) > _byteCount))
            {
                e.Handled = true;
                return;
            }

            if (e.KeyChar == 8)
            {
                return;
            }

            if (e.KeyChar > 128)
            {
                e.Handled = true;
                return;
            }
            // Only digits are accepted; the length is limited only by the byte check above.
            Match m = Regex.Match(str, @"^\d+$");
            if (!m.Success)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 间隔键盘输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            //阿拉伯数字
            string str = txtInterval.Text.Substring(0, txtInterval.SelectionStart) + e.KeyChar.ToString() + txtInterval.Text.Substring(txtInterval.SelectionStart + txtInterval.SelectionLength, txtInterval.Text.Length - txtInterval.SelectionStart - txtInterval.SelectionLength);
            // Same byte limit and backspace exemption as the other filters; the text checked is
            // the prospective text built on the line above.
            if ((e.KeyChar != ((char)Keys.Back)) && (Encoding.Default.GetByteCount(str) > _byteCount))
            {
                e.Handled = true;
                return;
            }

            if (e.KeyChar == 8)
            {
                return;
            }

            if (e.KeyChar > 128)
            {
                e.Handled = true;
                return;
            }
            // The interval accepts digits only, so decimals and signs are refused.
            Match m = Regex.Match(str, @"^\d+$");
            if (!m.Success)
            {
                e.Handled = true;
            }
        }

        #endregion

        #region event:btnSend_Click , IsValidMobileNo , btnSet_Click , txtNotePhone_KeyPress
        /// <summary>
        /// 发送事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSend_Click(object sender, System.EventArgs e)
        {
            // Fields are checked in screen order, and the first one that fails gets focus. No send
            // is tried until all three pass.
            if (string.IsNullOrEmpty(txtNoteTitle.Text.Trim()))
            {
                MessageBox.Show("发送主题不能为空！");
                txtNoteTitle.Focus();
                return;
            }

            // The phone number is checked after trimming, with the full pattern in
            // IsValidMobileNo.
            if (!IsValidMobileNo(txtNotePhone.Text.Trim()))
            {
                MessageBox.Show("请输入正确的手机号码！");
                txtNotePhone.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtNoteContent.Text.Trim()))
            {
                MessageBox.Show("发送内容不能为空！");
                txtNoteContent.Focus();
                return;
            }

            // The phone and content are taken from the boxes as typed, without the Trim used in
            // the checks above.
            string phone = this.txtNotePhone.Text.ToString();
            string content = this.txtNoteContent.Text.ToString();
            string messageStr = string.Empty;
            try
            {
                SendMessage sendMessage = new SendMessage();
                // The outcome text comes back through messageStr and is shown as is. Only a thrown
                // exception reaches the network-error message below.
                sendMessage.SendMessageByJxt(content, phone, out messageStr);
                MessageBox.Show(messageStr);
            }
            catch (Exception exception)
            {
                MessageBox.Show("发送失败，请检查网络连接是否通畅！" + exception.Message);
            }
        }

        /// <summary> 
        /// 验证手机号码 
        /// </summary> 
        /// <param name="MobileNo"></param> 
        /// <returns></returns> 
        public static bool IsValidMobileNo(String MobileNo)
        {
            // A leading 1, then the second-digit class, then nine digits. For example,
            // "13812345678" passes. Both the start and the end of the string are anchored.
            return Regex.IsMatch(MobileNo, @"^[1]+[3,5,7,8,9]+\d{9}$");
        }

        /// <summary>
        /// 设置事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSet_Click(object sender, System.EventArgs e)
        {
            // The settings group is always shown; the customer picker and its label are shown only
            // for multi-instance installs.
            groupBox1.Show();
            if (IsMultiline())
            {
                comboBox1.Visible = true;
                label27.Visible = true;
                return;
            }
            comboBox1.Visible = false;
            label27.Visible = false;
        }

        /// <summary>
        /// 接收号码键盘输入事件，只允许数字和退格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNotePhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only numeric characters and backspace pass; the full number is checked by
            // IsValidMobileNo when sending.
            if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
            {
                e.Handled = true;
                return;
            }
            e.Handled = false;
        }

        #endregion

        #region private: GetCoustName InitSelectList IsMultiline

        /// <summary>
        /// 读取客户简名
        /// </summary>
        private void GetCoustName()
        {
            string path;
            List<string> GUIDList;
            //清空
            comboBox1.Items.Clear();

            //判断产品类型
            string regPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\EVMETOR\\eShop\\5.0\\";
            // All four product subkey lists are read up front, but only the one matching
            // GlobalVar.AppCode is used below.
            List<string> GUIDList5 = SIRegEditor.GetRegistrySubList(regPath);
            string regPath1 = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\EVMETOR\\eWeight\\5.0\\";
            List<string> GUIDListW = SIRegEditor.GetRegistrySubList(regPath1);
            string regPath2 = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\EVMETOR\\eBeauty\\5.5\\";
            List<string> GUIDListB = SIRegEditor.GetRegistrySubList(regPath2);
            string regPath3 = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\EVMETOR\\CalteNo\\6.0\\";
            List<string> GUIDListY = SIRegEditor.GetRegistrySubList(regPath3);
            //返回值
            bool returnValue = false;


            // GuId is read from the MMSSETTINGS section of the config file next to the executable,
            // with "" as the default. It becomes the base of every registry path built below.
            GlobalVar.GuId = SIXmlEditor.GetXmlNode(Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "GuId", "");

            path = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + GlobalVar.GuId;
            // An 8-byte IntPtr means a 64-bit process, so the path switches to the Wow6432Node
            // view of the uninstall keys.
            if (IntPtr.Size == 8)
                path = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + GlobalVar.GuId;
            #region 产品处理
            //处理产品类型EShop
            if (GlobalVar.AppCode.ToLower() == "eshop5")
            {
                for (int i = 0; i < GUIDList5.Count; i++)
                {
                    // GUIDList is rebuilt on each pass and holds only the current subkey name.
                    GUIDList = new List<string>();
                    GUIDList.Add(GUIDList5[i]);
                    // Each subkey name is wrapped as ".{name}" after the GuId. Example: GuId "G"
                    // and subkey "abc" give "...\Uninstall\G.{abc}".
                    string path5 = path + ".{" + GUIDList[0] + "}";
                    if (SIRegEditor.IsRegKeyExists(path5, "CustomerName"))
                    {
                        // A key without a readable value yields " ", so the list can hold a blank
                        // entry.
                        comboBox1.Items.Add(SIRegEditor.GetRegistryKey(path5, "CustomerName", " "));
                        returnValue = true;
                    }
                }
            }
            //处理产品类型eWeight
            else if (GlobalVar.AppCode.ToLower() == "eweight5")
            {
                for (int i = 0; i < GUIDListW.Count; i++)
                {
                    GUIDList = new List<string>();
                    GUIDList.Add(GUIDListW[i]);
                    string path6 = path + ".{" + GUIDList[0] + "}";
                    if (SIRegEditor.IsRegKeyExists(path6, "CustomerName"))
                    {
                        comboBox1.Items.Add(SIRegEditor.GetRegistryKey(path6, "CustomerName", " "));
                        returnValue = true;
                    }
                }
            }
            //处理产品类型EBEAUTY5_5
            else if (GlobalVar.AppCode.ToLower() == EVMETOR.AutoMess.Model.Constant.ehop_EBEAUTY5_5_DB_Name)
            {
                for (int i = 0; i < GUIDListB.Count; i++)
                {
                    GUIDList = new List<string>();
                    GUIDList.Add(GUIDListB[i]);
                    string path7 = path + ".{" + GUIDList[0] + "}";
                    if (SIRegEditor.IsRegKeyExists(path7, "CustomerName"))
                    {
                        comboBox1.Items.Add(SIRegEditor.GetRegistryKey(path7, "CustomerName", " "));
                        returnValue = true;
                    }
                }
            }
            //处理产品类型CALTENO 
            else if (GlobalVar.AppCode.ToLower() == "calteno")
            {
                //处理扫描到的全局唯一标识符,查询 客户简名<REG_SZ> ,并且添加到客户简名复选框中
                for (int i = 0; i < GUIDListY.Count; i++)
                {
                    GUIDList = new List<string>();
                    GUIDList.Add(GUIDListY[i]);
                    string path8 = path + ".{" + GUIDList[0] + "}";
                    if (SIRegEditor.IsRegKeyExists(path8, "CustomerName"))
                    {
                        comboBox1.Items.Add(SIRegEditor.GetRegistryKey(path8, "CustomerName", " "));
                        returnValue = true;
                    }
                }
                // Only for CALTENO, the saved customer name is selected again. Contains is an
                // exact match, while the loop compares without case. If several items match, the
                // last one stays selected.
                if (comboBox1.Items.Count > 0 && !string.IsNullOrEmpty(GlobalVar.CustomerName))
                {
                    if (comboBox1.Items.Contains(GlobalVar.CustomerName))
                    {
                        for (int i = 0; i < comboBox1.Items.Count; i++)
                        {
                            if (comboBox1.Items[i].ToString().ToUpper().Equals(GlobalVar.CustomerName.ToUpper()))
                            {
                                comboBox1.SelectedIndex = i;
                            }
                        }
                    }
                }
            }
            //处理产品类型Other
            else
            {
                // Other products try suffixes 0 to 9 appended straight to the path, giving for
                // example "...\Uninstall\G3}" for GuId "G".
                for (int i = 0; i < 10; i++)
                {
                    string path8 = path + i.ToString() + "}";
                    if (SIRegEditor.IsRegKeyExists(path8, "CustomerName"))
                    {
                        comboBox1.Items.Add(SIRegEditor.GetRegistryKey(path8, "CustomerName", " "));
                        returnValue = true;
                    }
                }
            }
            #endregion
            // returnValue is set exactly when an item is added, so this branch runs when any
            // customer name was found. IsMiu is written as 1 here and is not reset on the hide
            // path below.
            if (comboBox1.Items.Count > 0)
            {
                //修改配置文件IsMiu值为1
                if (returnValue)
                {
                    SIXmlEditor.SetXmlNode(Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "IsMiu", "1");
                    comboBox1.Visible = true;
                    label27.Visible = true;
                    return;
                }
            }
            comboBox1.Visible = false;
            label27.Visible = false;
        }

        /// <summary>
        /// 产品类型选择
        /// </summary>
        private void InitSelectList()
        {
            // Fills the product combo with one ListItem per EProducts value: the enum description
            // as text, the numeric value as a string.
            ArrayList listAppName = new ArrayList();

            System.Web.UI.WebControls.ListItem m;
            // Iterating with int unboxes each enum value, which needs the enum's underlying type
            // to be int.
            foreach (int value in System.Enum.GetValues(typeof(EProducts)))
            {
                m = new System.Web.UI.WebControls.ListItem(Comm.EnumHelper.GetEnumDescription((EProducts)value), value.ToString());
                listAppName.Add(m);
            }
            // The old items are cleared before binding the new list as DataSource.
            cbbAppName.Items.Clear();
            cbbAppName.DataSource = listAppName;
        }

        /// <summary>
        /// 选择查询执行路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen customer becomes global state read elsewhere, and the title shows it so
            // the user can see which instance is targeted.
            GlobalVar.CustomerName = comboBox1.Text;
            this.Text = "微信通，当前客户[" + GlobalVar.CustomerName + "]";
        }

        /// <summary>
        /// 是否多实例客户端
        /// </summary>
        /// <returns></returns>
        private bool IsMultiline()
        {
            // Any one of the six substrings anywhere in the startup path counts, and the match is
            // case-sensitive. Example: "D:\App\ES01" returns true.
            string regPath = Application.StartupPath.Trim();
            return regPath.Contains("BF") || regPath.Contains("ES") || regPath.Contains("EW") || regPath.Contains("WT") || regPath.Contains("EY")|| regPath.Contains("EF");
        }
        #endregion

        private void btnjici_Click(object sender, EventArgs e)
        {
            // A new selector form is created per click, so each instance gets exactly one handler.
            // The handler is attached before the modal ShowDialog so the chosen text arrives while
            // the dialog is open.
            frmSelectMsg frmInput = new frmSelectMsg();
            //遍历窗口出来的消息
            frmInput.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventjici);
            frmInput.ShowDialog();
        }
        private void frmInput_DataArrivalEventjici(string msg)
        {
            // Replaces the whole box with the chosen text instead of inserting at the caret; the
            // other handlers below do the same for their boxes.
            txtjici1.Text = msg;
        }

        private void btnjicicz_Click(object sender, EventArgs e)
        {
            // Same pattern as btnjici_Click, but the result goes to txtjicicz.
            frmSelectMsg frmInput = new frmSelectMsg();
            //遍历窗口出来的消息
            frmInput.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventjicicz);
            frmInput.ShowDialog();
        }
        private void frmInput_DataArrivalEventjicicz(string msg)
        {
            txtjicicz.Text = msg;
        }

        private void btnfanli_Click(object sender, EventArgs e)
        {
            // Same modal selector pattern; the result goes to txtfanli.
            frmSelectMsg frmInput = new frmSelectMsg();
            //遍历窗口出来的消息
            frmInput.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventfanli);
            frmInput.ShowDialog();
        }
        private void frmInput_DataArrivalEventfanli(string msg)
        {
            txtfanli.Text = msg;
        }

        private void btnEdit13_Click(object sender, EventArgs e)
        {
            // Same modal selector pattern; the result goes to txtEdit13.
            frmSelectMsg frmInput = new frmSelectMsg();
            //遍历窗口出来的消息
            frmInput.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEvent13);
            frmInput.ShowDialog();
        }
        private void frmInput_DataArrivalEvent13(string msg)
        {
            txtEdit13.Text = msg;
        }

        private void btnjc_Click(object sender, EventArgs e)
        {
            // Same modal selector pattern; the result goes to txtjc.
            frmSelectMsg frmInput = new frmSelectMsg();
            //遍历窗口出来的消息
            frmInput.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventjc);
            frmInput.ShowDialog();
        }
        private void frmInput_DataArrivalEventjc(string msg)
        {
            txtjc.Text = msg;
        }

        private void btnqh_Click(object sender, EventArgs e)
        {
            // Same modal selector pattern; the result goes to txtqh.
            frmSelectMsg frmInput = new frmSelectMsg();
            //遍历窗口出来的消息
            frmInput.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventqh);
            frmInput.ShowDialog();
        }
        private void frmInput_DataArrivalEventqh(string msg)
        {
            txtqh.Text = msg;
        }

        private void btnth_Click(object sender, EventArgs e)
        {
            // Same modal selector pattern; the result goes to txtth.
            frmSelectMsg frmInput = new frmSelectMsg();
            //遍历窗口出来的消息
            frmInput.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventth);
            frmInput.ShowDialog();
        }
        private void frmInput_DataArrivalEventth(string msg)
        {
            txtth.Text = msg;
        }

        private void rdoMessWX_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            // The option shows only while the radio named rdoMessWX is checked. Any other radio,
            // or unchecking it, hides the option.
            if (rdb.Checked && rdb.Name == "rdoMessWX")
            {
                cbOnlySendWx.Visible = true;
            }
            else
            {
                cbOnlySendWx.Visible = false;
                // Unchecking as well as hiding keeps a hidden option from staying set.
                cbOnlySendWx.Checked = false;
            }
        }

        private void btnVipGrade_Click(object sender, EventArgs e)
        {
            // Same modal selector pattern; the result goes to txtVipGrade.
            frmSelectMsg frmInput = new frmSelectMsg();
            //遍历窗口出来的消息
            frmInput.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventvipGrade);
            frmInput.ShowDialog();
        }

        private void frmInput_DataArrivalEventvipGrade(string msg)
        {
            txtVipGrade.Text = msg;
        }

        private void btnVipStoredExpireWarn_Click(object sender, EventArgs e)
        {
            // Same modal selector pattern; the result goes to txtVipStoredExpireWarnContent.
            frmSelectMsg frmInput = new frmSelectMsg();
            //遍历窗口出来的消息
            frmInput.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventVipStoredExpireWarnContent);
            frmInput.ShowDialog();
        }

        private void frmInput_DataArrivalEventVipStoredExpireWarnContent(string msg)
        {
            txtVipStoredExpireWarnContent.Text = msg;
        }

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the components container; the base form then frees
            // its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
