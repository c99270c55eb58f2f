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
        public DataTable GetPXItemInfo(DateTime t1, DateTime t2, string branchNo)
        {
            throw new NotImplementedException("PosServiceBll.GetPXItemInfo");
        }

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

        public bool IsExistEvmetorPayFlowNo(string value)
        {
            throw new NotImplementedException("PosServiceBll.IsExistEvmetorPayFlowNo");
        }

        public bool SavePosJcItemStock(DataTable dataTable, bool isJC)
        {
            throw new NotImplementedException("PosServiceBll.SavePosJcItemStock");
        }

        public DataTable GetCertbagsMobilePayExist(string out_no)
        {
            throw new NotImplementedException("PosServiceBll.GetCertbagsMobilePayExist");
        }

        public bool InCertbagFlow(string card_id, string flow_no, string oper_id, string sale_man, string branch_no, decimal amt, string pay_way, string pay_card, string memo, DataTable mod, out string message, string checkdata, string retmemo)
        {
            throw new NotImplementedException("PosServiceBll.InCertbagFlow");
        }

        public bool CertbagFlowValidator(string card_id, string certbags_ids, DataTable certDetail, out string message)
        {
            throw new NotImplementedException("PosServiceBll.CertbagFlowValidator");
        }

        public bool ReturnCertbagFlow(string card_id, string flow_no, string oper_id, string sale_man, string branch_no, decimal amt, string pay_way, string pay_card, string memo, DataTable mod, out string message, string checkdata, string oriflow_no, decimal acc_num)
        {
            throw new NotImplementedException("PosServiceBll.ReturnCertbagFlow");
        }

        public bool SaveDoSheet(string receiveBranchNo, string outWareHouse, string consigner, string operId, string branchNo, string memo, DataTable dataTable, out string message)
        {
            throw new NotImplementedException("PosServiceBll.SaveDoSheet");
        }

        public bool ApproveDoSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
        {
            throw new NotImplementedException("PosServiceBll.ApproveDoSheet");
        }

        public DataTable GetPackageRatioList(DataTable dataTable)
        {
            throw new NotImplementedException("PosServiceBll.GetPackageRatioList");
        }

        public bool SavePiSheet(string operId, string currentBranchNo, string supplierNo, string supplierSaleWay, string wareHouse, string buyer, string memo, DateTime expirationOfPay, DataTable dataTable, out string message)
        {
            throw new NotImplementedException("PosServiceBll.SavePiSheet");
        }

        public bool ApprovePiSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
        {
            throw new NotImplementedException("PosServiceBll.ApprovePiSheet");
        }

        public DataTable GetPurchasePrice(DataTable focusDataTable, DataTable priceSheetDataTable)
        {
            throw new NotImplementedException("PosServiceBll.GetPurchasePrice");
        }

        public DataTable GetDeliveryPrice(DataTable focusDataTable, DataTable priceSheetDataTable)
        {
            throw new NotImplementedException("PosServiceBll.GetDeliveryPrice");
        }

        public DataTable GetPdjSaleflow(string branch_no, string number)
        {
            throw new NotImplementedException("PosServiceBll.GetPdjSaleflow");
        }

        public bool UpdatePdjSaleflowFlag(string branch_no, List<string> number)
        {
            throw new NotImplementedException("PosServiceBll.UpdatePdjSaleflowFlag");
        }

        public bool SaveDiSheet(string branchNo, string wareHouse, string orderMan, string operId, string loginBranchNo, string memo, DataTable dataTable, out string message)
        {
            throw new NotImplementedException("PosServiceBll.SaveDiSheet");
        }

        public bool ApproveDiSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
        {
            throw new NotImplementedException("PosServiceBll.ApproveDiSheet");
        }

        public bool SaveCRSheet(string checkNo, string branchNo, string operRange, string checkCls, string operId, string loginBranchNo, string memo, DataTable dataTable, out string message)
        {
            throw new NotImplementedException("PosServiceBll.SaveCRSheet");
        }

        public DataTable GetPrice(DataTable focusDataTable, DataTable priceSheetDataTable)
        {
            throw new NotImplementedException("PosServiceBll.GetPrice");
        }

        public bool SaveJOSheet(string branchNo, string dbNo, string orderMan, string operId, string reasonNo, string loginBranchNo, string memo, DataTable dataTable, out string message)
        {
            throw new NotImplementedException("PosServiceBll.SaveJOSheet");
        }

        public bool ApproveJoSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
        {
            throw new NotImplementedException("PosServiceBll.ApproveJoSheet");
        }

        public DataTable GetCostPrice(DataTable focusDataTable, DataTable priceSheetDataTable)
        {
            throw new NotImplementedException("PosServiceBll.GetCostPrice");
        }

        public bool SaveSOSheet(string operId, string currentBranchNo, string supplierNo, string wareHouse, string buyer, string memo, DateTime expirationOfPay, DataTable dataTable, out string message)
        {
            throw new NotImplementedException("PosServiceBll.SaveSOSheet");
        }

        public bool ApproveSOSheet(string sheetNo, string operId, string branchNo, string memo, out string message)
        {
            throw new NotImplementedException("PosServiceBll.ApproveSOSheet");
        }

        public DataTable GetWsPrice(DataTable focusDataTable, DataTable priceSheetDataTable)
        {
            throw new NotImplementedException("PosServiceBll.GetWsPrice");
        }

        public DataTable GetListAllStatusVipCard(string cardNo, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, bool IsLike, string likeRange, bool isAll)
        {
            throw new NotImplementedException("PosServiceBll.GetListAllStatusVipCard");
        }

        public DataTable GetSingleVipCardAllStatus(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo)
        {
            throw new NotImplementedException("PosServiceBll.GetSingleVipCardAllStatus");
        }

        public DataTable GetSingleVipCardOtherAllStatus(string cardId, bool isManageByArea, string vipAccDctType, string branchNo, bool cardNo)
        {
            throw new NotImplementedException("PosServiceBll.GetSingleVipCardOtherAllStatus");
        }

        public bool UpdateCardStatus(string operStatus, string cardStatus, t_rm_vip_info vipInfo, out string message)
        {
            throw new NotImplementedException("PosServiceBll.UpdateCardStatus");
        }

    }
}
