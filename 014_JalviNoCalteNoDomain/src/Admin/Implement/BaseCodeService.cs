/*
 * Reads rows of t_bd_base_code through a repository that each service instance creates for itself,
 * either looking up one row by type and code or listing every row of type "SW".
 */
using System;
using System.Linq;
using System.Collections.Generic;

using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Linq.Expressions;

using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using System.Data.Entity.Core.Objects;
using System.Data; 

namespace JalviNo.CalteNo.Domain.Admin.Implement 
 {
      public class BaseCodeService : IBaseCodeService
     {
         private EvmetorRepository _rep = new EvmetorRepository();

         /// <summary>
         /// 获取基础代码表
         /// </summary>
        public t_bd_base_code GetBaseCode(string typeNo, string codeId)
        {
            // Only the arguments are trimmed, not the stored columns; returns null when no row
            // matches and the first row when several do.
            return _rep.t_bd_base_code.Where(a => a.type_no == typeNo.Trim() && a.code_id == codeId.Trim()).FirstOrDefault();
        }


         /// <summary>
         /// 获取供应链分销方式
         /// </summary>
        public IList<t_bd_base_code> GetSupplyDistModes()
        {
            // Returns an empty list, never null, when no row has that type.
            return _rep.t_bd_base_code.Where(a => a.type_no == "SW").ToList();
        }
                     
      } 
 } 
