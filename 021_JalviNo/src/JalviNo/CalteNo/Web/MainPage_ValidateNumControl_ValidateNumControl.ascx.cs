/*
 * Server-side check of a typed verification code. CheckCode reads the expected value from the
 * validatenum cookie, or from the first request cookie when that one is absent. It compares the
 * two after trimming and lower-casing both sides, and the typed code is also passed through
 * SIString.ToDBC.
 */
using System;
using EVMETOR.Common;
using System.Web;

namespace JalviNo.CalteNo.Web
{
    /// <summary>
    /// 验证码服务端校验控件
    /// </summary>
    public partial class MainPage_ValidateNumControl_ValidateNumControl : System.Web.UI.UserControl
    {
        #region 事件函数
        /// <summary>
        /// 页面初始化
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 检查代码是否正确
        /// </summary>
        /// <param name="code">验证码</param>
        /// <returns>true：正确</returns>
        public bool CheckCode(string code)
        {
            try
            {
                string key = "";
                if (System.Web.HttpContext.Current.Request.Cookies["validatenum"] != null)
                {
                    key = System.Web.HttpContext.Current.Request.Cookies["validatenum"].Value;
                }
                else if (System.Web.HttpContext.Current.Request.Cookies[0] != null)
                {
                    key = System.Web.HttpContext.Current.Request.Cookies[0].Value;
                }

                // Matching works like this: a key of AB12 matches typed input " ab12 ". A request
                // without the validatenum cookie compares against the first cookie's value
                // instead.
                if (key.Trim().ToLower() == SIString.ToDBC(code.Trim().ToLower()))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
