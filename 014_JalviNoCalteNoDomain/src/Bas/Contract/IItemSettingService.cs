/*
 * Declares item property switches. Each UseProp method returns a bool, and the numbered ones take
 * the property name by ref, so the implementation may overwrite it.
 */
namespace JalviNo.CalteNo.Domain.Bas.Contract
{
    public interface IItemSettingService
    {
        bool UseProp(string propCode);
        bool UseProp1(ref string propName);
        bool UseProp2(ref string propName);
        bool UseProp3(ref string propName);
        bool UseProp4(ref string propName);
        bool UseProp5(ref string propName);
        bool UseProp6(ref string propName);
        bool UseProp7(ref string propName);
        bool UseProp8(ref string propName);
        bool UseProp9(ref string propName);
        bool ItemDieOutDefaultInJoinHeadContainsChild();
    }
}
