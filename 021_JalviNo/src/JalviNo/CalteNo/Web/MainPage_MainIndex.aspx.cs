/*
 * Builds the main back-office frame after login. Page_Load checks the session, then shows a
 * greeting, opens a default tab through client script and binds a three-level menu from nested
 * repeaters. ShowIndexPage also gathers customer and license details from the session and the
 * customer table and posts them as a form body. SendToOl starts that request, RequestProceed
 * writes the body from the currentCollection field, and ResponesProceed ends the exchange.
 * ModuMenuBind binds the module repeater, whose item handler loads sub menus and explorer menus,
 * and SubMenu_ItemDataBound loads the page menus under each sub menu. Logout (an AjaxPro call) and
 * lbLoginOut_Click (a postback) both record the last time and abandon the session.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using AjaxPro;

using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

using JalviNo.CalteNo.Domain.DataStatistics;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Vip.Implement;
using t_sys_menu = EVMETOR.ISHOP4.MODEL.t_sys_menu;
using t_sys_menu_sub = EVMETOR.ISHOP4.MODEL.t_sys_menu_sub;

namespace JalviNo.CalteNo.Web
{
    public partial class MainPage_MainIndex : BasePage
    {
        /// <summary>
        /// One menu business object per page instance. ModuMenuBind and both ItemDataBound handlers
        /// run all of their menu queries for a request through it.
        /// </summary>
        SYSMenuBll _objMenu = new SYSMenuBll();

        /// <summary>
        /// 页面初始化 
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This sits before the IsPostBack check, so the AjaxPro client proxy for Logout is
            // emitted on postbacks as well as on the first request.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(MainPage_MainIndex), this.Page); //ajax方式登出
            // Everything inside this block runs only on the first request; postbacks skip the
            // session check, the greeting, the default tab and menu binding.
            if (!IsPostBack)
            {
                // 设置主页面的Logo图标
                mainLogo.Src = Settings.LogoImgPath("MainIndex");

                //Session超时退出
                if (GVar == null
                    || string.IsNullOrEmpty(GVar.OperId)
                    || string.IsNullOrEmpty(GVar.LoginBranchNo))
                {
                    Response.Write("<script>window.top.location.href='../Login.aspx';</script>");
                    return;
                }

                //是总管理者 且网络版本需要提示
                if (BasePage.GVar.OperId.Trim() == "1001" && !PubClass.GetSystemValue("adm_no_msgRemind").Equals("0"))
                {
                    BasePage.RegisterJs("$('#lbtnMsg').remove();$('#frmMsg').remove();", this.Page);
                }


                // All three calls read GVar, which the session check above has already shown to be
                // non-null with operator and branch set.
                ShowLoginInfo();
                ShowIndexPage();
                ModuMenuBind();
            }
        }

        /// <summary>
        /// Chooses the first tab to open and reports customer and license details to the online
        /// endpoint. When the connect_sissweb setting allows it, it then adds a second online tab.
        /// </summary>
        private void ShowIndexPage()
        {
            // 9999 is the tab id handed to the client AddMenu function. The default URL leaves the
            // menuId query value empty.
            string menuid = "9999";
            string url = "EmptyPage.htm?menuId=";
            // Operator 1001 always opens the chart page for D203. Other operators with trade type
            // 0 open it only when their D203 grant row has "1" in column 1. Everyone else gets the
            // empty page.
            if (GVar.OperId.Trim() == "1001")//超级总管理员默认打开进销存
            {
                url = "MainChart.aspx?menuId=D203";
            }
            else if (GVar.TradeType == "0") // 总管理者 
            {
                DataRow dr = GetUserGrant("D203");
                // A null row means the operator has no D203 grant, which keeps the empty page.
                // Column 1 is read by position, so it depends on the column order GetUserGrant
                // returns.
                if (dr != null && dr[1].ToString().Trim() == "1")
                {
                    url = "MainChart.aspx?menuId=D203";
                }
            }
            // The id, name and URL are spliced into a script call inside single quotes. The key
            // loadfirstpage makes ClientScript register this block once per page.
            string menuname = "主导航";
            //默认加载报表页面
            ClientScript.RegisterStartupScript(this.GetType(), "loadfirstpage", "<script language='javascript'> AddMenu('" + menuid + "', '" + menuname + "', '" + url + "', 'BROW');</script>");

            // Customer details come from the first row of the customer table only. With no table
            // or no rows, address, phone and user name all stay empty and are still sent.
            EVMETOR.ISHOP4.BLL.SYSCustomerBll objBll = new EVMETOR.ISHOP4.BLL.SYSCustomerBll();
            DataTable dt = objBll.Select();

            string Address = "";
            string Tel = "";
            string UserName = "";

            // Address is capped at 30 characters and phone at 18, after trimming. For example, a
            // 35 character address keeps characters 0 to 29, and surrounding spaces never count
            // toward the limit.
            if (dt != null && dt.Rows.Count > 0)
            {
                Address = dt.Rows[0]["address"].ToString().Trim();
                if (Address.Trim().Length > 30)
                {
                    Address = Address.Substring(0, 30);
                }
                Tel = dt.Rows[0]["tel"].ToString().Trim();
                if (Tel.Trim().Length > 18)
                {
                    Tel = Tel.Substring(0, 18);
                }
                // The user name prefers element 1 of ArrLockUser, but only when the array has at
                // least 7 elements. An empty value, or a shorter array, falls back to the customer
                // row's name column; this whole choice is skipped when the table has no rows.
                if (GVar.ArrLockUser.Length >= 7)
                {
                    UserName = GVar.ArrLockUser[1].ToString();
                }

                if (UserName == "")
                {
                    UserName = dt.Rows[0]["name"].ToString().Trim();
                }
            }


            //总数量
            string ReguNum = "";
            string BranNum = "";
            int RegNum = 0;
            int BraNum = 0;
            // Elements 6 and 7 of ArrLockUser are read as two counts, and element 7 needs at least
            // 8 elements. Empty strings stay 0 and the rest go through TryInt, so elements "5" and
            // "3" send num=8.
            if (GVar.ArrLockUser.Length >= 7)
            {
                ReguNum = GVar.ArrLockUser[6].ToString();
                if (GVar.ArrLockUser.Length >= 8)
                {
                    BranNum = GVar.ArrLockUser[7].ToString();
                }

                if (ReguNum != "")
                {
                    RegNum = ReguNum.TryInt();
                }
                if (BranNum != "")
                {
                    BraNum = BranNum.TryInt();
                }
            }

            // One value per key. RequestProceed writes only the first value of each key, in
            // insertion order, after a leading 1=1.
            NameValueCollection Nvc = new NameValueCollection();
            Nvc.Add("sissappkey", "YOUR_APP_KEY");
            Nvc.Add("no", GVar.LockKey);
            Nvc.Add("product", "eShop4");
            Nvc.Add("user_name", UserName);
            Nvc.Add("num", (RegNum + BraNum).ToString());
            Nvc.Add("user_address", Address);
            Nvc.Add("user_tel", Tel);
            // The call returns once the request stream has been requested, so rendering continues
            // without waiting for the post. Failures only reach the daily log file.
            SendToOl(Nvc);

            // 是否打开在线栏目
            if (!PubClass.GetSystemValue("connect_sissweb").Trim().Equals("0"))
            {
                menuid = "0000";
                menuname = "示例在线";
                //当前系统版本
                string newver = PubClass.GetSystemValue("DataBase_Version");
                if (newver.Length > 3)
                {
                    newver = newver.Substring(3);
                }

                url = "http://www.shop.example/Products/index_eshop5";
                ClientScript.RegisterStartupScript(GetType(), "loadcomputer", "<script language='javascript'> AddMenuNew('" + menuid + "', '" + menuname + "', '" + url + "', 'BROW');</script>");
            }
        }

        /// <summary>
        /// 传递访问方式及客户信息给服务器
        /// </summary>
        /// <param name="varposts"></param>
        public void SendToOl(NameValueCollection varposts)
        {
            // The collection must be stored on the page instance before the request starts,
            // because the callback that writes the body reads currentCollection instead of
            // receiving the data as a parameter.
            try
            {
                currentCollection = varposts;
                Uri uri = new Uri("http://online.example/kc/online/index.ashx");

                HttpWebRequest myRequest = (HttpWebRequest)HttpWebRequest.Create(uri);
                myRequest.Method = "POST";
                myRequest.Timeout = 10000;
                myRequest.ContentType = "application/x-www-form-urlencoded";
                // The request object travels as the async state, so RequestProceed and
                // ResponesProceed recover it from the IAsyncResult instead of from a field.
                myRequest.BeginGetRequestStream(new AsyncCallback(RequestProceed), myRequest);
            }
            catch (Exception ex)
            {
                // An exception while creating or starting the request is appended to
                // Log/yyyy-MM-dd.log under the application root. The folder is created first if
                // absent, each day gets one file, and each entry holds the time and the full
                // exception text between separator lines.
                string url = Path.Combine(System.Web.HttpRuntime.AppDomainAppPath, "Log/");
                if (!Directory.Exists(url))
                {
                    Directory.CreateDirectory(url);
                }
                string s = Path.Combine(url, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                FileStream fs1 = new FileStream(s, FileMode.Append, FileAccess.Write);
                StreamWriter strmWriter = new StreamWriter(fs1);
                strmWriter.WriteLine(" ================================================================================---- ");
                strmWriter.WriteLine(" 时间---- " + DateTime.Now.ToString());
                strmWriter.WriteLine(" 错误---- " + ex.ToString());
                strmWriter.WriteLine(" ================================================================================---- ");
                strmWriter.Flush();
                strmWriter.Close();
                fs1.Close();
            }
        }

        /// <summary>
        /// Runs on a callback thread once the request stream is ready. It writes 1=1 and then
        /// &amp;key=value for each entry, so keys user_name and num with values A and 8 give
        /// 1=1&amp;user_name=A&amp;num=8.
        /// </summary>
        public void RequestProceed(IAsyncResult asyncResult)
        {
            try
            {
                HttpWebRequest req = asyncResult.AsyncState as HttpWebRequest;
                Stream PostData = req.EndGetRequestStream(asyncResult);
                StreamWriter PostWriter = new StreamWriter(PostData);
                PostWriter.Write("1=1");

                if (currentCollection != null)
                {
                    for (int i = 0; i < currentCollection.Count; i++)
                    {
                        PostWriter.Write("&" + currentCollection.GetKey(i) + "=" + currentCollection.GetValues(i)[0].ToString());
                    }
                }

                // Closing the writer flushes the body and closes the request stream, which has to
                // happen before BeginGetResponse so the request can be sent.
                PostWriter.Close();
                req.BeginGetResponse(new AsyncCallback(ResponesProceed), req);
            }
            catch (Exception ex)
            {
                // Writes to the same daily log format as SendToOl, so errors from either stage
                // land in one file per day.
                string url = Path.Combine(System.Web.HttpRuntime.AppDomainAppPath, "Log/");
                if (!Directory.Exists(url))
                {
                    Directory.CreateDirectory(url);
                }
                string s = Path.Combine(url, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                FileStream fs1 = new FileStream(s, FileMode.Append, FileAccess.Write);
                StreamWriter strmWriter = new StreamWriter(fs1);
                strmWriter.WriteLine(" ================================================================================---- ");
                strmWriter.WriteLine(" 时间---- " + DateTime.Now.ToString());
                strmWriter.WriteLine(" 错误---- " + ex.ToString());
                strmWriter.WriteLine(" ================================================================================---- ");
                strmWriter.Flush();
                strmWriter.Close();
                fs1.Close();
            }
        }

        /// <summary>
        /// Ends the request and disposes the response without reading its body. A WebException that
        /// carries a response has that response closed so its connection is released, and all other
        /// errors are ignored.
        /// </summary>
        private void ResponesProceed(IAsyncResult asyncResult)
        {
            try
            {
                HttpWebRequest req = asyncResult.AsyncState as HttpWebRequest;
                using (WebResponse resp = req.EndGetResponse(asyncResult))
                {
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 显示登录操作员信息
        /// </summary>
        private void ShowLoginInfo()
        {
            string tempStr = string.Empty;
            string tempInfo = "";
            int myHour;
            string myGreetings;
            string myLoginBranchName;

            // The greeting comes from the server clock's hour, with bands below 6, 9, 12, 14, 17,
            // 19 and 22 and a last band for 22 and 23. At 13:30 the hour is 13, which fails the
            // check below 12 and passes the check below 14, giving the noon greeting.
            DateTime curTime = DateTime.Now;
            myHour = curTime.Hour;
            if (myHour < 6)
                tempStr = "凌晨好，";
            else if (myHour < 9)
                tempStr = "早上好，";
            else if (myHour < 12)
                tempStr = "上午好，";
            else if (myHour < 14)
                tempStr = "中午好，";
            else if (myHour < 17)
                tempStr = "下午好，";
            else if (myHour < 19)
                tempStr = "傍晚好，";
            else if (myHour < 22)
                tempStr = "晚上好，";
            else
                tempStr = "夜里好，";

            myGreetings = tempStr;

            myLoginBranchName = GVar.LoginBranchName;
            // {0} is the greeting, {1} the operator name and {3} the trimmed branch name. Index 2
            // has no placeholder, so its empty argument only keeps {3} in position.
            // LoginBranchName must be non-null because Trim is called on it.
            tempInfo = "<span style='color:White;'>{0}</apan><span style='color:White;'>&nbsp;{1}&nbsp;[&nbsp;{3}&nbsp;]</span> ";
            string strSecondRoutes = myLoginBranchName.Trim();
            tempInfo = string.Format(tempInfo, myGreetings, GVar.OperName, "", strSecondRoutes);

            lblWelcome.Text = tempInfo;

            // The demo label is set only for demo sessions; otherwise it keeps whatever text the
            // markup gives it.
            if (GVar.IsDemo)
            {
                this.lblDemo.Text = "演示版";
            }
        }

        /// <summary>
        /// Postback logout. It records the operator's last time before abandoning the session,
        /// clears BranchUp, drops the SessionVar and TimeOut entries from Response.Cookies and
        /// redirects the top window. Response.End then stops any further rendering of this page.
        /// </summary>
        protected void lbLoginOut_Click(object sender, EventArgs e)
        {
            SYSOperatorBll objOper = new SYSOperatorBll();
            objOper.UpdateLastTime(GVar.OperId);

            Session.Abandon();

            GVar.BranchUp = "";
            Response.Cookies.Remove("SessionVar");
            Response.Cookies.Remove("TimeOut");

            Response.Write("<script>window.top.location.href='../Login.aspx';</script>");
            Response.End();
        }

        /// <summary>
        /// ajax方式登出
        /// </summary>
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public void Logout()
        {
            // Same steps as lbLoginOut_Click without the cookie and redirect work, so the client
            // script must navigate on its own. The attribute grants read-write session access for
            // Session.Abandon, and any exception is swallowed, so the caller never sees a failure.
            try
            {
                SYSOperatorBll objOper = new SYSOperatorBll();
                objOper.UpdateLastTime(GVar.OperId);

                Session.Abandon();
                GVar.BranchUp = "";
            }
            catch (Exception ex)
            {

            }
        }

        #region 配置菜单
        #region ModuMenu
        /// <summary>
        /// 菜单模块绑定
        /// </summary>
        private void ModuMenuBind()
        {
            // Every area operator queries modules with trade type 99 here, a broader rule than the
            // branch 0000 check used in the item handlers.
            string tradeType = GVar.TradeType.Trim();
            if (GVar.IsAreaOper)
            {
                tradeType = "99";
            }
            IList<t_sys_menu> dt = _objMenu.GetModuMenu(GVar.OperId, tradeType, "MODU");
            // dt1 is the same list seen through a cast, so RemoveAll changes the list that gets
            // bound. Module 7000 is dropped whenever 6000 is absent, so modules 1000 and 7000 bind
            // as just 1000.
            List<t_sys_menu> dt1 = dt as List<t_sys_menu>;
            if (!dt.Any(m => m.menu_id == "6000"))
            {
                dt1.RemoveAll(u => u.menu_id == "7000");
            }
            ModuMenu.DataSource = dt;
            ModuMenu.DataBind();
        }
        /// <summary>
        /// 行绑定数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ModuMenu_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no data item, so only Item and
            // AlternatingItem rows are processed.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Repeater secondLevelRepeater = e.Item.FindControl("SubMenu") as Repeater;
                t_sys_menu dataItem = (t_sys_menu)e.Item.DataItem;

                string tradeType = GVar.TradeType.Trim();
                // Only the first character of the module id is passed on, so module 7000 queries
                // with 7. The sub menu query always uses the operator's own trade type, never 99.
                string menuId = dataItem.menu_id[0].ToString();
                IList<t_sys_menu_sub> ls = _objMenu.GetSubMenu(GVar.OperId, tradeType, menuId);
                //如果不是高级版要将管理子菜单变红
                bool isAccess = false;
                // When AccessAuthorization denies access and the session is not a demo, every sub
                // menu name under group 7 is wrapped in red markup. The names are changed on the
                // list items themselves before binding.
                AccessAuthorization aa = new AccessAuthorization();
                isAccess = aa.IsAccessible();
                if (!isAccess && !GVar.IsDemo && menuId == "7")
                {
                    foreach (var item in ls)
                    {

                        item.sub_name = string.Format("<color style='color:red'>{0}</color>", item.sub_name);
                    }
                }

                // The anchor opens a navigation tab whose id is the module id. The tradeType query
                // value is a random six-digit number followed by the trade type, so 482913 with
                // trade type 0 gives 4829130.
                HtmlAnchor lnkSubMenu = e.Item.FindControl("lnkNavigation") as HtmlAnchor;
                if (lnkSubMenu != null)
                {
                    lnkSubMenu.Attributes.Add("onclick", "AddMenu('" + dataItem.menu_id + "','" + dataItem.menu_name + "-导航'," +
                        "'../ProCode/Adm/BusinessNavigation.aspx?menuId=" + dataItem.menu_id + "&tradeType=" + new Random().Next(100000, 999999) + GVar.TradeType +
                        "','EDIT')");
                }
                // Binding raises the sub repeater's own ItemDataBound once for each sub menu, so
                // the deeper levels fill in while this handler runs.
                secondLevelRepeater.DataSource = ls;
                secondLevelRepeater.DataBind();

                // Trade type becomes 99 only for an area operator logged into branch 0000, and
                // only the explorer menu query below sees that value.
                if (GVar.LoginBranchNo.Trim() == "0000" && GVar.IsAreaOper)
                {
                    tradeType = "99";
                }
                Repeater rpEXPLMenus = e.Item.FindControl("rpEXPLMenus") as Repeater;

                IList<t_sys_menu> ll = null;
                try
                {
                    ll = _objMenu.GetEXPLMenus(GVar.OperId, tradeType, menuId);
                }
                catch (Exception ex)
                {
                    throw;
                }
                // With no explorer menus the repeater is left unbound. Otherwise each menu_code
                // becomes a client URL through ResolveUrl, with null treated as empty, and each
                // name is trimmed.
                if (ll != null && ll.Count > 0)
                {
                    for (int i = 0; i < ll.Count(); i++)
                    {
                        t_sys_menu row = ll.ElementAt(i);
                        ll.ElementAt(i).menu_code = this.ResolveUrl(row.menu_code ?? "");
                        ll.ElementAt(i).menu_name = row.menu_name.Trim();
                    }

                    rpEXPLMenus.DataSource = ll;
                    rpEXPLMenus.DataBind();
                }
            }
        }

        /// <summary>
        /// 行绑定数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SubMenu_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Same item filter as the module handler: rows without a data item are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Repeater thirdLevelRepeater = e.Item.FindControl("PageMenu") as Repeater;
                t_sys_menu_sub dataItem = (t_sys_menu_sub)e.Item.DataItem;

                string tradeType = GVar.TradeType.Trim();
                // Same branch 0000 and area-operator rule as the explorer menu query; otherwise
                // the operator's own trade type is used.
                if (GVar.LoginBranchNo.Trim() == "0000" && GVar.IsAreaOper)
                {
                    tradeType = "99";
                }
                IList<t_sys_menu> firstLevelMenuList = new List<t_sys_menu>();
                // The sub id is passed as the third argument of GetModuMenu, so the result is the
                // page menus that belong to this sub menu.
                IList<t_sys_menu> ls = _objMenu.GetModuMenu(GVar.OperId, tradeType, dataItem.sub_id);

                if (ls != null)
                {
                    for (int i = 0; i < ls.Count(); i++)
                    {
                        t_sys_menu row = ls.ElementAt(i);
                        // Menu 6515 is kept only when system value TradeVersions is "2"; the value
                        // is read again for each row.
                        string isRetail = CommonBLL.GetSystemValue("TradeVersions").Trim();
                        if (isRetail != "2" && row.menu_id == "6515")
                        {
                            ls.Remove(row);
                            continue;
                        }

                        ls.ElementAt(i).menu_code = this.ResolveUrl(row.menu_code ?? "");
                        ls.ElementAt(i).menu_name = row.menu_name.Trim();
                    }
                    // Menu B319 is kept only when gx_dp_cp is "1". Every other row is kept,
                    // resolved, trimmed and copied into firstLevelMenuList, which is the list the
                    // page repeater binds.
                    foreach (t_sys_menu row in ls)
                    {
                        string dpcp = CommonBLL.GetSystemValue("gx_dp_cp").Trim();
                        if (dpcp == "1" || row.menu_id != "B319")
                        {
                            row.menu_code = this.ResolveUrl(row.menu_code ?? "");
                            row.menu_name = row.menu_name.Trim();
                            firstLevelMenuList.Add(row);
                        }
                    }
                }

                // The repeater is bound even when GetModuMenu returned null, in which case it gets
                // an empty list.
                thirdLevelRepeater.DataSource = firstLevelMenuList;
                thirdLevelRepeater.DataBind();
            }
        }
        #endregion

        /// <summary>
        /// 固定名称长度，补充名称不足部分
        /// </summary>
        /// <param name="OldName"></param>
        /// <returns></returns>
        private string newName(string OldName)
        {
            if (OldName.IndexOf("&nbsp;") >= 0)
            {
                OldName = OldName.Remove(OldName.IndexOf("&nbsp;"), 6).Trim();
                OldName = OldName.Remove(OldName.IndexOf("&nbsp;"), 6).Trim();
            }
            if (OldName.Length < 4)
            {
                if (OldName.Length == 2)
                {
                    OldName = OldName + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                }
                else
                {
                    OldName = OldName + "&nbsp;&nbsp;&nbsp;&nbsp;";
                }
            }
            return OldName;

        }
        #endregion
    }
}
