using System;
using System.Windows.Forms;
using PubWShopForm;
using PubWShopFunc;

// Opens the delivery dialog for a mall order as the till does; the courier and delivery staff
// lists come from the mall service (appSettings wshop_url). Arguments: [order no] [branch no].
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var order = new UpdateOrderDeliverRequest { orderno = args.Length > 0 ? args[0] : "WS202612130001", shopid = "1" };
        using (var frm = new FrmWOrderExpress(order, msg => MessageBox.Show(msg, "提示"), false, args.Length > 1 ? args[1] : "0001"))
        {
            frm.EventUpdateOrderDeliver += o => Console.WriteLine("delivered {0}: type {1}, company {2} {3}, no {4}, man {5} {6}, status {7}",
                o.orderno, o.delivery_type, o.express_company, o.other_express_company_name, o.other_express_no, o.delivery_man, o.delivery_man_name, o.transmissionStatus);
            Console.WriteLine("result: " + frm.ShowDialog());
        }
    }
}
