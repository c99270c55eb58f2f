/*
 * Looks up sale items, branch prices and subscription plans through one EvmetorRepository that
 * each service instance owns, and writes item-swap history with raw SQL. IsExisits and
 * GetItemInfoById use the same filter, so an item counts as existing exactly when GetItemInfoById
 * returns it. The price check reads the login branch from the global context, so its answer
 * depends on whichever branch is logged in at call time.
 */
using System.Data.SqlClient;
using System.Linq;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure;
using static JalviNo.CalteNo.PublicComponent.GlobalContext;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
namespace JalviNo.CalteNo.Domain.Bas.Implement
{
    public class ItemInfoService : IItemInfoService
    {
        /// <summary>
        /// Created along with the service, so every query in this class goes through this one
        /// repository instance for the service's lifetime.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 判断商品是否存在
        /// </summary>
        /// <param name="item_no">商品编码</param>
        /// <returns></returns>
        public bool IsExisits(string item_no)
        {
            // Only rows with sale_flag "0" qualify; SingleOrDefault throws if two such rows share
            // the item number.
            t_bd_item_info item = _rep.t_bd_item_info.SingleOrDefault(u => u.sale_flag == "0" && u.item_no == item_no);
            if (item != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 判断是否允许更改价格
        /// </summary>
        /// <param name="item_no">商品编码</param>
        /// <param name="unit_price">当前单价</param>
        /// <param name="sale_price">输出价格</param>
        /// <returns></returns>
        public bool IsExisitsChangPrice(string item_no, decimal unit_price, out decimal sale_price)
        {
            t_pc_branch_price branchPrice;

            // Trimmed before the equality match below, so surrounding whitespace in the global
            // value doesn't prevent a match.
            string loginBranchNo = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.LoginBranchNo.Trim();
            branchPrice = _rep.t_pc_branch_price.SingleOrDefault(u => u.item_no == item_no && u.branch_no == loginBranchNo);
            // A missing branch price row, or one whose price equals unit_price, falls through with
            // sale_price set to unit_price. Example: unit_price 5.00 against a branch price of
            // 6.50 returns true with sale_price 6.50.
            if (branchPrice != null && branchPrice.sale_price != unit_price)
            {
                sale_price = Convert.ToDecimal(branchPrice.sale_price);
                return true;
            }
            sale_price = unit_price;
            return false;
        }

        /// <summary>
        /// 记录换商品流水
        /// </summary>
        /// <param name="card_id">会员卡号</param>
        /// <param name="item_no">商品</param>
        /// <param name="unit_price">单价</param>
        /// <param name="oper_id">经办人</param>
        /// <param name="plan_state">计划状态</param>
        /// <param name="sale_id">出售人</param>
        /// <returns></returns>
        public bool AddItemChangeRecord(int plan_id, string card_id, string item_no, decimal unit_price, string oper_id, PlanState plan_state, string sale_id, out string msg)
        {
            // Any state other than Normal blocks the swap; the message calls Pause "暂停" and every
            // other state "停止".
            if (plan_state != PlanState.Normal)
            {
                msg = string.Format("该订奶单[{0}]状态为[{1}]，禁止更换商品！", plan_id, plan_state == PlanState.Pause ? "暂停" : "停止");
                return false;
            }
            // plan_state can only be Normal at this point, so this finds the plan only while it is
            // in the Normal state.
            t_rm_vip_reserve_milk_plan planItem = _rep.t_rm_vip_reserve_milk_plan.SingleOrDefault(u => u.id == plan_id && u.plan_state == (int)plan_state);
            // A missing plan and an unchanged item both skip the insert and still return true;
            // only the message differs.
            if (planItem != null && planItem.item_no != item_no)
            {
                string sql = @"INSERT t_rm_milk_record (plan_id,card_id,item_no_new,item_no_old,unit_price_new,unit_price_old,oper_id,sale_id,branch_no,oper_date) VALUES
(@plan_id,@card_id,@item_no_new,@item_no_old,@unit_price_new,@unit_price_old,@oper_id,@sale_id,@branch_no,@oper_date)
 ";
                // The old item, old price and branch come from the stored plan row, and the new
                // ones come from the arguments. The plan row itself is not updated here.
                int r = _rep.Database.ExecuteSqlCommand(sql, new SqlParameter("@plan_id", plan_id), new SqlParameter("@card_id", card_id), new SqlParameter("@item_no_new", item_no),
                    new SqlParameter("@item_no_old", planItem.item_no), new SqlParameter("@unit_price_new", unit_price), new SqlParameter("@unit_price_old", planItem.unit_price),
                    new SqlParameter("@oper_id", oper_id), new SqlParameter("@sale_id", sale_id), new SqlParameter("@branch_no", planItem.branch_no), new SqlParameter("@oper_date", DateTime.Now));
                msg = "做换奶记录成功";
                return true;
            }
            else
            {
                msg = "商品没有换，不用做换奶记录";
            }
            return true;
        }

        /// <summary>
        /// 取得商品
        /// </summary>
        /// <param name="item_no"></param>
        /// <returns></returns>
        public t_bd_item_info GetItemInfoById(string item_no)
        {
            t_bd_item_info item = _rep.t_bd_item_info.SingleOrDefault(u => u.sale_flag == "0" && u.item_no == item_no);
            return item;
        }



    }
}
