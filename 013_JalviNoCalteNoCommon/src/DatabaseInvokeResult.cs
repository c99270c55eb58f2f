/*
 * Plain data holders with no behaviour. One class pairs a list of output parameters with untyped
 * data and info. The others describe a schema as nested names: a set holds named tables, and each
 * table carries an empty flag and columns that have a type name and a nullability flag.
 */
using JalviNo.CalteNo.Common;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Common
{
    public class DatabaseInvokeResult
    {
        public List<ScriptParameter> OutParameters { get; set; }

        public object Data { get; set; }

        public object Info { get; set; }
    }

    public class DataSetInfo
    {
        public string Name { get; set; }
        public List<DataTableInfo> Tables { get; set; }
    }
    public class DataTableInfo
    {
        public string Name { get; set; }
        public List<ColumnInfo> Columns { get; set; }
        public bool IsEmpty { get; set; }
    }
    public class ColumnInfo
    {
        public string Name { get; set; }
        public string TypeName { get; set; }
        public bool Nullable { get; set; }
    }
}
