using System;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 检验值 (DownloadService.GetCheckValue): what the server holds for a store, for the till to compare with its
    /// own copy before it decides on a full download.
    /// </summary>
    public class t_sys_chk_value
    {
        public string branch_no { get; set; }
        public int item_count { get; set; }
        public int price_count { get; set; }
        public int vip_count { get; set; }
        public long max_com_no { get; set; }
        public DateTime chk_date { get; set; }
    }
}
