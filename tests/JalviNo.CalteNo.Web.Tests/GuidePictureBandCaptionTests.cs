using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// What a user sees (#52, #53): the promotion guide's 区域/门店 pictures are big enough to see and click, and 积分规则's
    /// band grid has Chinese captions.
    /// </summary>
    public class GuidePictureBandCaptionTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public GuidePictureBandCaptionTests(LoggedInBrowser logged) : base(logged)
        {
        }

        [Fact]
        public void GuidePicturesShow()
        {
            Open(root + "ProCode/Prc/PromotionGuide.aspx?menuId=3102&operType=1");
            foreach (string picture in new[] { "txtAreaImg", "txtBranchImg" })
            {
                Assert.True(Wait(() => Field(picture).Size.Width >= 16 && Field(picture).Size.Height >= 16));
            }
        }

        [Fact]
        public void BandGridHasCaptions()
        {
            Open(root + "ProCode/Vip/ScoreRule.aspx?menuId=6213");
            Click(Field("rd5"));
            Type("txtCostDown", "0");
            Type("txtCostUp", "50");
            Type("txtCostMoney", "1");
            Click(Field("btnAdd2"));
            Assert.StartsWith("消费金额下限 消费金额上限 金额", Rows("gv2", "50.0000"));
        }
    }
}
