using System.Collections.Generic;

namespace PubWShopFunc
{
    /// <summary>
    /// 订单配送信息（微商城 order/updatedeliver 的请求体），由 FrmWOrderExpress 就地修改后提交
    /// </summary>
    public class UpdateOrderDeliverRequest
    {
        public string orderno { get; set; }
        public string shopid { get; set; }
        /// <summary>1 快递配送，2 配送员配送</summary>
        public int delivery_type { get; set; }
        public long? express_company { get; set; }
        public string other_express_company_name { get; set; }
        public string other_express_no { get; set; }
        public long? delivery_man { get; set; }
        public string delivery_man_name { get; set; }
        public string delivery_tel { get; set; }
        public int isotherexpress { get; set; }
        /// <summary>"1" 订单已发货</summary>
        public string transmissionStatus { get; set; }
    }

    /// <summary>
    /// 查询门店的快递公司
    /// </summary>
    public class GetExpressCompanyRequest
    {
        public GetExpressCompanyRequest(string shopId) { shopid = shopId; }
        public string shopid { get; set; }
    }

    /// <summary>
    /// 查询门店的配送员
    /// </summary>
    public class GetDeliveryStaffRequest
    {
        public GetDeliveryStaffRequest(string shopId) { shopid = shopId; }
        public string shopid { get; set; }
    }

    /// <summary>
    /// 快递公司
    /// </summary>
    public class ExpressCompany
    {
        public long Id { get; set; }
        public string expressname { get; set; }
    }

    /// <summary>
    /// 配送员；branchNos 为其可配送的门店编号（逗号分隔，空为全部门店）
    /// </summary>
    public class DeliveryStaffDTO
    {
        public long id { get; set; }
        public string staff_name { get; set; }
        public string staff_tel { get; set; }
        public string branchNos { get; set; }
    }

    /// <summary>
    /// 微商城接口的应答
    /// </summary>
    public class WShopResponse
    {
        public bool success { get; set; }
        public string message { get; set; }
    }

    public class GetExpressCompanyResponse : WShopResponse
    {
        public List<ExpressCompany> data { get; set; }
    }

    public class GetDeliveryStaffResponse : WShopResponse
    {
        public List<DeliveryStaffDTO> data { get; set; }
    }

    public class UpdateOrderDeliverResponse : WShopResponse
    {
    }
}
