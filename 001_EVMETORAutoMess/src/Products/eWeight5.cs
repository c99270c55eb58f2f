using EVMETOR.AutoMess.Comm;
using System.Windows.Forms;
using EVMETOR.AutoMess.Model;
using EVMETOR.AutoMess.Products;
using EVMETOR.AutoMess.BLL;

namespace EVMETOR.AutoMess.Products
{
    /// <summary>
    /// eWeight5
    /// </summary>
    public class eWeight5 : Base
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public eWeight5()
        {

        }
    }
}
