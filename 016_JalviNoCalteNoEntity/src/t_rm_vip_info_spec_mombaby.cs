/*
 * Holds one baby record for a member card: the baby's name, zjm code, sex, solar and lunar
 * birthdays, diaper brand, three milk choices, the mother's name, an expected birth date and a
 * birth flag, keyed by baby_id. Every member is a plain auto-property with no checks. The dates
 * are nullable, so a row can exist before a birthday or expected date is known.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 关联宝妈档案
    ///</summary>
    public class t_rm_vip_info_spec_mombaby : BaseEntity
    {
        /// <summary>
        /// Sole [Key] column; as a non-nullable int, an unset baby_id is 0 rather than null.
        /// </summary>
        [Key]
        public int baby_id
        {
            get;set;
        }

        public string card_id
        {
            get;set;
        }

        public string baby_name
        {
            get;set;
        }

        public string baby_zjm
        {
            get;set;
        }

        public string baby_sex
        {
            get;set;
        }

        public DateTime? baby_birthday
        {
            get;set;
        }

        public DateTime? baby_birthday_lunar
        {
            get;set;
        }

        public string diaper_brand
        {
            get;set;
        }

        public string first_milk
        {
            get;set;
        }

        public string second_milk
        {
            get;set;
        }

        public string third_milk
        {
            get;set;
        }

        public string mother_name
        {
            get;set;
        }

        public DateTime? pre_birthdate
        {
            get;set;
        }

        public string birth_flag
        {
            get;set;
        }

    }
}
