namespace JalviNo.CalteNo.PosUpdate.WebServicePosInfo {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1590.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PosServiceSoap", Namespace="http://service.example/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseEntityDTO))]
    public partial class PosService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetCSOrderNewDetailOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSaleFlowInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayFlowDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback WsGetSelectOperationCompleted;
        
        private System.Threading.SendOrPostCallback CusSend_UpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsExistEvmetorPayFlowNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavePosJcItemStockOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSuppliesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSuppliesByFilterOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCustomersByFilterOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCertbagsInfoListOperationCompleted;
        
        private System.Threading.SendOrPostCallback InCertbagFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveDoSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApproveDoSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPackageRatioListOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavePiSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApprovePiSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPurchasePriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeliveryPriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback KZFunCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPdjSaleflowOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePdjSaleflowFlagOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCheckNoListOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveDiSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApproveDiSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveCRSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveJOSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApproveJoSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCostPriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveSOSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApproveSOSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWsPriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListAllStatusVipCardOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSingleVipCardAllStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSingleVipCardOtherAllStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCardStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSaleFlowByVipsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSaleFlowByKZVipsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSaleFlowByFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTaxTicketSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback TaxTicketCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback TaxTicketDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback TaxTicketFirstOrDefaultOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindSaleFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback FaceCardId_exOperationCompleted;
        
        private System.Threading.SendOrPostCallback FaceCardIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback AverageSalesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayMethodValidityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAppointmentListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteAppointmentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConfirmAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActiveAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTechnicianInfosOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJcPlanListOperationCompleted;
        
        private System.Threading.SendOrPostCallback OLScoreUpdateStockOperationCompleted;
        
        private System.Threading.SendOrPostCallback OLScoreItembarcodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckItemInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateWorderStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkWOrderNewStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkCHOrderNewStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkOrderRetStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFlowNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWOrderNewByWhereOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckNewWOrderNewOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWOrderNewDetailOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateWOrderNewStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertGZFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateGZFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertGZCustomerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGZCustomerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGZCustomerNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGZCustomerFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGZHCustomerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGZVipAllAmtOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsCloseStoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipGiftGoodsInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateVipGiftGoodsStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipCumalativeFullGiftGoodsDicOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipCumalativeFullGiftGoodsInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveVipCumalativeFullGiftGoodsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipMultiAccAmtInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipMultiAccOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeCardOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCertBaseInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCertUseBranchOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCertLimitGoodsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMemberUsedCertNumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMemberGotCertNumsForAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMemberUsedNumFromGiftOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosCertficateDataTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsExistGiftCertNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveGiftCertNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteGiftCertNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGiftCertInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGiftCertInfoListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipGiftCertInfoNewOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipGiftCertInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateGiftCertSendFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGiftCertInfoBySaleFlowNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateGiftCertStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsLimitSendBranchOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSendedGiftNumOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMemberUsedCertNumsOtherOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMemberGotCertNumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GiftCertLOperationCompleted;
        
        private System.Threading.SendOrPostCallback LGQPayOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGiftNewOtherOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGiftInfoOtherOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemBarCodeInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemBarCodeInfoValidDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback InserGoodsFlowForWeightOperationCompleted;
        
        private System.Threading.SendOrPostCallback InserGoodsFlowForWeightWithMoneyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemBarCodeInfoForWeightOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemBarCodeInfoForWeightOfProductDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemBarCodeInfoForWeightOfVildeDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAutoConvertMainItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemStockQtyForWeightOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemBarcodeStockQtyForWeightOperationCompleted;
        
        private System.Threading.SendOrPostCallback ItemConvertOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGoodsByVipForWeightOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipGiftCertInfoForWeightOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavePosLuggageForWeightOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeSalePriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipSaleOfThreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCHOrderNewByWhereOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadVipBirthdayPlanFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsTheMembersEnjoyedABirthdayDiscountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetToRetCHOrderByWhereOperationCompleted;
        
        private System.Threading.SendOrPostCallback DealCHOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCHOrderNewStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCHOrderNewDetailOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckNewChOrderNewOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOrderStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback QueryOrderStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateRetApplyStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPXItemInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertCSFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCSFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSysCardPwdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReturnSaleFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsJCSheetNOOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReturnPayOperationCompleted;
        
        private System.Threading.SendOrPostCallback CanalGiftTempNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSaleFlowGatherWebOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSaleFlowByAmountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListRetSaleFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSaleReturnListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListJCSaleFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListJCSaleFlowNoNLimitBranchNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJCDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetYJCGoodsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrintJCOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckNewMailMsgOperationCompleted;
        
        private System.Threading.SendOrPostCallback NewCheckNewMailMsgOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMailMsgInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback DelJiCiPackageSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApproveJiCiPackageSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateJiCiPackageSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddJiCiPackageSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiPackageSheetListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiPackageTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiPackageListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiPackageDetailByPackageNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiPackageRetOrderDetailBySheetNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback JiCiPackageRetOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerProjectsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiPlanInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiSheetInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsJiCiSheetFirstOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiSheetListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiciSheetList2JiCiConsumeOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsVipStoredExistsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiciTcAmountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiConsumeListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiciStoreItemFromSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiciSheetQuickJiCiConsumeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiShiInfosOperationCompleted;
        
        private System.Threading.SendOrPostCallback WriteTechInfoFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpJiCiSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpJiCiSheet2OperationCompleted;
        
        private System.Threading.SendOrPostCallback ApproveJiCiSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApproveJiCiSheetWithPayOperationCompleted;
        
        private System.Threading.SendOrPostCallback DelJiCiSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddJiCiSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddJiCiSheet2OperationCompleted;
        
        private System.Threading.SendOrPostCallback AddJiCiPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback isJiCiPlanExistOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiPlanListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiPlanListByBranchNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiPlanItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetJiCiYearDaySumOperationCompleted;
        
        private System.Threading.SendOrPostCallback JiCiConsumeOperationCompleted;
        
        private System.Threading.SendOrPostCallback JiCiRetOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpJiCiApprovedSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveJiCiSheetItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSheetListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAPSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDYSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpDYSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpAPSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApproveSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback DelSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddDYSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddAPSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback InFillTendInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpFillTendInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback AppTendSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTendVipInfoListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTendVipInfoListOfSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCXItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCXItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosWOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSOrderByWhereOperationCompleted;
        
