using System.Data;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>有赞商品类目 (t_bd_item_cls_yz): the categories read from the Youzan shop, a tree by cls_parent.</summary>
    public class BDItemClsYZBll
    {
        public DataTable SelectByParentNo(string parentNo)
        {
            return DBHelper.GetData("SELECT item_clsno, item_clsname, cls_parent, is_parent FROM t_bd_item_cls_yz WHERE ISNULL(cls_parent, '') = @parent ORDER BY item_clsno",
                P("@parent", (parentNo ?? "").Trim()));
        }

        public int Add(t_bd_item_cls_yz model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_cls_yz (item_clsno, item_clsname, cls_parent, is_parent) VALUES (@no, @name, @parent, @is_parent)",
                P("@no", (model.item_clsno ?? "").Trim()), P("@name", model.item_clsname), P("@parent", (model.cls_parent ?? "").Trim()), P("@is_parent", model.is_parent));
        }

        /// <summary>Removes the categories under a parent ("" removes them all) before they are read again.</summary>
        public int DeleteList(string parentNo)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_cls_yz WHERE @parent = '' OR cls_parent = @parent", P("@parent", (parentNo ?? "").Trim()));
        }
    }
}
