/*
 * Empty placeholder class with only a parameterless constructor.
 */
namespace EVMETOR.AutoMess.Products
{
    class eShop4
    {
        public eShop4()
        {
        }
    }
}