        private System.Threading.SendOrPostCallback DealSOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWOrderByWhereOperationCompleted;
        
        private System.Threading.SendOrPostCallback DealWOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckNewWOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckPriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckPromotionProjectOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListPayFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGiftInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllGiftInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateVipChangeAmtOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateGiftInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateGiftCertOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateGiftInfoRoballOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateGiftOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSoldqtyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetResidualAmtByVipOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemStockQtyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemBarcodeStockQtyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemDaysumOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckVipExistByCardNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckVipExistByOtherOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipIDByOtherOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipListByCardNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipListByOtherOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipTypeInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateVipInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBillSaleAmtOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHistoryFlowNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHistoryFlowNoOrMobileOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardPlusAmtOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardAddAmtOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckSavPayOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardRerutnAddAmtOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipCurConsumeAccOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLastVipPriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsTendSheetNOOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsTendVipSheetNOOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReturnTendOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSaleTendItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFlowNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveFJYBillOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavePosLuggageOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavePosCusOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavePosCusAmtOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosCusOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReturnPosCusOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReturnPosCusOrderWithPayWayOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCusOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsExistItemSnOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsExistItemSnForReturnOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTendVipInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTendVipInfoOfSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllTendVipInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllTendItemInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListVipHealthInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListVipCardOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListVipCardAloneOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSingleVipCardOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipTypeClsDiscountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSingleAllVipCardOperationCompleted;
        
        private System.Threading.SendOrPostCallback SVPPayOperationCompleted;
        
        private System.Threading.SendOrPostCallback InTendVipPayFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListVipCardNotStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSingleAllVipCardOtherOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSingleVipCardOtherOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSingleVipCardOtherAloneOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayCashOperationCompleted;
        
        private System.Threading.SendOrPostCallback LockRegisterOperationCompleted;
        
        private System.Threading.SendOrPostCallback LockRegister1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipPVpointOperationCompleted;
        
        private System.Threading.SendOrPostCallback VipBranchOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendVipInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSendVipInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertMombabySpecInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMombabySpecInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveMombabyListSpecInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMombabySpecInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMombabySpecInfoListOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateComFlagOperationCompleted;
        
        private System.Threading.SendOrPostCallback getZJMCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOneVipComflagOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckVipCardIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckSaleManIsValidOperationCompleted;
        
        private System.Threading.SendOrPostCallback TestConnectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDicSerTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateBranchPriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFlowNoByMaxOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadPosSettingOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadPosSettingsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadPosFuncKeysOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosSettingsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosInfoListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosSettingOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadPosFuncKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosFuncKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosFuncKeysOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadPosPluKeysOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadPosPluKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosPluKeysOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosPluKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMaxSaleflowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMacAddrOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOtherPosMacOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePosMacOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckPosInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosVersionByFrameworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckPosInfoByEvmetorWebOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePosMacByEvmetorWebOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPosFileListsOperationCompleted;
        
        private System.Threading.SendOrPostCallback PosLoginOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetIshopVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckBranchOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetCashierPwdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemSupSaleWayOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStockQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStockQueryByKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipCardInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipCardDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckVipTypeIsValidOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckVipTypeIsValidByCardIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipCardInfoByOthersOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardUpdatePassOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGoodsByVipOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddScoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetValueTendByVipNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckDelTendVipOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpTendVipInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipPayPointOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipPayRemainPointOperationCompleted;
        
        private System.Threading.SendOrPostCallback InserGoodsFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardAddAmtByRMBOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardAddAmtByRMBForWeightOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardAddAmtByRMBForWeightBySendCntOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardAddAmtByRMB1OperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardAddAmtSPayOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardAddAmtSPayNewOperationCompleted;
        
        private System.Threading.SendOrPostCallback PaySendGWQAmtOperationCompleted;
        
        private System.Threading.SendOrPostCallback SavCardAddAmtByRMB2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRechargeSentAmtOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRechargeSentAccOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRechargeSentCntOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSavingGrantOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSavAmtOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRechargeSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback CardSmallAmtByRMBOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipBillFlowsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipBillFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipLastFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipUsualBrandOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipUsualGoodsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipGoodsUseDaysOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipJicunOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVipJiciOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayFlowByMobileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSealFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListSaleFlowOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        private GetCSOrderNewDetailCompletedEventHandler GetCSOrderNewDetailCompletedEventHandler;

        private GetSaleFlowInfoCompletedEventHandler GetSaleFlowInfoCompletedEventHandler;

        private GetPayFlowDetailsCompletedEventHandler GetPayFlowDetailsCompletedEventHandler;

        private WsGetSelectCompletedEventHandler WsGetSelectCompletedEventHandler;

        private CusSend_UpdateCompletedEventHandler CusSend_UpdateCompletedEventHandler;

        private IsExistEvmetorPayFlowNoCompletedEventHandler IsExistEvmetorPayFlowNoCompletedEventHandler;

        private SavePosJcItemStockCompletedEventHandler SavePosJcItemStockCompletedEventHandler;

        private GetSuppliesCompletedEventHandler GetSuppliesCompletedEventHandler;

        private GetSuppliesByFilterCompletedEventHandler GetSuppliesByFilterCompletedEventHandler;

        private GetCustomersByFilterCompletedEventHandler GetCustomersByFilterCompletedEventHandler;

        private GetCertbagsInfoListCompletedEventHandler GetCertbagsInfoListCompletedEventHandler;

        private InCertbagFlowCompletedEventHandler InCertbagFlowCompletedEventHandler;

        private SaveDoSheetCompletedEventHandler SaveDoSheetCompletedEventHandler;

        private ApproveDoSheetCompletedEventHandler ApproveDoSheetCompletedEventHandler;

        private GetPackageRatioListCompletedEventHandler GetPackageRatioListCompletedEventHandler;

        private SavePiSheetCompletedEventHandler SavePiSheetCompletedEventHandler;

        private ApprovePiSheetCompletedEventHandler ApprovePiSheetCompletedEventHandler;

        private GetPurchasePriceCompletedEventHandler GetPurchasePriceCompletedEventHandler;

        private GetDeliveryPriceCompletedEventHandler GetDeliveryPriceCompletedEventHandler;

        private KZFunCheckCompletedEventHandler KZFunCheckCompletedEventHandler;

