// Stands in for AjaxControlToolkit (not served here): ModalPopupExtender, the toolkit control the pages drive. It
// renders nothing itself; as the nearest plain ASP.NET equivalent, its popup control (PopupControlID, e.g. a Panel)
// is rendered only while the popup is shown: Show() shows it and Hide() hides it, and that state survives postbacks;
// a click on the CancelControlID button (posting back here) hides it.
using System.Web.UI;

namespace AjaxControlToolkit
{
    [NonVisualControl]
    public class ModalPopupExtender : Control
    {
        /// <summary>The control that opens the popup on the client (kept for the markup; the stand-in opens it from the server).</summary>
        [IDReferenceProperty]
        public string TargetControlID
        {
            get { return (string)ViewState["TargetControlID"] ?? ""; }
            set { ViewState["TargetControlID"] = value; }
        }

        /// <summary>The control shown as the popup.</summary>
        [IDReferenceProperty]
        public string PopupControlID
        {
            get { return (string)ViewState["PopupControlID"] ?? ""; }
            set { ViewState["PopupControlID"] = value; }
        }

        /// <summary>The button that closes the popup.</summary>
        [IDReferenceProperty]
        public string CancelControlID
        {
            get { return (string)ViewState["CancelControlID"] ?? ""; }
            set { ViewState["CancelControlID"] = value; }
        }

        private bool Shown
        {
            get { return (bool?)ViewState["Shown"] ?? false; }
            set { ViewState["Shown"] = value; }
        }

        public void Show()
        {
            Shown = true;
        }

        public void Hide()
        {
            Shown = false;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            var cancel = (string.IsNullOrEmpty(CancelControlID) ? null : NamingContainer.FindControl(CancelControlID)) as System.Web.UI.WebControls.IButtonControl;
            if (cancel != null)
                cancel.Click += (sender, args) => Hide();
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Control popup = string.IsNullOrEmpty(PopupControlID) ? null : NamingContainer.FindControl(PopupControlID);
            if (popup != null)
                popup.Visible = Shown;
        }
    }
}
