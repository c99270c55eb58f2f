/*
 * Static helpers used across the program. They read and write key/value settings in two stores,
 * the system parameters through SYSSystemDal and the message templates through MessSystemDal. They
 * also look up card IDs by mobile number, split '/'-separated setting values, and convert loosely
 * typed values such as DataRow cells into numbers, strings and dates. Each data call creates its
 * own DAL object, so no state is kept between calls. Most converters treat null, DBNull and the
 * empty string as missing and return the caller's default.
 */
using System;

namespace EVMETOR.AutoMess
{
    public static class SIGfunc
    {
        #region 通过变量名获取参数
        /// <param name="varId">变量ID</param>
        /// <returns>返回变量值</returns>
        public static string GetSysParm(string varId, string defaultValue)
        {
            // A missing row or empty value gives defaultValue; a value of only spaces is not empty
            // and comes back as "" after Trim. Exceptions from the DAL are not caught here.
            SYSSystemDal systemDal = new SYSSystemDal();
            t_sys_system model = systemDal.GetModel(varId);

            if (model == null)
                return defaultValue;
            if (string.IsNullOrEmpty(model.sys_var_value))
                return defaultValue;

            return model.sys_var_value.Trim();
        }
        #endregion

        #region 设置系统参数
        public static bool SetSysParm(string varId, string parm)
        {
            try
            {
                // Insert-or-update: the trimmed id also serves as the name, and any exception,
                // including a null varId or parm, is reported as false.
                SYSSystemDal systemDal = new SYSSystemDal();

                t_sys_system model = new t_sys_system();
                model.sys_var_id = varId.Trim();
                model.sys_var_value = parm.Trim();
                model.sys_var_name = model.sys_var_id;
                if (systemDal.Exists(varId))
                {
                    systemDal.Update(model);
                }
                else
                {
                    systemDal.Insert(model);
                }
            }
            catch(Exception)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region "消息模板"
        /// <param name="varId">变量ID</param>
        /// <returns>返回变量值</returns>
        public static string GetMessSysParm(string varId, string defaultValue)
        {
            try
            {
                // Unlike GetSysParm, any exception from the template store is swallowed and
                // defaultValue returned.
                MessSystemDal systemDal = new MessSystemDal();
                mess_t_sys_system model = systemDal.GetModel(varId);

                if (model == null)
                    return defaultValue;
                if (string.IsNullOrEmpty(model.sys_var_value))
                    return defaultValue;

                return model.sys_var_value.Trim();
            }
            catch (Exception)
            {  
            }
            return defaultValue;
        }

        public static bool SetMessSysParm(string varId, string parm)
        {
            try
            {
                // Same insert-or-update as SetSysParm, against the message-template store.
                MessSystemDal systemDal = new MessSystemDal();

                mess_t_sys_system model = new mess_t_sys_system();
                model.sys_var_id = varId.Trim();
                model.sys_var_value = parm.Trim();
                model.sys_var_name = model.sys_var_id;
                if (systemDal.Exists(varId))
                {
                    systemDal.Update(model);
                }
                else
                {
                    systemDal.Insert(model);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region 判断手机号码是否存在
        /// <summary>
        /// 判断手机号码是否存在
        /// </summary>
        /// <param name="mobile">手机号码</param>
        public static bool IsBindMobile(string mobile)
        {
            try
            {
                // A failing lookup returns false, the same answer as a number that is not bound.
                SYSSystemDal systemDal = new SYSSystemDal();
                return systemDal.IsBindMobile(mobile);
            }
            catch (Exception)
            {
                return false; 
            }
        }
        /// <summary>
        /// 通过手机号获收会员ID
        /// </summary>
        public static string GetCardIDByMobile(string mobile)
        {
            try
            {
                // Errors in the lookup yield an empty string.
                SYSSystemDal systemDal = new SYSSystemDal();
                return systemDal.GetCardIDByMobile(mobile);
            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion

        #region 系统机读取参数值分解
        public static string[] ResolveSysValue(string value)
        {
            try
            {
                // Null or empty input gives null rather than an empty array; otherwise empty
                // pieces are dropped, e.g. "a//b/" gives ["a", "b"].
                if (string.IsNullOrEmpty(value))
                    return null;
                return value.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch
            {
                return null;
            }
        }
        #endregion




        #region 数据转换
        /// <summary>
        /// obj转int
        /// </summary>
        /// <param name="obj">参数</param>
        public static int TryInt(object obj)
        {
            return TryInt(obj, 0);
        }


        /// <summary>
        /// obj转int
        /// </summary>
        public static int TryInt(object obj, int defInt)
        {
            int tmpInt = 0;

            // Missing means null, DBNull or exactly the empty string; text of only spaces reaches
            // the parser, fails there and so also yields defInt.
            if (obj == null || obj == DBNull.Value || obj.Equals(String.Empty))
            {
                return defInt;
            }

            // Currency signs ￥ and $ are removed first, so "￥12" parses as 12.
            obj = obj.ToString().Replace("￥", "").Replace("$", "");

            // Examples: "12.9" gives 12 and "-3.7" gives -3; "3000000000.5" truncates to
            // 3000000000, which is too large for int and so returns defInt.
            if (obj.ToString().Contains("."))
            {
                // Text with a decimal point is parsed as decimal and truncated toward zero; text
                // that does not parse is left as is and falls back to the default below.
                decimal tmpDec;
                if (decimal.TryParse(obj.ToString(), out tmpDec))
                {
                    obj = decimal.Truncate(tmpDec);
                }
            }

            // Text that int.TryParse rejects falls back to the default.
            if (int.TryParse(obj.ToString(), out   tmpInt))
            {
                return tmpInt;
            }


            return defInt;
        }


        public static long TryLong(object obj)
        {
            return TryLong(obj, 0);
        }


        /// <summary>
        /// Same steps as TryInt but parsing to Int64, so "3000000000.5" gives 3000000000; the
        /// default is taken as an int and widened.
        /// </summary>
        public static long TryLong(object obj, int defLong)
        {
            long tmpInt = 0;
            if (obj == null || obj == DBNull.Value || obj.Equals(String.Empty))
            {
                return defLong;
            }

            obj = obj.ToString().Replace("￥", "").Replace("$", "");

            if (obj.ToString().Contains("."))
            {
                decimal tmpDec;
                if (decimal.TryParse(obj.ToString(), out tmpDec))
                {
                    obj = decimal.Truncate(tmpDec);
                }
            }

            if (Int64.TryParse(obj.ToString(), out   tmpInt))
            {
                return tmpInt;
            }
            return defLong;
        }


        /// <summary>
        /// obj转decimal
        /// </summary>
        public static decimal TryDec(object obj)
        {
            return TryDec(obj, 0);
        }


        /// <summary>
        /// obj转decimal
        /// </summary>
        public static decimal TryDec(object obj, decimal defDec)
        {
            decimal tmpdec = 0;
            if (obj == null || obj == DBNull.Value || obj.Equals(String.Empty))
            {
                return defDec;
            }

            obj = obj.ToString().Replace("￥", "").Replace("$", "");

            // Unlike TryInt and TryLong there is no truncation: "￥12.50" gives 12.50, parsed under
            // the current culture.
            if (decimal.TryParse(obj.ToString(), out   tmpdec))
            {
                return tmpdec;
            }

            return defDec;
        }


        /// <summary>
        /// obj转double
        /// </summary>
        public static double TryDou(object obj, double defDou)
        {
            double tmpdec = 0;
            if (obj == null || obj == DBNull.Value || obj.Equals(String.Empty))
            {
                return defDou;
            }

            obj = obj.ToString().Replace("￥", "").Replace("$", "");

            // Text that double.TryParse rejects gives defDou.
            if (double.TryParse(obj.ToString(), out   tmpdec))
            {
                return tmpdec;
            }

            return defDou;
        }


        /// <summary>
        /// obj转string
        /// </summary>
        /// <param name="obj">参数</param>
        public static string TryStr(object obj)
        {
            return TryStr(obj, string.Empty);
        }
        /// <summary>
        /// 获取字符串
        /// </summary>
        public static string TryStrWithFormat(object obj,string format)
        {
            if (Equals(obj,DBNull.Value) || obj==null)
            {
                return string.Empty;
            }
            string result = obj.ToString();
            // Only a boxed decimal uses format, e.g. 12.5m with "0.00" gives "12.50"; every other
            // type ignores format and uses ToString.
            if (obj.GetType()==typeof(Decimal))
            {
                result = Convert.ToDecimal(obj).ToString(format);
            }
            return result;
        }

        /// <summary>
        /// obj转string
        /// </summary>
        /// <param name="obj">参数</param>
        /// <param name="defstr">转换失败默认值</param>
        public static string TryStr(object obj, string defstr)
        {
            // Only null and DBNull are replaced by defstr; an empty string comes back as is.
            if (Equals(obj, DBNull.Value) || obj == null)
            {
                return defstr;
            }
            return obj.ToString();
        }

        /// <summary>
        /// obj转DateTime ? 默认
        /// </summary>
        /// <param name="obj">参数</param>
        public static DateTime? TryDateTime(object obj)
        {
            if (Equals(obj, DBNull.Value) || obj == null || Equals(obj, string.Empty))
            {
                return null;
            }
            // This overload does not guard the conversion, so text that is not a date throws to
            // the caller.
            return Convert.ToDateTime(obj);
        }


        /// <summary>
        /// obj转DateTime
        /// </summary>
        /// <param name="obj">参数</param>
        /// <param name="defDt">转换失败默认值</param>
        public static DateTime TryDateTime(object obj, DateTime defDt)
        {
            // Any conversion failure, including text that is not a date, returns defDt.
            try
            {
                if (Equals(obj, DBNull.Value) || obj == null || Equals(obj, string.Empty))
                {
                    return defDt;
                }
                return Convert.ToDateTime(obj);
            }
            catch
            {
                return defDt;
            }
        }
        #endregion
    }
}
