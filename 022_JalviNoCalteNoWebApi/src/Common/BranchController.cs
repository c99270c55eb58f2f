/*
 * Handles a POST that looks up one branch by id through BranchAppService and wraps the result in a
 * QueryOneResponseDTO. The input is checked in order: missing body, missing id property, then an
 * id that is empty or only whitespace. Each failed check returns success false with a message
 * instead of throwing. Any exception from the lookup is caught, and its message is returned the
 * same way.
 */
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Common;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using System;
using System.Web.Http;

namespace JalviNo.CalteNo.WebApi.Common
{
    public class BranchController : BaseController
    {
        /// <summary>
        /// This is a second BranchAppService instance, separate from the one passed to the base
        /// constructor, and the lookup in this class goes through it.
        /// </summary>
        private readonly BranchAppService _branchAppService = new BranchAppService();

        public BranchController()
            : base(new BranchAppService())
        {

        }

        /// <summary>
        /// 直接从数据库获取最新的门店信息(ID)
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [HttpPost]
        public QueryOneResponseDTO<BranchInfoDTO> GetBranchInfoById([FromBody]JObject data)
        {
            QueryOneResponseDTO<BranchInfoDTO> responseDTO = new QueryOneResponseDTO<BranchInfoDTO>();

            try
            {
                //参数检查
                if (data == null)
                {
                    responseDTO.success = false;
                    responseDTO.message = string.Format(Message.ArgNull, "data");
                    return responseDTO;
                }
                //检查id
                if (data["id"] == null)
                {
                    responseDTO.success = false;
                    responseDTO.message = string.Format(Message.ArgNull, "id");
                    return responseDTO;
                }
                //提取参数
                var Id = data["id"].ToObject<string>();

                //id检查
                if (string.IsNullOrEmpty(Id) || string.IsNullOrEmpty(Id.Trim()))
                {
                    responseDTO.success = false;
                    responseDTO.message = string.Format("请输入仓库编码！", Id);
                    return responseDTO;
                }

                var list = _branchAppService.GetBranchInfo(Id);
                responseDTO.data = list;
                // Count is 1 when the returned branch has a non-blank Id and 0 otherwise, so an
                // object with an empty Id counts as not found. If list is null, the Id access
                // throws, and the catch block reports the exception message.
                responseDTO.count = string.IsNullOrWhiteSpace(list.Id) ? 0 : 1;
                responseDTO.success = true;
                responseDTO.message = string.Empty;
                return responseDTO;
            }
            catch (Exception ex)
            {
                responseDTO.success = false;
                responseDTO.message = ex.Message;
                return responseDTO;
            }
        }
    }
}
