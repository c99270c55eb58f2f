/*
 * Declares the eBeauty5 product type. Its constructor fills the inherited name, code, GUID and
 * registry path fields, and its ElapsedEventArgs-shaped handler has an empty body.
 */
using System;
using EVMETOR.AutoMess.Comm;
using System.Timers;
using System.Windows.Forms;
using EVMETOR.AutoMess.Model;
using EVMETOR.AutoMess.Products;
using EVMETOR.AutoMess.BLL;

namespace EVMETOR.AutoMess.Products
{
    /// <summary>
    /// eBeauty5
    /// </summary>
    public class eBeauty5 : Base
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public eBeauty5()
        {
            // The display name comes from the enum member's description attribute, while the code
            // is the member's plain identifier.
            this.PrdouctName = EnumHelper.GetEnumDescription(EProducts.eBeauty5);
            this.ProductCode = Enum.GetName(typeof(EProducts), EProducts.eBeauty5);
            this.ProductGuid = "{6B80B198-54CE-45CB-B597-72F6B8C0FA00}.{1130";
            this.ProductRegPath = "HKEY_LOCAL_MACHINE\\Software\\EVMETOR\\eBeauty\\5.0";
        }

        /// <summary>
        /// 会员短信自动发送
        /// </summary>
        public void SendVipSmsMessage(object sender, ElapsedEventArgs e)
        {
           
        }
    }
}
