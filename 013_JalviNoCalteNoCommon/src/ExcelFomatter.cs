using NPOI.SS.UserModel;
using System;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// Custom Excel column formatters.
    /// </summary>
    /// <param name="v">Cell value.</param>
    /// <param name="row">Value Row AKA rowManager.</param>
    /// <returns>Cell output text.</returns>
    public delegate Object ExcelColumnFormatter(object v, object row = null);
}