        private GetPdjSaleflowCompletedEventHandler GetPdjSaleflowCompletedEventHandler;

        private UpdatePdjSaleflowFlagCompletedEventHandler UpdatePdjSaleflowFlagCompletedEventHandler;

        private GetCheckNoListCompletedEventHandler GetCheckNoListCompletedEventHandler;

        private SaveDiSheetCompletedEventHandler SaveDiSheetCompletedEventHandler;

        private ApproveDiSheetCompletedEventHandler ApproveDiSheetCompletedEventHandler;

        private SaveCRSheetCompletedEventHandler SaveCRSheetCompletedEventHandler;

        private GetPriceCompletedEventHandler GetPriceCompletedEventHandler;

        private SaveJOSheetCompletedEventHandler SaveJOSheetCompletedEventHandler;

        private ApproveJoSheetCompletedEventHandler ApproveJoSheetCompletedEventHandler;

        private GetCostPriceCompletedEventHandler GetCostPriceCompletedEventHandler;

        private SaveSOSheetCompletedEventHandler SaveSOSheetCompletedEventHandler;

        private ApproveSOSheetCompletedEventHandler ApproveSOSheetCompletedEventHandler;

        private GetWsPriceCompletedEventHandler GetWsPriceCompletedEventHandler;

        private GetListAllStatusVipCardCompletedEventHandler GetListAllStatusVipCardCompletedEventHandler;

        private GetSingleVipCardAllStatusCompletedEventHandler GetSingleVipCardAllStatusCompletedEventHandler;

        private GetSingleVipCardOtherAllStatusCompletedEventHandler GetSingleVipCardOtherAllStatusCompletedEventHandler;

        private UpdateCardStatusCompletedEventHandler UpdateCardStatusCompletedEventHandler;

        private GetSaleFlowByVipsCompletedEventHandler GetSaleFlowByVipsCompletedEventHandler;

        private GetSaleFlowByKZVipsCompletedEventHandler GetSaleFlowByKZVipsCompletedEventHandler;

        private GetSaleFlowByFlowCompletedEventHandler GetSaleFlowByFlowCompletedEventHandler;

        private GetTaxTicketSetCompletedEventHandler GetTaxTicketSetCompletedEventHandler;

        private TaxTicketCreateCompletedEventHandler TaxTicketCreateCompletedEventHandler;

        private TaxTicketDeleteCompletedEventHandler TaxTicketDeleteCompletedEventHandler;

        private TaxTicketFirstOrDefaultCompletedEventHandler TaxTicketFirstOrDefaultCompletedEventHandler;

        private FindSaleFlowCompletedEventHandler FindSaleFlowCompletedEventHandler;

        private FaceCardId_exCompletedEventHandler FaceCardId_exCompletedEventHandler;

        private FaceCardIdCompletedEventHandler FaceCardIdCompletedEventHandler;

        private AverageSalesCompletedEventHandler AverageSalesCompletedEventHandler;

        private GetPayMethodValidityCompletedEventHandler GetPayMethodValidityCompletedEventHandler;

        private GetAppointmentListCompletedEventHandler GetAppointmentListCompletedEventHandler;

        private GetAppointmentCompletedEventHandler GetAppointmentCompletedEventHandler;

        private AddAppointmentCompletedEventHandler AddAppointmentCompletedEventHandler;

        private DeleteAppointmentsCompletedEventHandler DeleteAppointmentsCompletedEventHandler;

        private UpdateAppointmentCompletedEventHandler UpdateAppointmentCompletedEventHandler;

        private ConfirmAppointmentCompletedEventHandler ConfirmAppointmentCompletedEventHandler;

        private CancelAppointmentCompletedEventHandler CancelAppointmentCompletedEventHandler;

        private ActiveAppointmentCompletedEventHandler ActiveAppointmentCompletedEventHandler;

        private GetTechnicianInfosCompletedEventHandler GetTechnicianInfosCompletedEventHandler;

        private GetJcPlanListCompletedEventHandler GetJcPlanListCompletedEventHandler;

        private OLScoreUpdateStockCompletedEventHandler OLScoreUpdateStockCompletedEventHandler;

        private OLScoreItembarcodeCompletedEventHandler OLScoreItembarcodeCompletedEventHandler;

        private CheckItemInfoCompletedEventHandler CheckItemInfoCompletedEventHandler;

        private UpdateWorderStateCompletedEventHandler UpdateWorderStateCompletedEventHandler;

        private checkWOrderNewStateCompletedEventHandler checkWOrderNewStateCompletedEventHandler;

        private checkCHOrderNewStateCompletedEventHandler checkCHOrderNewStateCompletedEventHandler;

        private checkOrderRetStatusCompletedEventHandler checkOrderRetStatusCompletedEventHandler;

        private getFlowNoCompletedEventHandler getFlowNoCompletedEventHandler;

        private GetWOrderNewByWhereCompletedEventHandler GetWOrderNewByWhereCompletedEventHandler;

        private CheckNewWOrderNewCompletedEventHandler CheckNewWOrderNewCompletedEventHandler;

        private GetWOrderNewDetailCompletedEventHandler GetWOrderNewDetailCompletedEventHandler;

        private UpdateWOrderNewStateCompletedEventHandler UpdateWOrderNewStateCompletedEventHandler;

        private InsertGZFlowCompletedEventHandler InsertGZFlowCompletedEventHandler;

        private UpdateGZFlowCompletedEventHandler UpdateGZFlowCompletedEventHandler;

        private InsertGZCustomerCompletedEventHandler InsertGZCustomerCompletedEventHandler;

        private GetGZCustomerCompletedEventHandler GetGZCustomerCompletedEventHandler;

        private GetGZCustomerNoCompletedEventHandler GetGZCustomerNoCompletedEventHandler;

        private GetGZCustomerFlowCompletedEventHandler GetGZCustomerFlowCompletedEventHandler;

        private GetGZHCustomerCompletedEventHandler GetGZHCustomerCompletedEventHandler;

        private GetGZVipAllAmtCompletedEventHandler GetGZVipAllAmtCompletedEventHandler;

        private IsCloseStoreCompletedEventHandler IsCloseStoreCompletedEventHandler;

        private GetVipGiftGoodsInfoCompletedEventHandler GetVipGiftGoodsInfoCompletedEventHandler;

        private UpdateVipGiftGoodsStatusCompletedEventHandler UpdateVipGiftGoodsStatusCompletedEventHandler;

