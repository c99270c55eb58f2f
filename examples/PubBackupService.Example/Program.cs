using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using PubBackupService.Application;

namespace PubBackupService.Example
{
    /// <summary>
    /// Example host of 008: sends one request of each kind, given as JSON on the command line (card flow, special
    /// balance, luggage deposit), through BackupServiceClient to the backup API at the setting BackupApiUrl. A small
    /// listener at that address does the backup service host's part: it hands each request to BackupAppService.
    /// Then it prints the rows saved in the database.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: PubBackupService.Example.exe <VipSavCard json> <VipSavCardSpec json> <TendLuggage json>");
                return 2;
            }
            string url = ConfigurationManager.AppSettings["BackupApiUrl"];
            var service = new BackupAppService();
            var listener = new HttpListener();
            listener.Prefixes.Add(url + "api/backup/");
            listener.Start();

            var client = new BackupServiceClient(ConfigurationManager.AppSettings["AppCode"], url);
            client.VipSavCard(JsonConvert.DeserializeObject<VipSavCardRequest>(args[0]));
            Console.WriteLine(Serve(listener, service));
            client.VipSavCardSpec(JsonConvert.DeserializeObject<VipSavCardSpecRequest>(args[1]));
            Console.WriteLine(Serve(listener, service));
            client.TendLuggage(JsonConvert.DeserializeObject<TendLuggageRequest>(args[2]));
            Console.WriteLine(Serve(listener, service));
            listener.Stop();

            Print("select card_id,card_no,branch_no,flow_no,oper_type,oper_id,consum_amt,remain_amt,item_no from t_rm_vip_savelist");
            Print("select card_id,acc_num,real_num,savelist_flowno,spec_name,begin_date,end_date from t_rm_vip_specsav");
            Print("select flow_no,card_no,flow_id,branch_no,item_no,limit_qty,sell_way,oper_id,sale_man,sale_price from t_rm_tend_luggage_info");
            return 0;
        }

        /// <summary>
        /// Answers one backup API call: the action named by the URL's last segment gets the JSON body.
        /// </summary>
        private static string Serve(HttpListener listener, BackupAppService service)
        {
            HttpListenerContext context = listener.GetContext();
            string action = context.Request.Url.Segments[context.Request.Url.Segments.Length - 1];
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            CommonResponse response;
            try
            {
                switch (action)
                {
                    case "VipSavCard":
                        response = service.VipSavCard(JsonConvert.DeserializeObject<VipSavCardRequest>(body));
                        break;
                    case "VipSavCardSpec":
                        response = service.VipSavCardSpec(JsonConvert.DeserializeObject<VipSavCardSpecRequest>(body));
                        break;
                    case "TendLuggage":
                        response = service.TendLuggage(JsonConvert.DeserializeObject<TendLuggageRequest>(body));
                        break;
                    default:
                        response = new CommonResponse { success = false, message = "unknown action " + action };
                        context.Response.StatusCode = 404;
                        break;
                }
            }
            catch (Exception ex)
            {
                // a request the service fails on is answered as a service host answers it (500 and the error), and
                // the next one is served
                response = new CommonResponse { success = false, message = ex.Message };
                context.Response.StatusCode = 500;
            }
            string json = JsonConvert.SerializeObject(response);
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            return action + ": " + json;
        }

        private static void Print(string sql)
        {
            var table = new DataTable();
            using (var adapter = new SqlDataAdapter(sql, DBHelper.ConnectionString))
            {
                adapter.Fill(table);
            }
            foreach (DataRow row in table.Rows)
            {
                var line = new StringBuilder();
                foreach (DataColumn column in table.Columns)
                {
                    line.Append(line.Length == 0 ? "" : " ").Append(column.ColumnName).Append('=').Append(row[column]);
                }
                Console.WriteLine(line);
            }
        }
    }
}
