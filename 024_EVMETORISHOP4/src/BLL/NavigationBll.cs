using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL.Adm;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 业务导航: the navigation of each module, kept in the site's Xml/navigation.xml as
    /// &lt;navigations&gt;&lt;navigation menuId="A000" tradeType=""&gt;content&lt;/navigation&gt;...;
    /// a navigation for the store type (tradeType) is taken before the one for all types (empty tradeType).
    /// </summary>
    public class NavigationBll
    {
        /// <summary>The module's navigation, null when the file has none.</summary>
        public Navigation GetNavigation(string menuId, string xmlPath, string tradeType)
        {
            var doc = new XmlDocument();
            doc.Load(xmlPath);
            var nodes = doc.SelectNodes("/navigations/navigation").Cast<XmlElement>().Where(n => n.GetAttribute("menuId") == menuId).ToList();
            XmlElement node = nodes.FirstOrDefault(n => n.GetAttribute("tradeType") == (tradeType ?? string.Empty))
                ?? nodes.FirstOrDefault(n => n.GetAttribute("tradeType") == string.Empty);
            if (node == null)
            {
                return null;
            }
            return new Navigation { MenuId = menuId, TradeType = node.GetAttribute("tradeType"), Content = node.InnerText };
        }

        /// <summary>
        /// The menus of the reports named in a quoted list ('C301','C302'), those the system has.
        /// </summary>
        public DataTable GetRptCode(string reportCodes)
        {
            var codes = (reportCodes ?? string.Empty).Split(',').Select(c => c.Trim().Trim('\'')).Where(c => c.Length > 0).ToList();
            if (codes.Count == 0)
            {
                return DBHelper.GetData("select menu_id, menu_name from t_sys_menu where 1 = 0");
            }
            return DBHelper.GetData("select menu_id, menu_name from t_sys_menu where menu_id in (" + string.Join(", ", codes.Select((c, i) => "@c" + i)) + ")",
                codes.Select((c, i) => new SqlParameter("@c" + i, c)).ToArray());
        }
    }
}