        private GetVipCumalativeFullGiftGoodsDicCompletedEventHandler GetVipCumalativeFullGiftGoodsDicCompletedEventHandler;

        private GetVipCumalativeFullGiftGoodsInfoCompletedEventHandler GetVipCumalativeFullGiftGoodsInfoCompletedEventHandler;

        private SaveVipCumalativeFullGiftGoodsCompletedEventHandler SaveVipCumalativeFullGiftGoodsCompletedEventHandler;

        private GetVipMultiAccAmtInfoCompletedEventHandler GetVipMultiAccAmtInfoCompletedEventHandler;

        private GetVipMultiAccCompletedEventHandler GetVipMultiAccCompletedEventHandler;

        private ChangeCardCompletedEventHandler ChangeCardCompletedEventHandler;

        private GetCertBaseInfoCompletedEventHandler GetCertBaseInfoCompletedEventHandler;

        private GetCertUseBranchCompletedEventHandler GetCertUseBranchCompletedEventHandler;

        private GetCertLimitGoodsCompletedEventHandler GetCertLimitGoodsCompletedEventHandler;

        private GetMemberUsedCertNumsCompletedEventHandler GetMemberUsedCertNumsCompletedEventHandler;

        private GetMemberGotCertNumsForAllCompletedEventHandler GetMemberGotCertNumsForAllCompletedEventHandler;

        private GetMemberUsedNumFromGiftCompletedEventHandler GetMemberUsedNumFromGiftCompletedEventHandler;

        private GetPosCertficateDataTableCompletedEventHandler GetPosCertficateDataTableCompletedEventHandler;

        private IsExistGiftCertNoCompletedEventHandler IsExistGiftCertNoCompletedEventHandler;

        private SaveGiftCertNoCompletedEventHandler SaveGiftCertNoCompletedEventHandler;

        private DeleteGiftCertNoCompletedEventHandler DeleteGiftCertNoCompletedEventHandler;

        private GetGiftCertInfoCompletedEventHandler GetGiftCertInfoCompletedEventHandler;

        private GetGiftCertInfoListCompletedEventHandler GetGiftCertInfoListCompletedEventHandler;

        private GetVipGiftCertInfoNewCompletedEventHandler GetVipGiftCertInfoNewCompletedEventHandler;

        private GetVipGiftCertInfoCompletedEventHandler GetVipGiftCertInfoCompletedEventHandler;

        private UpdateGiftCertSendFlowCompletedEventHandler UpdateGiftCertSendFlowCompletedEventHandler;

        private GetGiftCertInfoBySaleFlowNoCompletedEventHandler GetGiftCertInfoBySaleFlowNoCompletedEventHandler;

        private UpdateGiftCertStatusCompletedEventHandler UpdateGiftCertStatusCompletedEventHandler;

        private IsLimitSendBranchCompletedEventHandler IsLimitSendBranchCompletedEventHandler;

        private GetSendedGiftNumCompletedEventHandler GetSendedGiftNumCompletedEventHandler;

        private GetMemberUsedCertNumsOtherCompletedEventHandler GetMemberUsedCertNumsOtherCompletedEventHandler;

        private GetMemberGotCertNumsCompletedEventHandler GetMemberGotCertNumsCompletedEventHandler;

        private GiftCertLCompletedEventHandler GiftCertLCompletedEventHandler;

        private LGQPayCompletedEventHandler LGQPayCompletedEventHandler;

        private GetGiftNewOtherCompletedEventHandler GetGiftNewOtherCompletedEventHandler;

        private GetGiftInfoOtherCompletedEventHandler GetGiftInfoOtherCompletedEventHandler;

        private GetItemBarCodeInfoCompletedEventHandler GetItemBarCodeInfoCompletedEventHandler;

        private GetItemBarCodeInfoValidDateCompletedEventHandler GetItemBarCodeInfoValidDateCompletedEventHandler;

        private InserGoodsFlowForWeightCompletedEventHandler InserGoodsFlowForWeightCompletedEventHandler;

        private InserGoodsFlowForWeightWithMoneyCompletedEventHandler InserGoodsFlowForWeightWithMoneyCompletedEventHandler;

        private GetItemBarCodeInfoForWeightCompletedEventHandler GetItemBarCodeInfoForWeightCompletedEventHandler;

        private GetItemBarCodeInfoForWeightOfProductDateCompletedEventHandler GetItemBarCodeInfoForWeightOfProductDateCompletedEventHandler;

        private GetItemBarCodeInfoForWeightOfVildeDateCompletedEventHandler GetItemBarCodeInfoForWeightOfVildeDateCompletedEventHandler;

        private GetAutoConvertMainItemsCompletedEventHandler GetAutoConvertMainItemsCompletedEventHandler;

        private GetItemStockQtyForWeightCompletedEventHandler GetItemStockQtyForWeightCompletedEventHandler;

        private GetItemBarcodeStockQtyForWeightCompletedEventHandler GetItemBarcodeStockQtyForWeightCompletedEventHandler;

        private ItemConvertCompletedEventHandler ItemConvertCompletedEventHandler;

        private GetGoodsByVipForWeightCompletedEventHandler GetGoodsByVipForWeightCompletedEventHandler;

        private GetVipGiftCertInfoForWeightCompletedEventHandler GetVipGiftCertInfoForWeightCompletedEventHandler;

        private SavePosLuggageForWeightCompletedEventHandler SavePosLuggageForWeightCompletedEventHandler;

        private ChangeSalePriceCompletedEventHandler ChangeSalePriceCompletedEventHandler;

        private GetVipSaleOfThreeCompletedEventHandler GetVipSaleOfThreeCompletedEventHandler;

        private GetCHOrderNewByWhereCompletedEventHandler GetCHOrderNewByWhereCompletedEventHandler;

        private UploadVipBirthdayPlanFlowCompletedEventHandler UploadVipBirthdayPlanFlowCompletedEventHandler;

        private IsTheMembersEnjoyedABirthdayDiscountCompletedEventHandler IsTheMembersEnjoyedABirthdayDiscountCompletedEventHandler;

        private GetToRetCHOrderByWhereCompletedEventHandler GetToRetCHOrderByWhereCompletedEventHandler;

        private DealCHOrderCompletedEventHandler DealCHOrderCompletedEventHandler;

        private UpdateCHOrderNewStateCompletedEventHandler UpdateCHOrderNewStateCompletedEventHandler;

        private GetCHOrderNewDetailCompletedEventHandler GetCHOrderNewDetailCompletedEventHandler;

