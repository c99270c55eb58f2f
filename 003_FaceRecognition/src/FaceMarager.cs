/*
 * Acts as the static entry point that the host calls to load settings, open the settings and face
 * dialogs, save branch settings, fetch face data, register members and gather totals. A single
 * settings object is kept under a lock and read through FSettingData. It stays null until
 * LoadSetting succeeds, so any dialog or operation started before then receives null settings. The
 * host supplies data access through the public handler fields, which must be assigned before the
 * matching calls. SaveSettingData and GetTotalData run on a thread-pool thread through delegate
 * BeginInvoke and report back through a callback; the other methods run on the caller's thread and
 * log errors through LogWriter.
 */
using System;
using System.Collections.Generic;
using FaceRecognition.Model;
using FaceRecognition.Common;
using System.Drawing;
using FaceRecognition.Func;

namespace FaceRecognition 
{
    public class FaceMarager
    {
        /// <summary>
        /// Guards only the swap of the _settingData reference; the object itself is handed out as
        /// the same instance, not copied.
        /// </summary>
        private static object _settingDataLock = new object();
        internal static FaceSettingData _settingData = null;
        /// <summary>
        /// Every caller gets the same instance. Setting a new value replaces the reference for
        /// later readers only; forms that already hold the previous object keep using it.
        /// </summary>
        internal static FaceSettingData FSettingData
        {
            get
            {
                FaceSettingData settingData = null;
                lock (_settingDataLock)
                {
                    settingData = _settingData;
                }
                return settingData;
            }
            set
            {
                lock (_settingDataLock)
                {
                    _settingData = value;
                }
            }
        }

