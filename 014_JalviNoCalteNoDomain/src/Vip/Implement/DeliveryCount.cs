/*
 * Expands a reserved milk plan into a day-by-day calendar, stepping one day at a time from the
 * plan's begin date until its item quantity is used up. CountForDeliveryDate sets the quantity per
 * delivery day and picks either the weekday schedule or the interval cycle. Both schedules skip
 * weekdays in notDeliveryWeek and append one DeliveryDate per day, delivered or not. The cycle
 * schedule reads that list back to measure gaps and streaks, so entries stay in date order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Vip.Contract;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class DeliveryCount : IDeliveryCount
    {
        public DeliveryDetail CountForDeliveryDate(
            t_rm_vip_reserve_milk_plan plan, List<DayOfWeek> notDeliveryWeek, List<DeliveryTime> deliveryTime)
        {
            var detail = new DeliveryDetail { ItemNo = plan.item_no, VipCardId = plan.card_id, PlanId = plan.id };
            var deliveryDates = new List<DeliveryDate>();
            // Example: item quantity 10, once quantity 2 and two delivery times give 4 per
            // delivery day, so three days are marked delivered, the last taking the quantity from
            // 2 to -2.
            if (plan.delivery_type == DeliveryType.DeliveryCycle)
            {
                // A null last delivery date means nothing has been delivered yet, so the first day
                // has no streak to continue.
                CountForDeliveryCycelType(plan.item_quantity, plan.delivery_once_quantity * deliveryTime.Count, plan.begin_date, null, plan, notDeliveryWeek, ref deliveryDates);
            }
            else
            {
                CountForDeliveryWeekType(plan.item_quantity, plan.delivery_once_quantity * deliveryTime.Count, plan.begin_date, plan.begin_date, notDeliveryWeek, ref deliveryDates);
            }
            detail.DeliveryDate = deliveryDates;
            return detail;
        }

        /// <summary>
        /// 按周计算
        /// </summary>
        /// <param name="itemQuantity"></param>
        /// <param name="dailyDeliveryQuantity"></param>
        /// <param name="deliveryDate">配送时间</param>
        /// <param name="notDeliveryWeek"></param>
        /// <param name="deliveryDates"></param>
        private void CountForDeliveryWeekType(int itemQuantity, int dailyDeliveryQuantity, DateTime beginDeliveryDate, DateTime deliveryDate, List<DayOfWeek> notDeliveryWeek, ref List<DeliveryDate> deliveryDates)
        {
            // A zero or negative daily quantity would never reduce itemQuantity, so the method
            // returns and leaves the list empty.
            if (dailyDeliveryQuantity <= 0)
                return;

            while (itemQuantity > 0)
            {
                // The start date equals the begin date here, so only the weekday check rejects a
                // day; rejected days are still listed but leave the quantity unchanged.
                var isDelivery = IsDelivery(deliveryDate, notDeliveryWeek) && deliveryDate.Date >= beginDeliveryDate.Date;
                var ddate = new DeliveryDate { Date = deliveryDate, IsDelivery = isDelivery };
                deliveryDates.Add(ddate);
                itemQuantity = isDelivery ? itemQuantity - dailyDeliveryQuantity : itemQuantity;
                deliveryDate = deliveryDate.AddDays(1);
            }
        }

        /// <summary>
        /// 计算配送日期
        /// 间隔日期
        /// </summary>
        /// <param name="notDeliveryWeek"></param>
        /// <param name="deliveryDate"></param>
        private void CountForDeliveryCycelType(
            int itemQuantity, int dailyDeliveryQuantity, DateTime deliveryDate, DateTime? lastDeliveryDate,
            t_rm_vip_reserve_milk_plan plan, List<DayOfWeek> notDeliveryWeek, ref List<DeliveryDate> deliveryDates)
        {
            if (dailyDeliveryQuantity <= 0)
                return;

            while (itemQuantity > 0)
            {
                var intervalDays = plan.interval_days;  //间隔天数
                var continuityDays = plan.continuity_delivery_days; //连续送奶天数

                var dDate = new DeliveryDate { Date = deliveryDate };

                //剩余数量不能用以分配
                if (itemQuantity <= 0)
                {
                    dDate.IsDelivery = false;
                }

                if (deliveryDate.Date < plan.begin_date.Date)
                {
                    //日期开始日期之前，不进行配送
                    dDate.IsDelivery = false;
                    deliveryDates.Add(dDate);
                    deliveryDate = deliveryDate.AddDays(1);
                }
                else if (!IsDelivery(deliveryDate, notDeliveryWeek))
                {
                    //不进行配送的日期
                    dDate.IsDelivery = false;
                    deliveryDates.Add(dDate);
                    deliveryDate = deliveryDate.AddDays(1);
                }
                else
                {
                    //已经配送日期
                    var deliveryQuantity = !lastDeliveryDate.HasValue ? deliveryDates.Count(u => u.Date.Date < deliveryDate.Date) : deliveryDates.Count(u => u.Date.Date < deliveryDate.Date && u.Date.Date > lastDeliveryDate.Value.Date);

                    //连续配送天数
                    var cItem = lastDeliveryDate.HasValue ? CountDaysOfContinuousDelivery(deliveryDates, deliveryDate.AddDays(-1)) : 0;
                    // deliveryQuantity counts listed days since the last delivery, or since the
                    // start, and cItem counts delivered days in a row ending yesterday. With
                    // interval 2 and continuity 2: days 1 and 2 rest, day 3 delivers, day 4
                    // continues (1 < 2), day 5 stops (2 is not below 2), and day 7 delivers after
                    // a two-day gap.
                    if (intervalDays > 0)
                    {
                        dDate.IsDelivery = intervalDays <= deliveryQuantity;
                        // A running streak overrides the gap test, so continuity days limit how
                        // many deliveries follow each other before rest days begin.
                        if (cItem >= 1) dDate.IsDelivery = cItem < continuityDays;
                    }
                    else { dDate.IsDelivery = true; }

                    // Only delivered days move lastDeliveryDate, which makes the next gap count
                    // start after it.
                    if (dDate.IsDelivery)
                        lastDeliveryDate = deliveryDate;

                    deliveryDate = deliveryDate.AddDays(1);
                    deliveryDates.Add(dDate);
                    itemQuantity = dDate.IsDelivery ? itemQuantity - dailyDeliveryQuantity : itemQuantity;

                }
            }
        }

        /// <summary>
        /// 计算连续配送
        /// </summary>
        /// <param name="deliveryDates"></param>
        /// <param name="lastDeliveryDate"></param>
        /// <returns></returns>
        private int CountDaysOfContinuousDelivery(List<DeliveryDate> deliveryDates, DateTime lastDeliveryDate)
        {
            // Walks backward one day per call while that date has exactly one delivered entry; a
            // rest or excluded day, or a date before the list starts, ends the count.
            if (deliveryDates.Count(u => u.Date.Date == lastDeliveryDate.Date && u.IsDelivery == true) == 1)
            {
                return 1 + CountDaysOfContinuousDelivery(deliveryDates, lastDeliveryDate.AddDays(-1));
            }
            else return 0;
        }

        private bool IsDelivery(DateTime deliveryDate, List<DayOfWeek> notDeliveryWeek)
        {
            var enumDayOfWeek = deliveryDate.DayOfWeek;
            // An empty excluded list makes every weekday deliverable.
            return !notDeliveryWeek.Contains(enumDayOfWeek);
        }
    }
    public class DeliveryDetail
    {
        public int PlanId { set; get; }

        public string ItemNo { get; set; }

        public string VipCardId { set; get; }

        /// <summary>
        /// Holds one entry per calendar day from the begin date, including days with no delivery.
        /// </summary>
        public List<DeliveryDate> DeliveryDate { get; set; }

        public List<DeliveryTimeAndQuantity> DeliveryTimeAndQuantities { set; get; }
    }

    public class DeliveryDate
    {
        public DateTime Date { get; set; }

        public bool IsDelivery { get; set; }
    }

    public class DeliveryTimeAndQuantity
    {
        public int DeliveryQuantity { set; get; }

        public DeliveryTime DeliveryTime { set; get; }
    }
}