        private CheckNewChOrderNewCompletedEventHandler CheckNewChOrderNewCompletedEventHandler;

        private UpdateOrderStateCompletedEventHandler UpdateOrderStateCompletedEventHandler;

        private QueryOrderStateCompletedEventHandler QueryOrderStateCompletedEventHandler;

        private UpdateRetApplyStateCompletedEventHandler UpdateRetApplyStateCompletedEventHandler;

        private GetPXItemInfoCompletedEventHandler GetPXItemInfoCompletedEventHandler;

        private InsertCSFlowCompletedEventHandler InsertCSFlowCompletedEventHandler;

        private UpdateCSFlowCompletedEventHandler UpdateCSFlowCompletedEventHandler;

        private GetSysCardPwdCompletedEventHandler GetSysCardPwdCompletedEventHandler;

        private GetReturnSaleFlowCompletedEventHandler GetReturnSaleFlowCompletedEventHandler;

        private IsJCSheetNOCompletedEventHandler IsJCSheetNOCompletedEventHandler;

        private GetReturnPayCompletedEventHandler GetReturnPayCompletedEventHandler;

        private CanalGiftTempNoCompletedEventHandler CanalGiftTempNoCompletedEventHandler;

        private GetSaleFlowGatherWebCompletedEventHandler GetSaleFlowGatherWebCompletedEventHandler;

        private GetSaleFlowByAmountCompletedEventHandler GetSaleFlowByAmountCompletedEventHandler;

        private GetListRetSaleFlowCompletedEventHandler GetListRetSaleFlowCompletedEventHandler;

        private GetSaleReturnListCompletedEventHandler GetSaleReturnListCompletedEventHandler;

        private GetListJCSaleFlowCompletedEventHandler GetListJCSaleFlowCompletedEventHandler;

        private GetListJCSaleFlowNoNLimitBranchNoCompletedEventHandler GetListJCSaleFlowNoNLimitBranchNoCompletedEventHandler;

        private GetJCDataCompletedEventHandler GetJCDataCompletedEventHandler;

        private GetYJCGoodsCompletedEventHandler GetYJCGoodsCompletedEventHandler;

        private GetPrintJCCompletedEventHandler GetPrintJCCompletedEventHandler;

        private CheckNewMailMsgCompletedEventHandler CheckNewMailMsgCompletedEventHandler;

        private NewCheckNewMailMsgCompletedEventHandler NewCheckNewMailMsgCompletedEventHandler;

        private GetMailMsgInfoCompletedEventHandler GetMailMsgInfoCompletedEventHandler;

        private DelJiCiPackageSheetCompletedEventHandler DelJiCiPackageSheetCompletedEventHandler;

        private ApproveJiCiPackageSheetCompletedEventHandler ApproveJiCiPackageSheetCompletedEventHandler;

        private UpdateJiCiPackageSheetCompletedEventHandler UpdateJiCiPackageSheetCompletedEventHandler;

        private AddJiCiPackageSheetCompletedEventHandler AddJiCiPackageSheetCompletedEventHandler;

        private GetJiCiPackageSheetListCompletedEventHandler GetJiCiPackageSheetListCompletedEventHandler;

        private GetJiCiPackageTypeCompletedEventHandler GetJiCiPackageTypeCompletedEventHandler;

        private GetJiCiPackageListCompletedEventHandler GetJiCiPackageListCompletedEventHandler;

        private GetJiCiPackageDetailByPackageNoCompletedEventHandler GetJiCiPackageDetailByPackageNoCompletedEventHandler;

        private GetJiCiPackageRetOrderDetailBySheetNoCompletedEventHandler GetJiCiPackageRetOrderDetailBySheetNoCompletedEventHandler;

        private JiCiPackageRetOrderCompletedEventHandler JiCiPackageRetOrderCompletedEventHandler;

        private GetServerProjectsListCompletedEventHandler GetServerProjectsListCompletedEventHandler;

        private GetJiCiPlanInfoCompletedEventHandler GetJiCiPlanInfoCompletedEventHandler;

        private GetJiCiSheetInfoCompletedEventHandler GetJiCiSheetInfoCompletedEventHandler;

        private IsJiCiSheetFirstCompletedEventHandler IsJiCiSheetFirstCompletedEventHandler;

        private GetJiCiSheetListCompletedEventHandler GetJiCiSheetListCompletedEventHandler;

        private GetJiciSheetList2JiCiConsumeCompletedEventHandler GetJiciSheetList2JiCiConsumeCompletedEventHandler;

        private IsVipStoredExistsCompletedEventHandler IsVipStoredExistsCompletedEventHandler;

        private GetJiCiPlanCompletedEventHandler GetJiCiPlanCompletedEventHandler;

        private GetJiciTcAmountCompletedEventHandler GetJiciTcAmountCompletedEventHandler;

        private GetJiCiConsumeListCompletedEventHandler GetJiCiConsumeListCompletedEventHandler;

        private GetJiciStoreItemFromSheetCompletedEventHandler GetJiciStoreItemFromSheetCompletedEventHandler;

        private GetJiciSheetQuickJiCiConsumeCompletedEventHandler GetJiciSheetQuickJiCiConsumeCompletedEventHandler;

        private GetJiShiInfosCompletedEventHandler GetJiShiInfosCompletedEventHandler;

        private WriteTechInfoFlowCompletedEventHandler WriteTechInfoFlowCompletedEventHandler;

        private UpJiCiSheetCompletedEventHandler UpJiCiSheetCompletedEventHandler;

        private UpJiCiSheet2CompletedEventHandler UpJiCiSheet2CompletedEventHandler;

        private ApproveJiCiSheetCompletedEventHandler ApproveJiCiSheetCompletedEventHandler;

        private ApproveJiCiSheetWithPayCompletedEventHandler ApproveJiCiSheetWithPayCompletedEventHandler;

        private DelJiCiSheetCompletedEventHandler DelJiCiSheetCompletedEventHandler;

        private AddJiCiSheetCompletedEventHandler AddJiCiSheetCompletedEventHandler;

        private AddJiCiSheet2CompletedEventHandler AddJiCiSheet2CompletedEventHandler;

        private AddJiCiPlanCompletedEventHandler AddJiCiPlanCompletedEventHandler;

        private isJiCiPlanExistCompletedEventHandler isJiCiPlanExistCompletedEventHandler;

        private GetJiCiPlanListCompletedEventHandler GetJiCiPlanListCompletedEventHandler;

