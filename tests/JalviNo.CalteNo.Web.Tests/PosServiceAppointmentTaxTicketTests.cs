/*
 * Calls PosService directly inside the site's Run wrapper, after seeding rows through DBHelper.
 * The appointment test takes one booking through add, confirm, arrive and a refused cancel. The
 * tax-ticket test creates a ticket for an existing sale flow, reads it back, finds the flow and
 * deletes the ticket.
 */
using System;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Application.Rpt;
using JalviNo.CalteNo.Application.Vip;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// PosService's appointment and tax-ticket calls (027 VipAppointmentBll, PosTaxTicketBll) as the SOAP handler
    /// calls them, on the CalteNo stand-in.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class PosServiceAppointmentTaxTicketTests
    {
        private readonly CalteNoSite _site;

        public PosServiceAppointmentTaxTicketTests(CalteNoSite site)
        {
            _site = site;
        }

        [Fact]
        public void AppointmentIsConfirmedThenArrivedAndCanNoLongerBeCancelled()
        {
            _site.Run(() =>
            {
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, vip_name, card_status, branch_no) values ('AP100', 'AP100', 'amy', '0', '0001')");
                var service = new PosService();
                string message;
                // The booking is for card AP100, tomorrow at 10:00; the returned DTO carries the
                // member name looked up from the card, amy.
                VipAppointmentDto added = service.AddAppointment(new VipAppointmentDto { CardId = "AP100", BranchNo = "0001", AppointmentDate = DateTime.Today.AddDays(1), BeginDate = "10:00", OperId = "1001" }, out message);
                Assert.Equal("amy", added.VipName);
                Assert.True(service.ConfirmAppointment(added, out message), message);
                // A second confirm of the same booking must fail, so confirming happens only once.
                Assert.False(service.ConfirmAppointment(added, out message));
                Assert.True(service.ActiveAppointment(added, out message), message);
                // Once the booking has been marked as arrived, cancelling it must be refused.
                Assert.False(service.CancelAppointment(added, out message));
            });
        }

        [Fact]
        public void TaxTicketNeedsItsSaleAndIsFoundByTheSaleFlow()
        {
            _site.Run(() =>
            {
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_money, sell_way) values (1, 'TXB1', 1, '0001', '690000000001', 2, 4, 'A')");
                var service = new PosService();
                string err = "";
                // A flow number with no saleflow row must be refused before the real one is
                // accepted.
                Assert.False(service.TaxTicketCreate(new RptTaxTicketMasterDTO { sale_flow_no = "NONE", amount = 4 }, ref err));
                Assert.True(service.TaxTicketCreate(new RptTaxTicketMasterDTO { sale_flow_no = "TXB1", amount = 4 }, ref err), err);
                RptTaxTicketMasterDTO ticket = service.TaxTicketFirstOrDefault("TXB1");
                Assert.Equal(4m, ticket.amount);
                // The DataTable returned for the flow must be named FindSaleFlow.
                Assert.Equal("FindSaleFlow", service.FindSaleFlow("TXB1").TableName);
                Assert.True(service.TaxTicketDelete(ticket.Id, ref err), err);
                // After deletion the lookup must return null instead of throwing.
                Assert.Null(service.TaxTicketFirstOrDefault("TXB1"));
            });
        }
    }
}
