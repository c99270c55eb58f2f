using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalviNo.CalteNo.Transfer
{
    /// <summary>
    /// The form's buttons. They draw their caption themselves, so the designer gives them a
    /// transparent ForeColor; the designer creates them in its component container, so they are
    /// disposed with the form.
    /// </summary>
    public class ButtonEx : Button
    {
        public ButtonEx(IContainer container)
        {
            container.Add(this);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A disabled button's caption is already drawn grey by the base class.
            if (Enabled)
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
