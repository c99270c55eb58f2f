/*
 * Response body for batch printing that holds master rows, detail rows and footer rows, with both
 * row types required to derive from BaseEntity. The constructor starts all three lists empty, so
 * callers can add to them without null checks.
 */
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;
using System.Collections.Generic;

namespace JalviNo.CalteNo.WebApi
{
    /// <summary>
    /// 批量打印返回DTO
    /// </summary>
    /// <typeparam name="TMasterDTO">主表dto</typeparam>
    /// <typeparam name="TDetailDTO">从表dto</typeparam>
    public class BatchPrint2ResponseDTO<TMasterDTO, TDetailDTO> : BaseResponseDTO
        where TMasterDTO : BaseEntity
        where TDetailDTO : BaseEntity
    {

        public BatchPrint2ResponseDTO()
        {
            this.masters = new List<TMasterDTO>();
            this.details = new List<TDetailDTO>();
            // Footers use the detail type and have no type parameter of their own.
            this.footers = new List<TDetailDTO>();
        }
        /// <summary>
        /// T表数据
        /// </summary>
        public List<TMasterDTO> masters { get; set; }
        /// <summary>
        /// 从表数据
        /// </summary>
        public List<TDetailDTO> details { get; set; }
        /// <summary>
        /// tn表(打印尾数据)
        /// </summary>
        public List<TDetailDTO> footers { get; set; }
    }
}
