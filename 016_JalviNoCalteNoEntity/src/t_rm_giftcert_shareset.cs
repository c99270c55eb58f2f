/*
 * Links a gift certificate code to a supplier with a share_rate; share_rate is a non-nullable
 * decimal, so an unset rate reads 0.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
 


namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    ///  礼券与供应商分摊关系表实体
    /// </summary>
    public class t_rm_giftcert_shareset : BaseEntity
    {
        public string cert_code { get; set; }
        public string supcust_no { get; set; }
        public decimal share_rate { get; set; }
    }
}
