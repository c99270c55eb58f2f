/*
 * Shows and saves how member names, phone numbers, member card numbers and customer numbers are
 * masked, each kept as a system value read and written through PubClass. On the first request Show
 * reads five keys and checks one radio button per group. Postbacks keep the user's choices, and
 * Save turns each group back into a string code, writing one operation log entry per setting.
 * btnSave_Click wraps Save and reports success or the exception message.
 */
using System;
using System.Web;
using System.Web.UI;

namespace JalviNo.CalteNo.Web.ProCode.Adm
{
    public partial class PrivacySetting : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            AjaxPro.Utility.RegisterTypeForAjax(typeof(PrivacySetting), this.Page);

            // Controls are filled from the stored settings only on the first request. On a
            // postback the user's current radio choices must survive, because Save reads them and
            // not the stored values.
            if (!IsPostBack)
            {
                SaveCheck();
                Show();
            }

            // Registered on every request, postbacks included, so the layout script runs again
            // after each round trip.
            RegisterJs("SetDivHegith(0, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page); //自适应面板
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Save has no catch of its own. The first failing write or log call stops the
            // remaining settings, those already written stay stored, and the exception message is
            // shown here.
            try
            {
                Save();

                BasePage.Alert("保存成功！", Page);
            }
            catch (Exception ex)
            {
                BasePage.Alert("保存失败！\n" + ex.Message, Page);
            }
        }

        //数据校验
        private bool SaveCheck()
        {
            return true;
        }

        //显示
        void Show()
        {
            // Any exception while reading values or setting controls becomes a generic client
            // alert, and the controls stay as far as they got.
            try
            {
                //名称、手机号显示方式： 0=隐藏（启用点击查看）,1=完全隐藏,2=显示
                string hide_temp = PubClass.GetSystemValue("nameOrPhone_ShowType", "0");
                string hide_tel_temp = PubClass.GetSystemValue("pos_hide_tel_six", "0");
                string hide_vp_temp = PubClass.GetSystemValue("pos_hide_vip_name", "0");

                // Three-way mapping: "0" checks rdoHiddenY, "1" checks rdoHiddenN, and any other
                // stored text, "2" included, falls through to rdoShow.
                if (hide_temp.Equals("0"))
                {
                    rdoHiddenY.Checked = true;
                    rdoHiddenN.Checked = false;
                    rdoShow.Checked = false;
                }
                else if (hide_temp.Equals("1"))
                {
                    rdoHiddenY.Checked = false;
                    rdoHiddenN.Checked = true;
                    rdoShow.Checked = false;
                }
                else
                {
                    rdoHiddenY.Checked = false;
                    rdoHiddenN.Checked = false;
                    rdoShow.Checked = true;
                }

                // The four two-way settings below follow one rule: exactly "0" selects the N
                // button and any other value selects Y. Save writes them back as "0" or "1".
                if (hide_tel_temp.Equals("0"))
                {
                    rdotelsixHiddenN.Checked = true;
                    rdotelsixHiddenY.Checked = false;
                }
                else
                {
                    rdotelsixHiddenN.Checked = false;
                    rdotelsixHiddenY.Checked = true;
                }

                if (hide_vp_temp.Equals("0"))
                {
                    rdoVipNameHiddenN.Checked = true;
                    rdoVipNameHiddenY.Checked = false;
                }
                else
                {
                    rdoVipNameHiddenN.Checked = false;
                    rdoVipNameHiddenY.Checked = true;
                }

                string hide_vp_no_temp = PubClass.GetSystemValue("pos_hide_vip_no", "0");
                if (hide_vp_no_temp.Equals("0"))
                {
                    rdoVipNoHiddenN.Checked = true;
                    rdoVipNoHiddenY.Checked = false;
                }
                else
                {
                    rdoVipNoHiddenN.Checked = false;
                    rdoVipNoHiddenY.Checked = true;
                }

                string hide_cust_no_temp = PubClass.GetSystemValue("pos_hide_cust_no", "0");
                if (hide_cust_no_temp.Equals("0"))
                {
                    rdoCustNoHiddenN.Checked = true;
                    rdoCustNoHiddenY.Checked = false;
                }
                else
                {
                    rdoCustNoHiddenN.Checked = false;
                    rdoCustNoHiddenY.Checked = true;
                }

            }
            catch (Exception eee)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
            }
        }

        //保存
        private void Save()
        {
            #region 日志记录基础变量定义
            // Shared log fields. Only _Description and _OldValue change between the blocks below,
            // and each block writes one key and then logs it.
            string _TranCode = "系统设置";		//操作模块
            string _Description = "";			//操作说明:(U)
            string _TranMode = "U";				//操作类型 新增(A)、修改(U)、删除(D)
            string _OldValue = "";				//原值
            string _Tablename = "t_sys_system";		//作用表
            #endregion

            {
                _Description = "会员姓名、手机号显示方式";
                //名称、手机号显示方式： 0=隐藏（启用点击查看）,1=完全隐藏,2=显示
                string hide_new = rdoShow.Checked ? "2" : (rdoHiddenY.Checked ? "0" : "1");
                // This is the inverse of Show's mapping: rdoShow gives "2", otherwise rdoHiddenY
                // gives "0", otherwise "1". For example, with rdoHiddenN checked both tests fail,
                // so "1" is stored.
                PubClass.SetSystemValue("nameOrPhone_ShowType", hide_new);

                // The value passed as _OldValue is the label of the choice just saved, not the
                // previously stored value.
                _OldValue = (rdoShow.Checked ? "显示" : (rdoHiddenY.Checked ? "隐藏（点击可显示）" : "隐藏（点击不可显示）"));
                PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
            }

            {
                _Description = "前台打印会员手机号隐藏6位";
                // A checked Y button stores "1" and anything else stores "0", which matches Show's
                // rule that only "0" means not hidden.
                int intPrintAutoWidth = rdotelsixHiddenY.Checked ? 1 : 0;
                PubClass.SetSystemValue("pos_hide_tel_six", intPrintAutoWidth.ToString());
                _OldValue = (rdotelsixHiddenY.Checked) ? "启用" : "不启用";
                PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
            }

            {
                _Description = "前台打印会员姓名隐藏末位";
                int intPrintAutoWidth = rdoVipNameHiddenY.Checked ? 1 : 0;
                PubClass.SetSystemValue("pos_hide_vip_name", intPrintAutoWidth.ToString());
                _OldValue = (rdoVipNameHiddenY.Checked) ? "启用" : "不启用";
                PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
            }

            {
                _Description = "前台打印会员卡号隐藏中间部分";
                int intPrintAutoWidth = rdoVipNoHiddenY.Checked ? 1 : 0;
                PubClass.SetSystemValue("pos_hide_vip_no", intPrintAutoWidth.ToString());
                _OldValue = (rdoVipNoHiddenY.Checked) ? "启用" : "不启用";
                PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
            }

            {
                _Description = "前台打印客户号隐藏中间部分";
                int intPrintAutoWidth = rdoCustNoHiddenY.Checked ? 1 : 0;
                PubClass.SetSystemValue("pos_hide_cust_no", intPrintAutoWidth.ToString());
                _OldValue = (rdoCustNoHiddenY.Checked) ? "启用" : "不启用";
                PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
            }
        }
    }
}
