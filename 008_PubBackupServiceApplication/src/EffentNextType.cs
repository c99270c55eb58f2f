/*
 * Declares the tags a SqlTranParm carries; None is its default.
 */
namespace PubBackupService.Application
{
    public enum EffentNextType
    {
        /// <summary>
        /// 无关联
        /// </summary>
        None, WhenHaveContine, WhenNoHaveContine, ExcuteEffectRows, SolicitationEvent
    }
}
