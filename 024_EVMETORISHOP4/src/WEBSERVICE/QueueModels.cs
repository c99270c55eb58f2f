using System;

namespace EVMETOR.ISHOP4.WEBSERVICE.Model
{
    /// <summary>
    /// 排队号段 (t_qu_info): the queue kinds a store hands out numbers for.
    /// </summary>
    public class t_qu_info
    {
        public string branch_no { get; set; }
        public string qu_no { get; set; }
        public string qu_name { get; set; }
        public string server_no { get; set; }
        public string memo { get; set; }
    }

    /// <summary>
    /// 排队记录 (t_qu_queue): one number taken; state 0 waiting, 1 called, 2 served, 3 passed.
    /// </summary>
    public class t_qu_queue
    {
        public long flow_id { get; set; }
        public string queue_no { get; set; }
        public string sheet_no { get; set; }
        public string branch_no { get; set; }
        public string server_no { get; set; }
        public string state { get; set; }
        public DateTime? qu_time { get; set; }
        public string memo { get; set; }
    }

    /// <summary>
    /// 门店叫号参数 (t_sys_branch_queue): a setting of one store's queue-calling screen.
    /// </summary>
    public class t_sys_branch_queue
    {
        public string branch_no { get; set; }
        public string var_id { get; set; }
        public string var_name { get; set; }
        public string var_value { get; set; }
        public string memo { get; set; }
    }
}
