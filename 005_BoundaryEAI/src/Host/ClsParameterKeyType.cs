// Written from the calls in FrmParameter: a type of the host program (BRATENO, not in the repo).
namespace Transfer.EAI
{
    /// <summary>
    /// 光标键输出位置: 条码后, 或条码+数量后
    /// </summary>
    public enum ClsParameterKeyType
    {
        Barcode = 0, BarcodeNum = 1
    }
}
