/*
 * Runs a borderless main menu window that opens feature modules through a MainPresenter created
 * with this form as its view. The presenter's InitModules runs on load and again before each tile
 * click. SetModules stores the list of names that can be opened. Tile clicks go through FunClick,
 * which checks a per-feature permission character in AppInfo.GrantStr and then that the module
 * name is in the stored list before asking the presenter to load it. The form also trims its
 * corners into a clipped region on first paint, can be dragged by its title panel, and asks for
 * confirmation before closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using iShopFSMini.Infrastructure;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace iShopFSMini.Main
{
    public partial class MainForm : Form, IPluginView
    {
        public MainForm()
        {
            InitializeComponent();

            // The presenter is built after InitializeComponent so that the view it receives
            // already has its controls.
            mPresenter = new MainPresenter(this);
        }

        private MainPresenter mPresenter;

        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Paint += new PaintEventHandler(RoundcornerForm_Paint);
            try
            {
                mPresenter.InitModules();

                // The status label is set only if InitModules does not throw; any exception is
                // shown in full in a message box and loading continues.
                lbStatus.Text = string.Format("{0} [{1}]", AppInfo.OperName, AppInfo.OperId);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }


            string sysParm = SIXmlEditor.GetXmlNode(Application.StartupPath + "\\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "");

            // When BranchNo is not "0000", the password tile is hidden and the row closes the gap.
            // Item input moves into storage's old slot, then storage moves into the password slot.
            // Storage must move second, or item input would copy its new position and both tiles
            // would overlap.
            if ("0000" != AppInfo.BranchNo)
            {
                picUpVipPwd.Visible = lblUpdateVipPwd.Visible = false;
                picItemInput.Location = new Point(picStorage.Location.X, picStorage.Location.Y);
                lblItemInput.Location = new Point(lblStorage.Location.X, lblStorage.Location.Y);
                picStorage.Location = new Point(picUpVipPwd.Location.X, picUpVipPwd.Location.Y);
                lblStorage.Location = new Point(lblUpdateVipPwd.Location.X, lblUpdateVipPwd.Location.Y);

            }
            // The auto-print tile and its label appear only when AppInfo.AutoPrint is true.
            picAutoPrint.Visible = AppInfo.AutoPrint ? true : false;
            lb_auto_print.Visible = AppInfo.AutoPrint ? true : false;

            setVersion();
        }


        private void MainMenuView_ItemActivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stays null until SetModules is called; FunClick and picAutoPrint_Click call Contains on
        /// it.
        /// </summary>
        private List<string> moduleNames;
        #region IMainView 成员

        public void SetModules(List<string> moduleNames)
        {
            this.moduleNames = moduleNames;
        }

        public void ShowModules()
        {
        }

        #endregion

        /// <summary>
        /// Cleared after the first paint, so the region is built once from the form's size at that
        /// moment and is not rebuilt if the form is later resized.
        /// </summary>
        private bool _isDraw = true;

        /// <summary>
        /// Builds a 20-point polygon that cuts a one-pixel step off each corner. With roundWith 2
        /// and a width of 537, the top edge runs from (2,0) to (535,0), then steps through (535,1),
        /// (536,1) and (536,2) to (537,2).
        /// </summary>
        private void RoundcornerForm_Paint(object sender, PaintEventArgs e)
        {
            if (_isDraw)
            {
                List<Point> pointList = new List<Point>();
                int roundWith = 2;
                int formWith = this.Width, formHeight = this.Height;

                pointList.Add(new Point(0, roundWith));               //左上角
                pointList.Add(new Point(roundWith - 1, roundWith));
                pointList.Add(new Point(roundWith - 1, roundWith - 1));
                pointList.Add(new Point(roundWith, roundWith - 1));
                pointList.Add(new Point(roundWith, 0));

                pointList.Add(new Point(formWith - roundWith, 0));     //右上角 
                pointList.Add(new Point(formWith - roundWith, roundWith - 1));
                pointList.Add(new Point(formWith - roundWith + 1, roundWith - 1));
                pointList.Add(new Point(formWith - roundWith + 1, roundWith));
                pointList.Add(new Point(formWith, roundWith));

                pointList.Add(new Point(formWith, formHeight - roundWith));      //右下角
                pointList.Add(new Point(formWith - roundWith + 1, formHeight - roundWith));
                pointList.Add(new Point(formWith - roundWith + 1, formHeight - roundWith + 1));
                pointList.Add(new Point(formWith - roundWith, formHeight - roundWith + 1));
                pointList.Add(new Point(formWith - roundWith, formHeight));

                pointList.Add(new Point(roundWith, formHeight));      //左下角
                pointList.Add(new Point(roundWith, formHeight - roundWith + 1));
                pointList.Add(new Point(roundWith - 1, formHeight - roundWith + 1));
                pointList.Add(new Point(roundWith - 1, formHeight - roundWith));
                pointList.Add(new Point(0, formHeight - roundWith));

                Point[] point = pointList.ToArray();
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                path.AddPolygon(point);
                this.Region = new System.Drawing.Region(path);
            }

            _isDraw = false;
        }

        #region 窗体移动
        /// <summary>
        /// Pointer position inside pnTitle at the moment the button was pressed.
        /// </summary>
        int _x, _y;
        bool _isMove;

        private void pnTitle_MouseDown(object sender, MouseEventArgs e)
        {
            _isMove = true;
            _x = e.Location.X;
            _y = e.Location.Y;
            this.Cursor = Cursors.Default;
        }

        private void pnTitle_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Default;
            _isMove = false;
            _x = e.X;
            _y = e.Y;
        }

        private void pnTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isMove)
            {
                // e.X and e.Y are relative to the panel, which moves with the form. Shifting the
                // form by the pointer's offset from the grab point keeps that point under the
                // cursor.
                this.Left = this.Left + e.X - _x;
                this.Top = this.Top + e.Y - _y;
            }
        }
        #endregion

        //操作
        #region 状态
        private void picStatus_MouseEnter(object sender, EventArgs e)
        {
            PictureBox pic = sender as PictureBox;
            if (null == pic)
            {
                return;
            }

            // The minimize and close boxes have no image except while hovered; MouseLeave sets
            // them back to null, so they show only the background until the pointer is over them.
            if (picMin == pic)
            {
                pic.Image = Properties.Resources.main_min;
            }
            else if (picClose == pic)
            {
                pic.Image = Properties.Resources.main_close;
            }
        }

        private void picStatus_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pic = sender as PictureBox;
            if (null == pic)
            {
                return;
            }

            if (picMin == pic)
            {
                pic.Image = null;
            }
            else if (picClose == pic)
            {
                pic.Image = null;
            }
        }

        private void picStatus_Click(object sender, EventArgs e)
        {
            PictureBox pic = sender as PictureBox;
            if (null == pic)
            {
                return;
            }

            if (picMin == pic)
            {
                // Closing through picClose still passes through MainForm_FormClosing, so the user
                // is asked to confirm.
                WindowState = FormWindowState.Minimized;
            }
            else if (picClose == pic)
            {
                this.Close();
            }
        }
        #endregion
        #region 主导航
        private void picCardMake_Click(object sender, EventArgs e)
        {
            FunClick(0, "会员发卡");
        }

        private void picStorage_Click(object sender, EventArgs e)
        {
            FunClick(1, "储值卡充值");
        }

        private void picBarTag_Click(object sender, EventArgs e)
        {
            FunClick(2, "条码标签");
        }

        private void picPriTag_Click(object sender, EventArgs e)
        {
            FunClick(3, "价格标签");
        }

        private void picUpTag_Click(object sender, EventArgs e)
        {
            FunClick(4, "挂牌标签");
        }

        /// <summary>
        /// ringIndex selects a character of GrantStr: 0 card issue, 1 stored value, 2 barcode tag,
        /// 3 price tag, 4 hang tag, 5 item input, 6 card password. Strings shorter than 7
        /// characters return silently. For GrantStr "1101111", index 2 is '0', so the barcode tag
        /// is refused. A permitted title that is not in moduleNames reports a load failure instead
        /// of loading.
        /// </summary>
        private void FunClick(int ringIndex, string funcTitle)
        {
            mPresenter.InitModules();
            char[] grant = AppInfo.GrantStr.ToCharArray();
            if (grant.Length < 7)
            {
                return;
            }

            if (grant[ringIndex].Equals('0'))
            {
                MessageBox.Show("抱歉您没有权限，请联系管理员！", AppInfo.AppName);
                return;
            }

            if (!moduleNames.Contains(funcTitle))
            {
                MessageBox.Show($"{funcTitle}窗口加载失败！", AppInfo.AppName);
                return;
            }
            mPresenter.LoadModuleByName(funcTitle);

        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ends the whole application, including any other open windows, once this form has
            // closed.
            Application.Exit();
        }

        #endregion

        private void picItemInput_Click(object sender, EventArgs e)
        {
            FunClick(5, "商品录入");
        }

        private void picUpVipPwd_Click(object sender, EventArgs e)
        {
            FunClick(6, "卡密码管理");
        }

        private void pnTitle_Paint(object sender, PaintEventArgs e)
        {

        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult rs = MessageBox.Show("确认退出？", "示例eShop辅助工具", MessageBoxButtons.YesNo);
            // Any answer other than Yes cancels the close.
            e.Cancel = !(rs == DialogResult.Yes);
        }

        private void setVersion()
        {
            string version = "V20190923";
            // The label shows whatever GetVersion returns, replacing the literal above.
            version = GetVersion();
            label1.Text = string.Format("版本：{0}", version);
        }
        /// <summary>
        /// Reads the Comments field of the entry assembly's file version resource, not its version
        /// number. An empty Comments field leaves only the label prefix.
        /// </summary>
        public static string GetVersion()
        {
            var assembly = Assembly.GetEntryAssembly();
            var fileInfo = new FileInfo(assembly.Location);
            var verInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
            return verInfo.Comments;
        }
        /// <summary>
        /// Unlike the other tiles, this checks only the module list and not a GrantStr permission
        /// character.
        /// </summary>
        private void picAutoPrint_Click(object sender, EventArgs e)
        {

            string title = "自动打印服务";
            if (!moduleNames.Contains(title))
            {
                MessageBox.Show($"{title}窗口加载失败！", AppInfo.AppName);
                return;
            }
            mPresenter.LoadModuleByName(title);
        }
    }
}
