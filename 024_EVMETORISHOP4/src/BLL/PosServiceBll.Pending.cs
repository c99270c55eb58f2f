using System;
using System.Collections.Generic;
using System.Data;
using EVMETOR.ISHOP4.WEBSERVICE.Model;

namespace EVMETOR.ISHOP4.WEBSERVICE.BLL
{
    /// <summary>
    /// The POS calls whose SQL is not yet written (see the part's README entry).
    /// </summary>
    public partial class PosServiceBll
    {
        public bool InsertCSFlow(t_rm_salecust_send csorder)
        {
            throw new NotImplementedException("PosServiceBll.InsertCSFlow");
        }

        public bool UpdateCSFlow(string sheet_no)
        {
            throw new NotImplementedException("PosServiceBll.UpdateCSFlow");
        }

        public DataTable GetCSOrderNewDetail(string branch_no, string pay_flag, string flow_no)
        {
            throw new NotImplementedException("PosServiceBll.GetCSOrderNewDetail");
        }

        public int CusSend_Update(t_rm_salecust_send csorder)
        {
            throw new NotImplementedException("PosServiceBll.CusSend_Update");
        }

        public bool SavePosJcItemStock(DataTable dataTable, bool isJC)
        {
            throw new NotImplementedException("PosServiceBll.SavePosJcItemStock");
        }

        public DataTable GetPdjSaleflow(string branch_no, string number)
        {
            throw new NotImplementedException("PosServiceBll.GetPdjSaleflow");
        }

        public bool UpdatePdjSaleflowFlag(string branch_no, List<string> number)
        {
            throw new NotImplementedException("PosServiceBll.UpdatePdjSaleflowFlag");
        }
    }
}