        private GetJiCiPlanListByBranchNoCompletedEventHandler GetJiCiPlanListByBranchNoCompletedEventHandler;

        private GetJiCiPlanItemsCompletedEventHandler GetJiCiPlanItemsCompletedEventHandler;

        private GetJiCiTypeCompletedEventHandler GetJiCiTypeCompletedEventHandler;

        private GetJiCiYearDaySumCompletedEventHandler GetJiCiYearDaySumCompletedEventHandler;

        private JiCiConsumeCompletedEventHandler JiCiConsumeCompletedEventHandler;

        private JiCiRetOrderCompletedEventHandler JiCiRetOrderCompletedEventHandler;

        private UpJiCiApprovedSheetCompletedEventHandler UpJiCiApprovedSheetCompletedEventHandler;

        private SaveJiCiSheetItemsCompletedEventHandler SaveJiCiSheetItemsCompletedEventHandler;

        private GetSheetListCompletedEventHandler GetSheetListCompletedEventHandler;

        private GetAPSheetCompletedEventHandler GetAPSheetCompletedEventHandler;

        private GetDYSheetCompletedEventHandler GetDYSheetCompletedEventHandler;

        private UpDYSheetCompletedEventHandler UpDYSheetCompletedEventHandler;

        private UpAPSheetCompletedEventHandler UpAPSheetCompletedEventHandler;

        private ApproveSheetCompletedEventHandler ApproveSheetCompletedEventHandler;

        private DelSheetCompletedEventHandler DelSheetCompletedEventHandler;

        private AddDYSheetCompletedEventHandler AddDYSheetCompletedEventHandler;

        private AddAPSheetCompletedEventHandler AddAPSheetCompletedEventHandler;

        private InFillTendInfoCompletedEventHandler InFillTendInfoCompletedEventHandler;

        private UpFillTendInfoCompletedEventHandler UpFillTendInfoCompletedEventHandler;

        private AppTendSheetCompletedEventHandler AppTendSheetCompletedEventHandler;

        private GetTendVipInfoListCompletedEventHandler GetTendVipInfoListCompletedEventHandler;

        private GetTendVipInfoListOfSearchCompletedEventHandler GetTendVipInfoListOfSearchCompletedEventHandler;

        private GetCXItemCompletedEventHandler GetCXItemCompletedEventHandler;

        private UpdateCXItemCompletedEventHandler UpdateCXItemCompletedEventHandler;

        private GetPosWOrderCompletedEventHandler GetPosWOrderCompletedEventHandler;

        private GetSOrderByWhereCompletedEventHandler GetSOrderByWhereCompletedEventHandler;

        private DealSOrderCompletedEventHandler DealSOrderCompletedEventHandler;

        private GetWOrderByWhereCompletedEventHandler GetWOrderByWhereCompletedEventHandler;

        private DealWOrderCompletedEventHandler DealWOrderCompletedEventHandler;

        private CheckNewWOrderCompletedEventHandler CheckNewWOrderCompletedEventHandler;

        private CheckPriceCompletedEventHandler CheckPriceCompletedEventHandler;

        private CheckPromotionProjectCompletedEventHandler CheckPromotionProjectCompletedEventHandler;

        private GetListPayFlowCompletedEventHandler GetListPayFlowCompletedEventHandler;

        private GetGiftInfoCompletedEventHandler GetGiftInfoCompletedEventHandler;

        private GetAllGiftInfoCompletedEventHandler GetAllGiftInfoCompletedEventHandler;

        private UpdateVipChangeAmtCompletedEventHandler UpdateVipChangeAmtCompletedEventHandler;

        private UpdateGiftInfoCompletedEventHandler UpdateGiftInfoCompletedEventHandler;

        private UpdateGiftCertCompletedEventHandler UpdateGiftCertCompletedEventHandler;

        private UpdateGiftInfoRoballCompletedEventHandler UpdateGiftInfoRoballCompletedEventHandler;

        private UpdateGiftCompletedEventHandler UpdateGiftCompletedEventHandler;

        private UpdateSoldqtyCompletedEventHandler UpdateSoldqtyCompletedEventHandler;

        private GetResidualAmtByVipCompletedEventHandler GetResidualAmtByVipCompletedEventHandler;

        private GetItemStockQtyCompletedEventHandler GetItemStockQtyCompletedEventHandler;

        private GetItemBarcodeStockQtyCompletedEventHandler GetItemBarcodeStockQtyCompletedEventHandler;

        private GetItemDaysumCompletedEventHandler GetItemDaysumCompletedEventHandler;

        private CheckVipExistByCardNoCompletedEventHandler CheckVipExistByCardNoCompletedEventHandler;

        private CheckVipExistByOtherCompletedEventHandler CheckVipExistByOtherCompletedEventHandler;

        private GetVipIDByOtherCompletedEventHandler GetVipIDByOtherCompletedEventHandler;

        private GetVipListByCardNoCompletedEventHandler GetVipListByCardNoCompletedEventHandler;

        private GetVipListByOtherCompletedEventHandler GetVipListByOtherCompletedEventHandler;

        private GetVipTypeInfoCompletedEventHandler GetVipTypeInfoCompletedEventHandler;

        private UpdateVipInfoCompletedEventHandler UpdateVipInfoCompletedEventHandler;

        private GetBillSaleAmtCompletedEventHandler GetBillSaleAmtCompletedEventHandler;

        private GetHistoryFlowNoCompletedEventHandler GetHistoryFlowNoCompletedEventHandler;

        private GetHistoryFlowNoOrMobileCompletedEventHandler GetHistoryFlowNoOrMobileCompletedEventHandler;

        private SavCardPlusAmtCompletedEventHandler SavCardPlusAmtCompletedEventHandler;

        private SavCardAddAmtCompletedEventHandler SavCardAddAmtCompletedEventHandler;

        private CheckSavPayCompletedEventHandler CheckSavPayCompletedEventHandler;

        private SavCardRerutnAddAmtCompletedEventHandler SavCardRerutnAddAmtCompletedEventHandler;

        private GetVipCurConsumeAccCompletedEventHandler GetVipCurConsumeAccCompletedEventHandler;

        private GetLastVipPriceCompletedEventHandler GetLastVipPriceCompletedEventHandler;

        private IsTendSheetNOCompletedEventHandler IsTendSheetNOCompletedEventHandler;

        private IsTendVipSheetNOCompletedEventHandler IsTendVipSheetNOCompletedEventHandler;

