/*
 * Exposes point-of-sale operations as HTTP POST endpoints, each of which hands its query
 * parameters, and often a request body read through GetPostData, to the shared bll object
 * inherited from POSControllerBase. Query endpoints return a DataTable turned into a string by
 * DataTableConvertor.ToBinaryString, and some of them name the table first so the client can find
 * it after decoding. Save and approve endpoints for stock sheets, and the stored-value card
 * operations, return a ResponseDto. It pairs the bll result with the message bll writes through an
 * out parameter. Two permission checks read registration codes with GetSystemValue instead of
 * querying sales data. The tax ticket endpoint uses its own PosTaxTicketBll instead of bll.
 */
using JalviNo.CalteNo.Application.Rpt;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.WebApi.Common.Filters.Pos;
using System;
using System.Collections.Generic;
using System.Web;
using System.Net.Http;
using System.Data;
using System.Web.Http;
using JalviNo.eShop.PosModel;
using JalviNo.eShop.PosModel.common;
using System.Drawing.Imaging;
using JalviNo.eShop.PosModel.Prc;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.WebApi.Common;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.ISHOP4.WEBSERVICE.BLL;
using EVMETOR.ISHOP4.WEBSERVICE.Model;
namespace JalviNo.CalteNo.WebApi.Rtm {
    public partial class POSController : POSControllerBase {

        /// <summary>
        /// 获取某个时间段内促销明细,如果时间段传空,则获取所有
        /// </summary>
        /// <param name="t1Str">开始时间</param>
        /// <param name="t2Str">结束时间</param>
        /// <param name="branchNo">门店号</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.PX)]
        public string GetPXItemInfo(string t1Str, string t2Str, string branchNo) {
            // Both bounds are turned into DateTime values before the query, so bll never receives
            // the raw strings; the same helper handles the payment due date in SavePiSheet and
            // SaveSOSheet.
            DateTime t1 = ParseDateTime(t1Str);
            DateTime t2 = ParseDateTime(t2Str);
            DataTable itemDataTable = bll.GetPXItemInfo(t1, t2, branchNo);
            // The table is named before it is serialized so the client can identify it after
            // decoding; endpoints such as GetSaleFlowInfo skip this and keep whatever name bll
            // gave the table.
            itemDataTable.TableName = "PXItemInfo";

            return DataTableConvertor.ToBinaryString(itemDataTable);
        }

        /// <summary>
        /// 记录客至订单信息
        /// </summary>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public bool InsertCSFlow()
        {
            // The order arrives in the request body rather than in query parameters, and the bool
            // from bll is returned unchanged.
            t_rm_salecust_send csorder = GetPostData<t_rm_salecust_send>();
            return bll.InsertCSFlow(csorder);
        }

        /// <summary>
        /// 更新订单信息
        /// </summary>
        /// <param name="sheet_no"></param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public bool UpdateCSFlow(string sheet_no)
        {
            // Only the sheet number is sent, with no body, and the result of bll is passed
            // straight back to the client.
            return bll.UpdateCSFlow(sheet_no);
        }

        /// <summary>
        /// Returns order detail rows filtered by branch, pay flag and flow number, serialized
        /// without renaming the table.
        /// </summary>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public string GetCSOrderNewDetail(string branch_no, string pay_flag, string flow_no)
        {
            var querySalecustDataTable = bll.GetCSOrderNewDetail(branch_no, pay_flag, flow_no);
            return DataTableConvertor.ToBinaryString(querySalecustDataTable);
        }

        /// <summary>
        /// Item-side lookup for one flow in one branch; GetPayFlowDetails takes the same two keys
        /// for the payment rows of that flow.
        /// </summary>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.ITEM)]
        public string GetSaleFlowInfo(string branchNo, string flowNo)
        {
            DataTable itemDataTable = bll.GetSaleFlowInfo(branchNo, flowNo);
            return DataTableConvertor.ToBinaryString(itemDataTable);
        }

