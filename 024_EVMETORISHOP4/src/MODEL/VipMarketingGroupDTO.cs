using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// VipMarketingGroupDTO: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class VipMarketingGroupDTO
    {
        public string brief_desc { get; set; }
        public decimal? flow_id { get; set; }
        public string group_name { get; set; }
    }
}
