// 023 uses these classes under plain names from its namespaces BLL, DAL and Model; they stand in
// 001 (EVMETOR.AutoMess), which this part references. One alias each here, instead of a using line
// in each of the ~30 files that name them.
global using ModSqlExecute = EVMETOR.AutoMess.ModSqlExecute;
global using SqlTranParm = EVMETOR.AutoMess.SqlTranParm;
global using DBHelper = EVMETOR.AutoMess.DBHelper;
global using SIXmlEditor = EVMETOR.AutoMess.SIXmlEditor;
global using Messageflow = EVMETOR.AutoMess.Messageflow;
global using SendMessage = EVMETOR.AutoMess.BLL.SendMessage;
global using mess_t_vip_message = EVMETOR.AutoMess.BLL.mess_t_vip_message;
global using ChineseCalendar = JalviNo.CalteNo.Common.ChineseCalendar;
global using ErrorLog = EVMETOR.AutoMess.Comm.ErrorLog;
global using EnumHelper = EVMETOR.AutoMess.Comm.EnumHelper;
global using CommonEnum = Model.CommonEnum;
global using MessTransferContent = EVMETOR.AutoMess.Model.MessTransferContent;
global using MessageLabel = EVMETOR.AutoMess.Model.MessageLabel;
global using Constant = EVMETOR.AutoMess.Model.Constant;
global using t_rm_gift_certificate = JalviNo.CalteNo.Entity.t_rm_gift_certificate;
