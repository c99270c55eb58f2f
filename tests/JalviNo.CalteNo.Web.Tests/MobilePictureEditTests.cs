using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 手机管理(新) (A308)'s picture editor offers its 位置 (1 图片轮播, 2 Banner, 3 LOGO) and its one 上传图片
    /// button uploads the chosen file, in chromium on the running site.
    /// </summary>
    public class MobilePictureEditTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public MobilePictureEditTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>新增 from the list: a Banner and a LOGO (a PNG of 560×100) upload with 上传图片 and save with their 位置 and path.</summary>
        [Fact]
        public void BannerAndLogoSaveWithPositionAndPath()
        {
            foreach (var picture in new[] { new { Name = "Banner4", Position = "Banner", Value = 2, Width = 640, Height = 320 }, new { Name = "Logo4", Position = "LOGO", Value = 3, Width = 560, Height = 100 } })
            {
                string file = Path.Combine(Path.GetTempPath(), picture.Name + ".png");
                using (var image = new Bitmap(picture.Width, picture.Height))
                {
                    image.Save(file, ImageFormat.Png);
                }
                Open(root + "ProCode/Adm/MobileAdm2.aspx?menuId=A308");
                Click(Field("tabSet"));
                Click(Field("btnInsert"));
                IntoLayer();
                Type("txtName", picture.Name);
                Field("ddlPosition").FindElements(By.TagName("option")).First(o => o.Text == picture.Position).Click();
                Field("fud_UpPic").SendKeys(file);
                Click(Field("btnUpPic"));
                Assert.EndsWith("_" + picture.Name + ".png", Wait(() => Field("txtPath").GetAttribute("value") is var path && path.StartsWith("/Photo/PhoneWeb/") ? path : null));
                Click(Field("btnSave"));
                browser.SwitchTo().DefaultContent();
                Assert.Matches(picture.Name + " " + picture.Value + @" 0 /Photo/PhoneWeb/\w+_" + picture.Name + @"\.png", Rows("gvOrderList", picture.Name));
            }
        }

        /// <summary>新增 from a list opened with a quote in its menuId opens the editor with that menuId.</summary>
        [Fact]
        public void InsertOpensTheEditorForAMenuIdWithAQuote()
        {
            Open(root + "ProCode/Adm/MobileAdm2.aspx?menuId=A308%27");
            Click(Field("tabSet"));
            Click(Field("btnInsert"));
            Assert.True(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).Any(f => f.GetAttribute("src").Contains("menuId=A308%27&"))));
        }
    }
}
