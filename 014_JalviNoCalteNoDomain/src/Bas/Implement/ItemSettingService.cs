/*
 * Reads item-property switches from system settings through a SysSettingService that each instance
 * creates. Each setting value holds an on/off flag in its first character, and for the nine
 * numbered property settings the display name starts at index 2. Every lookup goes through
 * QueryByVarId with no default, and a null or empty result reads as off. UseProp checks the flag
 * of any setting code, while UseProp1 to UseProp9 each read one fixed code and also return the
 * name.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Data.SqlClient;

namespace JalviNo.CalteNo.Domain.Bas.Implement
{
    public class ItemSettingService : IItemSettingService
    {
        private ISysSettingService _sysSettingSrv;

        /// <summary>
        /// The setting service is built here rather than passed in, so each instance works with its
        /// own SysSettingService.
        /// </summary>
        public ItemSettingService()
        {
            this._sysSettingSrv = new SysSettingService();
        }

        /// <summary>
        /// Only the first character counts: "1" and "1abc" are on, while "0" or any other leading
        /// character is off.
        /// </summary>
        public bool UseProp(string propCode)
        {
            string value = this.QueryByVarId(propCode);

            if (!string.IsNullOrEmpty(value))
            {
                bool isUse = value.Substring(0, 1) == "1";
                return isUse;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads item_pro_code1. When the flag is "1", propName is overwritten with everything from
        /// index 2 onward, so "1xSize" gives "Size". When the flag is off, propName keeps the
        /// caller's value. A value of exactly "1" makes Substring(2) throw, while "1x" yields an
        /// empty name.
        /// </summary>
        public bool UseProp1(ref string propName)
        {
            string s = this.QueryByVarId("item_pro_code1");
            if (!string.IsNullOrEmpty(s))
            {
                bool IsUseProp1 = (s.Substring(0, 1) == "1");
                if (IsUseProp1)
                {
                    propName = s.Substring(2);
                }
                return IsUseProp1;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same parsing as UseProp1, applied to item_pro_code2.
        /// </summary>
        public bool UseProp2(ref string propName)
        {
            string s = this.QueryByVarId("item_pro_code2");
            if (!string.IsNullOrEmpty(s))
            {
                bool IsUseProp2 = (s.Substring(0, 1) == "1");
                if (IsUseProp2)
                {
                    propName = s.Substring(2);
                }
                return IsUseProp2;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same parsing as UseProp1, applied to item_pro_code3.
        /// </summary>
        public bool UseProp3(ref string propName)
        {
            string s = this.QueryByVarId("item_pro_code3");
            if (!string.IsNullOrEmpty(s))
            {
                bool IsUseProp3 = (s.Substring(0, 1) == "1");
                if (IsUseProp3)
                {
                    propName = s.Substring(2);
                }
                return IsUseProp3;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Same parsing as UseProp1, applied to item_pro_code4.
        /// </summary>
        public bool UseProp4(ref string propName)
        {
            string s = this.QueryByVarId("item_pro_code4");
            if (!string.IsNullOrEmpty(s))
            {
                bool IsUseProp4 = (s.Substring(0, 1) == "1");
                if (IsUseProp4)
                {
                    propName = s.Substring(2);
                }
                return IsUseProp4;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same parsing as UseProp1, applied to item_pro_code5.
        /// </summary>
        public bool UseProp5(ref string propName)
        {
            string s = this.QueryByVarId("item_pro_code5");
            if (!string.IsNullOrEmpty(s))
            {
                bool IsUseProp5 = (s.Substring(0, 1) == "1");
                if (IsUseProp5)
                {
                    propName = s.Substring(2);
                }
                return IsUseProp5;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same parsing as UseProp1, applied to item_pro_code6; the ternary produces the same bool
        /// as the plain comparison.
        /// </summary>
        public bool UseProp6(ref string propName)
        {
            string s = QueryByVarId("item_pro_code6");
            if (!string.IsNullOrEmpty(s))
            {
                bool IsUseProp6 = s.Substring(0, 1) == "1" ? true : false;
                if (IsUseProp6)
                {
                    propName = s.Substring(2);
                }
                return IsUseProp6;
            }
            else
            {
                return false;
            }
        }

        public bool UseProp7(ref string propName)
        {
            string s = QueryByVarId("item_pro_code7");
            if (!string.IsNullOrEmpty(s))
            {
                bool IsUseProp7 = s.Substring(0, 1) == "1" ? true : false;
                if (IsUseProp7)
                {
                    propName = s.Substring(2);
                }
                return IsUseProp7;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same parsing as UseProp1 for item_pro_code8; item_pro_code7 and item_pro_code9 are
        /// handled the same way by their neighbours.
        /// </summary>
        public bool UseProp8(ref string propName)
        {
            string s = QueryByVarId("item_pro_code8");
            if (!string.IsNullOrEmpty(s))
            {
                bool IsUseProp8 = s.Substring(0, 1) == "1" ? true : false;
                if (IsUseProp8)
                {
                    propName = s.Substring(2);
                }
                return IsUseProp8;
            }
            else
            {
                return false;
            }
        }

        public bool UseProp9(ref string propName)
        {
            string s = QueryByVarId("item_pro_code9");
            if (!string.IsNullOrEmpty(s))
            {
                bool IsUseProp9 = s.Substring(0, 1) == "1" ? true : false;
                if (IsUseProp9)
                {
                    propName = s.Substring(2);
                }
                return IsUseProp9;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Falls back to "0" when the setting is absent, and only the exact value "1" returns true,
        /// so "1 " or "true" read as false.
        /// </summary>
        public bool ItemDieOutDefaultInJoinHeadContainsChild()
        {
            return this._sysSettingSrv.GetSystemValByVarId("join_h_item_dieout", "0", true).Equals("1");
        }

        /// <summary>
        /// Passes null as the default value, and every caller treats a null or empty result as off.
        /// </summary>
        private string QueryByVarId(string varId)
        {
            return this._sysSettingSrv.GetSystemValByVarId(varId, null, true);
        }
    }
}
