/*
 * Response body for stopping batch printing that adds no fields to BaseResponseDTO.
 */
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.WebApi
{
    /// <summary>
    /// 批量中止打印返回DTO
    /// </summary>
    public class BatchStopResponseDTO : BaseResponseDTO
    {
        public BatchStopResponseDTO()
        {

        }
    }
}
