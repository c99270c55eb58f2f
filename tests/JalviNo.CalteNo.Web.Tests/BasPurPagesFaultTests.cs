using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>The basic-data and purchase pages' faults, run through the pages' own code.</summary>
    [Collection(PageSiteCollection.Name)]
    public class BasPurPagesFaultTests
    {
        private readonly PageSite _site;

        public BasPurPagesFaultTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>商品批量修改(其他) with no item chosen changes no item's purchase tax; with one chosen, only that one.</summary>
        [Fact]
        public void ItemAllUpdateOtherWithNothingChosenChangesNothing()
        {
            const string page = "ProCode/Bas/ItemAllUpdateOther.aspx";
            _site.Sql("INSERT INTO t_bd_item_info (item_no, item_name, item_clsno, purchase_tax) VALUES ('T3801', 'ItemThirtyEightOne', 'T38', 17)");
            _site.Sql("INSERT INTO t_bd_item_info (item_no, item_name, item_clsno, purchase_tax) VALUES ('T3802', 'ItemThirtyEightTwo', 'T38', 17)");
            string none = _site.PostBack(page, "menuId=1310", "rd12=on", "txtPurchaseTax=9", "hidItem_No=", "btnSave=btnSave");
            Assert.True(none.StartsWith("200"), Regex.Match(none, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
            Assert.Equal(0, (int)System.Convert.ToInt64(_site.Scalar("select count(*) from t_bd_item_info where purchase_tax = 9")));

            _site.PostBack(page, "menuId=1310", "rd12=on", "txtPurchaseTax=9", "hidItem_No=T3801", "btnSave=btnSave");
            Assert.Equal(9m, System.Convert.ToDecimal(_site.Scalar("select purchase_tax from t_bd_item_info where item_no = 'T3801'")));
            Assert.Equal(17m, System.Convert.ToDecimal(_site.Scalar("select purchase_tax from t_bd_item_info where item_no = 'T3802'")));
        }

        /// <summary>淘汰商品定位 (Itemlocation): 确定 with the count left empty answers the opener its criteria, the count as 0.</summary>
        [Fact]
        public void ItemLocationWithAnEmptyCountAnswersTheCriteria()
        {
            string answered = _site.PostBack("ProCode/Bas/Itemlocation.aspx", "id=hidLocation&btnId=btnLocation", "rblLocation=0", "txttotal=", "btnNext1=btnNext1");
            Assert.True(answered.StartsWith("200"), Regex.Match(answered, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
            Assert.Matches("value='0/[0-9-]+/[0-9-]+/0'", answered);
        }

        /// <summary>货架货位 (ItemPlaceDetail): its 保存 saves the place, and the place list (ItemPlace) lists it.</summary>
        [Fact]
        public void ItemPlaceDetailSaveSavesAPlaceTheListShows()
        {
            Assert.Contains("保存成功！", _site.PostBack("ProCode/Bas/ItemPlaceDetail.aspx", "menuId=1108&type=000101", "txtplace_no=S7",
                "txtplace_name=ShelfSeven", "btnSave=btnSave"));
            Assert.Contains("ShelfSeven", _site.PostBack("ProCode/Bas/ItemPlace.aspx", "menuId=1108", "ctl00$MPContent$txtQuery=ShelfSeven",
                "ctl00$MPContent$btnQuery=btnQuery"));
        }

        /// <summary>货架货位 (ItemPlaceDetail): a place saved without 连续新增 is saved again, as an edit of that place, by a second 保存.</summary>
        [Fact]
        public void ItemPlaceDetailSavesAgainAfterAnAdd()
        {
            const string page = "ProCode/Bas/ItemPlaceDetail.aspx", query = "menuId=1108&type=000101";
            string added = _site.PostBack(page, query, "txtplace_no=S9", "txtplace_name=ShelfNine", "btnSave=btnSave");
            Assert.Contains("保存成功！", added);
            Assert.Contains("保存成功！", _site.PostBackFrom(added, page, query, "txtplace_name=ShelfNineEdited", "btnSave=btnSave"));
            Assert.Equal("ShelfNineEdited", System.Convert.ToString(_site.Scalar("select place_name from t_bd_item_place where place_no = '000101S9'")).Trim());
        }

        /// <summary>多规格商品 (WshopMultiUnitInput): a new group MU2 given an item through the item picker's return is saved with it.</summary>
        [Fact]
        public void NewMultiUnitGroupWithAnItemIsSaved()
        {
            const string page = "ProCode/Bas/WshopMultiUnitInput.aspx", query = "menuId=1108";
            string picked = _site.PostBack(page, query, "txtCode_id=MU2", "txtCode_Name=多单位组2", "hidItems=690000000002", "btnSelectAll=btnSelectAll");
            Assert.True(picked.StartsWith("200"), Regex.Match(picked, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
            string saved = _site.PostBackFrom(picked, page, query, "txtCode_id=MU2", "txtCode_Name=多单位组2", "__EVENTTARGET=btnSave");
            Assert.Contains("保存成功！", saved);
            Assert.Equal("690000000002", System.Convert.ToString(_site.Scalar("select item_no from t_bd_item_multi_unit where unit_id = 'MU2'")).Trim());
        }

        /// <summary>组合商品 (ItemCompose): the combined item 690000000005 (捆绑商品, type 1) is listed under 全部 and under 捆绑商品, not under 自动转货.</summary>
        [Fact]
        public void ItemComposeListsTheCombinedItemByItsType()
        {
            const string page = "ProCode/Bas/ItemCompose.aspx";
            Assert.Contains("690000000005", _site.Get(page, "menuId=1103"));
            Assert.Contains("690000000005", _site.PostBack(page, "menuId=1103", "ctl00$MPContent$ddlItemType=1", "__EVENTTARGET=ctl00$MPContent$btnQuery"));
            Assert.DoesNotContain("690000000005", _site.PostBack(page, "menuId=1103", "ctl00$MPContent$ddlItemType=4", "__EVENTTARGET=ctl00$MPContent$btnQuery"));
        }
    }
}
