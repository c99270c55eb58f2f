using System;
using Xunit;

namespace EVMETOR.Common.Tests
{
    public class EnumTests
    {
        [Fact]
        public void BranchCls_EveryFilterNameReadsBackAsItself()
        {
            // The pages pass a filter by name (Enum.Parse) and write it back with ToString.
            foreach (string name in Enum.GetNames(typeof(BranchCls)))
            {
                Assert.Equal(name, Enum.Parse(typeof(BranchCls), name).ToString());
            }
        }
    }
}
