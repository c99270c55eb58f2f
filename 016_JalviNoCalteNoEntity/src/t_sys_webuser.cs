/*
 * Holds one web-site user account: its id, name and password field, a set of string flags and
 * login values for the supplier, report, wholesale, sheet and branch areas, an index flag, an IP
 * and login time, a sheet branch, a status, a validity date and two price flags. Every member is a
 * plain string or nullable date. Nothing here interprets a flag's value or checks valid_date
 * against the current time; that is left to whatever code reads the row.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 网站系统用户
    ///</summary>
    public class t_sys_webuser : BaseEntity
    {
        public string web_id
        {
            get;set;
        }

        public string web_name
        {
            get;set;
        }

        public string web_pwd
        {
            get;set;
        }

        /// <summary>
        /// These flags are strings rather than bool, so their allowed values are set by the code
        /// that writes them, not by this type.
        /// </summary>
        public string supcust_flag
        {
            get;set;
        }

        public string report_flag
        {
            get;set;
        }

        public string wholesale_flag
        {
            get;set;
        }

        public string sheet_flag
        {
            get;set;
        }

        public string branch_flag
        {
            get;set;
        }

        public string login_supcust
        {
            get;set;
        }

        public string login_report
        {
            get;set;
        }

        public string login_wholesale
        {
            get;set;
        }

        public string login_branch
        {
            get;set;
        }

        public string index_flag
        {
            get;set;
        }

        public string user_ip
        {
            get;set;
        }

        public DateTime? login_itme
        {
            get;set;
        }

        public string login_sheet
        {
            get;set;
        }

        public string sheet_branch
        {
            get;set;
        }

        public string web_status
        {
            get;set;
        }

        public DateTime? valid_date
        {
            get;set;
        }

        public string not_in_price_flag
        {
            get;set;
        }

        public string not_sale_price_flag
        {
            get;set;
        }

    }
}
