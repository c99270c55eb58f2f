using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Common;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 会员卡 (POS): the usable cards (card_status 0 正常) the till looks up, and their stored-value balance.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>
        /// 单个会员: the usable card whose number or card number is cardId, within the operator's card scope.
        /// </summary>
        public DataTable GetSingleVipCard(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", cardId ?? "") };
            return Query("select v.*, t.type_name from t_rm_vip_info v left join t_rm_vip_type t on t.type_id = v.card_type where (v.card_id = @key or v.card_no = @key) and v.card_status = '0'" + VipScope(isManageByArea, vipFlag, vipAccDctType, branchNo, ps), ps.ToArray());
        }

        /// <summary>
        /// 单个会员, looked up by card number (cardNo true) or by card id; usable cards only.
        /// </summary>
        public DataTable GetSingleVipCardOther(string cardId, bool isManageByArea, string vipAccDctType, string branchNo, bool cardNo)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", cardId ?? "") };
            return Query("select v.*, t.type_name from t_rm_vip_info v left join t_rm_vip_type t on t.type_id = v.card_type where v." + (cardNo ? "card_no" : "card_id") + " = @key and v.card_status = '0'" + VipScope(isManageByArea, 2, vipAccDctType, branchNo, ps), ps.ToArray());
        }

        /// <summary>储值余额: the card's stored-value balance (residual_amt, kept encrypted); 0 for an unknown card.</summary>
        public decimal GetResidualAmtByVip(string cardid)
        {
            DataRow card = BdSql.First(RmSql.Query("select residual_amt from t_rm_vip_info where card_id = @p0", cardid ?? ""));
            return card == null ? 0 : AmtDeEncrypt.Decrypt(RmSql.Str(card["residual_amt"]));
        }

        /// <summary>会员类型信息: the member type strNo (t_rm_vip_type).</summary>
        public DataTable GetVipTypeInfo(string strNo)
        {
            return RmSql.Query("select * from t_rm_vip_type where type_id = @p0", (strNo ?? "").Trim());
        }

        /// <summary>会员卡是否存在: true when a card has this card id.</summary>
        public bool CheckVipCardId(string cardId)
        {
            return RmSql.Any("select 1 from t_rm_vip_info where card_id = @p0", cardId ?? "");
        }
    }
}
