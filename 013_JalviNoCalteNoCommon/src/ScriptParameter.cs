namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// SQL脚本参数 (SqlScript.Parameters / DatabaseInvokeResult.OutParameters)
    /// </summary>
    public class ScriptParameter
    {
    }
}
