/*
 * Response body that carries master rows next to the inherited response fields; the constructor
 * leaves masters null until a caller sets it.
 */
using JalviNo.CalteNo.Application.Core;
using System.Collections.Generic;

namespace JalviNo.CalteNo.WebApi
{
    /// <summary>
    /// 批量打印返回DTO
    /// </summary>
    /// <typeparam name="TMasterDTO">主表dto</typeparam>
    public class BatchIncPrintNumResponseDTO<TMasterDTO> : BaseResponseDTO
    {
        /// <summary>
        /// T表数据
        /// </summary>
        public List<TMasterDTO> masters { get; set; }
        public BatchIncPrintNumResponseDTO()
        {

        }
    }
}
