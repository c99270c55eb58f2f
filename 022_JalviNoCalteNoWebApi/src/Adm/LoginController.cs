using System.Web.Http;
using JalviNo.CalteNo.Application.Adm;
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
    }
}