        private ReturnTendCompletedEventHandler ReturnTendCompletedEventHandler;

        private GetSaleTendItemCompletedEventHandler GetSaleTendItemCompletedEventHandler;

        private GetFlowNoCompletedEventHandler GetFlowNoCompletedEventHandler;

        private SaveFJYBillCompletedEventHandler SaveFJYBillCompletedEventHandler;

        private SavePosLuggageCompletedEventHandler SavePosLuggageCompletedEventHandler;

        private SavePosCusOrderCompletedEventHandler SavePosCusOrderCompletedEventHandler;

        private SavePosCusAmtCompletedEventHandler SavePosCusAmtCompletedEventHandler;

        private GetPosCusOrderCompletedEventHandler GetPosCusOrderCompletedEventHandler;

        private ReturnPosCusOrderCompletedEventHandler ReturnPosCusOrderCompletedEventHandler;

        private ReturnPosCusOrderWithPayWayCompletedEventHandler ReturnPosCusOrderWithPayWayCompletedEventHandler;

        private UpdateCusOrderCompletedEventHandler UpdateCusOrderCompletedEventHandler;

        private IsExistItemSnCompletedEventHandler IsExistItemSnCompletedEventHandler;

        private IsExistItemSnForReturnCompletedEventHandler IsExistItemSnForReturnCompletedEventHandler;

        private GetTendVipInfoCompletedEventHandler GetTendVipInfoCompletedEventHandler;

        private GetTendVipInfoOfSearchCompletedEventHandler GetTendVipInfoOfSearchCompletedEventHandler;

        private GetAllTendVipInfoCompletedEventHandler GetAllTendVipInfoCompletedEventHandler;

        private GetAllTendItemInfoCompletedEventHandler GetAllTendItemInfoCompletedEventHandler;

        private GetListVipHealthInfoCompletedEventHandler GetListVipHealthInfoCompletedEventHandler;

        private GetListVipCardCompletedEventHandler GetListVipCardCompletedEventHandler;

        private GetListVipCardAloneCompletedEventHandler GetListVipCardAloneCompletedEventHandler;

        private GetSingleVipCardCompletedEventHandler GetSingleVipCardCompletedEventHandler;

        private GetVipTypeClsDiscountCompletedEventHandler GetVipTypeClsDiscountCompletedEventHandler;

        private GetSingleAllVipCardCompletedEventHandler GetSingleAllVipCardCompletedEventHandler;

        private SVPPayCompletedEventHandler SVPPayCompletedEventHandler;

        private InTendVipPayFlowCompletedEventHandler InTendVipPayFlowCompletedEventHandler;

        private GetListVipCardNotStatusCompletedEventHandler GetListVipCardNotStatusCompletedEventHandler;

        private GetSingleAllVipCardOtherCompletedEventHandler GetSingleAllVipCardOtherCompletedEventHandler;

        private GetSingleVipCardOtherCompletedEventHandler GetSingleVipCardOtherCompletedEventHandler;

        private GetSingleVipCardOtherAloneCompletedEventHandler GetSingleVipCardOtherAloneCompletedEventHandler;

        private GetPayCashCompletedEventHandler GetPayCashCompletedEventHandler;

        private LockRegisterCompletedEventHandler LockRegisterCompletedEventHandler;

        private LockRegister1CompletedEventHandler LockRegister1CompletedEventHandler;

        private GetVipPVpointCompletedEventHandler GetVipPVpointCompletedEventHandler;

        private VipBranchCompletedEventHandler VipBranchCompletedEventHandler;

        private SendVipInfoCompletedEventHandler SendVipInfoCompletedEventHandler;

        private UpdateSendVipInfoCompletedEventHandler UpdateSendVipInfoCompletedEventHandler;

        private InsertMombabySpecInfoCompletedEventHandler InsertMombabySpecInfoCompletedEventHandler;

        private UpdateMombabySpecInfoCompletedEventHandler UpdateMombabySpecInfoCompletedEventHandler;

        private SaveMombabyListSpecInfoCompletedEventHandler SaveMombabyListSpecInfoCompletedEventHandler;

        private GetMombabySpecInfoCompletedEventHandler GetMombabySpecInfoCompletedEventHandler;

        private GetMombabySpecInfoListCompletedEventHandler GetMombabySpecInfoListCompletedEventHandler;

        private UpdateComFlagCompletedEventHandler UpdateComFlagCompletedEventHandler;

        private getZJMCodeCompletedEventHandler getZJMCodeCompletedEventHandler;

        private GetOneVipComflagCompletedEventHandler GetOneVipComflagCompletedEventHandler;

        private CheckVipCardIdCompletedEventHandler CheckVipCardIdCompletedEventHandler;

        private CheckSaleManIsValidCompletedEventHandler CheckSaleManIsValidCompletedEventHandler;

        private TestConnectionCompletedEventHandler TestConnectionCompletedEventHandler;

        private GetServerTimeCompletedEventHandler GetServerTimeCompletedEventHandler;

        private GetDicSerTimeCompletedEventHandler GetDicSerTimeCompletedEventHandler;

        private UpdateBranchPriceCompletedEventHandler UpdateBranchPriceCompletedEventHandler;

        private GetFlowNoByMaxCompletedEventHandler GetFlowNoByMaxCompletedEventHandler;

        private UploadPosSettingCompletedEventHandler UploadPosSettingCompletedEventHandler;

        private UploadPosSettingsCompletedEventHandler UploadPosSettingsCompletedEventHandler;

        private UploadPosFuncKeysCompletedEventHandler UploadPosFuncKeysCompletedEventHandler;

        private GetPosSettingsCompletedEventHandler GetPosSettingsCompletedEventHandler;

        private GetPosInfoListCompletedEventHandler GetPosInfoListCompletedEventHandler;

        private GetPosSettingCompletedEventHandler GetPosSettingCompletedEventHandler;

        private UploadPosFuncKeyCompletedEventHandler UploadPosFuncKeyCompletedEventHandler;

        private GetPosFuncKeyCompletedEventHandler GetPosFuncKeyCompletedEventHandler;

        private GetPosFuncKeysCompletedEventHandler GetPosFuncKeysCompletedEventHandler;

        private UploadPosPluKeysCompletedEventHandler UploadPosPluKeysCompletedEventHandler;

        private UploadPosPluKeyCompletedEventHandler UploadPosPluKeyCompletedEventHandler;

        private GetPosPluKeysCompletedEventHandler GetPosPluKeysCompletedEventHandler;

