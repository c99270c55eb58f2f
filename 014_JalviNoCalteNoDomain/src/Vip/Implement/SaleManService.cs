using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Linq;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class SaleManService
    {
        private EvmetorRepository _rep = new EvmetorRepository();

        public t_rm_saleman QuerySaleManById(string id)
        {
            // A null id, or one that is blank after trimming, returns null without querying.
            if (string.IsNullOrEmpty(id?.Trim()))
            {
                return null;
            }
            // The id is matched after trimming, and the first match is returned, or null if none
            // is found.
            t_rm_saleman entity = _rep.t_rm_saleman.Where(x => x.sale_id == id.Trim()).FirstOrDefault();

            return entity;
        }
    }
}
