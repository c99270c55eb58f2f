/*
 * Chooses the concrete data function for a settings object by its ModelType and then its
 * DeviceType, and returns it as FuncBase so callers only use SignIn or Func. Each Create method
 * returns null for any combination it does not handle, including every Reconova case, so a null
 * result means no function exists for that setting. The Sta creators take VipAndSetData and the
 * Con creator takes ServiceSettingData, matching the settings type each function reads.
 */
using FaceRecognition.Func;
using FaceRecognition.Model;
using System.Collections.Generic;

namespace FaceRecognition
{
    /// <summary>
    /// 函式工廠類(FuncFactory)
    /// </summary>
    class FuncFactory
    {
        /// <summary>
        /// 創建(靜態IP且外部接口)人臉數據函式
        /// </summary>
        /// <param name="param">用戶參數</param>
        /// <returns></returns>
        internal static FuncBase<List<FaceData>, VipAndSetData> Create_Sta_FaceDataFunc(VipAndSetData param)  //Create_Sta_FaceDataFunc(: 創建對應函式
        {
            // Stays null unless a handled model and device pair assigns it.
            FuncBase<List<FaceData>, VipAndSetData> func = null;

            switch (param.FaceSettingData.ModelType)           //用switch case結構
            {
                //認易(讀森)模型
                case ModelType.ReadSense:
                    // qiangji selects the Lig variant and dianji the plain one; any other device
                    // type leaves func null.
                    switch (param.FaceSettingData.DeviceType)
                    {
                        case DeviceType.qiangji:
                            func = new Func.ReadSense.Rs_Lig_Sta_FaceDataFunc();
                            break;
                        case DeviceType.dianji:
                            func = new Func.ReadSense.Rs_Sta_FaceDataFunc();
                            break;
                        default:
                            break;
                    }
                    break;

                //認知(睿慧科)模型
                case ModelType.Reconova:
                    // No function exists for Reconova here, so this model always yields null.
                    break;
            }

            return func;
        }

        /// <summary>
        /// Uses the same selection as Create_Sta_FaceDataFunc, but for functions driven by
        /// ServiceSettingData. ReadSense with qiangji gives Rs_Lig_Con_FaceDataFunc, which signs in
        /// and queries through Url2.
        /// </summary>
        internal static FuncBase<List<FaceData>, ServiceSettingData> Create_Con_FaceDataFunc(ServiceSettingData serviceSettingData)  //Create_Con_FaceDataFunc(: 創建對應函式
        {
            FuncBase<List<FaceData>, ServiceSettingData> func = null;

            switch (serviceSettingData.ModelType)           //用switch case結構
            {
                //認易(讀森)模型
                case ModelType.ReadSense:
                    switch (serviceSettingData.DeviceType)
                    {
                        case DeviceType.qiangji:
                            func = new Func.ReadSense.Rs_Lig_Con_FaceDataFunc();
                            break;
                        case DeviceType.dianji:
                            func = new Func.ReadSense.Rs_Con_FaceDataFunc();
                            break;
                        default:
                            break;
                    }
                    break;

                //認知(睿慧科)模型
                case ModelType.Reconova:
                    break;
            }

            return func;
        }


        /// <summary>
        /// 創建(總人數數據)函式
        /// </summary>
        /// <param name="type">模型類型(模型類型)</param>
        /// <returns></returns>
        internal static FuncBase<FaceTotalData, VipAndSetData> CreateTotalDataFunc(ModelType type)   //CreateTotalDataFunc : 創建總人數數據函式
        {
            // Picks only by ModelType and ignores the device type: ReadSense always gets
            // Rs_Sta_TotalDataFunc, while Reconova and any other model get null.
            FuncBase<FaceTotalData, VipAndSetData> func = null;

            switch (type)
            {
                //讀森(認易)模型
                case ModelType.ReadSense:
                    func = new Func.ReadSense.Rs_Sta_TotalDataFunc();
                    break;

                //睿慧科(認知)模型
                case ModelType.Reconova:
                    break;
            }

            return func;
        }


        /// <summary>
        /// 創建(人員)註冊函式
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        internal static FuncBase<FaceData, VipAndSetData> Create_Sta_RegisterFunc(VipAndSetData param)
        {
            FuncBase<FaceData, VipAndSetData> func = null;

            switch (param.FaceSettingData.ModelType)
            {
                //認易(讀森)模型
                case ModelType.ReadSense:
                    // Only qiangji has a register function; dianji and any other device type
                    // return null, as does Reconova.
                    switch (param.FaceSettingData.DeviceType)
                    {
                        case DeviceType.qiangji:
                            func = new Func.ReadSense.Rs_Lig_Sta_RegisterFunc();
                            break;
                        case DeviceType.dianji:
                            break;
                        default:
                            break;
                    }

                    break;

                //認知(睿慧科)模型
                case ModelType.Reconova:
                    break;
            }

            return func;
        }
    }
}
