using System.ComponentModel;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>计次方案的卡类 (t_rm_vip_storedinfo.stored_flag): only a normal card counts its uses and days.</summary>
    public enum JCPlanStoredFlag
    {
        [Description("普通卡")]
        NormalCard = 0,
        [Description("不限次卡")]
        UnlimitedCard = 1
    }

    /// <summary>计次方案的技师提成方式 (t_rm_vip_storedinfo.bonus_type; bonus_value holds the amount or the rate).</summary>
    public enum JCPlanBonusType
    {
        [Description("与服务项目一致")]
        KeepTheSame = 0,
        [Description("按金额提成")]
        SetByAmount = 1,
        [Description("按比率提成")]
        SetByProportion = 2
    }

    /// <summary>计次方案的营业员提成方式 (dpfm_type: "0" return_rate is an amount, "1" a rate).</summary>
    public enum JCPlanDpfmType
    {
        [Description("按金额")]
        Amount = 0,
        [Description("按比率")]
        Proportion = 1
    }
}
