/*
 * Declares one login statistics call that takes customer product info and returns a bool.
 */
namespace JalviNo.CalteNo.Common.ThirdParty.OnlineStatistics
{
    public interface IBusiness
    {
        bool LoginStatistics(Entities.CustomerProductInfo t);
    }
}
