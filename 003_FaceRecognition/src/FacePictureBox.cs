/*
 * PictureBox that carries a face record and a selection flag, and while selected draws a one-pixel
 * border in BorderColor over the picture on each paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FaceRecognition.Model;

namespace FaceRecognition
{
    /// <summary>
    /// 增加属性设置的PictureBox控件
    /// </summary>
    public class FacePictureBox : PictureBox
    {
        /// <summary>
        /// 当前控件是否为选中状态
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// 当前控件绑定的人脸数据
        /// </summary>
        public FaceData CurrentData { get; set; }

        /// <summary>
        /// 边框颜色变量设置
        /// </summary>
        Color borderColor = Color.Empty;

        /// <summary>
        /// 边框颜色设置
        /// </summary>
        [Browsable(true)]
        public Color BorderColor
        {
            get { return this.borderColor; }
            set { borderColor = value; }
        }

        /// <summary>
        /// 重写绘制事件
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Any error while painting is swallowed, so it never propagates out of OnPaint.
            try
            {
                base.OnPaint(pe);
                // Changing IsSelected or BorderColor does not repaint the control; the border
                // appears or vanishes on the next paint.
                if (IsSelected)
                {
                    using (Pen pen = new Pen(borderColor))
                    {
                        // Inset by one pixel so the outline stays inside the control: for a 100×80
                        // box it runs from (1,1) to (99,79).
                        pe.Graphics.DrawRectangle(pen, new Rectangle(1, 1, this.Width - 2, this.Height - 2));
                    }
                }
            }
            catch
            { }
        }
    }
}
