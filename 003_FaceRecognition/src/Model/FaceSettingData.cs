/*
 * Holds face-recognition settings split between a system table (model type, addresses, account,
 * password) and a branch table (device, time window, device type, shop, member group), plus
 * per-platform sign-in caches. DicToSettingData builds an instance from a key/value dictionary
 * using the names listed by GetSystemParamName and GetBranchParamName. BranchSettingDataToDic
 * writes the branch part back under the same keys, and UpdateBranchSettingData applies branch
 * changes to a live instance. Sign-in code sets the caches and the fetchers clear them on
 * authorization failures, each cache behind its own lock.
 */
using FaceRecognition.Common;
using FaceRecognition.Model.ReadSense;
using System;
using System.Collections.Generic;
using FaceRecognition.Model.Reconova;

namespace FaceRecognition.Model
{
    /// <summary>
    /// 人脸识别设置类
    /// </summary>
    internal class FaceSettingData
    {
        /// <summary>
        /// 识别模型类型
        /// </summary>
        internal ModelType ModelType { get; set; }

        /// <summary>
        /// 摄像头接收平台地址
        /// </summary>
        internal String Url { get; set; }

        /// <summary>
        /// 平台管理地址
        /// </summary>
        internal string Url2 { get; set; }

        /// <summary>
        /// 平台账号
        /// </summary>
        internal string Acc { get; set; }

