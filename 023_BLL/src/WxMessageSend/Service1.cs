/*
 * Hosts one product as a Windows service. OnStart copies the start data from Comm.ProductModel
 * into a ProductDataInfo and leaves SendType empty, so the product's constructor reads the send
 * settings from the database. It then builds the product class through CreateProduct and starts
 * its timers; OnStop stops them.
 */
using System;
using System.Configuration;
using System.ServiceProcess;
using BLL;
using BLL.ProductBLL;
using Model;

namespace WxMessageSend
{
    /// <summary>
    /// The Windows service: on start it builds the product class that Comm.ProductModel names (Program.Main fills
    /// it from the start arguments) and starts its timers; on stop it stops them.
    /// </summary>
    public class Service1 : ServiceBase
    {
        private SendMessingBase product;

        public Service1()
        {
            ServiceName = "WxMessageSend";
        }

        protected override void OnStart(string[] args)
        {
            // A missing MonitorUrl setting becomes an empty string.
            GlobalVar.MonitorUrl = ConfigurationManager.AppSettings["MonitorUrl"] ?? string.Empty;
            // ProductId must parse as an integer; otherwise Convert.ToInt32 throws and the service
            // does not start.
            ProductDataInfo p = new ProductDataInfo
            {
                ProductName = Comm.ProductModel.ProductName,
                ProductId = Convert.ToInt32(Comm.ProductModel.ProductId),
                ExampleName = Comm.ProductModel.ExampleName,
                DBPort = Comm.ProductModel.DBPort,
                DBName = Comm.ProductModel.DBName,
                Account = Comm.ProductModel.Account,
                Password = Comm.ProductModel.Password,
                Product = Comm.ProductModel.Product
            };
            product = CreateProduct(p);
            product.Start();
            Program.Write("服务启动：" + p.Product + " " + p.DBName);
        }

        protected override void OnStop()
        {
            // product is still null when OnStart threw before assigning it.
            if (product != null)
                product.Stop();
            Program.Write("服务停止");
        }

        /// <summary>
        /// The product class of p.Product (an EProducts name).
        /// </summary>
        public static SendMessingBase CreateProduct(ProductDataInfo p)
        {
            // Parsing ignores case, e.g. "eshop5" selects eShop5. A name that is not an EProducts
            // member throws. Members not listed here fall to ProductEshop6.
            switch ((EProducts)Enum.Parse(typeof(EProducts), p.Product, true))
            {
                case EProducts.eShop5: return new ProductEshop5(p);
                case EProducts.eBeauty5: return new ProductEbeauty5(p);
                case EProducts.eShop4: return new ProductEshop4(p);
                case EProducts.eShopFS: return new ProductIshopfs(p);
                case EProducts.eWeight5: return new ProductEweight5(p);
                case EProducts.eshopfs5: return new ProductEshopfs5(p);
                case EProducts.CalteNo: return new ProductEykl(p);
                case EProducts.eBeauty5_5: return new ProductEbeauty55(p);
                default: return new ProductEshop6(p);
            }
        }
    }
}
