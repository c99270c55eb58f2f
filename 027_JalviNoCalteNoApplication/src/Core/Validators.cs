/*
 * Gives each sheet service its domain validator by overriding the Validator property, typed with
 * the master and detail entities of its sheet tables. HB uses the charge tables, CS the
 * combine-split tables, SS, SO and RI the warehouse sheet tables, and YX the purchase sheet
 * tables.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Fim
{
    public partial class HBAppService
    {
        /// <summary>
        /// A new validator is created on every read of the property, so no instance is shared
        /// between calls; the overrides below follow the same pattern.
        /// </summary>
        protected override ISheetValidator<t_fm_charge_master, t_fm_charge_detail> Validator
        {
            get { return new Domain.Fim.Implement.HBValidator(); }
        }
    }
}

namespace JalviNo.CalteNo.Application.Stm
{
    public partial class CSAppService
    {
        protected override ISheetValidator<t_im_comb_split_master, t_im_comb_split_detail> Validator
        {
            get { return new Domain.Stm.Implement.CSValidator(); }
        }
    }
}

namespace JalviNo.CalteNo.Application.Wsm
{
    public partial class SSAppService
    {
        protected override ISheetValidator<t_wm_sheet_master, t_wm_sheet_detail> Validator
        {
            get { return new Domain.Wsm.Implement.SSValidator(); }
        }
    }

    public partial class SOAppService
    {
        protected override ISheetValidator<t_wm_sheet_master, t_wm_sheet_detail> Validator
        {
            get { return new Domain.Wsm.Implement.SOValidator(); }
        }
    }

    public partial class RIAppService
    {
        protected override ISheetValidator<t_wm_sheet_master, t_wm_sheet_detail> Validator
        {
            get { return new Domain.Wsm.Implement.RIValidator(); }
        }
    }
}

namespace JalviNo.CalteNo.Application.Pur
{
    public partial class YXAppService
    {
        protected override ISheetValidator<t_pm_sheet_master, t_pm_sheet_detail> Validator
        {
            get { return new Domain.Pur.Implement.YXValidator(); }
        }
    }
}