        /// <summary>
        /// 平台密码
        /// </summary>
        internal string Pwd { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        internal string ShopId { get; set; }

        /// <summary>
        /// 硬件编号
        /// </summary>
        internal String DeviceId { get; set; }

        /// <summary>
        /// 硬件类型设置
        /// </summary>
        internal DeviceType DeviceType { get; set; }

        /// <summary>
        /// 数据时间跨度(单位：s)
        /// </summary>
        int timeSpace = 30;
        /// <summary>
        /// Out-of-range values are replaced by 30, not clamped: 0 or 90000 become 30, while 600
        /// stays 600. The upper bound is one day in seconds.
        /// </summary>
        internal int TimeSpace
        {
            get { return timeSpace; }
            set
            {
                if (value >= 1 && value <= 86400)
                {
                    timeSpace = value;
                }
                else
                {
                    timeSpace = 30;
                }
            }
        }

        /// <summary>
        /// 会员分组编号
        /// </summary>
        internal String VipGroupId { get; set; }

        #region 平台授权信息
        //对象变量线程锁
        private Object _rsSignDataLock = new Object();
        /// <summary>
        /// 平台记录授权信息(读瞳)
        /// </summary>
        SignInData _rsSignData = null;
        /// <summary>
        /// The lock guards only the single read or write, so a caller that checks for null and then
        /// reads again may see a different value in between.
        /// </summary>
        internal SignInData RsSignData
        {
            get
            {
                SignInData result;
                lock (_rsSignDataLock)
                {
                    result = _rsSignData;
                }
                return result;
            }
            set
            {
                lock (_rsSignDataLock)
                {
                    _rsSignData = value;
                }
            }
        }
        //对象变量线程锁
        private Object _rsLigSignDataLock = new Object();
        /// <summary>
        /// 平台记录授权信息
        /// </summary>
        SignInData _rsLigSignData = null;
        /// <summary>
        /// Cache for the management-address sign-in: Rs_Lig_Sta_FuncBase.SignIn sets it and
        /// Rs_Lig_Sta_FaceDataFunc clears it on an unauthorized reply.
        /// </summary>
        internal SignInData RsLigSignData
        {
            get
            {
                SignInData result;
                lock (_rsLigSignDataLock)
                {
                    result = _rsLigSignData;
                }
                return result;
            }
            set
            {
                lock (_rsLigSignDataLock)
                {
                    _rsLigSignData = value;
                }
            }
        }
        //对象变量线程锁
        private Object _rnSignDataLock = new Object();
        /// <summary>
        /// 平台记录授权信息(睿生)
        /// </summary>
        RnTokenData _rnSignData = null;
        /// <summary>
        /// Same locked read/write pattern, holding the second platform's token data.
        /// </summary>
        internal RnTokenData RnSignData
        {
            get
            {
                RnTokenData result;
                lock (_rnSignDataLock)
                {
                    result = _rnSignData;
                }
                return result;
            }
            set
            {
                lock (_rnSignDataLock)
                {
                    _rnSignData = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// 获取系统表使用的参数名
        /// </summary>
        /// <returns></returns>
        internal static List<string> GetSystemParamName()
        {
            // These names must match the keys read in DicToSettingData; renaming one here but not
            // there leaves that setting at its default.
            return new List<string>() { "face_model_type", "face_url", "face_url2", "face_acc", "face_pwd" };
        }

        /// <summary>
        /// 获取分店表使用的参数名
        /// </summary>
        /// <returns></returns>
        internal static List<string> GetBranchParamName()
        {
            // Same keys that BranchSettingDataToDic writes and UpdateBranchSettingData reads.
            return new List<string>() { "face_device_id", "face_time_space", "face_device_type", "face_shop_id", "face_vip_group_id" };
        }

        /// <summary>
        /// 返回人脸识别设置数据
        /// </summary>
        /// <param name="paramDic"></param>
        /// <returns></returns>
        internal static FaceSettingData DicToSettingData(Dictionary<string, string> paramDic)
        {
            FaceSettingData faceSettingData = new FaceSettingData();
            // A null or empty dictionary yields an instance with defaults: TimeSpace 30, unset
            // strings null, and ModelType at its enum default.
            if (paramDic != null && paramDic.Count > 0)
            {
                string val = string.Empty;

                //人脸模型
                if (paramDic.TryGetValue("face_model_type", out val))
                {
                    // Accepts the numeric code or the name in any case with surrounding spaces, so
                    // " 2 " selects the second model and anything unrecognised gives NONE.
                    val = val.Trim().ToLower();
                    if (val == "1" || val == "readsense")
                    {
                        faceSettingData.ModelType = ModelType.ReadSense;
                    }
                    else if (val == "2" || val == "reconova")
                    {
                        faceSettingData.ModelType = ModelType.Reconova;
                    }
                    else
                    {
                        faceSettingData.ModelType = ModelType.NONE;
                    }
                }
                else
                {
                    faceSettingData.ModelType = ModelType.NONE;
                }

                //主地址(Token获取和人脸数据请求共用地址)
                val = string.Empty;
                if (paramDic.TryGetValue("face_url", out val))
                {
                    // A slash is appended so relative paths such as "company/events" can be
                    // concatenated directly: "abc" becomes "abc/", while "abc/" is left alone.
                    if (!val.EndsWith("/"))
                    {
                        val += "/";
                    }
                    faceSettingData.Url = val;
                }
                else
                {
                    faceSettingData.Url = string.Empty;
                }

                //平台管理地址
                val = string.Empty;
                if (paramDic.TryGetValue("face_url2", out val))
                {
                    if (!val.EndsWith("/"))
                    {
                        val += "/";
                    }
                    faceSettingData.Url2 = val;
                }
                else
                {
                    faceSettingData.Url2 = string.Empty;
                }

                //账号
                val = string.Empty;
                // A missing key makes TryGetValue set val to null, so Acc becomes null rather than
                // empty.
                paramDic.TryGetValue("face_acc", out val);
                faceSettingData.Acc = val;

                //密码
                val = string.Empty;
                paramDic.TryGetValue("face_pwd", out val);
                faceSettingData.Pwd = val;

                //分店设置: 数据时间跨度
                val = string.Empty;
                paramDic.TryGetValue("face_time_space", out val);
                // A parse failure keeps the default 30 and the setter rejects out-of-range
                // numbers: "120" gives 120, while "abc" or "0" gives 30.
                faceSettingData.TimeSpace = SISString.TryInt(val, faceSettingData.TimeSpace);

                //分店设置: 设备号
                val = string.Empty;
                paramDic.TryGetValue("face_device_id", out val);
                faceSettingData.DeviceId = val;

                //分店设置: 设备分组
                val = string.Empty;
                // The device type is set to qiangji here without reading face_device_type.
                faceSettingData.DeviceType = DeviceType.qiangji;

                val = string.Empty;
                paramDic.TryGetValue("face_shop_id", out val);
                faceSettingData.ShopId = val;

                //分店设置: 会员列表分组ID
                val = string.Empty;
                paramDic.TryGetValue("face_vip_group_id", out val);
                faceSettingData.VipGroupId = val;

            }

            return faceSettingData;
        }

        /// <summary>
        /// 返回分店表中影响平台取数和软件业务流程的参数数据
        /// </summary>
        /// <param name="settingData"></param>
        /// <returns></returns>
        internal static Dictionary<string, string> BranchSettingDataToDic(FaceSettingData settingData)
        {
            Dictionary<string, string> branchSettingData = new Dictionary<string, string>();
            // Null fields are written as empty strings so that every key has a value.
            if (settingData != null)
            {
                branchSettingData.Add("face_time_space", settingData.TimeSpace.ToString());
                branchSettingData.Add("face_device_id", settingData.DeviceId != null ? settingData.DeviceId : "");
                string type = string.Empty;
                // qiangji maps to "0"; every other type, through the default case as well, maps to
                // "1".
                switch (settingData.DeviceType)
                {
                    case DeviceType.qiangji:
                        type = "0";
                        break;
                    case DeviceType.shuangmuxunluo:
                        type = "1";
                        break;
                    default:
                        type = "1";
                        break;
                }
                branchSettingData.Add("face_device_type", type);
                branchSettingData.Add("face_shop_id", settingData.ShopId != null ? settingData.ShopId : "");
                branchSettingData.Add("face_vip_group_id", settingData.VipGroupId != null ? settingData.VipGroupId : "");
            }
            else
            {
                // For null settings face_time_space is left out entirely, unlike the other four
                // keys.
                branchSettingData.Add("face_device_id", "");
                branchSettingData.Add("face_device_type", "0");
                branchSettingData.Add("face_shop_id", "");
                branchSettingData.Add("face_vip_group_id", "");
            }
            return branchSettingData;
        }

        /// <summary>
        /// 更新分店表中会影响软件业务流程的数据
        /// </summary>
        /// <param name="data"></param>
        internal void UpdateBranchSettingData(Dictionary<string, string> data)
        {
            // Unknown keys are ignored, so a partial dictionary updates only what it contains.
            if (data != null && data.Count > 0)
            {
                string val;
                foreach (var item in data)
                {
                    if (item.Key == "face_device_id")
                    {
                        val = item.Value.Trim();
                        DeviceId = val;
                    }
                    else if (item.Key == "face_time_space")
                    {
                        val = item.Value.Trim();
                        // Trims, then parses, falling back to the current TimeSpace; the setter
                        // still resets out-of-range values to 30.
                        TimeSpace = SISString.TryInt(val, TimeSpace);
                    }
                    else if (item.Key == "face_device_type")
                    {
                        // As in DicToSettingData, the incoming value is not read and the type is
                        // set to qiangji.
                        DeviceType = DeviceType.qiangji;
                    }
                    else if (item.Key == "face_shop_id")
                    {
                        ShopId = item.Value.Trim();
                    }
                    else if (item.Key == "face_vip_group_id")
                    {
                        VipGroupId = item.Value.Trim();
                    }
                }
            }
        }
    }
}
