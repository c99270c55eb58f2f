using JalviNo.CalteNo.Entity;
using System;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 门店单据服务类
    /// </summary>
    public interface IHomeSheetService
    {
        /// <summary>
        /// 获取销售统计信息
        /// </summary>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">截止日期</param>
        /// <returns>销售统计聚合类</returns>
        SaleStatistic SaleStatistics(DateTime beginDate,DateTime endDate, string branchNo);

        /// <summary>
        /// 获取销售统计信息
        /// </summary>
        /// <param name="operId">操作员ID</param>
        /// <param name="dateFlag">日期标志:D,当日;W,本周;M,本月;Q,本季;</param>
        /// <returns>销售统计聚合类</returns>
        SaleStatistic SaleStatistics(string operId, string dateFlag, string branchNo);

        /// <summary>
        /// 取会员销售信息
        /// </summary>
        /// <param name="operId">操作员ID</param>
        /// <param name="dateFlag">日期标志:D,当日;W,本周;M,本月;Q,本季;</param>
        /// <returns>会员销售聚合类</returns>
        VipSaleDTO GetVipSaleForChart(string operId, string dateFlag, string branchNo);

        /// <summary>
        /// 取报损信息
        /// </summary>
        /// <param name="operId">操作员ID</param>
        /// <param name="dateFlag">日期标志:D,当日;W,本周;M,本月;Q,本季;</param>
        /// <returns>报损信息列表</returns>
        List<LossDTO> GetLossList(string operId, string dateFlag, string branchNo);

        /// <summary>
        /// 取pos作业排名
        /// </summary>
        /// <param name="operId">操作员ID</param>
        /// <param name="dateFlag">日期标志:D,当日;W,本周;M,本月;Q,本季;</param>
        /// <returns>pos作业排名列表</returns>
        List<PosOperateDTO> GetPosOperateList(string operId, string dateFlag, string branchNo);
    }
}
