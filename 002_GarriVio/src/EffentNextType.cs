namespace GarriVio
{
    /// <summary>
    /// The numbers are explicit, so keep each value fixed when adding members.
    /// </summary>
    public enum EffentNextType
    {
        /// <summary>
        /// 简单的SQL语句
        /// </summary>
        None = 0,
        /// <summary>
        /// 后面非空时继续
        /// </summary>
        WhenHaveContine = 1,
        /// <summary>
        /// 后面为空时继续
        /// </summary>
        WhenNoHaveContine = 2,
        /// <summary>
        /// 执行SQL语句,但是结果必须大于0,如果不是就会失败,并且会自动终止
        /// </summary>
        ExcuteEffectRows = 3,

        SolicitationEvent = 4,
    }
}
