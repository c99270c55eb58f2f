using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PubShopPos
{
    /// <summary>
    /// 等待框：显示提示文字，在后台线程执行 work，执行完毕自动关闭
    /// </summary>
    public class FrmWaitingBox : Form
    {
        private readonly EventHandler _work;

        public FrmWaitingBox(EventHandler work, string text)
        {
            _work = work;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Size = new Size(360, 80);
            Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle });
            Shown += (s, e) => new Thread(() =>
            {
                try { _work(this, EventArgs.Empty); }
                finally { BeginInvoke(new Action(Close)); }
            }) { IsBackground = true }.Start();
        }
    }
}
