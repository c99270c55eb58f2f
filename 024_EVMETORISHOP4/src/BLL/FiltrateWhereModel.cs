using System;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 过滤条件: one line of a page's filter (column Text, operator Expression, Value, the column's Format,
    /// and the AND/OR joining it to the next line), read from the filter page's JSON.
    /// </summary>
    [Serializable]
    public class FiltrateWhereModel
    {
        public string Text { get; set; }

        public string Value { get; set; }

        public string Format { get; set; }

        public string Expression { get; set; }

        public string _condition;

        public string Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }
    }
}
