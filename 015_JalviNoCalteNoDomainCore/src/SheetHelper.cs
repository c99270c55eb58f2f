/*
 * Holds small helper types used by the sheet validators: a holder of a key dictionary and a field
 * name passed to the save and approve checks, and three sets of string status codes for orders,
 * stock in/out orders and scanned shopping orders. The codes are static readonly strings, so they
 * are compared as text, not as enum values.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Core
{
    public class FocusHelper
    {
        public Dictionary<string,string> key { get; set; } 
        public string field { get; set; }
    }

    public class OrderStatus
    {
        //正确性验证通过后
        //保存时状态0
        //执行中状态1
        //结束后状态2
        //终止后状态3
        public OrderStatus()
        {

        }

        public static readonly string Not = "0";
        public static readonly string Part = "1";
        public static readonly string OK = "2";
        public static readonly string Stop = "3";
    }

    public class DiOrderStatus
    {
        public DiOrderStatus()
        {
        }

        public static readonly string Not = "0"; //未出入库
        public static readonly string PartO = "1"; //部分出库
        public static readonly string AllO = "2"; //全部出库
        public static readonly string PartI = "3"; //部分入库
        public static readonly string AllI = "4"; //全部入库
        public static readonly string Stop = "5"; //终止
    }

    public class ScanShopingOrderStatus
    {
        public static readonly string Normal = "0"; //正常
        public static readonly string RefundFull = "1"; //已全额退款
        /// <summary>
        /// The refund codes skip "2"; partial refund is "3".
        /// </summary>
        public static readonly string RefundPart = "3"; //已部分退款
    }
}
