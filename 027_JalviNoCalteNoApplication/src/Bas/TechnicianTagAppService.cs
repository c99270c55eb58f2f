/*
 * Declares the tag DTO and a service that takes all its behaviour from BaseInfoAppService, with
 * TechnicianTagDTO in both DTO roles over t_bd_technician_tag.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Bas
{
    /// <summary>
    /// 技师标签
    /// </summary>
    public partial class TechnicianTagDTO
    {
        public decimal flow_id { get; set; }
        public string tag { get; set; }
    }

    /// <summary>
    /// 技师标签服务
    /// </summary>
    public partial class TechnicianTagAppService : BaseInfoAppService<TechnicianTagDTO, TechnicianTagDTO, t_bd_technician_tag>
    {

    }
}
