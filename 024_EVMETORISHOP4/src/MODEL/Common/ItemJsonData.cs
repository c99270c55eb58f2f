using System;

namespace EVMETOR.ISHOP4.MODEL.Common
{
    /// <summary>
    /// One cell of a sheet grid as the page's script sends it (JSON): the row, the column and the text.
    /// </summary>
    [Serializable]
    public class ItemJsonData
    {
        public int rowIndex { get; set; }

        public string colName { get; set; }

        public string value { get; set; }
    }
}
