/*
 * Edits the two printer names of one print type's settings. The settings are loaded once through
 * PrintSetHelper and shown in two combo boxes filled from the installed printers. 保存 writes back
 * the trimmed names through the same helper and closes the form.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using iShopFSMini.EPricePrint.PrintDriver;

namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// 打印设置 of a print type: the Windows printer, and the label printer of the driver (NONE
    /// prints through Windows printing).
    /// </summary>
    public class frmPrintSet : Form
    {
        public frmPrintSet(PrintType printType)
        {
            Text = "打印设置";
            Width = 380;
            Height = 170;
            StartPosition = FormStartPosition.CenterParent;
            PrintSetHelper helper = new PrintSetHelper();
            PrtSet set = helper.LoadSetForFile(printType);
            ComboBox cboWin = new ComboBox { Left = 110, Top = 15, Width = 230 };
            ComboBox cboDriver = new ComboBox { Left = 110, Top = 50, Width = 230 };
            // NONE is added before the printer list so it is offered even when no printer can be
            // listed.
            cboDriver.Items.Add("NONE");
            try
            {
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    cboWin.Items.Add(printer);
                    cboDriver.Items.Add(printer);
                }
            }
            catch (System.Exception)
            {
                // No print system on this machine: the names are typed in.
            }
            // Setting Text directly keeps a saved name visible even when that printer is no longer
            // installed, and it survives another save.
            cboWin.Text = set.winPrintName;
            cboDriver.Text = set.printName;
            Button btnSave = new Button { Text = "保存", Left = 265, Top = 85 };
            // Closing without 保存 changes nothing, and every other field of set keeps its loaded
            // value when saved.
            btnSave.Click += (s, e) =>
            {
                set.winPrintName = cboWin.Text.Trim();
                set.printName = cboDriver.Text.Trim();
                helper.SaveSet(printType, set);
                Close();
            };
            Controls.Add(new Label { Text = "打印机：", Left = 15, Top = 18, AutoSize = true });
            Controls.Add(new Label { Text = "标签打印机：", Left = 15, Top = 53, AutoSize = true });
            Controls.Add(cboWin);
            Controls.Add(cboDriver);
            Controls.Add(btnSave);
        }
    }
}
