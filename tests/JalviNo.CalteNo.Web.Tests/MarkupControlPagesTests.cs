using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.WebControl;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// Jobs of pages that rest on their markup or controls, through the pages as their openers open
    /// them, logged in as store 0000's operator 1001, on the CalteNo start rows.
    /// </summary>
    [Collection(PageSiteCollection.Name)]
    public class MarkupControlPagesTests
    {
        private readonly PageSite _site;

        public MarkupControlPagesTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>WshopMultiUnitInput: an item taken into a new group's grid is listed with its name and saved.</summary>
        [Fact]
        public void MultiUnitGroupTakesAnItemAndSavesIt()
        {
            const string page = "ProCode/Bas/WshopMultiUnitInput.aspx", query = "menuId=B1&item_no=G32";
            string taken = _site.PostBack(page, query, "txtCode_id=G32", "txtCode_Name=Red32", "hidItems=690000000004", "btnSelectAll=btnSelectAll");
            Assert.Contains("690000000004", taken);
            Assert.Contains("Red32", taken);
            Assert.Contains("保存成功！", _site.PostBackFrom(taken, page, query, "__EVENTTARGET=btnSave"));
            Assert.Contains("WshopMultiUnitInput.aspx?menuId=B1&amp;item_no=G32", _site.Get("ProCode/Bas/WshopMultiUnit.aspx", "menuId=B1"));
        }

        /// <summary>BranchWarehouseDetail's 保存 (btnSave) saves a new branch and its warehouse.</summary>
        [Fact]
        public void BranchDetailSaveButtonSaves()
        {
            string saved = _site.PostBack("ProCode/Bas/BranchWarehouseDetail.aspx", "menuId=1101&type=&Refreshid=btnRefresh", "txtbranch_no=0032", "txtbranch_name=Branch32", "btnSave=btnSave");
            Assert.Contains("保存成功！", saved);
            Assert.Contains("Branch32", _site.Get("ProCode/Bas/BranchWarehouse.aspx", "menuId=1101"));
        }

        /// <summary>The stock quota page's place box opens UCItemPlaceSelect as BranchArea, which lists the places.</summary>
        [Fact]
        public void PlaceBoxOpensAPickerThatListsThePlaces()
        {
            Assert.Contains("UCItemPlaceSelect.aspx?UCBaseType=BranchArea", _site.Get("ProCode/Bas/StockageCopy.aspx", "menuId=1112"));
            _site.Sql("INSERT INTO t_bd_item_place (place_no, place_name, parent_place, branch_no, status) VALUES ('000132', 'Shelf32', '', '0001', '1')");
            string places = System.Web.HttpUtility.HtmlDecode(_site.Get("CommonPage/UCItemPlaceSelect.aspx", "UCBaseType=BranchArea&BtnID=b&BranchCls=All&PageName=NULL&HidButtonID=&txtShow=s&txtNO=n&txtName=m"));
            Assert.Contains("getElementById('n').value='000132'", places);
        }

        private sealed class GridPage : Page
        {
            public override void VerifyRenderingInServerForm(Control control)
            {
            }
        }

        /// <summary>A grid with a HyperLinkFieldEx bound again with another table (a page's query after its first list) lists the new rows.</summary>
        [Fact]
        public void LinkColumnListsTheRowsOfASecondBinding()
        {
            GridViewEx grid = new GridViewEx { ID = "gvList", AutoGenerateColumns = false };
            grid.Columns.Add(new HyperLinkFieldEx { ColName = "card_id", DataTextField = "card_id" });
            new GridPage { EnableEventValidation = false }.Controls.Add(grid);
            foreach (string card in new[] { "A1", "B1" })
            {
                DataTable rows = new DataTable();
                rows.Columns.Add("card_id");
                rows.Rows.Add(card);
                grid.DtSource = rows;
                grid.DataTableBing();
                Assert.Equal(card, ((HyperLink)grid.Rows[0].Cells[0].Controls[0]).Text);
            }
        }
    }
}
