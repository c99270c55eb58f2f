/*
 * Exposes SOAP web methods that POS clients call to pull store data from the server. Almost every
 * method creates its own DownloadBll, maps the virtual folder ~/webservice/zip to a physical path,
 * passes that path with the branch, POS and range arguments to one DownloadBll call, and returns
 * that call's string unchanged, so all querying and file building happens in DownloadBll. Three
 * range styles appear: a flow id with an all-or-changes flag, a pair of timestamp strings with a
 * zip name to delete, and a business date. The remaining methods check a file on disk and prefix
 * its digest, join advertisement rows into ampersand-separated lists, or read one system setting.
 */
using System;
using System.Web;
using System.Web.Services;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.WEBSERVICE;
using System.Data;
using System.IO;
using System.Collections;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using System.Web.UI;
using EVMETOR.ISHOP4.MODEL;
using System.Web.UI.WebControls;
using FileOper = JalviNo.CalteNo.Common.FileOper;


/// <summary>
/// DownloadService 的摘要说明
/// </summary>
[WebService(Namespace = "http://pos-download.example/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.ComponentModel.ToolboxItem(false)]
public class DownloadService : System.Web.Services.WebService
{

    /// <summary>
    /// ASP.NET creates an instance per request through this parameterless constructor; the class
    /// has no fields, so nothing carries over from one call to the next and each method builds its
    /// own DownloadBll.
    /// </summary>
    public DownloadService()
    {
    }

    /// <summary>
    /// Tells whether fullPath lies strictly inside baseDir. Only a text prefix is compared, so
    /// fullPath must already be absolute and normalized by Path.GetFullPath; both callers below do
    /// this before calling.
    /// </summary>
    private static bool IsUnderFolder(string baseDir, string fullPath)
    {
        // Trimming and then appending one separator leaves exactly one trailing separator whether
        // or not baseDir had one: C:\site\zip and C:\site\zip\ both become C:\site\zip\. Because
        // of the appended separator, a sibling such as C:\site\zipold\a.zip does not match the
        // prefix.
        string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        // Ordinal, case-insensitive prefix test: C:\SITE\ZIP\x.zip matches the root C:\site\zip\,
        // while the folder itself, C:\site\zip, is one character shorter than the root and returns
        // false.
        return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>
    /// Returns the t_sys_chk_value object that DownloadBll.GetCheckValue gives for branchNo. Unlike
    /// the zip methods further down, branchNo is passed without trimming.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    //获取检验值
    public t_sys_chk_value GetCheckValue(string branchNo)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            return downBll.GetCheckValue(branchNo);
        }
        catch (Exception ex)
        {
            // Rethrowing sends any DownloadBll failure back to the caller, and ASP.NET turns it
            // into a SOAP fault; every wrapper in this class handles errors this way.
            throw ex;
        }
        finally
        {
            // The finally block runs on both the return path and the exception path and drops the
            // local reference to the business object once the call has ended.
            downBll = null;
        }
    }

    /// <summary>
    /// Takes no arguments, so nothing passed from here limits the flag update in
    /// DownloadBll.UpdateItemFlag to a branch or POS. The boolean it returns goes straight back to
    /// the client.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    //更新对应服务数据的下载flag
    public bool UpdateItemFlag()
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            return downBll.UpdateItemFlag();
            
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }
    #region 精确到单店
    /// <summary>
    /// 获取POS机基础数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipPosInfo(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id style: isGetAll and minFlowId are forwarded unchanged, and
        // DownloadBll.GetPosInfo decides which rows they select and what goes into the folder.
        DownloadBll downBll = new DownloadBll();
        try
        {
            // MapPath resolves the virtual folder against the site root; a site at D:\web gives
            // D:\web\webservice\zip. This physical path is the working folder handed to
            // DownloadBll.
            string strPath = Server.MapPath("~/webservice/zip");
            // Checking first means DownloadBll always receives an existing directory here;
            // Directory.CreateDirectory also creates any missing parent folders and does nothing
            // if the folder is already there.
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }

            // Trim throws NullReferenceException when branchNo or posId is null, and the catch
            // below rethrows it. Surrounding spaces are removed first, so " 001 " reaches
            // DownloadBll as "001".
            string fileName = downBll.GetPosInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            // The string returned here is whatever DownloadBll.GetPosInfo produced; this layer
            // neither checks nor changes it.
            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }


    /// <summary>
    /// 获取收银员数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetZipCashierInfo(string branchNo,string posId, bool isGetAll, long minFlowId)
    {
        // Same steps as GetZipPosInfo, including the create-if-missing check on the zip folder,
        // but DownloadBll.GetCashierInfo does the work.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }

            string fileName = downBll.GetCashierInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }
    #endregion
    #region 2016.11.21 IShop4.0 升级
    
    /// <summary>
    /// 获取单店数据
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipBranchInfo(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Same shape as GetZipPosInfo, routed to DownloadBll.GetBranchInfo; this is one of the
        // four methods here that create the zip folder when it is missing.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }

            string fileName = downBll.GetBranchInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }
    /// <summary>
    /// 获取系统参数数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipSysParam(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // From here on most flow-id methods skip the Directory.Exists check and pass the mapped
        // path to DownloadBll as it is; only GetZipItemBarCode repeats the check.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            // Arguments keep the order shared by every flow-id call: trimmed branch, trimmed POS,
            // flag, folder, flow id.
            string fileName = downBll.GetSysParam(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }
    /// <summary>
    /// 获取基础代码信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipBaseCode(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Forwards to DownloadBll.GetBaseCode with trimmed branch and POS values and the mapped
        // zip folder.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");
            
            string fileName = downBll.GetBaseCode(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// 获取商品类别数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipItemCls(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id pattern for DownloadBll.GetItemCls; a null branchNo or posId fails at Trim
        // before DownloadBll is reached.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");
           
            string fileName = downBll.GetItemCls(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// 获取商品数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipItemInfo(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id item download; GetZipItemInfo_New below calls a separate DownloadBll method that
        // takes timestamps instead of isGetAll and minFlowId.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetItemInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// Timestamp style: oldTS and targetTS are strings handed to DownloadBll untouched, and
    /// deleteZipFileName goes along with the folder path; nothing in this method parses them or
    /// removes a file. Branch and POS are not trimmed in this family, so a null value reaches
    /// DownloadBll instead of failing here.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetOper_Data_Grant(string branchNo, string posId, string oldTS, string targetTS, string deleteZipFileName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            
            // Argument order differs from the flow-id family: branch, POS, both timestamps, then
            // the folder, then the name to delete.
            string fileName = downBll.GetOper_Data_Grant(branchNo, posId,
                                                                    oldTS, targetTS, 
                                                                    strPath, deleteZipFileName);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetCM_Data_New(string branchNo, string posId, string oldTS, string targetTS, string deleteZipFileName)
    {
        // Same timestamp pattern as GetOper_Data_Grant, routed to DownloadBll.GetCM_Data_New.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

           
            string fileName = downBll.GetCM_Data_New(branchNo, posId,
                                                                    oldTS, targetTS,
                                                                    strPath, deleteZipFileName);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }
    
    /// <summary>
    /// 获取商品匹配数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipItemMatchInfo(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id pattern for DownloadBll.GetItemMatchInfo, with trimmed branch and POS values.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetItemMatchInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }
    /// <summary>
    /// Timestamp-style counterpart of GetZipVipInfo further down; untrimmed arguments go to
    /// DownloadBll.GetVipInfo_New.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetZipVipInfo_New(string branchNo, string posId, string oldTS, string targetTS, string deleteZipFileName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetVipInfo_New(branchNo, posId,
                                                                oldTS, targetTS,
                                                                 strPath, deleteZipFileName);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// Timestamp pattern again, with DownloadBll.GetVipInfoSpecMombaby_New doing the work.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetVipInfoSpecMombaby_New(string branchNo, string posId, string oldTS, string targetTS, string deleteZipFileName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetVipInfoSpecMombaby_New(branchNo, posId,
                                                                oldTS, targetTS,
                                                                 strPath, deleteZipFileName);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    

    /// <summary>
    /// Maps no folder; tableName goes as given to DownloadBll.GetMaxTS, and its string result is
    /// returned, so the format of the value is whatever DownloadBll produces.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetMaxTS(string tableName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            return  downBll.GetMaxTS(tableName);
            
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
        
    }

    /// <summary>
    /// Timestamp variant of the item download, sending branch, POS, oldTS, targetTS, folder and the
    /// name to delete to DownloadBll.GetItemInfo_New.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetZipItemInfo_New(string branchNo, string posId, string oldTS, string targetTS, string deleteZipFileName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetItemInfo_New(branchNo, posId,
                                                                    oldTS, targetTS,
                                                                    strPath, deleteZipFileName);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// Returns DownloadBll's yes or no answer for the table, branch, POS and flow id given; unlike
    /// the zip methods it neither maps a folder nor trims its inputs.
    /// </summary>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public bool IsCmData(string branchNo, string posId, string tableName , long minFlowId)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            return downBll.IsCmData(branchNo, posId, tableName, minFlowId);

        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// Forwards oldTS and tableName, in that order, to DownloadBll.GetDataTransIniTs and returns
    /// its string without change.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetDataTransIniTs(string oldTS, string tableName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            return downBll.GetDataTransIniTs(oldTS, tableName);

        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }
    
    /// <summary>
    /// 获取商品厨打数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipItemKitchenPrintInfo(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Here the DownloadBll method keeps the GetZip prefix, GetZipItemKitchenPrintInfo, where
        // most sibling calls drop it.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetZipItemKitchenPrintInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// 获取商品条码数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipItemBarCode(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Repeats the create-if-missing check, so the zip folder exists before
        // DownloadBll.GetItemBarCode runs, even on a site where it was never created.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }
            string fileName = downBll.GetItemBarCode(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// 获取组合销售数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipItemComb(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id pattern for DownloadBll.GetItemComb; the folder is passed without an existence
        // check.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");
           
            string fileName = downBll.GetItemComb(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// 获取商品属性数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipItemElement(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id pattern for DownloadBll.GetItemElement.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetItemElement(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    
    /// <summary>
    /// 获取单店商品调价数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipBranchPrice(string branchNo, string posId, bool isGetAll, DateTime minBkDateTime)
    {
        // Date style: minBkDateTime takes the place of the flow id, and the work goes to
        // DownloadBll.GetBranchPriceSqlLite, with the trimmed branch and POS first and the date
        // last.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetBranchPriceSqlLite(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minBkDateTime);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    

    }
    /// <summary>
    /// 获取会员生日方案数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipVipBirthdayPlan(string branchNo, string posId, bool isGetAll, DateTime minBkDateTime)
    {
        // Date style, forwarded to DownloadBll.GetVipBirthdayPlanMasterAndDetails.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetVipBirthdayPlanMasterAndDetails(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minBkDateTime);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }


    }

    /// <summary>
    /// 获取微信
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipWxShopAwardInfo(string branchNo, string posId, bool isGetAll, DateTime minBkDateTime)
    {
        // Date style, forwarded to DownloadBll.GetWxShopAwardInfo with the same argument order as
        // GetZipBranchPrice.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetWxShopAwardInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minBkDateTime);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }


    }


    /// <summary>
    /// 获取会员特价方案数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipVipSpecPrice(string branchNo, string posId, bool isGetAll, DateTime minBkDateTime)
    {
        // Date style, forwarded to DownloadBll.GetVipSpecPriceMasterAndDetails.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetVipSpecPriceMasterAndDetails(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minBkDateTime);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }


    }


    /// <summary>
    /// 获取商品条码数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetBarcodeStock(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id pattern routed to DownloadBll.GetBarcodeStock; unlike most siblings its web
        // method name has no GetZip prefix.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetBarcodeStock(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

   

    
   
    /// <summary>
    /// 获取支付方式数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipPayMentInfo(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id pattern for DownloadBll.GetPayMentInfo.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetPayMentInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// 获取活动策划数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipPromotionInfo(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id pattern for DownloadBll.GetZipPromotionInfo; the timestamp-based
        // GetZipPromotionInfo_New follows.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetZipPromotionInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// 2014-06-05 2.2.3 营销增强
    /// </summary>
    /// <param name="branchNo"></param>
    /// <param name="posId"></param>
    /// <param name="isGetAll"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipPromotionInfo_New(string branchNo, string posId, bool isGetAll, string minTS, string maxTS, string deleteZipFileName)
    {
        // Mixes two styles: the isGetAll flag together with a minTS and maxTS pair and a zip name
        // to delete.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            // The last argument to DownloadBll.GetZipPromotionInfo_New is always the empty string
            // when called through this web method.
            string fileName = downBll.GetZipPromotionInfo_New(branchNo.Trim(), posId.Trim(), isGetAll, minTS, maxTS, strPath, deleteZipFileName,"");

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }


    /// <summary>
    /// 获取会员等级数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipVipTypeInfo(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id pattern for DownloadBll.GetVipTypeInfo.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetVipTypeInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// 获取会员数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipVipInfo(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id pattern for DownloadBll.GetVipInfo; GetZipVipInfo_New above is its timestamp
        // counterpart.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetVipInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// 获取会员邮寄提示数据信息
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetZipMailMsgInfo(string branchNo, string posId, bool isGetAll, long minFlowId)
    {
        // Flow-id pattern for DownloadBll.GetMailMsgInfo.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetMailMsgInfo(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minFlowId);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// 获取会员数据图片
    /// </summary>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetDataPic(string branchNo, string posId, long minFlowId)
    {
        // Argument order differs here: the folder path comes first, then branch, POS and flow id,
        // all untrimmed.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetDataPic(strPath, branchNo, posId, minFlowId);

            return fileName;


        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }

    }

    /// <summary>
    /// 获取图片信息
    /// </summary>
    /// <returns></returns>
    [Trace(TraceLevel = TraceLevel.Download)]
    [WebMethod]
    public string GetFileListByPic()
    {

        // Works on ~/Photo rather than the zip folder and gives DownloadBll.GetFoldAll both the
        // physical path and the virtual "~/Photo" string; the returned text describes that
        // folder's files as DownloadBll formats it.
        DownloadBll downBll = new DownloadBll();
        try
        {
            //获取照片文件夹
            string dir = Server.MapPath("~/Photo");
            //获取照片文件夹下面的所有文件信息字符串
            string strInfo = downBll.GetFoldAll(dir, "~/Photo");

            return strInfo;

        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// Calls DownloadBll.GetVipPlusIno, spelled as it stands, with the timestamp-style arguments.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetZipVipPlusInfo(string branchNo, string posId, string oldTS, string targetTS, string deleteZipFileName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            
            string fileName = downBll.GetVipPlusIno(branchNo, posId,
                                                                oldTS, targetTS,
                                                                 strPath, deleteZipFileName);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// Timestamp pattern forwarded to DownloadBll.GetVipPlusItemInfo.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    //获取所有的会员积分抵现方式
    public string GetZipVipPlusPrice(string branchNo, string posId, string oldTS, string targetTS, string deleteZipFileName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            
            string fileName = downBll.GetVipPlusItemInfo(branchNo, posId,
                                                                    oldTS, targetTS ,
                                                                     strPath, deleteZipFileName);

            return fileName;


        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// Timestamp pattern forwarded to DownloadBll.GetVipSetup.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetZipVipSetup(string branchNo, string posId, string oldTS, string targetTS, string deleteZipFileName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetVipSetup(branchNo, posId,
                                                                    oldTS, targetTS,
                                                                     strPath, deleteZipFileName);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// Timestamp pattern forwarded to DownloadBll.GetVipSavePaySet.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetVipSavePaySet(string branchNo, string posId, string oldTS, string targetTS, string deleteZipFileName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetVipSavePaySet(branchNo, posId,
                                                                    oldTS, targetTS,
                                                                     strPath, deleteZipFileName);

            return fileName;

        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }
    }

    /// <summary>
    /// Carries only [WebMethod], without the Trace attribute its neighbours have; otherwise it
    /// follows the same timestamp pattern into DownloadBll.GetDataServiceFee.
    /// </summary>
    [WebMethod]
    //跟新时点费参数
    public string GetDataServiceFee(string branchNo, string posId, string oldTS, string targetTS, string deleteZipFileName)
    {
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetDataServiceFee(branchNo, posId,
                                                                    oldTS, targetTS,
                                                                     strPath, deleteZipFileName);

            return fileName;


        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }

    }
    #endregion
    #region 2016.12.2 IShop4.0 升级  断点续传

    
    /// <summary>
    /// Resume-download count: arrBreakPoint is an untyped ArrayList passed straight through, so the
    /// client and DownloadBll alone decide what its elements hold. With no try or finally here,
    /// exceptions leave the method directly.
    /// </summary>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public long GetAddDownDataNum(string branchNo, string posId, ArrayList arrBreakPoint)
    {
        DownloadBll downBll = new DownloadBll();

        // The starting 0 is always replaced by the DownloadBll result on the next statement.
        long countSum = 0;
        

        countSum = downBll.GetAddDownDataNum(branchNo, posId, arrBreakPoint);

        return countSum;
    }
    
    /// <summary>
    /// 服务器是否支持断点续传下载
    /// </summary>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public bool AutoDownDataYesOrNo()
    {

        DownloadBll downBll = new DownloadBll();

        try
        {
            //用是否创建数据库来区分是否可以断点续传
            bool isCanDown = false;

            // Reads Mt_CreateDB with "0" passed as the fallback; only the exact string "1" gives
            // true, so "0", "true" or " 1" with a space all give false.
            isCanDown = "1".Equals(CommonBLL.GetSystemValue("Mt_CreateDB", "0")) ? true : false;

            return isCanDown;
        }
        catch (Exception ex)
        {
            throw ex;
        }
       
      
    }

    #endregion
    #region 2017.2.13 IShop4.0 升级  冒泡方式下载

    /// <summary>
    /// 冒泡方式下载获取数据量
    /// </summary>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetMonDataZipInfo(string branchNo)
    {
        // 获取zip文件路径,若存在，传回文件下载地址；若不存在，返回空字符串
        try
        {

            // The empty string is the answer whenever the file is missing or the name resolves
            // outside the zip folder.
            string fileName = "";
            string strMd5 = "";
            string strBaseDir = Server.MapPath("~/webservice/zip");
            // GetFullPath collapses ".." segments before the folder test: branchNo "001" gives
            // ...\webservice\zip\001_item.zip, while "..\x" resolves to ...\webservice\x_item.zip
            // and IsUnderFolder rejects it. A null branchNo concatenates as empty, giving
            // _item.zip.
            string strFileName = Path.GetFullPath(Path.Combine(strBaseDir, branchNo + "_item.zip"));
            if (!IsUnderFolder(strBaseDir, strFileName) || !File.Exists(strFileName))
            {
                fileName = "";
            }
            else
            {
                // The digest is written directly in front of the name with no separator, so the
                // returned string is the FileOper.GetFileMD5 result immediately followed by, for
                // example, 001_item.zip.
                strMd5 = FileOper.GetFileMD5(strFileName);
                fileName = strMd5 + branchNo + "_item.zip";

                
            }
            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    /// <summary>
    /// 获取分屏广告名数据，用于双屏广告数据下载 type=5时
    /// </summary>
    /// <param name="adverType"></param>
    /// <returns></returns>
    public string GetBFNameInfoOther(string adverType, string branchNo)
    {
        // Joins the trimmed adver_content of every row DownloadBll.GetBFNameInfo returns for
        // adverType and branchNo with "&": rows "a.jpg" and "b.mp4" give "a.jpg&b.mp4", and no
        // rows give the empty string.
        string strFileName = "";

        DownloadBll downBll = new DownloadBll();
        DataTable dt = downBll.GetBFNameInfo(adverType , branchNo);

        foreach (DataRow dr in dt.Rows)
        {
            // The separator is left out while the result is still empty, so a leading row whose
            // trimmed value is empty leaves no trace and the next value starts the list; a
            // database null turns into the empty string via ToString.
            strFileName = strFileName + (strFileName == "" ? "" : "&") + dr["adver_content"].ToString().Trim();
        }
        return strFileName;
    }

    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    /// <summary>
    /// 获取广告文件信息
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public string GetBFFilesInfo(string fileName)
    {
        // 获取zip文件路径,若存在，传回文件下载地址；若不存在，返回空字符串
        try
        {
            // Same digest-and-name scheme as GetMonDataZipInfo, but inside ~/DoubleScreenFiles and
            // with the caller naming the file.
            string fileNameNew = "";
            string strMd5 = "";
            string strBaseDir = Server.MapPath("~/DoubleScreenFiles");
            // A null fileName becomes the empty string, which resolves to the folder itself and
            // fails the prefix test. An absolute fileName makes Path.Combine ignore the base
            // folder, and IsUnderFolder then decides whether it is accepted.
            string strFileName = Path.GetFullPath(Path.Combine(strBaseDir, fileName ?? ""));
            if (!IsUnderFolder(strBaseDir, strFileName) || !File.Exists(strFileName))
            {
                fileNameNew = "";
            }
            else
            {
                strMd5 = FileOper.GetFileMD5(strFileName);
                // The caller's original fileName, not the resolved full path, follows the digest
                // in the result.
                fileNameNew = strMd5 + fileName;
            }
            return fileNameNew;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    /// <summary>
    /// 获取分屏com_no数据，type=5时
    /// </summary>
    /// <param name="adverType"></param>
    /// <returns></returns>
    public string GetComnoInfoOther(string adverType, string branchNo)
    {
        // Runs the same DownloadBll.GetBFNameInfo query as GetBFNameInfoOther but joins the com_no
        // column, using the same "&" rule.
        string strFileName = "";

        DownloadBll downBll = new DownloadBll();
        DataTable dt = downBll.GetBFNameInfo(adverType, branchNo);

        foreach (DataRow dr in dt.Rows)
        {
            strFileName = strFileName + (strFileName == "" ? "" : "&") + dr["com_no"].ToString().Trim();
        }
        return strFileName;
    }


    /// <summary>
    /// 获取分屏广告名数据，用于双屏广告数据下载
    /// </summary>
    /// <param name="adverType"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetBFNameInfo(string adverType)
    {
        // Overload without a branch: DownloadBll.GetBFNameInfo receives adverType alone, and
        // adver_content values are joined with "&".
        string strFileName = "";
        
        DownloadBll downBll = new DownloadBll();
        DataTable dt = downBll.GetBFNameInfo(adverType);

        foreach (DataRow dr in dt.Rows)
        {
            strFileName = strFileName + (strFileName == "" ? "" : "&") + dr["adver_content"].ToString().Trim();
        }
        return strFileName;
    }

    
    /// <summary>
    /// 获取分屏com_no数据
    /// </summary>
    /// <param name="adverType"></param>
    /// <returns></returns>
    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetComnoInfo(string adverType)
    {
        // Branch-free counterpart of GetComnoInfoOther: same query as GetBFNameInfo, joining
        // com_no instead.
        string strFileName = "";
        
        DownloadBll downBll = new DownloadBll();
        DataTable dt = downBll.GetBFNameInfo(adverType);

        foreach (DataRow dr in dt.Rows)
        {
            strFileName = strFileName + (strFileName == "" ? "" : "&") + dr["com_no"].ToString().Trim();
        }
        return strFileName;
    }

    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetSysBranchCashierStyle(string branchNo, string posId, bool isGetAll, DateTime minBkDateTime)
    {
        // Date style, forwarded to DownloadBll.GetSysBranchCashierStyle with the trimmed branch
        // and POS.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");
            
            string fileName = downBll.GetSysBranchCashierStyle(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minBkDateTime);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }


    }

    [WebMethod]
    [Trace(TraceLevel = TraceLevel.Download)]
    public string GetSysBranchFormatSupport(string branchNo, string posId, bool isGetAll, DateTime minBkDateTime)
    {
        // Date style, forwarded to DownloadBll.GetSysBranchFormatSupport in the same argument
        // order.
        DownloadBll downBll = new DownloadBll();
        try
        {
            string strPath = Server.MapPath("~/webservice/zip");

            string fileName = downBll.GetSysBranchFormatSupport(branchNo.Trim(), posId.Trim(), isGetAll, strPath, minBkDateTime);

            return fileName;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            downBll = null;
        }


    }
    #endregion
}
