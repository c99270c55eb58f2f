/*
 * Holds one category node; sub_categories nests the same type, so a whole tree hangs from one root
 * object and is walked recursively.
 */
using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 有赞商品类目 with its sub categories.
    /// </summary>
    [Serializable]
    public class YZCategorie
    {
        public string cid { get; set; }
        public string parent_cid { get; set; }
        public string name { get; set; }
        public bool is_parent { get; set; }
        public YZCategorie[] sub_categories { get; set; }
    }
}
