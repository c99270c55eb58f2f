/*
 * Checks how DeliveryCount expands a reserved milk plan into a day-by-day delivery list. Each
 * listed day carries a flag saying whether milk is delivered. It also checks that ItemInfoService
 * refuses to change the item of a plan that is not running. The schedule helper builds a plan that
 * starts on a Monday and calls CountForDeliveryDate with the weekdays to skip and one morning
 * delivery time. The item-change facts run inside the shared site because that service reads the
 * site database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Vip.Implement;
using JalviNo.CalteNo.Entity;
using Xunit;

namespace JalviNo.CalteNo.Domain.Tests
{
    /// <summary>
    /// Milk delivery plans: the day-by-day schedule, and changing a plan's item.
    /// </summary>
    public class MilkPlanTests
    {
        /// <summary>
        /// A fixed Monday makes the weekday of every generated day known, so skipped weekdays fall
        /// at fixed positions in the list.
        /// </summary>
        private static readonly DateTime Monday = new DateTime(2026, 6, 1);

        /// <summary>
        /// Builds one-day delivery runs and returns only the delivery flags, after checking that
        /// the first listed day is the begin date. In every case checked, the list ends on the
        /// delivery that uses up the quantity.
        /// </summary>
        private static List<bool> Schedule(DeliveryType type, int quantity, int onceQuantity, int intervalDays, params DayOfWeek[] notDelivered)
        {
            var plan = new t_rm_vip_reserve_milk_plan
            {
                id = 7, card_id = "V001", item_no = "MILK", begin_date = Monday, delivery_type = type,
                item_quantity = quantity, delivery_once_quantity = onceQuantity, interval_days = intervalDays, continuity_delivery_days = 1
            };
            var detail = new DeliveryCount().CountForDeliveryDate(plan, notDelivered.ToList(), new List<DeliveryTime> { DeliveryTime.Morning });
            Assert.Equal("MILK", detail.ItemNo);
            Assert.Equal(Monday, detail.DeliveryDate[0].Date);
            return detail.DeliveryDate.Select(d => d.IsDelivery).ToList();
        }

        [Fact]
        public void WeeklyPlanSkipsItsRestDaysUntilTheQuantityIsDelivered()
        {
            // 6 bottles, 2 a day, never on Tuesday: Monday, (Tuesday), Wednesday, Thursday.
            Assert.Equal(new[] { true, false, true, true }, Schedule(DeliveryType.DeliveryWeek, 6, 2, 0, DayOfWeek.Tuesday));
        }

        [Fact]
        public void CyclePlanAlternatesDeliveriesWithItsRestGap()
        {
            // Every day without a gap; with a one-day gap and one-day runs, every other day.
            Assert.Equal(new[] { true, true, true }, Schedule(DeliveryType.DeliveryCycle, 6, 2, 0));
            // 4 bottles at 2 a time need two deliveries. With a one-day gap the list opens on the
            // gap, so the Monday is skipped and milk comes on days two and four.
            Assert.Equal(new[] { false, true, false, true }, Schedule(DeliveryType.DeliveryCycle, 4, 2, 1));
        }

        [Fact]
        public void CyclePlanStartingDuringTheDayKeepsItsDeliveryRuns()
        {
            // Runs of two days after a one-day gap, the plan entered at 09:30.
            var plan = new t_rm_vip_reserve_milk_plan
            {
                id = 8, card_id = "V001", item_no = "MILK", begin_date = Monday.AddHours(9.5), delivery_type = DeliveryType.DeliveryCycle,
                item_quantity = 8, delivery_once_quantity = 2, interval_days = 1, continuity_delivery_days = 2
            };
            var detail = new DeliveryCount().CountForDeliveryDate(plan, new List<DayOfWeek>(), new List<DeliveryTime> { DeliveryTime.Morning });
            // 8 bottles at 2 a day need four deliveries: a gap day, a two-day run, a gap and
            // another two-day run. The 09:30 start still gives full runs.
            Assert.Equal(new[] { false, true, true, false, true, true }, detail.DeliveryDate.Select(d => d.IsDelivery).ToArray());
        }
    }

    /// <summary>
    /// Changing the item of a milk plan (ItemInfoService builds its repository from the site's connection string).
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class MilkPlanItemChangeTests
    {
        private readonly CalteNoSite _site;

        public MilkPlanItemChangeTests(CalteNoSite site)
        {
            _site = site;
        }

        [Fact]
        public void ItemOfAPlanThatIsNotRunningCannotBeChanged()
        {
            _site.Run(() =>
            {
                string msg;
                // Both non-running states, pause and cancel, must be refused, and each message
                // names the plan id and that state.
                Assert.False(new ItemInfoService().AddItemChangeRecord(7, "V001", "MILK2", 5m, "1001", PlanState.Pause, "S01", out msg));
                Assert.Equal("该订奶单[7]状态为[暂停]，禁止更换商品！", msg);
                Assert.False(new ItemInfoService().AddItemChangeRecord(7, "V001", "MILK2", 5m, "1001", PlanState.Cancel, "S01", out msg));
                Assert.Equal("该订奶单[7]状态为[停止]，禁止更换商品！", msg);
            });
        }
    }
}
