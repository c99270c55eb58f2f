/*
 * Describes a customer installation for the statistics report and flattens it into key=value pairs
 * joined by &. ToDictionary combines fixed settings from Config with the instance's own fields,
 * and the product entry takes its code from Config. A null address, phone or version becomes an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalviNo.CalteNo.Common.ThirdParty.OnlineStatistics.Entities
{
    public class CustomerProductInfo
    {
        public string LockNo { get; set; }              // 当前数据库id
        public string LockSerialNo { get; set; }        // 授权锁ID
        public string RegisterName { get; set; }        // 注册客户名称
        public string product { get; set; }             // 产品编码
        public int BranchCount { get; set; }            // 门店数        
        public string Address { get; set; }             // 客户地址
        public string Telphone { get; set; }            // 联系电话
        public string Version { get; set; }             // 产品版本


        public Dictionary<string, object> ToDictionary()
        {
            // Every occurrence of "V6 " is removed from the version, so "V6 1.2" is sent as 1.2.
            // The time entry is the local clock at the moment of the call, and BranchCount is sent
            // as decimal text under num.
            return new Dictionary<string, object>()
            {
                { "sissappkey",  Config.AppKey},
                { "no", LockNo }, 
                { "register_no", LockSerialNo},
                { "product", Config.ProductCode},
                { "name", RegisterName },
                { "num", BranchCount.ToString() },
                { "user_address", this.Address ?? "" },
                { "user_tel", this.Telphone ?? "" },
                { "version", (this.Version ?? "").Replace("V6 ","") },
                { "time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") },
                { "id", "" }
                ,{ "Action_Code", "0" }
            };

        }

        public override string ToString()
        {
            var d = ToDictionary();
            // Pairs keep the order in which they were added, giving
            // sissappkey=...&no=...&register_no=..., and each value is inserted exactly as it
            // stands.
            var strPara = string.Join("&", d.Select(p => string.Format("{0}={1}", p.Key, p.Value)).ToList());
            return strPara;
        }
    }
}
