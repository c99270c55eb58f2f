using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;

namespace JalviNo.CalteNo.Application.Pur
{
    public partial class YXAppService
    {
        private readonly IYXSetting _setting = new YXSetting();

        public int POValidDay { get { return _setting.POValidDay(); } }
        public bool UseMainSupply { get { return _setting.UseMainSupply(); } }
        public bool PromptInPriceLargerCost { get { return _setting.PromptInPriceLargerCost(); } }
        public bool PromptInPriceLargerInfoIn { get { return _setting.PromptInPriceLargerInfoIn(); } }
        public bool AutoCalcPrice { get { return _setting.AutoCalcPrice(); } }

        public void CompletePriceInfo(List<YXDetailDTO> details, string branchNo, Dictionary<string, object> queryParams, string operId, string curBranchNo)
        {
            throw new NotImplementedException("YXAppService.CompletePriceInfo");
        }

        public string ItemConvert(string itemNo)
        {
            throw new NotImplementedException("YXAppService.ItemConvert");
        }
    }
}
