using System.Windows.Forms;

namespace EVMETOR.ExControls.UControl
{
    /// <summary>
    /// 面板: a panel of the main form's tool area.
    /// </summary>
    public class PanelEx : Panel
    {
    }
}

namespace iShopFSMini.Window.Forms
{
    /// <summary>
    /// 商品表格 of the main form.
    /// </summary>
    public class MyDataGridView : DataGridView
    {
    }
}

namespace RibbonStyle
{
    /// <summary>
    /// 功能按钮 of the main form's tool bar. A click on its arrow (the right edge) opens its
    /// ContextMenuStrip below it (the import menu, the template list); elsewhere it clicks.
    /// </summary>
    public class RibbonMenuButton : Button
    {
        private const int ArrowWidth = 16;

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (mevent.Button == MouseButtons.Left && ContextMenuStrip != null && mevent.X >= Width - ArrowWidth)
            {
                ContextMenuStrip.Show(this, 0, Height);
                return;
            }
            base.OnMouseUp(mevent);
        }

        protected override void OnClick(System.EventArgs e)
        {
            if (ContextMenuStrip == null || PointToClient(MousePosition).X < Width - ArrowWidth)
                base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (ContextMenuStrip != null)
                TextRenderer.DrawText(pevent.Graphics, "▼", Font, new System.Drawing.Rectangle(Width - ArrowWidth, 0, ArrowWidth, Height), ForeColor);
        }
    }
}
