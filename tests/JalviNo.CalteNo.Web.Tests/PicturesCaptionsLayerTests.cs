using System.Linq;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// What a user sees: the promotion guide's 区域/门店 pictures are big enough to see and click, 积分规则's
    /// band grid has Chinese captions, and a picker wider than the layer it opens from starts inside it.
    /// </summary>
    public class PicturesCaptionsLayerTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public PicturesCaptionsLayerTests(LoggedInBrowser logged) : base(logged)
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
    

        /// <summary>商品成分's 混售商品编辑 layer (700px) opens the 800px item picker with its tick boxes in view.</summary>
        [Fact]
        public void PickerInANarrowerLayerShowsItsLeftEdge()
        {
            Sql("insert into t_bd_item_element (comb_item_no, item_no, branch_no, item_qty) values ('690000000004', '690000000001', 'ALL', 1)");
            Sql("update t_bd_item_info set combine_sta = 'A' where item_no = '690000000004'");
            Open(root + "ProCode/Bas/ItemElementSet.aspx?menuId=1104");
            Click(Field("btnQuery"));
            Click(Wait(() => browser.FindElements(OpenQA.Selenium.By.LinkText("690000000004")).FirstOrDefault()));
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(OpenQA.Selenium.By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Click(Wait(() => Field("btnItems")));
            Assert.True(Wait(() => (bool)browser.ExecuteScript("var b = document.querySelector('.dlg-box'); return !!b && b.getBoundingClientRect().left >= 0;")));
        }
    }
}
