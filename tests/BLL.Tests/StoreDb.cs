using System;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using BLL;
using BLL.ProductBLL;
using Enterprise.Tests.Shared;
using Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BLL.Tests
{
    /// <summary>
    /// One stand-in database for the whole run (the 001 data classes keep their connection for the process),
    /// built from db/eShop5; each test adds its own member and rows.
    /// </summary>
    public sealed class StoreDb : IDisposable
    {
        public const string Name = "eShop5";
        public SqlServerStandIn Server { get; private set; }
        public HttpStandIn Sms { get; private set; }

        public StoreDb()
        {
            Server = SqlServerStandIn.Start();
            Sms = new HttpStandIn();
            // The SMS account of the store (t_sys_system), its gateway address on this machine.
            foreach (var pair in new[] { new[] { "mess_supplier", "吉信通" }, new[] { "link_net_user", "store" }, new[] { "link_net_pass", "pw" }, new[] { "link_net_ref", Sms.Url } })
                Exec("insert into t_sys_system (sys_var_id, sys_var_value) values (@p0, @p1)", pair[0], pair[1]);
        }

        public ProductDataInfo Product(string product, string sendType, bool onlySendWx = false)
        {
            return new ProductDataInfo
            {
                ProductName = product, ProductId = 0, ExampleName = "127.0.0.1", DBPort = Server.Port.ToString(), DBName = Name,
                Account = "sa", Password = "x", Product = product, SendType = sendType, OnlySendWx = onlySendWx
            };
        }

        /// <summary>
        /// The product class with its settings loaded, as at the start of a round.
        /// </summary>
        public T Start<T>(Func<ProductDataInfo, T> create, string product, string sendType, bool onlySendWx = false) where T : SendMessingBase
        {
            // The jobs pass times as DateTime.ToString(); the SQL Server stand-in compares date text as text, so the
            // store machine here writes dates as SQL Server's unambiguous yyyy-MM-dd HH:mm:ss.
            CultureInfo culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
            culture.DateTimeFormat.LongTimePattern = "HH:mm:ss";
            CultureInfo.CurrentCulture = culture;
            T p = create(Product(product, sendType, onlySendWx));
            p.GetMessageInfo();
            return p;
        }

        /// <summary>
        /// Start, with the notices' search window (saveStartSendTiem to saveEndSendTiem) from two days ago to tomorrow.
        /// </summary>
        public T StartForRecentRows<T>(Func<ProductDataInfo, T> create, string product, string sendType) where T : SendMessingBase
        {
            T p = Start(create, product, sendType);
            p.MessageAutoModel.saveStartSendTiem = DateTime.Now.AddDays(-2);
            p.MessageAutoModel.saveEndSendTiem = DateTime.Now.AddDays(1);
            return p;
        }

        public int Exec(string sql, params object[] args)
        {
            using (SqlConnection conn = new SqlConnection(Server.ConnectionString(Name)))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public DataTable Query(string sql, params object[] args)
        {
            using (SqlConnection conn = new SqlConnection(Server.ConnectionString(Name)))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                DataTable dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// A notice setting (mess_t_sys_system), replacing any earlier value.
        /// </summary>
        public void Setting(string id, string value)
        {
            Exec("delete from mess_t_sys_system where sys_var_id=@p0", id);
            Exec("insert into mess_t_sys_system (sys_var_id, sys_var_value) values (@p0, @p1)", id, value);
        }

        public void Member(string cardId, string name, string mobile, string openid = null, DateTime? birthday = null)
        {
            Exec("insert into t_rm_vip_info (card_id, card_no, card_type, card_status, vip_name, mobile, openid, birthday, vip_start_date) values (@p0, @p0, '01', '0', @p1, @p2, @p3, @p4, dateadd(day, -1, getdate()))",
                cardId, name, mobile, (object)openid ?? DBNull.Value, (object)birthday ?? DBNull.Value);
        }

        /// <summary>
        /// A message row waiting to be sent (send_flag '0') of the given type for the card.
        /// </summary>
        public void Pending(string cardId, string operType, string flowNo = null)
        {
            Exec("insert into mess_t_vip_message (mess_type, oper_type, send_flag, branch_no, card_id, flow_no, oper_date) values ('2', @p0, '0', '0000', @p1, @p2, getdate())",
                operType, cardId, (object)flowNo ?? DBNull.Value);
        }

        public void Dispose()
        {
            Sms.Dispose();
            Server.Dispose();
        }
    }

    [CollectionDefinition("store")]
    public class StoreCollection : ICollectionFixture<StoreDb> { }
}
