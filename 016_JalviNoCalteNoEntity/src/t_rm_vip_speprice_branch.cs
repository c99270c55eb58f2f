/*
 * Pairs a member special-price sheet_no with one branch_no.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 会员特价单门店
    ///</summary>
    public class t_rm_vip_speprice_branch : BaseEntity
    {
        /// <summary>
        /// With two [Key] columns, Column(Order) makes sheet_no the first key part and branch_no
        /// the second, so each sheet and branch pair can appear only once.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public string sheet_no
        {
            get;set;
        }

        [Key]
        [Column(Order = 1)]
        public string branch_no
        {
            get;set;
        }

    }
}
