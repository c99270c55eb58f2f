using System;
using System.Data;

namespace EVMETOR.WebControl
{
    /// <summary>
    /// 单元格编辑事件参数: one cell of a GridViewEx changed by the user. CurrentRow is its DtSource row, which
    /// already holds the new value under ColumnName; OldValue is the value before. Cancel puts the old value
    /// back; BreakNow leaves the other cells changed in the same post unprocessed (the handler rebound the grid).
    /// </summary>
    public class GridViewCellEventArgs : EventArgs
    {
        public GridViewCellEventArgs(DataRow currentRow, string columnName, int columnIndex, int rowIndex, object oldValue)
        {
            CurrentRow = currentRow;
            ColumnName = columnName;
            ColumnIndex = columnIndex;
            RowIndex = rowIndex;
            OldValue = oldValue;
        }

        public DataRow CurrentRow { get; private set; }
        public string ColumnName { get; private set; }
        public int ColumnIndex { get; private set; }
        public int RowIndex { get; private set; }
        public object OldValue { get; private set; }
        public bool Cancel { get; set; }
        public bool BreakNow { get; set; }
    }
}