        private GetPosPluKeyCompletedEventHandler GetPosPluKeyCompletedEventHandler;

        private GetMaxSaleflowCompletedEventHandler GetMaxSaleflowCompletedEventHandler;

        private GetPosListCompletedEventHandler GetPosListCompletedEventHandler;

        private GetBranchListCompletedEventHandler GetBranchListCompletedEventHandler;

        private GetMacAddrCompletedEventHandler GetMacAddrCompletedEventHandler;

        private GetOtherPosMacCompletedEventHandler GetOtherPosMacCompletedEventHandler;

        private UpdatePosMacCompletedEventHandler UpdatePosMacCompletedEventHandler;

        private CheckPosInfoCompletedEventHandler CheckPosInfoCompletedEventHandler;

        private GetPosVersionCompletedEventHandler GetPosVersionCompletedEventHandler;

        private GetPosVersionByFrameworkCompletedEventHandler GetPosVersionByFrameworkCompletedEventHandler;

        private CheckPosInfoByEvmetorWebCompletedEventHandler CheckPosInfoByEvmetorWebCompletedEventHandler;

        private UpdatePosMacByEvmetorWebCompletedEventHandler UpdatePosMacByEvmetorWebCompletedEventHandler;

        private GetPosFileListsCompletedEventHandler GetPosFileListsCompletedEventHandler;

        private PosLoginCompletedEventHandler PosLoginCompletedEventHandler;

        private GetIshopVersionCompletedEventHandler GetIshopVersionCompletedEventHandler;

        private CheckBranchCompletedEventHandler CheckBranchCompletedEventHandler;

        private SetCashierPwdCompletedEventHandler SetCashierPwdCompletedEventHandler;

        private GetItemSupSaleWayCompletedEventHandler GetItemSupSaleWayCompletedEventHandler;

        private GetStockQueryCompletedEventHandler GetStockQueryCompletedEventHandler;

        private GetStockQueryByKeyCompletedEventHandler GetStockQueryByKeyCompletedEventHandler;

        private GetVipCardInfoCompletedEventHandler GetVipCardInfoCompletedEventHandler;

        private GetVipCardDataCompletedEventHandler GetVipCardDataCompletedEventHandler;

        private GetVipInfoCompletedEventHandler GetVipInfoCompletedEventHandler;

        private CheckVipTypeIsValidCompletedEventHandler CheckVipTypeIsValidCompletedEventHandler;

        private CheckVipTypeIsValidByCardIdCompletedEventHandler CheckVipTypeIsValidByCardIdCompletedEventHandler;

        private GetVipCardInfoByOthersCompletedEventHandler GetVipCardInfoByOthersCompletedEventHandler;

        private SavCardUpdatePassCompletedEventHandler SavCardUpdatePassCompletedEventHandler;

        private GetGoodsByVipCompletedEventHandler GetGoodsByVipCompletedEventHandler;

        private AddScoreCompletedEventHandler AddScoreCompletedEventHandler;

        private GetValueTendByVipNoCompletedEventHandler GetValueTendByVipNoCompletedEventHandler;

        private CheckDelTendVipCompletedEventHandler CheckDelTendVipCompletedEventHandler;

        private UpTendVipInfoCompletedEventHandler UpTendVipInfoCompletedEventHandler;

        private GetVipPayPointCompletedEventHandler GetVipPayPointCompletedEventHandler;

        private GetVipPayRemainPointCompletedEventHandler GetVipPayRemainPointCompletedEventHandler;

        private InserGoodsFlowCompletedEventHandler InserGoodsFlowCompletedEventHandler;

        private SavCardAddAmtByRMBCompletedEventHandler SavCardAddAmtByRMBCompletedEventHandler;

        private SavCardAddAmtByRMBForWeightCompletedEventHandler SavCardAddAmtByRMBForWeightCompletedEventHandler;

        private SavCardAddAmtByRMBForWeightBySendCntCompletedEventHandler SavCardAddAmtByRMBForWeightBySendCntCompletedEventHandler;

        private SavCardAddAmtByRMB1CompletedEventHandler SavCardAddAmtByRMB1CompletedEventHandler;

        private SavCardAddAmtSPayCompletedEventHandler SavCardAddAmtSPayCompletedEventHandler;

        private SavCardAddAmtSPayNewCompletedEventHandler SavCardAddAmtSPayNewCompletedEventHandler;

        private PaySendGWQAmtCompletedEventHandler PaySendGWQAmtCompletedEventHandler;

        private SavCardAddAmtByRMB2CompletedEventHandler SavCardAddAmtByRMB2CompletedEventHandler;

        private GetRechargeSentAmtCompletedEventHandler GetRechargeSentAmtCompletedEventHandler;

        private GetRechargeSentAccCompletedEventHandler GetRechargeSentAccCompletedEventHandler;

        private GetRechargeSentCntCompletedEventHandler GetRechargeSentCntCompletedEventHandler;

        private GetSavingGrantCompletedEventHandler GetSavingGrantCompletedEventHandler;

        private GetSavAmtCompletedEventHandler GetSavAmtCompletedEventHandler;

        private GetRechargeSetCompletedEventHandler GetRechargeSetCompletedEventHandler;

        private CardSmallAmtByRMBCompletedEventHandler CardSmallAmtByRMBCompletedEventHandler;

        private GetVipBillFlowsCompletedEventHandler GetVipBillFlowsCompletedEventHandler;

        private GetVipBillFlowCompletedEventHandler GetVipBillFlowCompletedEventHandler;

        private GetVipLastFlowCompletedEventHandler GetVipLastFlowCompletedEventHandler;

        private GetVipUsualBrandCompletedEventHandler GetVipUsualBrandCompletedEventHandler;

        private GetVipUsualGoodsCompletedEventHandler GetVipUsualGoodsCompletedEventHandler;

        private GetVipGoodsUseDaysCompletedEventHandler GetVipGoodsUseDaysCompletedEventHandler;

        private GetVipJicunCompletedEventHandler GetVipJicunCompletedEventHandler;

        private GetVipJiciCompletedEventHandler GetVipJiciCompletedEventHandler;

        private GetPayFlowCompletedEventHandler GetPayFlowCompletedEventHandler;

        private GetPayFlowByMobileCompletedEventHandler GetPayFlowByMobileCompletedEventHandler;

        private GetSealFlowCompletedEventHandler GetSealFlowCompletedEventHandler;

        private GetListSaleFlowCompletedEventHandler GetListSaleFlowCompletedEventHandler;
    }
}
