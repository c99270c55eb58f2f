using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 有赞 items answer: the shop's items (items.get), or the one item an add or update returns (item).
    /// </summary>
    [Serializable]
    public class ItemResult
    {
        public YZItem[] items { get; set; }
        public YZItem item { get; set; }
    }
}