        /// <summary>
        /// Same key pair as GetSaleFlowInfo, but tagged with the PAY trace level instead of ITEM.
        /// </summary>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.PAY)]
        public string GetPayFlowDetails(string branchNo, string flowNo)
        {
            DataTable payDataTable = bll.GetPayFlowDetails(branchNo, flowNo);
            return DataTableConvertor.ToBinaryString(payDataTable);
        }

        /// <summary>
        /// 获取WS模式下的ItemInfo信息
        /// </summary>
        /// <param name="branchNo">门店号</param>
        /// <param name="flowNo">单号</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public string WsGetSelect(string branchNo, string flowNo)
        {
            // Serializes whatever table bll returns for the branch and flow number, without
            // setting a table name.
            DataTable itemDataTable = bll.WsGetSelect(branchNo, flowNo);
            return DataTableConvertor.ToBinaryString(itemDataTable);
        }

        /// <summary>
        /// 更新商品送货销售的赠品的标记
        /// </summary>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public bool CusSend_Update()
        {
            // Like InsertCSFlow, the order record is read from the body.
            t_rm_salecust_send csorder = GetPostData<t_rm_salecust_send>();
            // bll returns a count here rather than a bool, and it is reduced with > 0: a count of
            // 1 gives true, while 0 or any negative value gives false.
            return bll.CusSend_Update(csorder) > 0;
        }
        /// <summary>
        /// 获取SISS支付流水是否已经存在
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.PAY)]
        public bool IsExistEvmetorPayFlowNo(string value)
        {
            // The flow number travels in the query string, and the bool answer from bll is
            // returned as is.
            return bll.IsExistEvmetorPayFlowNo(value);
        }

        #region 库存管理--盘点单

        /// <summary>
        /// 保存盘点单商品库存
        /// </summary>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public bool SavePosJcItemStock(bool isJC)
        {
            // The rows to save come from the request body while the isJC flag comes from the query
            // string, and both go to bll in one call.
            DataTable dataTable = GetPostData<DataTable>();
            return bll.SavePosJcItemStock(dataTable, isJC);
        }

        /// <summary>
        /// 获取供应商
        /// </summary>
        /// <param name="branchNo">门店</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public string GetSupplies(string branchNo)
        {
            // Supplier rows for the branch, serialized without a table name.
            DataTable supDataTable = bll.GetSupplies(branchNo);
            return DataTableConvertor.ToBinaryString(supDataTable);
        }

        /// <summary>
        /// 根据过滤条件获取供应商
        /// </summary>
        /// <param name="branchNo">门店</param>
        /// <param name="supNo">供应商编码</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public string GetSuppliesByFilter(string branchNo, string supNo)
        {
            // Narrows the supplier lookup by supplier code, with the same serialization as
            // GetSupplies.
            DataTable supDataTable = bll.GetSuppliesByFilter(branchNo, supNo);
            return DataTableConvertor.ToBinaryString(supDataTable);
        }

        /// <summary>
        /// 获取供应商客户
        /// </summary>
        /// <param name="branchNo">门店</param>
        /// <param name="supNo">供应商编码</param>
        /// <param name="operId">供应商管辖业务员</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public string GetCustomersByFilter(string branchNo, string supNo, string operId)
        {
            // Adds the operator id as a third filter on top of branch and supplier code.
            DataTable cusDataTable = bll.GetCustomersByFilter(branchNo, supNo, operId);
            return DataTableConvertor.ToBinaryString(cusDataTable);
        }

        #endregion

        #region  会员管理-发行储值卡

        /// <summary>
        /// 获取VIP发行储值卡列表
        /// </summary>
        /// <param name="certb_id"></param>
        /// <returns>返回发行储值卡列表</returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public string GetCertbagsInfoList(string certb_id)
        {
            // Despite the name ds, this holds a single DataTable, which is named after the
            // endpoint before serialization.
            DataTable ds = bll.GetCertbagsInfoList(certb_id);
            ds.TableName = "GetCertbagsInfoList";
            return DataTableConvertor.ToBinaryString(ds);
        }

        /// <summary>
        /// 获取储值卡手机支付流水是否存在
        /// </summary>
        /// <param name="out_no"></param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public string GetCertbagsMobilePayExist(string out_no)
        {
            // Keyed by the external pay number out_no; the client reads the returned table to
            // decide whether that mobile payment was already recorded.
            DataTable ds = bll.GetCertbagsMobilePayExist(out_no);
            ds.TableName = "GetCertbagsMobilePayExist";
            return DataTableConvertor.ToBinaryString(ds);
        }
        /// <summary>
        /// 储值记录
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public ResponseDto InCertbagFlow(string card_id, string flow_no, string oper_id, 
            string sale_man, string branch_no, decimal amt, 
            string pay_way, string pay_card, string memo, string retmemo)
        {
            // The body carries two parts in one CheckdataAndModDto, the mod table and the
            // checkdata string, while every scalar field of the top-up arrives in the query
            // string.
            CheckdataAndModDto<DataTable> checkData = GetPostData<CheckdataAndModDto<DataTable>>();
            DataTable mod = checkData.mod;
            string checkdata = checkData.checkdata;
            string message = string.Empty;
            // Object initializer assignments run in order, so success is assigned first and its
            // bll call fills message through the out parameter; only then is message copied, which
            // is why the response carries the text bll wrote and not the initial empty string.
            return new ResponseDto()
            {
                success = bll.InCertbagFlow(card_id, flow_no, oper_id, sale_man, branch_no, amt, pay_way, pay_card, memo, mod, out message, checkdata,retmemo),
                message = message
            };
        }

        /// <summary>
        /// 售卡校验
        /// </summary>
        /// <param name="card_id"></param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public ResponseDto CertbagFlowValidator(string card_id)
        {
            // card_id comes from the query string, while the certificate bag ids and detail rows
            // come from the posted CertbagFlowValidatorDto; the validation result and bll's
            // message are copied into the response.
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            CertbagFlowValidatorDto certbagFlow = GetPostData<CertbagFlowValidatorDto>();
            responseDto.success = bll.CertbagFlowValidator(card_id, certbagFlow.certbags_ids, certbagFlow.certDetail, out message);
            responseDto.message = message;
            return responseDto;
        }
        #endregion
        #region 会员管理-储值卡退货
        /// <summary>
        /// 储值卡退货
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public string GetCertbagsInfoByVip(string card_id, string branch_no)
        {

            // Card and branch select the stored-value records, and the table is named after the
            // endpoint before it is sent back.
            DataTable ds = bll.GetCertbagsInfoByVip(card_id, branch_no);
            ds.TableName = "GetCertbagsInfoByVip";
            return DataTableConvertor.ToBinaryString(ds);
        }
        /// <summary>
        /// 储值归还
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public ResponseDto ReturnCertbagFlow(string card_id, string flow_no, string oper_id, 
            string sale_man, string branch_no, decimal amt, 
            string pay_way, string pay_card, string memo, 
            string oriflow_no, decimal acc_num)
        {
            // Reads the body the same way as InCertbagFlow. The return call adds the original flow
            // number and acc_num, and they go after mod, the out message and checkdata in bll's
            // parameter order.
            CheckdataAndModDto<DataTable> checkData = GetPostData<CheckdataAndModDto<DataTable>>();
            DataTable mod = checkData.mod;
            string checkdata = checkData.checkdata;
            string message = string.Empty;
            // As in InCertbagFlow, success is assigned before message, so the response holds the
            // message written during the bll call.
            return new ResponseDto()
            {
                success = bll.ReturnCertbagFlow(card_id, flow_no, oper_id,
            sale_man, branch_no, amt,
            pay_way, pay_card, memo, mod, out message, checkdata,oriflow_no,acc_num),
                message = message
            };
        }
        #endregion

        #region 库存管理--配送出库单

        /// <summary>
        /// 保存配送出库
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto SaveDoSheet(string receiveBranchNo, string outWareHouse, string consigner, string operId, string branchNo, string memo)
        {
            // Header fields of the outbound sheet come from the query string and its item rows
            // from the body; bll both saves and validates, reporting failure text through message.
            ResponseDto responseDto = new ResponseDto();
            DataTable dataTable = GetPostData<DataTable>();
            string message = string.Empty;
            responseDto.success = bll.SaveDoSheet(receiveBranchNo, outWareHouse, consigner, operId, branchNo, memo, dataTable, out message);
            responseDto.message = message;
            return responseDto;
        }

        /// <summary>
        /// 审核配送出库单
        /// </summary>
        /// <param name="sheetNo">配送出库单号</param>
        /// <param name="operId">操作工号</param>
        /// <param name="branchNo">门店</param>
        /// <param name="memo">备注</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto ApproveDoSheet(string sheetNo, string operId, string branchNo, string memo)
        {
            // Approval needs only the sheet number and operator context, with no body; the saved
            // sheet is looked up by bll.
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.ApproveDoSheet(sheetNo, operId, branchNo, memo, out message);
            responseDto.message = message;
            return responseDto;
        }

        #endregion

        #region 库存管理--配送入库单

        /// <summary>
        /// 获取配送入库商品包装比率
        /// </summary>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public string GetPackageRatioList()
        {
            // The posted table is passed to bll and the result serialized directly, with no
            // ResponseDto wrapper and no table name.
            DataTable dataTable = GetPostData<DataTable>();
            return DataTableConvertor.ToBinaryString(bll.GetPackageRatioList(dataTable));
        }

        /// <summary>
        /// 保存配送入库单
        /// </summary>
        /// <param name="operId">操作工号</param>
        /// <param name="currentBranchNo">本店门店号</param>
        /// <param name="supplierNo">配送商编码</param>
        /// <param name="supplierSaleWay">配送商销售方式</param>
        /// <param name="wareHouse">仓库号</param>
        /// <param name="buyer">订货员</param>
        /// <param name="memo">备注</param>
        /// <param name="expirationOfPayStr">付款到期日</param>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto SavePiSheet(string operId, string currentBranchNo, string supplierNo, string supplierSaleWay, string wareHouse, string buyer, string memo, string expirationOfPayStr)
        {
            // The due date is parsed before the body is read, so both are ready before bll
            // receives the full header and rows in one call.
            DateTime expirationOfPay = ParseDateTime(expirationOfPayStr);

            DataTable dataTable = GetPostData<DataTable>();
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.SavePiSheet(operId, currentBranchNo, supplierNo, supplierSaleWay, wareHouse, buyer, memo, expirationOfPay, dataTable, out message);
            responseDto.message = message;
            return responseDto;
        }

        /// <summary>
        /// 审核配送入库单
        /// </summary>
        /// <param name="sheetNo">入库单号</param>
        /// <param name="operId">操作工号</param>
        /// <param name="branchNo">门店</param>
        /// <param name="memo">备注</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto ApprovePiSheet(string sheetNo, string operId, string branchNo, string memo)
        {
            // Same shape as ApproveDoSheet, applied to the inbound sheet number.
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.ApprovePiSheet(sheetNo, operId, branchNo, memo, out message);
            responseDto.message = message;
            return responseDto;
        }

        /// <summary>
        /// 查找商品进价
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.ITEM)]
        public string GetPurchasePrice()
        {
            // dataTableOne carries the item rows and dataTableTwo the price sheet rows; they are
            // passed in that order, so a client that swaps the two tables swaps the arguments bll
            // receives.
            TwoDataTableDto TwoDataTableDto = GetPostData<TwoDataTableDto>();
            DataTable focusDataTable = TwoDataTableDto.dataTableOne;
            DataTable priceSheetDataTable = TwoDataTableDto.dataTableTwo;
            DataTable priceDataTable = bll.GetPurchasePrice(focusDataTable, priceSheetDataTable);
            return DataTableConvertor.ToBinaryString(priceDataTable);
        }
        #endregion

        #region 库存管理--配送退货单
        /// <summary>
        /// 查找配送转进销商品入库价格
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.ITEM)]
        public string GetDeliveryPrice()
        {
            // Same two-table body and argument order as GetPurchasePrice; only the bll method
            // differs.
            TwoDataTableDto TwoDataTableDto = GetPostData<TwoDataTableDto>();
            DataTable focusDataTable = TwoDataTableDto.dataTableOne;
            DataTable priceSheetDataTable = TwoDataTableDto.dataTableTwo;
            DataTable priceDataTable = bll.GetDeliveryPrice(focusDataTable, priceSheetDataTable);
            return DataTableConvertor.ToBinaryString(priceDataTable);
        }
        #endregion
        /// <summary>
        /// 检测客至会员账户是否已开通
        /// </summary>
        /// <param name="branchNo">登录门店</param>
        /// <param name="operId">操作工号</param>
        /// <returns></returns>
        [HttpPost]
        public bool KZFunCheck(string branchNo,string operId)
        {
            // rt starts true and is cleared only when the lock check reports a problem.
            bool rt = true;
            string errorMsg = string.Empty;
            LockOperResult<bool> lockOperResult = new LockOperResult<bool>();
            // The registration code is read from the system value vafunc_17 with an empty default.
            // A null or empty result counts as not registered, so the method logs and returns
            // false without calling the lock check.
            string regCode = bll.GetSystemValue("vafunc_17", "");
            if (string.IsNullOrEmpty(regCode))
            {
                Logger.Info("无法获取到客至注册码，请确认是否注册.");
                return false;
            }
            // The lock check returns a code and also fills lockOperResult and errorMsg through
            // ref. The member feature counts as enabled only if all three hold: return code 0,
            // result code Success, and Data true. For example, code 0 with Success but Data false
            // still yields false.
            int lockRtCode = LockOper.LockCheckKZMemberIsEnabled(branchNo, operId, regCode, ref lockOperResult, ref errorMsg);
            if (lockRtCode != 0 || lockOperResult.Code != LockOperResultCode.Success || !lockOperResult.Data)
            {
                rt = false;
            }
            return rt;
        }
        /// <summary>
        /// 门店改价功能权限
        /// </summary>
        /// <param name="branch_no">门店</param>
        /// <param name="operId">操作工号</param>
        /// <returns></returns>
        [HttpPost]
        public Result<bool> FunCheck35(string branch_no, string operId)
        {
            // Always returns a Result and never lets an exception out. If reading the system value
            // throws, the catch sets a system error message and forces Data to false.
            Result<bool> retError = new Result<bool>();
            try
            {
                string regCode = bll.GetSystemValue("vafunc_35", "");
                // Any non-empty value of vafunc_35 enables the feature: "" or null gives false,
                // and any other string gives true.
                retError.Data = string.IsNullOrEmpty(regCode) ? false : true;
            }
            catch (Exception)
            {
                retError.SetSysError("操作失败，请稍后再尝试！");
                retError.Data = false;
            }
            return retError;
        }
        /// <summary>
        /// 得到电商POS销售单
        /// </summary>
        /// <param name="branch_no">门店</param>
        /// <param name="number">单号</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.ITEM)]
        public string GetPdjSaleflow(string branch_no, string number)
        {
            // The table from bll is serialized inline without a table name.
            return DataTableConvertor.ToBinaryString(bll.GetPdjSaleflow(branch_no, number));
        }
        /// <summary>
        /// 修改电商POS销售单标识
        /// </summary>
        /// <param name="branch_no">门店</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.ITEM)]
        public bool UpdatePdjSaleflowFlag(string branch_no)
        {
            // The sale numbers to flag are posted as a list in the body, and the branch comes from
            // the query string.
            List<string> number = GetPostData<List<string>>();
            return bll.UpdatePdjSaleflowFlag(branch_no, number);
        }

        #region 库存管理--盘点单
        /// <summary>
        /// Lists the numbers of the stock count sheets for the branch and operator, named
        /// checkNoTable for the client.
        /// </summary>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public string GetCheckNoList(string branchNo, string operId)
        {

            DataTable ds = bll.GetCheckNoList(branchNo,operId);
            ds.TableName = "checkNoTable";
            return DataTableConvertor.ToBinaryString(ds);
        }
        /// <summary>
        /// 保存配送调拨单
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto SaveDiSheet(string branchNo, string wareHouse, string orderMan, string operId, string loginBranchNo, string memo)
        {
            // Follows the SaveDoSheet pattern: header values in the query, item rows in the body,
            // and the outcome plus bll's message in a ResponseDto.
            DataTable dataTable = GetPostData<DataTable>();
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.SaveDiSheet(branchNo, wareHouse, orderMan, operId, loginBranchNo, memo, dataTable, out message);
            responseDto.message = message;
            return responseDto;
        }

        /// <summary>
        /// 审核配送调拨单
        /// </summary>
        /// <param name="sheetNo">配送调拨单号</param>
        /// <param name="operId">操作工号</param>
        /// <param name="branchNo">门店</param>
        /// <param name="memo">备注</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto ApproveDiSheet(string sheetNo, string operId, string branchNo, string memo)
        {
            // Approves the transfer sheet by its number; no rows are posted.
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.ApproveDiSheet(sheetNo, operId, branchNo, memo, out message);
            responseDto.message = message;
            return responseDto;
        }
        /// <summary>
        /// 盘点单 保存
        /// </summary>
        /// <param name="checkNo">盘点号</param>
        /// <param name="branchNo">门店</param>
        /// <param name="operRange">操作范围:1品类 2柜组 3商品</param>
        /// <param name="checkCls">盘点方式:1全面盘点 2重点盘点 3抽盘 4盘点复核</param>
        /// <param name="operId">操作工号</param>
        /// <param name="loginBranchNo">登录门店</param>
        /// <param name="memo">备注</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto SaveCRSheet(string checkNo, string branchNo, string operRange, string checkCls, string operId, string loginBranchNo, string memo)
        {
            // operRange and checkCls are forwarded as the raw code strings listed in the summary;
            // this method does not check them, so any range check is up to bll.
            DataTable dataTable = GetPostData<DataTable>();
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.SaveCRSheet(checkNo, branchNo, operRange, checkCls, operId, loginBranchNo, memo, dataTable, out message);
            responseDto.message = message;
            return responseDto;
        }
        #endregion

        #region 库存管理--配送报损调价单
        /// <summary>
        /// 获取进价/零售价
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public string GetPrice()
        {
            // Same two-table body as GetPurchasePrice, with item rows first and price sheet rows
            // second, routed to bll.GetPrice.
            TwoDataTableDto TwoDataTableDto = GetPostData<TwoDataTableDto>();
            DataTable focusDataTable = TwoDataTableDto.dataTableOne;
            DataTable priceSheetDataTable = TwoDataTableDto.dataTableTwo;
            DataTable priceDataTable = bll.GetPrice(focusDataTable, priceSheetDataTable);
            return DataTableConvertor.ToBinaryString(priceDataTable);
        }
        #endregion

        #region 库存管理--配送建议单
        /// <summary>
        /// 保存配送建议单
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto SaveJOSheet(string branchNo, string dbNo, string orderMan, string operId, string reasonNo, string loginBranchNo, string memo)
        {
            // The extra reasonNo and dbNo header values travel in the query string alongside the
            // usual sheet fields, while the rows come from the body.
            DataTable dataTable = GetPostData<DataTable>();
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.SaveJOSheet(branchNo, dbNo, orderMan, operId, reasonNo, loginBranchNo, memo, dataTable, out message);
            responseDto.message = message;
            return responseDto;
        }

        /// <summary>
        /// 审核配送建议单
        /// </summary>
        /// <param name="sheetNo">配送建议单号</param>
        /// <param name="operId">操作工号</param>
        /// <param name="branchNo">门店</param>
        /// <param name="memo">备注</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto ApproveJoSheet(string sheetNo, string operId, string branchNo, string memo)
        {
            // Approval by sheet number, with the result and message in a ResponseDto as for the
            // other sheet types.
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.ApproveJoSheet(sheetNo, operId, branchNo, memo, out message);
            responseDto.message = message;
            return responseDto;
        }

        /// <summary>
        /// 查找商品成本价
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public string GetCostPrice()
        {
            // Same two-table body and order as the other price lookups, routed to
            // bll.GetCostPrice.
            TwoDataTableDto TwoDataTableDto = GetPostData<TwoDataTableDto>();
            DataTable focusDataTable = TwoDataTableDto.dataTableOne;
            DataTable priceSheetDataTable = TwoDataTableDto.dataTableTwo;
            DataTable priceDataTable = bll.GetCostPrice(focusDataTable, priceSheetDataTable);
            return DataTableConvertor.ToBinaryString(priceDataTable);
        }

        #endregion

        #region 库存管理--配送退货单—
        /// <summary>
        /// 保存配送退货单
        /// </summary>
        /// <param name="operId">操作工号</param>
        /// <param name="currentBranchNo">本店门店号</param>
        /// <param name="supplierNo">配送商编码</param>
        /// <param name="supplierSaleWay">配送商销售方式</param>
        /// <param name="wareHouse">仓库号</param>
        /// <param name="buyer">订货员</param>
        /// <param name="memo">备注</param>
        /// <param name="expirationOfPayStr">付款到期日</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto SaveSOSheet(string operId, string currentBranchNo, string supplierNo, string supplierSaleWay, string wareHouse, string buyer, string memo, string expirationOfPayStr)
        {
            // The due date is parsed first, as in SavePiSheet, before the rows are read from the
            // body and handed to bll with the header fields.
            DateTime expirationOfPay = ParseDateTime(expirationOfPayStr);
            DataTable dataTable = GetPostData<DataTable>();
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.SaveSOSheet(operId, currentBranchNo, supplierNo, wareHouse, buyer, memo, expirationOfPay, dataTable, out message);
            responseDto.message = message;
            return responseDto;
        }

        /// <summary>
        /// 审核配送退货单
        /// </summary>
        /// <param name="sheetNo">入库单号</param>
        /// <param name="operId">操作工号</param>
        /// <param name="branchNo">门店</param>
        /// <param name="memo">备注</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Sheet)]
        public ResponseDto ApproveSOSheet(string sheetNo, string operId, string branchNo, string memo)
        {
            // Approves the return sheet by number, with the outcome and bll's message in the
            // response.
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.ApproveSOSheet(sheetNo, operId, branchNo, memo, out message);
            responseDto.message = message;
            return responseDto;
        }

        /// <summary>
        /// 查找商品销售价
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.ITEM)]
        public string GetWsPrice()
        {
            // Last of the two-table price lookups; the item table comes first and the price sheet
            // second, as in GetPurchasePrice.
            TwoDataTableDto TwoDataTableDto = GetPostData<TwoDataTableDto>();
            DataTable focusDataTable = TwoDataTableDto.dataTableOne;
            DataTable priceSheetDataTable = TwoDataTableDto.dataTableTwo;
            DataTable priceDataTable = bll.GetWsPrice(focusDataTable, priceSheetDataTable);
            return DataTableConvertor.ToBinaryString(priceDataTable);
        }
        #endregion
        //会员相关数据(简易查询) 
        /// <summary>
        /// 查询会员列表
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="isManageByArea">是否区域管理(false不是、true是)</param>
        /// <param name="vipFlag">2总公司/3分公司</param>
        /// <param name="vipAccDctType">会员类型</param>
        /// <param name="branchNo">门店号</param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public string GetListAllStatusVipCard(string cardNo, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, bool IsLike, string likeRange, bool isAll = false)
        {
            // A null result from bll is replaced with an empty DataTable, so the TableName
            // assignment cannot throw and the client always receives a named table, even with zero
            // rows.
            DataTable dt = bll.GetListAllStatusVipCard(cardNo, isManageByArea, vipFlag, vipAccDctType, branchNo, IsLike, likeRange, isAll);
            if (dt == null)
            {
                dt = new DataTable();
            }
            dt.TableName = "GetListAllStatusVipCard";
            return DataTableConvertor.ToBinaryString(dt);
        }
        //单个会员行情(原始查询)
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public string GetSingleVipCardAllStatus(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo)
        {
            // Same null fallback and naming as GetListAllStatusVipCard, but for one card id
            // instead of a filtered list.
            DataTable dt = bll.GetSingleVipCardAllStatus(cardId, isManageByArea, vipFlag, vipAccDctType, branchNo);
            if (dt == null)
            {
                dt = new DataTable();
            }
            dt.TableName = "GetSingleVipCardAllStatus";
            return DataTableConvertor.ToBinaryString(dt);
        }

        /// <summary>
        /// 单个会员行情(原始查询)
        /// </summary>
        /// <param name="cardId">卡号</param>
        /// <param name="isManageByArea">是否区域管理(false不是、true是)</param>
        /// <param name="vipAccDctType">会员类型</param>
        /// <param name="branchNo">门店号</param>
        /// <param name="cardNo">是否使用卡号查询false、true 使用卡号查询</param>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public string GetSingleVipCardOtherAllStatus(string cardId, bool isManageByArea, string vipAccDctType, string branchNo, bool cardNo)
        {
            // cardNo is a flag that chooses whether cardId is matched as a card number, not a
            // value in its own right, and it goes to bll unchanged.
            DataTable dt = bll.GetSingleVipCardOtherAllStatus(cardId, isManageByArea, vipAccDctType, branchNo, cardNo);
            if (dt == null)
            {
                dt = new DataTable();
            }
            // This table name differs from the method name, so a client looking up the decoded
            // table by name must use this exact string.
            dt.TableName = "GetSingleVipCard";
            return DataTableConvertor.ToBinaryString(dt);
        }

        /// <summary>
        /// 会员卡状态操作
        /// </summary>
        /// <param name="operStatus"></param>
        /// <param name="cardStatus"></param>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.VIP)]
        public ResponseDto UpdateCardStatus(string operStatus, string cardStatus)
        {
            // The member record is posted in the body, while the requested operation and the
            // target status travel in the query string.
            t_rm_vip_info vipInfo = GetPostData<t_rm_vip_info>();
            ResponseDto responseDto = new ResponseDto();
            string message = string.Empty;
            responseDto.success = bll.UpdateCardStatus(operStatus, cardStatus, vipInfo, out message);
            responseDto.message = message;
            return responseDto;
        }
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.ITEM)]
        public string GetSaleFlowByVips(string branch_no, string card_id, string startDate, string endDate)
        {
            // The date range goes to bll as the raw strings, with no ParseDateTime step, and the
            // fifth argument is always false for this endpoint.
            DataTable saleFlowTable = bll.GetSaleFlowByVips(branch_no, card_id, startDate, endDate,false);
            saleFlowTable.TableName = "GetSaleFlowByVips";
            return DataTableConvertor.ToBinaryString(saleFlowTable);
        }
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.ITEM)]
        public string GetSaleFlowByKZVips(string branch_no, string mobile, string startDate, string endDate)
        {
            // Same as GetSaleFlowByVips, but the member is found by mobile number instead of card
            // id; there is no fixed extra argument here.
            DataTable saleFlowTable = bll.GetSaleFlowByKZVips(branch_no, mobile, startDate, endDate);
            saleFlowTable.TableName = "GetSaleFlowByKZVips";
            return DataTableConvertor.ToBinaryString(saleFlowTable);
        }
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.ITEM)]
        public string GetSaleFlowByFlow(string flow_no)
        {
            // Looks up sales by flow number alone, with no branch filter, and names the table
            // after the endpoint.
            var saleFlowTable = bll.GetSaleFlowByFlow(flow_no);
            saleFlowTable.TableName = "GetSaleFlowByFlow";
            return DataTableConvertor.ToBinaryString(saleFlowTable);
        }

        #region 汇总查询--税票打印
        /// <summary>
        /// 获取税票打印设置信息(orgno)
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Trace(TraceLevel = TraceLevel.Other)]
        public TaxTicketSetDTO GetTaxTicketSet() {
            // Creates a PosTaxTicketBll for this request instead of using the shared bll field.
            // The catch rethrows, so any exception from GetTaxTicketSet still reaches the caller,
            // and the finally block only clears the local reference.
            PosTaxTicketBll posTaxTicketBll = new PosTaxTicketBll();
            try {
                return posTaxTicketBll.GetTaxTicketSet();
            } catch (Exception ex) {
                throw ex;
            } finally {
                posTaxTicketBll = null;
            }
        }
        #endregion
    }
}
