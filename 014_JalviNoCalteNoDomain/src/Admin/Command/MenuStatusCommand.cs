namespace JalviNo.CalteNo.Domain.Admin.Command
{
    /// <summary>
    /// 菜单状态命令 (read by OperGrantService.Execute)
    /// </summary>
    public class MenuStatusCommand
    {
        /// <summary>
        /// 菜单编号
        /// </summary>
        public string MenuId { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
