/*
 * Attribute that carries one column name string, fixed by its constructor and readable but not
 * settable from outside the class.
 */
using System;

namespace JalviNo.CalteNo.Infrastructure.Attributes
{
    /// <summary>
    /// 表字段
    /// </summary>
    public class TableFiledAttribute : Attribute
    {
        public string ColName
        {
            get;
            private set;
        }

        public TableFiledAttribute(string colName)
        {
            ColName = colName;
        }
    }
}
