using System.Collections.Generic;
using System.Data;
using JalviNo.CalteNo.Common;

namespace EVMETOR.Common.Common
{
    /// <summary>
    /// 转换: table rows onto models, a column onto the property of the same name (SIConverter's).
    /// </summary>
    public static class Convertor
    {
        public static IList<T> DataTableToList<T>(DataTable dt) where T : new()
        {
            return SIConverter.ConvertToModel<T>(dt);
        }
    }
}
