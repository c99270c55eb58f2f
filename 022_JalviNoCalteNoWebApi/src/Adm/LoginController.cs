using System.Linq;
using System.Web.Http;
using JalviNo.CalteNo.Application.Adm;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Newtonsoft.Json.Linq;

namespace JalviNo.CalteNo.WebApi.Adm
{
    /// <summary>
    /// 登录: POST api/Login/Login {Loginid, PassWord}. data.statu 1 when the operator is logged in
    /// (GlobalVar in the session and the SessionVar/TimeOut cookies on the answer), 0 with the
    /// reason in data.message.
    /// </summary>
    public class LoginController : BaseController
    {
        private readonly LogInAppService _logInAS = new LogInAppService();

        [HttpPost]
        public QueryOneResponseDTO<ValidRetDTO> Login(JObject obj)
        {
            string operId = obj == null ? null : (string)obj["Loginid"];
            string password = obj == null ? null : (string)obj["PassWord"];
            return new QueryOneResponseDTO<ValidRetDTO>
            {
                data = _logInAS.LogIn(operId, password),
                count = 1
            };
        }

        /// <summary>
        /// 公司网站公开链接 (t_sys_system privacy_link) that the till shows at login (021 PosService.GetPrivacyLink):
        /// {"link": url}, empty when none is set.
        /// </summary>
        [HttpGet]
        public JObject GetLink()
        {
            using (var repository = new EvmetorRepository())
            {
                var row = repository.t_sys_system.FirstOrDefault(s => s.sys_var_id == "privacy_link");
                return new JObject { { "link", row == null ? "" : row.sys_var_value ?? "" } };
            }
        }
    }
}
