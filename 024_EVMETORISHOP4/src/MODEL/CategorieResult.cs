using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 有赞 itemcategories.get answer: the category tree.
    /// </summary>
    [Serializable]
    public class CategorieResult
    {
        public YZCategorie[] categories { get; set; }
    }
}
