using System;

namespace JalviNo.CalteNo.Common.ReportTool
{
    /// <summary>
    /// 导出文件记录
    /// </summary>
    public class ExportFileInfo
    {
        /// <summary>
        /// Excel所属用户标识
        /// </summary>
        public string BelongUserID
        {
            get;
            set;
        }

        /// <summary>
        ///  Excel所属模块 尽量用集合里的名称
        /// </summary>
        public string ModuleName
        {
            get;
            set;
        }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// 状态:
        /// 请求中 0
        /// 请求失败 -1
        /// 未请求，说明页面上已经不需要这个导出，也可以删除掉了 -2
        /// 请求成功 1
        /// 已下载 2
        /// 已掉内存 3
        /// </summary>
        public Int32 Status
        {
            // No default is set, so a new record starts at 0 (requesting), unlike
            // ExportResultInfo, which starts at -2.
            get;
            set;
        }
    }
}
