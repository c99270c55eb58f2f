public class Const{
    public Const() { }
    /// <summary>
    /// Purchase and sale tax are both fixed at 13%.
    /// </summary>
    public static decimal GoodsPurchaseTax = 0.13M;
    public static decimal GoodsSaleTax = 0.13M;

    /// <summary>
    /// 界面操作类型: a page keeps it (as int) while it creates or updates a record.
    /// </summary>
    public enum UI_OperatorType { CREATE = 0, UPDATE = 1 }
}
