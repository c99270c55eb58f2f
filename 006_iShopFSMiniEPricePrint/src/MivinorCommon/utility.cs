using System;

namespace MivinorCommon
{
    public class utility
    {
        /// <summary>
        /// 取有效值: the value converted to the type, or the default when it is null, DBNull or
        /// does not convert. Strings come back trimmed.
        /// </summary>
        public static object GetValidateData(TypeCode typeCode, object value, object defaultValue)
        {
            if (value == null || value == DBNull.Value)
                return defaultValue;
            try
            {
                object result = Convert.ChangeType(value, typeCode);
                return result is string ? ((string)result).Trim() : result;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
