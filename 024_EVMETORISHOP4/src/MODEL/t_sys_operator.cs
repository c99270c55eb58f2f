using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 操作员 t_sys_operator. The pages name some columns in other letter cases (Mobile, OpenId ...); those
    /// names stand for the same columns.
    /// </summary>
    [Serializable]
    public class t_sys_operator : JalviNo.CalteNo.Entity.t_sys_operator
    {
        /// <summary>修改会员营业员</summary>
        public string Member_salesperson { get; set; }

        /// <summary>列设置取自该操作员</summary>
        public string Columnset_oper { get; set; }

        public string Mobile { get { return mobile; } set { mobile = value; } }

        public string OpenId { get { return openid; } set { openid = value; } }

        public string AppLongin_flag { get { return applongin_flag; } set { applongin_flag = value; } }

        public string WxLongin_flag { get { return wxlongin_flag; } set { wxlongin_flag = value; } }

        public string Home_data_flag { get { return home_data_flag; } set { home_data_flag = value; } }

        public string SuperGrant_flag { get { return super_grant_flag; } set { super_grant_flag = value; } }
    }
}
