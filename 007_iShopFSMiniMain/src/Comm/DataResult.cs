/*
 * Paged result envelope: success defaults to true, and data travels with totalCount and totalPage,
 * both set by the caller.
 */
using System;

namespace iShopFSMini.Main.Comm
{
    public class DataResult
    {
        public DataResult()
        {
            this.success = true;
        }

        public bool success { get; set; }
        public string message { get; set; }

        public Object data { get; set; }

        public int totalCount { get; set; }
        public int totalPage { get; set; }
    }
}
