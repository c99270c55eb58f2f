using System.Collections.Generic;

namespace iShopFsMini.Printe
{
    /// <summary>
    /// 打印模板: one label (Body) repeated PrintColNums across and PrintRowNums down a page.
    /// Sizes in pixels at 96 dpi, PrintWidth and PrintMidNums in millimetres.
    /// </summary>
    public class Repeater
    {
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 打印机: the Windows printer of this template; empty takes the print setting's.
        /// </summary>
        public string PrintName { get; set; } = string.Empty;

        /// <summary>
        /// 间隔: above 0 a blank label follows each printed one.
        /// </summary>
        public int PrintNums { get; set; }

        /// <summary>
        /// 旋转角度 of the page (0, 90, 180, 270).
        /// </summary>
        public int RotationAngles { get; set; }

        /// <summary>
        /// 上边距 above each label.
        /// </summary>
        public int Top { get; set; }

        public int PrintRowNums { get; set; } = 1;
        public int PrintColNums { get; set; } = 1;

        /// <summary>
        /// 标签间距 (mm) between labels.
        /// </summary>
        public float PrintMidNums { get; set; }

        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public RepeaterBody Body { get; set; } = new RepeaterBody();
    }

    /// <summary>
    /// 标签: its size and the items printed on it.
    /// </summary>
    public class RepeaterBody
    {
        public int Width { get; set; } = 300;
        public int Height { get; set; } = 150;

        /// <summary>
        /// 纸宽 (mm).
        /// </summary>
        public float PrintWidth { get; set; } = 80;

        public List<ReapteHeadItem> ReapteHeadItems { get; set; } = new List<ReapteHeadItem>();
    }

    /// <summary>
    /// 标签项: a text, a data field (with an optional caption before it) or a barcode, at X/Y.
    /// </summary>
    public class ReapteHeadItem
    {
        /// <summary>
        /// 项目名称, e.g. 零售价信息.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 数据列 of the print data set; empty prints only Text.
        /// </summary>
        public string Field { get; set; } = string.Empty;

        public string Text { get; set; } = string.Empty;
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; } = 200;
        public int Height { get; set; } = 20;
        public float FontSize { get; set; } = 9;
        public bool Bold { get; set; }
        public bool IsBarcode { get; set; }

        /// <summary>
        /// 小数位 of a price.
        /// </summary>
        public int PointDigit { get; set; } = 2;
    }
}
