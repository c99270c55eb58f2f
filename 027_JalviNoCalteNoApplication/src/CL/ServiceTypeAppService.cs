using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.CL
{
    /// <summary>
    /// 服务类型服务 (t_cl_service_type)
    /// </summary>
    public class ServiceTypeAppService : ClCodeAppService<t_cl_service_type, t_cl_service_type>
    {
    }
}
