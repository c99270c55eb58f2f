/*
 * Runs the delivery dialog of a web-shop order against a small HTTP mall on a free loopback port.
 * RunDialog starts the mall on a background thread and points WShopClient at it. It then shows the
 * form so its lists load, lets each test fill the fields, clicks OK by reflection, and returns the
 * JSON body of the delivery request the mall received. The two tests check that body for courier
 * and staff delivery.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using PubWShopForm;
using PubWShopFunc;
using Xunit;

public class FrmWOrderExpressTests
{
    // A mall on 127.0.0.1 that lists two couriers and two staff and records the delivery request.
    static JObject RunDialog(Action<FrmWOrderExpress> fill, out UpdateOrderDeliverRequest raised)
    {
        // The system picks a free port, which is released again for HttpListener.
        var tcp = new TcpListener(IPAddress.Loopback, 0); tcp.Start();
        var port = ((IPEndPoint)tcp.LocalEndpoint).Port; tcp.Stop();
        var http = new HttpListener(); http.Prefixes.Add("http://127.0.0.1:" + port + "/"); http.Start();
        JObject posted = null;
        new Thread(() =>
        {
            // The loop serves until http.Stop makes GetContext throw, which ends the thread.
            // IsBackground keeps the thread from holding the test process open.
            while (http.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = http.GetContext(); } catch { return; }
                var body = JObject.Parse(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                string res;
                // Requests are routed by the end of the path: the courier list, the staff list,
                // and anything else is treated as the delivery update, whose body is kept for the
                // assertions.
                if (ctx.Request.Url.AbsolutePath.EndsWith("express/company"))
                    res = "{success:true,data:[{Id:1,expressname:'顺丰'},{Id:2,expressname:'中通'}]}";
                else if (ctx.Request.Url.AbsolutePath.EndsWith("delivery/staff"))
                    res = "{success:true,data:[{id:11,staff_name:'张三',staff_tel:'138',branchNos:'0001'},{id:12,staff_name:'李四',staff_tel:'139',branchNos:'0009'}]}";
                else { posted = body; res = "{success:true,message:'订单已发货！'}"; }
                var bytes = Encoding.UTF8.GetBytes(res);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
        WShopClient.ServiceUrl = "http://127.0.0.1:" + port + "/";

        UpdateOrderDeliverRequest got = null;
        var order = new UpdateOrderDeliverRequest { orderno = "WS001", shopid = "7" };
        // Branch 0001 is the branch the staff list is filtered by. The message callback discards
        // its text.
        using (var frm = new FrmWOrderExpress(order, msg => { }, false, "0001"))
        {
            // The handler keeps the order the form raises, which must be the same instance passed
            // in.
            frm.EventUpdateOrderDeliver += o => got = o;
            frm.Show();   // Load fills both lists through the waiting box
            fill(frm);
            // btnOK_Click is private, so it is called by reflection with a null sender.
            typeof(FrmWOrderExpress).GetMethod("btnOK_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(frm, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.OK, frm.DialogResult);
        }
        http.Stop();
        raised = got;
        Assert.Same(order, raised);
        return posted;
    }

    /// <summary>
    /// Reads a private instance field of the form, such as a control, by its name.
    /// </summary>
    static T Field<T>(Form f, string name) =>
        (T)f.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);

    [Fact]
    public void CourierDelivery_SendsChosenCompanyAndTrackingNo()
    {
        var posted = RunDialog(f =>
        {
            // Index 1 is the second courier in the mall's list, the one with Id 2.
            Field<ComboBox>(f, "cboBoxDeliveryType1").SelectedIndex = 1;
            // The spaces around the tracking number are trimmed before posting.
            Field<TextBox>(f, "txtBoxExpressNo").Text = " ZT123 ";
        }, out var order);

        Assert.Equal("WS001", (string)posted["orderno"]);
        Assert.Equal(1, (int)posted["delivery_type"]);
        Assert.Equal(2L, (long)posted["express_company"]);
        Assert.Equal("中通", (string)posted["other_express_company_name"]);
        Assert.Equal("ZT123", (string)posted["other_express_no"]);
        Assert.Equal(1, (int)posted["isotherexpress"]);
        // After a successful post, the order's transmissionStatus is 1.
        Assert.Equal("1", order.transmissionStatus);
    }

    [Fact]
    public void StaffDelivery_SendsStaffOfThisBranchWithNameAndPhone()
    {
        var posted = RunDialog(f =>
        {
            // Checking the second radio button switches the form to staff delivery.
            Field<RadioButton>(f, "radDeliveryType2").Checked = true;
            var staff = Field<ComboBox>(f, "cboBoxDeliveryType2");
            Assert.Single(staff.Items);   // 李四 serves branch 0009 only
            staff.SelectedIndex = 0;
        }, out var order);

        Assert.Equal(2, (int)posted["delivery_type"]);
        // delivery_man is the staff id 11, and the name and phone come from the same staff entry.
        Assert.Equal(11L, (long)posted["delivery_man"]);
        Assert.Equal("张三", (string)posted["delivery_man_name"]);
        Assert.Equal("138", (string)posted["delivery_tel"]);
    }
}