        /// <summary>
        /// Host-supplied loader that receives the system and branch key lists and returns both
        /// dictionaries; while it is null, LoadSetting returns without doing anything.
        /// </summary>
        public static FaceRecDel<SettingData, SettingDataKey> LoadSettingHandler = null;
        private static object initLock = new object();
        private static bool isInit = false;
        /// <summary>
        /// Starts as false and becomes true only inside LoadSetting, after a non-empty merged
        /// settings set has been stored.
        /// </summary>
        public static bool IsInit
        {
            get
            {
                bool _isInit = false;
                lock (initLock)
                {
                    _isInit = isInit;
                }
                return _isInit;
            }
            set
            {
                lock (initLock)
                {
                    // Callers can only clear the flag. Assigning true is ignored, so a successful
                    // LoadSetting is the only way to mark settings as loaded.
                    if (!value)
                    {
                        isInit = value;
                    }
                }
            }
        }
        /// <summary>
        /// Makes a second LoadSetting call return at once while a load is still running; the
        /// finally block resets it even when loading throws.
        /// </summary>
        private static bool initBusy = false;
        public static void LoadSetting()
        {
            if (initBusy)
            {
                return;
            }
            if (null == LoadSettingHandler)
            {
                return;
            }
            initBusy = true;
            try
            {
                // The loader is asked for both scopes in one call; the key lists come from
                // FaceSettingData.
                SettingDataKey keyData = new SettingDataKey();
                keyData.SystemSettingDataKey = FaceSettingData.GetSystemParamName();
                keyData.BranchSettingDataKey = FaceSettingData.GetBranchParamName();
                SettingData settingData = LoadSettingHandler(keyData);
                if (null != settingData)
                {
                    // Merges both scopes into one dictionary, system entries first. A key found in
                    // both keeps the system value because later duplicates are skipped. Example:
                    // system {A:1} and branch {A:2, B:3} merge to {A:1, B:3}.
                    Dictionary<string, string> dicHS = new Dictionary<string, string>();
                    if (null != settingData.SystemSettingData)
                    {
                        foreach (KeyValuePair<string,string> item in settingData.SystemSettingData)
                        {
                            if (!dicHS.ContainsKey(item.Key))
                            {
                                dicHS.Add(item.Key, item.Value);
                            }
                        }
                    }
                    if (null != settingData.BranchSettingData)
                    {
                        foreach (KeyValuePair<string, string> item in settingData.BranchSettingData)
                        {
                            if (!dicHS.ContainsKey(item.Key))
                            {
                                dicHS.Add(item.Key, item.Value);
                            }
                        }
                    }
                    // If both dictionaries are null or empty, the previous settings and the IsInit
                    // flag stay unchanged.
                    if (dicHS.Count>0)
                    {
                        FSettingData = FaceSettingData.DicToSettingData(dicHS);
                        lock (initLock)
                        {
                            isInit = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in the loader or in the conversion is logged and swallowed, and the
                // earlier settings remain in place.
                LogWriter.WriteErrLog("Init 方法出错:", ex);
            }
            finally
            {
                initBusy = false;
            }
        }

        /// <summary>
        /// Shows the settings dialog modally, centred over the parent area when param is given, and
        /// passes it the current shared settings object.
        /// </summary>
        public static void OpenSetting(ParentCtrlInfo param)
        {
            try
            {
                using (FrmSetting frmSetting=new FrmSetting())
                {
                    if (null!=param)
                    {
                        Point newLocation = Point.Empty;
                        // Centres the form using integer division. Example: a parent at (100, 50)
                        // sized 800×600 with a 400×300 form gives X = 100 + 200 = 300 and Y = 50 +
                        // 150 = 200. A form larger than the parent gets an X or Y smaller than the
                        // parent's.
                        newLocation.X = param.Locatoion.X + (param.Size.Width - frmSetting.Size.Width) / 2;
                        newLocation.Y = param.Locatoion.Y + (param.Size.Height - frmSetting.Size.Height) / 2;
                        frmSetting.NewLocation = newLocation;
                    }
                    frmSetting.SettingData = FSettingData;
                    frmSetting.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog("OpenSetting 方法出错:", ex);
            }
        }

        public static FaceRecDel<bool, Dictionary<string, string>> SaveBranchSettingHandler = null;

        /// <summary>
        /// Starts the save on a thread-pool thread and returns at once; the outcome arrives only
        /// through param.CallBack.
        /// </summary>
        internal static void SaveSettingData(FuncParamData<bool, FaceSettingData> param)
        {
            new Action<FuncParamData<bool, FaceSettingData>>((_param) =>
            {
                try
                {
                    bool result = false;
                    try
                    {
                        if (null != _param.Param)
                        {
                            Dictionary<string, string> dicSettingData = FaceSettingData.BranchSettingDataToDic(_param.Param);
                            // If SaveBranchSettingHandler is unassigned, this call throws; the
                            // exception is logged below and result stays false.
                            result = SaveBranchSettingHandler(dicSettingData);
                            if (result)
                            {
                                // The in-memory settings are updated only after the host reports a
                                // successful save, so a failed save leaves them unchanged.
                                FSettingData.UpdateBranchSettingData(dicSettingData);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.WriteErrLog("保存设置参数出错:", ex);
                    }
                    // The callback runs on the worker thread for every outcome and receives false
                    // when param.Param is null or the save failed; code that touches UI controls
                    // from it has to marshal back to the UI thread itself.
                    if (null!=_param&&null!=_param.CallBack)
                    {
                        _param.CallBack(result);
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.WriteErrLog("SaveSettingData 方法出错:", ex);
                }
            }).BeginInvoke(param, null, null);
        }

        /// <summary>
        /// Returns the dialog's ResultData after the dialog closes, or null if the dialog could not
        /// be created or shown; any error is logged, not thrown.
        /// </summary>
        public static FaceData SelectFaceData(ParentCtrlInfo param)
        {
            FaceData faceData = null;
            try
            {
                using (FrmFace frmFace= new FrmFace())
                {
                    if (null != param)
                    {
                        Point newLocation = Point.Empty;
                        newLocation.X = param.Locatoion.X + (param.Size.Width - frmFace.Size.Width) / 2;
                        newLocation.Y = param.Locatoion.Y + (param.Size.Height - frmFace.Size.Height) / 2;
                        frmFace.NewLocation = newLocation;
                    }
                    frmFace.SettingData = FSettingData;
                    frmFace.ShowDialog();
                    faceData = frmFace.ResultData;
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog("SelectFaceData 方法出错:", ex);
            }
            return faceData;
        }

        /// <summary>
        /// Has no exception handling of its own, so anything the factory or the func throws reaches
        /// the caller; a missing implementation yields a Fail result rather than null.
        /// </summary>
        public static FuncResult<List<FaceData>> GetOneFaceData(ServiceSettingData param)
        {
            FuncResult<List<FaceData>> result = null;
            var func = FuncFactory.Create_Con_FaceDataFunc(param);
            if (null!=func)
            {
                result = func.Func(param);
            }
            else
            {
                result = new FuncResult<List<FaceData>>();
                result.Status = FuncResultStatus.Fail;
                result.Msg = "接口未实现";
            }
            return result;
        }

        /// <summary>
        /// Optional: when it is null, GetTotalData returns the totals without BuyData.
        /// </summary>
        public static FaceRecDel<BuyData, DateValue> GetBuyDataHandler = null;

        public static void GetTotalData(Action<FuncResult<FaceTotalData>> callBack)
        {
            try
            {
                // The settings reference is captured here on the calling thread. The model type is
                // read from this snapshot, but the settings handed to the totals func are read
                // again on the worker thread.
                FuncParamData<FuncResult<FaceTotalData>, FaceSettingData> param = new FuncParamData<FuncResult<FaceTotalData>, FaceSettingData>();
                param.CallBack = callBack;
                param.Param = FSettingData;
                new Action<FuncParamData<FuncResult<FaceTotalData>, FaceSettingData>>((_param) =>
                {
                    FuncResult<FaceTotalData> funcResult = new FuncResult<FaceTotalData>();
                    funcResult.Status = FuncResultStatus.Fail;
                    IAsyncResult ar = null;
                    bool goOn = true;
                    if (GetBuyDataHandler != null)
                    {
                        try
                        {
                            DateValue dv = new DateValue();
                            // Builds today's bounds by formatting and parsing the date again: for
                            // any moment today, StartTime is today at 00:00:00 and EndTime is
                            // today at 23:59:59.
                            dv.StartTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
                            dv.EndTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd 23:59:59"));
                            // Starts the buy-data query asynchronously so it runs alongside the
                            // totals computation below; its result is collected later with
                            // EndInvoke.
                            ar=GetBuyDataHandler.BeginInvoke(dv,null,null);
                        }
                        catch (Exception ex)
                        {
                            goOn = false;
                            LogWriter.WriteErrLog("查询交易数据出错", ex);
                            if (null == funcResult)
                            {
                                funcResult = new FuncResult<FaceTotalData>();
                            }
                            funcResult.Status = FuncResultStatus.Fail;
                            funcResult.Msg = "查询交易数据失败";
                        }
                    }
                    if (goOn)
                    {
                        try
                        {
                            var func = FuncFactory.CreateTotalDataFunc(_param.Param.ModelType);
                            if (null != func)
                            {
                                VipAndSetData vipAndSetData = new VipAndSetData();
                                vipAndSetData.FaceSettingData = FSettingData;
                                funcResult = func.Func(vipAndSetData);
                                // BuyData is added only when the totals succeeded. If the handler
                                // threw, the whole result becomes Fail even though the totals were
                                // computed.
                                if (funcResult.Status== FuncResultStatus.Success)
                                {
                                    if (null!=ar)
                                    {
                                        try
                                        {
                                            funcResult.Data.BuyData = GetBuyDataHandler.EndInvoke(ar);
                                        }
                                        catch (Exception ex)
                                        {
                                            LogWriter.WriteErrLog("获取交易数据结果出错", ex);
                                            if (null == funcResult)
                                            {
                                                funcResult = new FuncResult<FaceTotalData>();
                                            }
                                            funcResult.Status = FuncResultStatus.Fail;
                                            funcResult.Msg = "获取交易数据结果失败";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                funcResult.Msg = "接口未实现";
                            }
                        }
                        catch (Exception ex)
                        {
                            LogWriter.WriteErrLog("获取统计数据出错", ex);
                            if (null==funcResult)
                            {
                                funcResult = new FuncResult<FaceTotalData>();
                            }
                            funcResult.Status = FuncResultStatus.Fail;
                            funcResult.Msg = "获取统计数据失败";
                        }
                    }
                    // Once the worker starts, the callback is called once on the worker thread,
                    // with Fail and a message if any step failed; exceptions thrown by the
                    // callback itself are logged.
                    try
                    {
                        if (null != _param.CallBack)
                        {
                            _param.CallBack(funcResult);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.WriteErrLog("执行统计数据回调出错", ex);
                    }
                }).BeginInvoke(param, null, null);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog("GetTotalData 方法出错:", ex);
            }
        }

        /// <summary>
        /// Runs on the caller's thread. The result starts as Fail, so both a missing implementation
        /// and an exception return Fail with a message rather than null.
        /// </summary>
        public static FuncResult<FaceData> RegisterVIP(VipData vipData)
        {
            var result = new FuncResult<FaceData>();
            result.Status = FuncResultStatus.Fail;
            try
            {
                VipAndSetData vipAndSetData = new VipAndSetData();
                vipAndSetData.FaceSettingData = FSettingData;
                vipAndSetData.VipData = vipData;
                FuncBase<FaceData, VipAndSetData> func = FuncFactory.Create_Sta_RegisterFunc(vipAndSetData);
                if (null!=func)
                {
                    result =func.Func(vipAndSetData);
                }
                else
                {
                    result.Msg = "接口未实现";
                }
            }
            catch (Exception ex)
            {
                result.Msg = "注册会员失败";
                LogWriter.WriteErrLog("RegisterVIP 方法出错:", ex);
            }
            return result;
        }

        public static string DDD(FaceData faceData,ServiceSettingData serviceSettingData)
        {
            string s = string.Empty;
            try
            {
                var tmpWebUtil = new Aop.Api.Util.WebUtils();
                Dictionary<string, string> postData = new Dictionary<string, string>();
                postData.Add("customer", "Test");
                postData.Add("card_id", "999");
                IDictionary<string, Aop.Api.Util.FileItem> attachment = new Dictionary<string, Aop.Api.Util.FileItem>();
                attachment.Add("avatars", new Aop.Api.Util.FileItem(faceData.PicUrl));
                Dictionary<string, string> textParams = new Dictionary<string, string>();
                textParams.Add("authorization", "Bearer " +((Model.ReadSense.SignInData)serviceSettingData.OtherData).auth_token);
                s = tmpWebUtil.DoPost(serviceSettingData.Url2 + "POST/company/customers", postData, attachment, textParams, "gb2312");
            }
            catch (Exception ex)
            { string s2 = ex.Message; }
            return s;
        }
    }
}
