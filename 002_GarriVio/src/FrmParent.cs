using System.Windows.Forms;

namespace GarriVio
{
    /// <summary>
    /// Base form of the program's windows (FrmMain, FrmVersionSetup, FrmUpload and the dialogs):
    /// they share the program title as caption and open centred on the screen.
    /// </summary>
    public class FrmParent : Form
    {
        public FrmParent()
        {
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
