/*
 * Exposes the queue-calling operations as SOAP web methods, each of which forwards its arguments
 * to a fresh QueueCallBll through ExecuteMethod. That helper runs the call, catches any exception,
 * appends the message to a daily log file and returns a per-method fallback: null for strings,
 * tables and objects, or 0 for counts. Methods that return a DataTable name the table before
 * returning it, because a DataTable with no TableName cannot be serialized in a web method
 * response. The class keeps no state between calls, so the methods can be called in any order.
 */
namespace JalviNo.CalteNo.Web
{
    using EVMETOR.ISHOP4.WEBSERVICE;
    using EVMETOR.ISHOP4.WEBSERVICE.BLL;
    using EVMETOR.ISHOP4.WEBSERVICE.Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Web.Services;

    [WebService(Namespace="http://tempuri.org/"), WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
    public class QueueCallService : WebService
    {
        /// <summary>
        /// Creates one QueueCallBll per request, so nothing is shared between calls. If exec
        /// throws, only the exception message is logged and defaultValue is returned, so the caller
        /// gets the fallback value instead of a SOAP fault. SaveErrorLog runs inside the catch
        /// block, so a failure while writing the log does propagate to the caller.
        /// </summary>
        private T ExecuteMethod<T>(Func<QueueCallBll, T> exec, T defaultValue = default(T))
        {
            QueueCallBll arg = new QueueCallBll();
            T local = defaultValue;
            try
            {
                local = exec(arg);
            }
            catch (Exception exception)
            {
                this.SaveErrorLog(exception.Message);
            }
            return local;
        }

        private void SaveErrorLog(string Msg)
        {
            // Resolves the log folder under the application root, and creates it first so that
            // opening the file below does not fail on a new deployment.
            string path = base.Server.MapPath("~/Log/QueueCall/");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // The file name carries the current local date, so each day's errors go to a separate
            // file.
            string str2 = base.Server.MapPath(string.Format("~/Log/QueueCall/QueueCallService{0}.txt", DateTime.Now.ToString("yyyy-MM-dd")));
            // FileMode.Append creates the file if it is missing and otherwise writes after the
            // existing content, so earlier entries are kept. Each message is written as a single
            // line.
            using (FileStream stream = new FileStream(str2, FileMode.Append, FileAccess.Write))
            {
                StreamWriter writer = new StreamWriter(stream);
                writer.WriteLine(Msg);
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// This method does not go through ExecuteMethod, so an exception from PosServiceBll
        /// reaches the caller and is not logged. It also uses PosServiceBll rather than
        /// QueueCallBll.
        /// </summary>
        [WebMethod]
        public bool TestConnection()
        {
            PosServiceBll bll = new PosServiceBll();
            return bll.TestConnection();
        }

        [WebMethod]
        public string InsertQueue(string sheet_no, string branch_no, string server_no)
        {
            // Returns null when the insert throws.
            return this.ExecuteMethod<string>(bll => bll.InsertQueue(sheet_no, branch_no, server_no), null);
        }

        [WebMethod]
        public DataTable GetQueueInfo()
        {
            // The table must have a name before it is returned. Without one, serializing it into
            // the SOAP response fails.
            return this.ExecuteMethod<DataTable>(delegate (QueueCallBll bll) {
                DataTable table = bll.GetQueueInfo();
                if (table != null)
                {
                    table.TableName = "GetQueueInfo";
                }
                return table;
            }, null);
        }

        [WebMethod]
        public string GetQueueSetting(string branch_no, string var_id)
        {
            return this.ExecuteMethod<string>(bll => bll.GetQueueSetting(branch_no, var_id), null);
        }

        [WebMethod]
        public int SetQueueSetting(string branch_no, string var_id, string var_value)
        {
            // Returns 0 when the call throws, and 0 is also what a call that changes nothing would
            // return.
            return this.ExecuteMethod<int>(bll => bll.SetQueueSetting(branch_no, var_id, var_value), 0);
        }

        [WebMethod]
        public DataTable GetQuInfo(string branchNo)
        {
            return this.ExecuteMethod<DataTable>(delegate (QueueCallBll bll) {
                DataTable table = bll.GetQuInfo(branchNo);
                if (table != null)
                {
                    table.TableName = "QueueInfo";
                }
                return table;
            }, null);
        }

        [WebMethod]
        public DataTable GetVipStoredFlow(string branchNo)
        {
            return this.ExecuteMethod<DataTable>(delegate (QueueCallBll bll) {
                DataTable table = bll.GetVipStoredFlow(branchNo);
                if (table != null)
                {
                    table.TableName = "GetVipStoredFlow";
                }
                return table;
            }, null);
        }

        /// <summary>
        /// The list of t_qu_info items arrives as a SOAP array and is passed to the business layer
        /// together with branch_no. The method returns 0 if saving throws.
        /// </summary>
        [WebMethod]
        public int SaveQuInfo(List<t_qu_info> listQueue, string branch_no)
        {
            return this.ExecuteMethod<int>(bll => bll.SaveQuInfo(listQueue, branch_no), 0);
        }

        [WebMethod]
        public DataTable GetQueue(string queueNo, bool validQuTime, bool validState, int QueueDuration)
        {
            // Calls the GetQueueByNo overload that takes the two validation flags and
            // QueueDuration. GetQueueLists calls a different overload, and the two results get
            // different table names.
            return this.ExecuteMethod<DataTable>(delegate (QueueCallBll bll) {
                DataTable queueByNo = bll.GetQueueByNo(queueNo, validQuTime, validState, QueueDuration);
                if (queueByNo != null)
                {
                    queueByNo.TableName = "GetQueue";
                }
                return queueByNo;
            }, null);
        }

        [WebMethod]
        public DataTable GetQueueLists(string queueNo, string state, DateTime startDate, DateTime endDate)
        {
            // The rows are filtered by state and by the startDate to endDate range, and the result
            // is named "GetQueueByNo" rather than after this method.
            return this.ExecuteMethod<DataTable>(delegate (QueueCallBll bll) {
                DataTable queueByNo = bll.GetQueueByNo(queueNo, state, startDate, endDate);
                if (queueByNo != null)
                {
                    queueByNo.TableName = "GetQueueByNo";
                }
                return queueByNo;
            }, null);
        }

        [WebMethod]
        public int GetQueueWaitNum(string branch_no, string server_no, string queue_no)
        {
            return this.ExecuteMethod<int>(bll => bll.GetQueueWaitNum(branch_no, server_no, queue_no), 0);
        }

        [WebMethod]
        public int UpdateQueueState(long flowId, string state)
        {
            return this.ExecuteMethod<int>(bll => bll.UpdateQueueState(flowId, state), 0);
        }

        [WebMethod]
        public int Requeue(t_qu_queue queue)
        {
            return this.ExecuteMethod<int>(bll => bll.Requeue(queue), 0);
        }

        /// <summary>
        /// The result is typed as object, so its runtime type decides how it is serialized. Null
        /// means either that the call failed or that the business layer returned nothing.
        /// </summary>
        [WebMethod]
        public object GetQueueState(long flowId)
        {
            return this.ExecuteMethod<object>(bll => bll.GetQueueState(flowId), null);
        }

        [WebMethod]
        public object GetSysValue(string id, string branchNo)
        {
            return this.ExecuteMethod<object>(bll => bll.GetSysValue(id, branchNo), null);
        }

        [WebMethod]
        public int AddSysParam(t_sys_branch_queue sysParam)
        {
            return this.ExecuteMethod<int>(bll => bll.AddSysParam(sysParam), 0);
        }

        /// <summary>
        /// The params keyword has no effect on SOAP clients, which send ids as an array. Local
        /// callers may pass the ids as separate arguments.
        /// </summary>
        [WebMethod]
        public DataTable GetSysValues(string branchNo, params string[] ids)
        {
            return this.ExecuteMethod<DataTable>(delegate (QueueCallBll bll) {
                DataTable sysValues = bll.GetSysValues(branchNo, ids);
                if (sysValues != null)
                {
                    sysValues.TableName = "GetSysValues";
                }
                return sysValues;
            }, null);
        }

        [WebMethod]
        public DataTable GetOperatorInfo(string operId)
        {
            return this.ExecuteMethod<DataTable>(delegate (QueueCallBll bll) {
                DataTable operatorInfo = bll.GetOperatorInfo(operId);
                if (operatorInfo != null)
                {
                    operatorInfo.TableName = "GetOperatorInfo";
                }
                return operatorInfo;
            }, null);
        }

        [WebMethod]
        public DataTable GetBranchInfo(string branchNo)
        {
            return this.ExecuteMethod<DataTable>(delegate (QueueCallBll bll) {
                DataTable branchInfo = bll.GetBranchInfo(branchNo);
                if (branchInfo != null)
                {
                    branchInfo.TableName = "GetBranchInfo";
                }
                return branchInfo;
            }, null);
        }

        [WebMethod]
        public DataTable GetBranchList()
        {
            // Unlike the other table methods, this one takes no arguments. A null table is
            // returned as it is, without a name.
            return this.ExecuteMethod<DataTable>(delegate (QueueCallBll bll) {
                DataTable branchList = bll.GetBranchList();
                if (branchList != null)
                {
                    branchList.TableName = "GetBranchList";
                }
                return branchList;
            }, null);
        }
    }
}
