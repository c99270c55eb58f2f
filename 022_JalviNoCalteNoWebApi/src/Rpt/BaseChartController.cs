/*
 * Base class for chart report controllers. A POST Query copies every top-level property of the
 * JSON body into a name-to-token dictionary. It passes that dictionary, together with the current
 * operator, branch, trade type and area login context, to the chart app service and returns the
 * resulting rows. It also adds a queryDayRange entry to the system settings. A null body or any
 * exception yields success false with a message.
 */
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.Rpt;
using JalviNo.CalteNo.Common;
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace JalviNo.CalteNo.WebApi.Rpt
{
    public class BaseChartController<TCharDTO> : BaseController where TCharDTO : BaseChartDTO
    {
        private BaseChartAppService<TCharDTO> _charSrv = null;
        protected BaseChartAppService<TCharDTO> CharSrv
        {
            get { return _charSrv; }
        }
        public BaseChartController(BaseChartAppService<TCharDTO> charSrv) : base(charSrv)
        {
            _charSrv = charSrv;
        }

        [HttpPost]
        public virtual QueryListResponseDTO<TCharDTO> Query([FromBody]JObject data)
        {
            QueryListResponseDTO<TCharDTO> responseDTO = new QueryListResponseDTO<TCharDTO>();

            try
            {
                if (data == null)
                {
                    responseDTO.success = false;
                    responseDTO.message = string.Format(Message.ArgNull, "data");
                    return responseDTO;
                }

                // dayTime stays null, so this method never passes a day value to the service
                // query.
                DateTime? dayTime = null;
                Dictionary<string, JToken> dic = CreateDic(data);

                List<TCharDTO> datas = _charSrv.Query(dic, this.CurrentOperId, this.CurrentBranchNo, CurrentBranchTradeType, IsAreaLogin, CurrentAreaNo, dayTime);
                // A null result from the service leaves data unset instead of replacing it with an
                // empty list.
                if (datas != null)
                {
                    responseDTO.data = datas;
                }
                return responseDTO;

            }
            catch (Exception ex)
            {
                responseDTO.success = false;
                responseDTO.message = ex.Message;
                return responseDTO;
            }
        }
        protected Dictionary<string, JToken> CreateDic(JObject data)
        {
            Dictionary<string, JToken> dictionary = new Dictionary<string, JToken>();
            if (data == null)
            {
                return dictionary;
            }
            foreach (var item in data.Properties())
            {
                // Keys are the exact property names; JObject property names are unique, so Add
                // does not meet a duplicate key.
                dictionary.Add(item.Name, item.Value);
            }
            return dictionary;

        }

        /// <summary>
        /// 构建系统设置
        /// </summary>
        /// <param name="setting"></param>
        protected override void BuildSystemSetting(JObject setting)
        {
            // The day range always comes from the VIP sale rate analysis service's QueryDayRange,
            // whichever chart type the derived controller serves.
            ChartVipSaleRateAnalysisAppService rpt = new ChartVipSaleRateAnalysisAppService();
            setting.Add(new JProperty("queryDayRange", rpt.QueryDayRange));
        }
    }
}
