public class Const{
    public Const() { }
    /// <summary>
    /// Purchase and sale tax are both fixed at 13%.
    /// </summary>
    public static decimal GoodsPurchaseTax = 0.13M;
    public static decimal GoodsSaleTax = 0.13M;
}
