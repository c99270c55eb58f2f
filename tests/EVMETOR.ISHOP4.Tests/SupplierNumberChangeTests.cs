using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>商品编码修改 (1311) of a supplier number: the checks BDSupcustInfoBll answers before the change.</summary>
    public class SupplierNumberChangeTests : IClassFixture<CalteNoSite>
    {
        private readonly CalteNoSite _db;

        public SupplierNumberChangeTests(CalteNoSite db)
        {
            _db = db;
        }

        /// <summary>The supplier's own number is no repeat (the change goes on); a number taken by another supplier is refused by Exists.</summary>
        [Fact]
        public void OwnNumberIsNoRepeatAndATakenNumberExists()
        {
            _db.Run(() =>
            {
                var suppliers = new BDSupcustInfoBll();
                Assert.Equal(1, suppliers.Insert(new t_bd_supcust_info { supcust_no = "0002", supcust_flag = "S", sup_name = "二号供应商", discount = 1 }));
                Assert.False(suppliers.Is_Sup_no_Repeat("0001"));
                Assert.True(suppliers.Exists("0002", "S"));
                Assert.False(suppliers.Exists("0003", "S") || suppliers.Exists("0003", "C"));
            });
        }
    }
}
