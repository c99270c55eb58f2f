/*
 * Serves technician tag records through the shared base info controller, backed by a new
 * TechnicianTagAppService, and adds no query filters of its own.
 */
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Bas;
using JalviNo.CalteNo.WebApi.Core;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JalviNo.CalteNo.WebApi.Bas
{
    /// <summary>
    /// 技师标签
    /// </summary>
    public class TechnicianTagController : BaseInfoController<TechnicianTagDTO, TechnicianTagDTO, CalteNo.Entity.t_bd_technician_tag>
    {
        public TechnicianTagController()
            : base(new TechnicianTagAppService())
        {
        }
        protected override List<Expression<Func<TechnicianTagDTO, bool>>> CreateQueryDTOWhereExpression(JObject data)
        {
            // Whatever the request data holds, no conditions are built from it, so an empty list
            // is returned.
            List<Expression<Func<TechnicianTagDTO, bool>>> expList = new List<Expression<Func<TechnicianTagDTO, bool>>>();
            return expList;
        }

    }
}
