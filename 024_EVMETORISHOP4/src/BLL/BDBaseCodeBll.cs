using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 基础代码 (t_bd_base_code, by type t_bd_basecode_type): years S8, seasons S9, sale ways SW, sizes CZ,
    /// gift certificate kinds GC, counted-card kinds JC, branch cost kinds and the rest.
    /// </summary>
    public class BDBaseCodeBll
    {
        /// <summary>The code type of the branch cost kinds (门店费用类别).</summary>
        private const string BranchCostType = "BC";

        public bool Exists(string typeNo, string codeId)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_base_code WHERE type_no = @type_no AND code_id = @code_id",
                P("@type_no", (typeNo ?? "").Trim()), P("@code_id", (codeId ?? "").Trim()))) > 0;
        }

        /// <summary>True when another code of the type has the name (on update the code itself is left out).</summary>
        public bool ExistName(string typeNo, string codeId, string codeName, bool isUpdate)
        {
            string sql = "SELECT COUNT(1) FROM t_bd_base_code WHERE type_no = @type_no AND code_name = @code_name";
            if (isUpdate) sql += " AND code_id <> @code_id";
            return Convert.ToInt32(DBHelper.GetSingle(sql, P("@type_no", (typeNo ?? "").Trim()), P("@code_name", (codeName ?? "").Trim()),
                P("@code_id", (codeId ?? "").Trim()))) > 0;
        }

        public int Insert(t_bd_base_code model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_base_code (type_no, code_id, code_name, english_name, code_type, memo) VALUES (@type_no, @code_id, @code_name, @english_name, @code_type, @memo)",
                P("@type_no", (model.type_no ?? "").Trim()), P("@code_id", (model.code_id ?? "").Trim()), P("@code_name", model.code_name),
                P("@english_name", model.english_name), P("@code_type", model.code_type), P("@memo", model.memo));
        }

        public int Update(t_bd_base_code model)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_base_code SET code_name = @code_name, english_name = @english_name, code_type = @code_type, memo = @memo WHERE type_no = @type_no AND code_id = @code_id",
                P("@type_no", (model.type_no ?? "").Trim()), P("@code_id", (model.code_id ?? "").Trim()), P("@code_name", model.code_name),
                P("@english_name", model.english_name), P("@code_type", model.code_type), P("@memo", model.memo));
        }

        public int Delete(string typeNo, string codeId)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_base_code WHERE type_no = @type_no AND code_id = @code_id",
                P("@type_no", (typeNo ?? "").Trim()), P("@code_id", (codeId ?? "").Trim()));
        }

        /// <summary>
        /// The code of the type with this name; a new code (the next two-digit number) is made when there is none.
        /// Returns the code's number ("" for an empty name).
        /// </summary>
        public string GenerateBaseCode(string typeNo, string codeName)
        {
            codeName = (codeName ?? "").Trim();
            if (codeName.Length == 0) return "";
            DataRow row = First(SelectByTypeNoAndCodeName(typeNo, codeName));
            if (row != null) return Str(row["code_id"]);
            int next = 1;
            foreach (DataRow r in SelectTable(typeNo, "").Rows)
            {
                int n;
                if (int.TryParse(Str(r["code_id"]), out n) && n >= next) next = n + 1;
            }
            var model = new t_bd_base_code { type_no = typeNo, code_id = next.ToString("00"), code_name = codeName };
            Insert(model);
            return model.code_id;
        }

        /// <summary>The code types (columns type_name, type_no: column 1 is the number, column 0 the name).</summary>
        public DataTable SelectAllCode()
        {
            return DBHelper.GetData("SELECT type_name, type_no FROM t_bd_basecode_type WHERE ISNULL(use_flag, '1') = '1' ORDER BY type_no");
        }

        /// <summary>The branch cost kinds (columns code_name, code_id).</summary>
        public DataTable SelectBranchCostCode()
        {
            return DBHelper.GetData("SELECT code_name, code_id FROM t_bd_base_code WHERE type_no = @type_no ORDER BY code_id", P("@type_no", BranchCostType));
        }

        /// <summary>The branch costs booked on a cost kind (t_fm_charge_detail.charge_no), so a used kind is not deleted.</summary>
        public DataTable ExitBranchCost(string codeId)
        {
            return DBHelper.GetData("SELECT sheet_no, charge_no FROM t_fm_charge_detail WHERE charge_no = @code_id", P("@code_id", (codeId ?? "").Trim()));
        }

        public DataTable SelectByTypeNoAndCodeId(string typeNo, string codeId)
        {
            if (string.IsNullOrEmpty(codeId))
            {
                return DBHelper.GetData("SELECT type_no, code_id, code_name, english_name, code_type, memo FROM t_bd_base_code WHERE type_no = @type_no ORDER BY code_id", P("@type_no", typeNo));
            }
            return DBHelper.GetData("SELECT type_no, code_id, code_name, english_name, code_type, memo FROM t_bd_base_code WHERE type_no = @type_no AND code_id = @code_id",
                P("@type_no", typeNo), P("@code_id", codeId.Trim()));
        }

        public DataTable SelectByTypeNoAndCodeName(string typeNo, string codeName)
        {
            return DBHelper.GetData("SELECT type_no, code_id, code_name, english_name, code_type, memo FROM t_bd_base_code WHERE type_no = @type_no AND code_name = @code_name",
                P("@type_no", typeNo), P("@code_name", (codeName ?? "").Trim()));
        }

        /// <summary>One code of the type; "A" (or empty) gives all codes of the type.</summary>
        public DataTable SelectInfo(string typeNo, string codeId)
        {
            return codeId == "A" ? SelectByTypeNoAndCodeId(typeNo, "") : SelectByTypeNoAndCodeId(typeNo, codeId);
        }

        public DataTable Select(string typeNo)
        {
            return SelectByTypeNoAndCodeId(typeNo, "");
        }

        /// <summary>The codes of the type whose number or name holds the text.</summary>
        public DataTable SelectTable(string typeNo, string text)
        {
            return DBHelper.GetData("SELECT type_no, code_id, code_name, english_name, code_type, memo FROM t_bd_base_code WHERE type_no = @type_no"
                + " AND (code_id LIKE @text OR code_name LIKE @text) ORDER BY code_id", P("@type_no", typeNo), P("@text", "%" + (text ?? "").Trim() + "%"));
        }

        public DataTable SelectSize(string typeNo, string text)
        {
            return SelectTable(typeNo, text);
        }

        /// <summary>The counted-card kinds (JC) the operator may use: all of them (columns code_id, code_name).</summary>
        public DataTable SelectJCTypeByOper(string typeNo, string operId)
        {
            return SelectTable(typeNo, "");
        }

        /// <summary>The code type of the count types (JC), their parent (columns type_name, type_no, as SelectAllCode).</summary>
        public DataTable GetJCCode()
        {
            return DBHelper.GetData("SELECT type_name, type_no FROM t_bd_basecode_type WHERE type_no = @type_no", P("@type_no", "JC"));
        }

        /// <summary>The service grant kinds (服务权限, type SG) for the operator page.</summary>
        public DataTable GetBaseServiceGrant()
        {
            return SelectTable("SG", "");
        }

        /// <summary>Renames a code type (t_bd_basecode_type) and sets whether it is used ("1"/"0").</summary>
        public int UpdateCodeType(string typeNo, string useFlag, string typeName)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_basecode_type SET use_flag = @use_flag, type_name = @type_name WHERE type_no = @type_no",
                P("@use_flag", useFlag), P("@type_name", typeName), P("@type_no", typeNo));
        }

        private const string PageSelect = "SELECT type_no, code_id, code_name, english_name, code_type, memo FROM t_bd_base_code";

        /// <summary>The codes of a type, one page of them.</summary>
        public PagingBase GetAllCode(string typeNo, PagingBase page)
        {
            PagingHelper.Fill(page, PageSelect + " WHERE type_no = @type_no", "code_id", P("@type_no", (typeNo ?? "").Trim()));
            return page;
        }

        /// <summary>The codes of type_no whose number or name holds code_name (keys of the page's filter), one page.</summary>
        public PagingBase GetAllCode(Dictionary<string, object> where, PagingBase page)
        {
            object typeNo, name;
            where.TryGetValue("type_no", out typeNo);
            where.TryGetValue("code_name", out name);
            PagingHelper.Fill(page, PageSelect + " WHERE type_no = @type_no AND (code_id LIKE @text OR code_name LIKE @text)", "code_id",
                P("@type_no", Str(typeNo)), P("@text", "%" + Str(name) + "%"));
            return page;
        }

        /// <summary>The codes of a type holding the text; one code when its number is given.</summary>
        public DataTable GetAllCode(string typeNo, string text, string codeId)
        {
            return DBHelper.GetData(PageSelect + " WHERE type_no = @type_no AND (code_id LIKE @text OR code_name LIKE @text) AND (@code_id = '' OR code_id = @code_id) ORDER BY code_id",
                P("@type_no", typeNo), P("@text", "%" + (text ?? "").Trim() + "%"), P("@code_id", (codeId ?? "").Trim()));
        }

        /// <summary>The counted-card kinds under a class for the operator's page, one page (the operator sees all kinds).</summary>
        public PagingBase GetAllCodeByOperId(string clsNo, string operId, PagingBase page)
        {
            return GetAllCode(string.IsNullOrEmpty(clsNo) ? "JC" : clsNo, page);
        }

        /// <summary>The codes of a type and group holding the text, without those already chosen (comma list).</summary>
        public DataTable Select(string typeNo, string group, string text, string chosenIds)
        {
            return BDColorAndSIze.Codes(typeNo, group, text, chosenIds, false);
        }

        /// <summary>The item's size (a size code, SI, equal to its item_size).</summary>
        public DataTable SizeList(string itemNo, string title)
        {
            return DBHelper.GetData("SELECT c.code_id, c.code_name, c.code_type, c.memo FROM t_bd_base_code c, t_bd_item_info i WHERE c.type_no = 'SI' AND c.code_id = i.item_size"
                + " AND i.item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()));
        }
    }
}
