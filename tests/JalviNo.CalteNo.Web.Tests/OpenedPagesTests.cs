using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using EVMETOR.Common;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The pages that the site's pages open by URL: member input and picker, the promotion's item
    /// picker and the temporary-sheet list, requested with the values their openers pass.
    /// </summary>
    [Collection(PageSiteCollection.Name)]
    public class OpenedPagesTests
    {
        private readonly PageSite _site;

        public OpenedPagesTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 会员资料 (VipInfoInput as VipInfo's 新增 and 修改 open it): a card is added, then edited; the member picker
        /// (VipSelect, as ValueCardRecharge opens it with the typed name) lists it under the new name and its row puts
        /// the card into the opener's box and runs the opener's button; a name nobody has runs the opener's "zero".
        /// </summary>
        [Fact]
        public void MemberAddedAndEditedIsPickedIntoTheOpener()
        {
            const string input = "ProCode/Vip/VipInfoInput.aspx";
            Assert.Contains("保存成功！", _site.PostBack(input, "menuId=6101&gvCount=0&type=" + (int)SheetState.Add + "&card_id=&type_no=01",
                "card_id=T30A", "card_type=01", "vip_sex=男", "vip_name=Tester", "mobile=13900000030", "btnSave=btnSave"));
            Assert.Contains("value=\"Tester\"", _site.Get(input, "menuId=6101&type=" + (int)SheetState.Modify + "&card_id=T30A"));
            Assert.Contains("保存成功！", _site.PostBack(input, "menuId=6101&type=" + (int)SheetState.Modify + "&card_id=T30A",
                "card_type=01", "vip_sex=男", "vip_name=Renamed", "btnSave=btnSave"));

            const string picker = "CommonPage/VipSelect.aspx";
            string listed = WebUtility.HtmlDecode(_site.Get(picker, "HidButtonID=btnQ&txtShow=cardid&txtNO=cardid&txtName=&txtQuery=Renamed&zero=btnZero"));
            Assert.Contains("getElementById('cardid').value='T30A'", listed);
            Assert.Contains("getElementById('btnQ').click()", listed);
            Assert.Contains("getElementById('btnZero').click()",
                _site.Get(picker, "HidButtonID=btnQ&txtShow=cardid&txtNO=cardid&txtName=&txtQuery=Nobody30&zero=btnZero"));
        }

        /// <summary>
        /// 促销商品选择 (PromotionSelectItem, as PromotionGuide's 买满商品 button opens it): the two items ticked go into
        /// the guide's hidtxtSelects joined with ',' and its hidbtnSelectsNew is run.
        /// </summary>
        [Fact]
        public void TwoTickedItemsGoBackToThePromotionGuide()
        {
            const string page = "ProCode/Prc/PromotionSelectItem.aspx";
            string list = _site.Get(page, "");
            string[] items = Regex.Matches(list, "<td>(69\\d+)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            string[] boxes = Regex.Matches(list, "name=\"([^\"]*chkItem)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            string back = _site.PostBackFrom(list, page, "", boxes[1] + "=on", boxes[2] + "=on", "btnOK=btnOK");
            Assert.Contains("getElementById('hidtxtSelects').value='" + items[1] + "," + items[2] + "'", back);
            Assert.Contains("getElementById('hidbtnSelectsNew').click()", back);
        }

        /// <summary>
        /// 临时单据 (SheetTempScript as SheetQueryPage.Master opens it): the operator's unsaved sheet of the type is
        /// listed with its lines and given back; another operator's is not.
        /// </summary>
        [Fact]
        public void UnsavedSheetOfTheOperatorIsListedAndGivenBack()
        {
            _site.Sql("insert into t_pm_sheet_detail (sheet_no, item_no, real_qty) values ('PO1001261213101010101', '690000000001', 1), "
                + "('PO1001261213101010101', '690000000002', 2), ('PO1002261213101010102', '690000000001', 1)");
            string list = WebUtility.HtmlDecode(_site.Get("CommonPage/SheetTempScript.aspx", "menuId=2201&trans_no=PO&oper_id=1001"));
            Assert.Contains("retToParent('PO1001261213101010101')", list);
            Assert.Contains("<td>2</td>", list);
            Assert.DoesNotContain("PO1002261213101010102", list);
        }
    }
}
