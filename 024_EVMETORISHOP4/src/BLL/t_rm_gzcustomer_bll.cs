/*
 * Reads and rewrites a credit customer's details in t_rm_gzcustomer, keyed by temp_cust_no,
 * through RmSql.
 */
using System.Data;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 挂账客户 (t_rm_gzcustomer): the customer of a credit sale.
    /// </summary>
    public class t_rm_gzcustomer_bll
    {
        public DataTable GZCustomerByID(string tempCustNo)
        {
            // The number is passed as given, without trimming or null handling.
            return RmSql.Query("select temp_cust_no, branch_no, cust_name, cust_man, cust_addr, cust_tel, cust_other1, cust_other2 from t_rm_gzcustomer where temp_cust_no = @p0", tempCustNo);
        }

        public bool Update(t_rm_gzcustomer_model m)
        {
            // The arguments follow the @p0 to @p6 order, with temp_cust_no first as the key;
            // branch_no is never changed. True when a row was updated.
            return RmSql.Exec("update t_rm_gzcustomer set cust_name = @p1, cust_man = @p2, cust_addr = @p3, cust_tel = @p4, cust_other1 = @p5, cust_other2 = @p6 where temp_cust_no = @p0",
                m.temp_cust_no, m.cust_name, m.cust_man, m.cust_addr, m.cust_tel, m.cust_other1, m.cust_other2) > 0;
        }
    }
}
