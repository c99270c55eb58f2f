/*
 * Sends a stored parameter table to the monitoring service, replacing the eShop5 upload step. It
 * loads the table by a fixed key, serializes it to JSON and posts it to the monitor's report
 * endpoint, making up to three attempts.
 */
using Model;
using System;
using System.Data;
using WxMessageSend.BLL.BPCardBLL;
using WxMessageSend.Comm;

namespace BLL.ProductBLL
{
    public class ProductEshop6:ProductEshop5
    {
        public ProductEshop6(ProductDataInfo p) : base(p) {
            this.ProductModel = p;
        }

        protected override void UploadBaseMess()
        {
            try
            {  
                DataTable dt = new DataTable();
                dt = DataBll.GetParamMeterDT("思迅eShop小牛云商6");
                // With a null or empty table, nothing is sent.
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Stops at the first non-empty reply; an empty reply leads to another attempt.
                    for (int cishu = 0; cishu < 3; cishu++)
                    {
                        //上传基础信息到监测
                        string file = Model.GlobalVar.MonitorUrl + "/api/reportdog";
                        JsonSerializeHelper jsHelper = new JsonSerializeHelper();//api必须是post方式
                        string ljson = jsHelper.Serialize(dt);
                        // Removing the square brackets strips the array wrapper from the
                        // serialized rows before posting.
                        ljson = ljson.Replace("[", "");
                        ljson = ljson.Replace("]", "");
                        string result1 = SmartHttp.Post(file, ljson);//调用新接口发送
                        ErrorLog.WriteErrorLog("监测执行上传基础返回..." + result1);
                        if (!string.IsNullOrEmpty(result1))//返回不为空就退出
                        {
                            break;
                        }
                    }
                }
               
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so a failed upload never reaches the
                // caller.
                ErrorLog.WriteErrorLog("监测运行失败情况..." + ex.ToString());
                return;
            }
        }

    }
}
