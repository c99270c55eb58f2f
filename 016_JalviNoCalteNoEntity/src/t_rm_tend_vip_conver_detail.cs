using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_tend_vip_conver_detail 会员计次转换单明细
    /// </summary>
    public class t_rm_tend_vip_conver_detail : BaseSheetDetail
    {
    }
}
