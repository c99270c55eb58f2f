/*
 * A Label whose constructor registers it with a container, so disposing the container disposes the
 * label.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace EVMETOR.BaseFW.UControl
{
    /// <summary>
    /// 扩展标签控件
    /// </summary>
    public class LabelEx : Label
    {
        public LabelEx(IContainer container)
        {
            container.Add(this);
        }
    }
}
