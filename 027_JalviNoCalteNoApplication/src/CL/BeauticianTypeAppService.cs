using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.CL
{
    /// <summary>
    /// 美容师类型
    /// </summary>
    public class BeauticianTypeDTO
    {
        public string type_no { get; set; }
        public string type_name { get; set; }
        public string memo { get; set; }
    }

    /// <summary>
    /// 美容师类型服务 (t_cl_beautician_type): two-character numbers are the top of the type tree,
    /// longer ones sit under the type of their first two characters.
    /// </summary>
    public class BeauticianTypeAppService : ClCodeAppService<t_cl_beautician_type, BeauticianTypeDTO>
    {
        /// <summary>
        /// Every type, by number.
        /// </summary>
        public List<BeauticianTypeDTO> Find()
        {
            return FindAll();
        }
    }
}
