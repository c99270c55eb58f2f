/*
 * When the page loads, it sends a GET request to an external tutorial service. It redirects the
 * browser to that same address only if the service answers 200 OK. On any other status, or when no
 * response comes back at all, the page simply renders in place.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Security;
using System.Web.UI;

namespace JalviNo.CalteNo.Web.WebPages.Adm
{
    public partial class TutorialVideos : Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string strURL = "http://www.tutorials.example/DVShow/DVStudyService";
            //创建一个HTTP请求   
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURL);
            //Get请求方式     
            request.Method = "GET";
            HttpWebResponse myResponse;
            // GetResponse throws WebException for non-success statuses; the exception's Response
            // still carries the status code, and it is null when no response arrived, such as on a
            // connection or name-resolution failure.
            try
            {
                myResponse = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                myResponse = ex.Response as HttpWebResponse;
            }

            bool isOk = myResponse != null && myResponse.StatusCode == HttpStatusCode.OK;
            // Closing the response frees the underlying connection; it is skipped when no response
            // object exists.
            if (myResponse != null)
            {
                myResponse.Close();
            }
            if (isOk)
            {
                // Redirect with only a URL ends the current response, so nothing after this line
                // runs for the request.
                HttpContext.Current.Response.Redirect(strURL);
            }
        }
      
    }
}
