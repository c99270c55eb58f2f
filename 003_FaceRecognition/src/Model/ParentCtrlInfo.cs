/*
 * Stores a child window's position and size as a Point and a Size. Both start as Empty (zero) and
 * are exposed through plain get/set properties with no layout logic.
 */
using System.Drawing;

namespace FaceRecognition.Model
{
    /// <summary>
    /// 此类用于存储当前在系统主界面上显示的子窗体位置尺寸。嵌入式开发没有动态调整位置尺寸的能力而撰写，不建议其它场合使用。
    /// </summary>
    public class ParentCtrlInfo
    {
        Point _locatoion = Point.Empty;
        /// <summary>
        /// 存储一个Point信息
        /// </summary>
        public Point Locatoion
        {
            get { return _locatoion; }
            set { _locatoion = value; }
        }
        Size _size = Size.Empty;
        /// <summary>
        /// 存储一个Size信息
        /// </summary>
        public Size Size
        {
            get { return _size; }
            set { _size = value; }
        }
    }
}
