/*
 * Loads stored settings from Control.STK.ClsParameterControl into the dialog's controls, lets the
 * user edit them, and writes them back when saving. The load path (button1_Click) and the save
 * path (button4_Click) mirror each other: several settings are stored as values kept in hidden
 * companion combo boxes, which are looked up by the visible combo box's selected index. Check box
 * and radio handlers keep dependent controls consistent. Setting a control's Checked or
 * SelectedIndex in code fires these handlers too, so the order of assignments when loading
 * matters.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml.XPath;

using System.Xml.Serialization;
using System.IO.Ports;

using Transfer.EAI;

using DBAccess.EAI;


namespace Boundary.EAI
{
    public partial class FrmParameter : Form
    {
        /// <summary>
        /// Created lazily, either by getFormProcess or on Load, whichever runs first; both paths
        /// pass this form and true.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess = null;

        /// <summary>
        /// Captured on Load, before any edit. The save method compares the software value against
        /// it to decide whether the file directories must be recomputed.
        /// </summary>
        public string OldSkinName = null;
        public string OldUsedSoftware = null;

        /// <summary>
        /// Injected through set433SetupForm; btnSetup does nothing while it is null.
        /// </summary>
        Form Frm433Setup;

        public FrmParameter()
        {
            InitializeComponent();
        }

        public ClsFormProcess2 getFormProcess()
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            return pClsFormProcess;
        }

        private void FrmParameter_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            FillComPort();

            // Reuses the reload handler so the controls start out showing the stored settings; it
            // runs after FillComPort so the saved port can be found among the listed ports.
            button1_Click(null, null);

            //记住old文件

            OldSkinName = Control.STK.ClsParameterControl.defaultSkinName;
            OldUsedSoftware = Control.STK.ClsParameterControl.defaultUsedSoftware;

            btnFileFormatSet.Visible = false;

            // For these two system numbers the COM port controls, the setup button and the bills
            // option are hidden; their stored values are still saved.
            if (DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals(DBAccess.EAI.ClsGlobal.defaultSystemNo757)
                    || DBAccess.EAI.ClsGlobal.defaultSystemNo.Equals(DBAccess.EAI.ClsGlobal.defaultSystemNo737))
            {
                this.label1.Visible = false;
                this.cmbdefaultComPort.Visible = false;
                this.btnSetup.Visible = false;
                this.ckbisAccordingtoBills.Visible = false;
            }

        }

        public void set433SetupForm(Form frmsetup)
        {
            this.Frm433Setup = frmsetup;
        }




        /// <summary>
        /// Rebuilds the port list from the serial ports currently present. It selects a port
        /// automatically only when exactly one exists; otherwise the selection is left cleared.
        /// </summary>
        private void FillComPort()
        {
            cmbdefaultComPort.Items.Clear();

            string[] sarPorts = System.IO.Ports.SerialPort.GetPortNames();

            for (int i = 0; i < sarPorts.Length; i++)
            {
                this.cmbdefaultComPort.Items.Add(sarPorts[i]);
            }

            if (cmbdefaultComPort.Items.Count == 1)
            {
                cmbdefaultComPort.SelectedIndex = 0;
            }
        }


        private void button4_Click(object sender, EventArgs e)//保存设置
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Called before any field is overwritten, so whatever it resets or loads is then
                // replaced by the form's values.
                Control.STK.ClsParameterControl.initValues();

                Control.STK.ClsParameterControl.isLocalBackup = this.ckbisLocalBackup.Checked;

                Control.STK.ClsParameterControl.isOutputCursorKey = this.ckbisOutputCursorKey.Checked;
                Control.STK.ClsParameterControl.isAutoRunOnStart = this.ckbisAutoRunOnStart.Checked;

                Control.STK.ClsParameterControl.isBarcodeRepeat = this.ckbisBarcodeRepeat.Checked;

                Control.STK.ClsParameterControl.defaultComPort = this.cmbdefaultComPort.Text;
                Control.STK.ClsParameterControl.defaultInterfaceType = this.cmbdefaultInterfaceType.Text;
                if (cmbdefaultSkinName.SelectedIndex == -1)
                {
                    cmbdefaultSkinName.SelectedIndex = 0;
                }

                // The visible skin list holds display names, and cmbdefaultSkinFile holds the
                // stored value at the same index. An empty selection falls back to the first
                // entry.
                Control.STK.ClsParameterControl.defaultSkinName = cmbdefaultSkinFile.Items[this.cmbdefaultSkinName.SelectedIndex].ToString();

                Control.STK.ClsParameterControl.defaultComType = (rdbBluetooth.Checked) ? (int)DBAccess.EAI.ClsParameterComType.BlueTooth : (int)DBAccess.EAI.ClsParameterComType.DH43R;
                Control.STK.ClsParameterControl.defaultOutputCursorKeyType = (rdnBarcodeNum.Checked) ? (int)ClsParameterKeyType.BarcodeNum : (int)ClsParameterKeyType.Barcode;

                if (this.cmbdefaultUsedSoftware.SelectedIndex == -1)
                {
                    this.cmbdefaultUsedSoftware.SelectedIndex = 0;
                }

                // The same index pairing as for skins: cmbdefaultUsedSoftwareFlag supplies the
                // value stored for the selected software.
                Control.STK.ClsParameterControl.defaultUsedSoftware = cmbdefaultUsedSoftwareFlag.Items[this.cmbdefaultUsedSoftware.SelectedIndex].ToString();

                Control.STK.ClsParameterControl.isInsertSoftwareDB = this.ckbisInsertSoftwareDB.Checked;

                Control.STK.ClsParameterControl.defaultNumber = cmbdefaultNumber.SelectedIndex;

                Control.STK.ClsParameterControl.hasNumberDigit = ckbhasNumberDigit.Checked;


                //处理文件版本
                string ss = cmbdefaultTransFileVer.Items[this.cmbdefaultUsedSoftware.SelectedIndex].ToString();
                // Entries are "version;connection". An entry such as "A;2" stores "A" as the file
                // version and 2 as the connection. An entry without ';' or with a non-numeric
                // second part throws, which the catch reports as a failed save.
                string[] ts = ss.Split(';');

                Control.STK.ClsParameterControl.defaultTransFileVer = ts[0];
                Control.STK.ClsParameterControl.defaultConnection = int.Parse(ts[1]);



                Control.STK.ClsParameterControl.isLocalQuery = this.ckbisLocalQuery.Checked;
                Control.STK.ClsParameterControl.isInsertDB = this.ckbInsertDB.Checked;

                Control.STK.ClsParameterControl.isUpdateDataFromDB = this.ckbUpdateDataFromDB.Checked;  //新增

                // Both separator pickers index into cmbSeparateChar, which holds the actual
                // separator strings. An unselected picker gives index -1, which throws and ends in
                // the failure path.
                Control.STK.ClsParameterControl.defaultBarcodeSeparate = cmbSeparateChar.Items[this.cmbBarcodeSeparate.SelectedIndex].ToString();
                Control.STK.ClsParameterControl.defaultBarcodeBetweenSeparate = cmbSeparateChar.Items[this.cmbBarcodeBetweenSeparate.SelectedIndex].ToString();

                Control.STK.ClsParameterControl.defaultBarcodeSeparateNum = int.Parse(this.cmbBarcodeSeparateNum.Text);
                Control.STK.ClsParameterControl.defaultBarcodeBetweenSeparateNum = int.Parse(this.cmbBarcodeBetweenSeparateNum.Text);

                Control.STK.ClsParameterControl.isAccordingtoBills = this.ckbisAccordingtoBills.Checked;
                Control.STK.ClsParameterControl.defaultSelectDataSetting = this.ckbSelectDataSetting.Checked;

                // The directories are reset to xmlConfigPath plus the software name whenever they
                // are empty or the software differs from the value seen on load. With software "X"
                // this gives xmlConfigPath\X.
                if ((Control.STK.ClsParameterControl.ssFileSaveDir.Length==0)||(OldUsedSoftware !=Control.STK.ClsParameterControl.defaultUsedSoftware))
                {
                    Control.STK.ClsParameterControl.ssFileSaveDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + Control.STK.ClsParameterControl.defaultUsedSoftware;
                }
                if ((Control.STK.ClsParameterControl.ssFileSendDir.Length == 0) || (OldUsedSoftware != Control.STK.ClsParameterControl.defaultUsedSoftware))
                {
                    Control.STK.ClsParameterControl.ssFileSendDir = DBAccess.EAI.ClsGlobal.xmlConfigPath + "\\" + Control.STK.ClsParameterControl.defaultUsedSoftware;
                }

                Control.STK.ClsParameterControl.Savevalues();

            }
            catch (Exception er)
            {
                // On failure the method returns before FreshGlobalValues and DialogResult.OK, so
                // the global values are not refreshed and the dialog stays open.
                ClsFormInfo.ShowSaveFail(this, er);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Runs only after Savevalues succeeded.
            Control.STK.ClsParameterControl.FreshGlobalValues();
            this.DialogResult = DialogResult.OK;

            ClsFormInfo.ShowEditSuccess(this);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // The designer sets this button's DialogResult to Cancel, so a caller of ShowDialog
            // sees Cancel.
            this.Close();
        }

        /// <summary>
        /// Reverts every control to the stored settings. IndexOf returns -1 for a value not in a
        /// list, which clears that combo box instead of failing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            Control.STK.ClsParameterControl.initValues();

            // Setting this first fires its handler, which enables groupBox2 before the barcode
            // radio buttons and separators are restored below.
            ckbisOutputCursorKey.Checked = Control.STK.ClsParameterControl.isOutputCursorKey;
            ckbisAutoRunOnStart.Checked = Control.STK.ClsParameterControl.isAutoRunOnStart;

            ckbisBarcodeRepeat.Checked = Control.STK.ClsParameterControl.isBarcodeRepeat;

            cmbdefaultInterfaceType.SelectedIndex = cmbdefaultInterfaceType.Items.IndexOf(Control.STK.ClsParameterControl.defaultInterfaceType);
            cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(Control.STK.ClsParameterControl.defaultComPort);
            
            cmbdefaultSkinName.SelectedIndex = cmbdefaultSkinFile.Items.IndexOf(Control.STK.ClsParameterControl.defaultSkinName);

            cmbdefaultUsedSoftware.SelectedIndex = cmbdefaultUsedSoftwareFlag.Items.IndexOf(Control.STK.ClsParameterControl.defaultUsedSoftware);
            // Called directly so the connection button text is refreshed even when the selected
            // index did not change and no event fired.
            cmbdefaultUsedSoftware_SelectedIndexChanged(null, null);

            // This fires ckbisInsertSoftwareDB_CheckedChanged, which may change local query, local
            // backup and insert DB. Those check boxes are assigned after it so the stored values
            // win.
            ckbisInsertSoftwareDB.Checked = Control.STK.ClsParameterControl.isInsertSoftwareDB;

            ckbisLocalBackup.Checked = Control.STK.ClsParameterControl.isLocalBackup;

            if (Control.STK.ClsParameterControl.defaultComType == (int)DBAccess.EAI.ClsParameterComType.BlueTooth)
            {
                rdbBluetooth.Checked = true;
            }
            else
            {
                rdb433.Checked = true;
            }
            if (Control.STK.ClsParameterControl.defaultOutputCursorKeyType == (int)ClsParameterKeyType.BarcodeNum)
            {
                rdnBarcodeNum.Checked = true;
            }
            else
            {
                rdnBarcode.Checked = true;
            }

            // The stored number is used directly as an index and must be from -1 to the item count
            // minus 1, or the assignment throws.
            cmbdefaultNumber.SelectedIndex = Control.STK.ClsParameterControl.defaultNumber;

            ckbhasNumberDigit.Checked = Control.STK.ClsParameterControl.hasNumberDigit;
            ckbisLocalQuery.Checked = Control.STK.ClsParameterControl.isLocalQuery;
            ckbInsertDB.Checked = Control.STK.ClsParameterControl.isInsertDB;

            ckbUpdateDataFromDB.Checked = Control.STK.ClsParameterControl.isUpdateDataFromDB;

            cmbBarcodeSeparate.SelectedIndex = cmbSeparateChar.Items.IndexOf(Control.STK.ClsParameterControl.defaultBarcodeSeparate);
            cmbBarcodeBetweenSeparate.SelectedIndex = cmbSeparateChar.Items.IndexOf(Control.STK.ClsParameterControl.defaultBarcodeBetweenSeparate);

            // The counts are stored as integers, and the list items are strings, so the lookup
            // converts the stored value to text first.
            this.cmbBarcodeSeparateNum.SelectedIndex = cmbBarcodeSeparateNum.Items.IndexOf(Control.STK.ClsParameterControl.defaultBarcodeSeparateNum.ToString());
            this.cmbBarcodeBetweenSeparateNum.SelectedIndex = cmbBarcodeBetweenSeparateNum.Items.IndexOf(Control.STK.ClsParameterControl.defaultBarcodeBetweenSeparateNum.ToString());

            ckbisAccordingtoBills.Checked = Control.STK.ClsParameterControl.isAccordingtoBills;
            ckbSelectDataSetting.Checked = Control.STK.ClsParameterControl.defaultSelectDataSetting;

        }

        private void ckbisOutputCursorKey_CheckedChanged(object sender, EventArgs e)
        {
            groupBox2.Enabled = ckbisOutputCursorKey.Checked;
            // The between-separator combos depend on groupBox2.Enabled, so they are re-evaluated
            // whenever the group is toggled.
            rdnBarcodeNum_CheckedChanged(null, null);
        }

        private void ckbisLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            // Repeat checking can only be edited while local backup is on.
            ckbisBarcodeRepeat.Enabled = ckbisLocalBackup.Checked;
        }

        private void btnSetDBString_Click(object sender, EventArgs e)
        {
            if (this.cmbdefaultUsedSoftware.SelectedIndex < 0)
            {
                return;
            }

            string ss = cmbdefaultUsedSoftwareFlag.Items[this.cmbdefaultUsedSoftware.SelectedIndex].ToString();
            // Flags starting with "WEB" use a URL settings dialog; any other flag builds a new
            // database connection object, which replaces ClsGlobal.objDataConnect. Every flag must
            // be at least three characters long for Substring to succeed.
            if (ss.Substring(0, 3).Equals("WEB"))
            {
                FrmParameterURL fws = new FrmParameterURL();
                fws.ShowDialog();
            }
            else
            {
                ClsGlobal.objDataConnect = new ClsDataConnect(true);
            }

        }

        private void cmbdefaultUsedSoftware_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbdefaultUsedSoftware.SelectedIndex < 0)
            {
                return;
            }

            string ss = cmbdefaultUsedSoftwareFlag.Items[this.cmbdefaultUsedSoftware.SelectedIndex].ToString();
            if (ss.Substring(0, 3).Equals("WEB"))
            {
                // Uses the same "WEB" prefix rule as btnSetDBString_Click, so the button label
                // matches the dialog it will open.
                this.btnSetDBString.Text = BRATENO.Properties.Resources.rsWebConnect;
            }
            else
            {
                this.btnSetDBString.Text = BRATENO.Properties.Resources.rsDBConnect;
            }

        }


        private void button2_Click(object sender, EventArgs e)
        {

            // The customer setting chooses which file settings dialog opens. The button is hidden
            // on Load, so this runs only if the button is made visible elsewhere.
            if(DBAccess.EAI.ClsGlobal.defaultCustomer.Equals(DBAccess.EAI.ClsGlobal.defaultCustomerZALTARIA))
            {
                FrmParameterFileDir ff = new FrmParameterFileDir();
                ff.ShowDialog();
            }
            else
            { 
                FrmParameterFile2 ff = new FrmParameterFile2();
                ff.ShowDialog();
            }
        }

        private void btnSetup_Click(object sender, EventArgs e)
        {
            if (Frm433Setup != null)
            {
                Frm433Setup.ShowDialog();
            }
        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void cmbdefaultNumber_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Turning software DB insertion off forces local query and local backup on and insert DB
        /// off. Changing local query here also updates ckbUpdateDataFromDB through its handler.
        /// </summary>
        private void ckbisInsertSoftwareDB_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbisInsertSoftwareDB.Checked)
            {
                this.ckbisLocalQuery.Checked = false;
            }
            else
            {
                this.ckbisLocalQuery.Checked = true;
                this.ckbisLocalBackup.Checked = true;
                ckbInsertDB.Checked = false;
            }
        }

        private void ckbInsertDB_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbisInsertSoftwareDB.Checked)
            {

            }
            else
            {
                // Insert DB may be on only while software DB insertion is on. Unchecking here
                // fires this handler once more, and it stops there because the value is already
                // false.
                ckbInsertDB.Checked = false;
            }
        }

        /// <summary>
        /// Re-scans the ports each time the combo box gets focus, so a device plugged in after the
        /// dialog opened shows up. The previous choice is restored if that port still exists.
        /// </summary>
        private void cmbdefaultComPort_Enter(object sender, EventArgs e)
        {
            string sOldPort = this.cmbdefaultComPort.Text;
            this.FillComPort();
            int iOldIndex = this.cmbdefaultComPort.Items.IndexOf(sOldPort);
            if (iOldIndex >= 0)
            {
                this.cmbdefaultComPort.SelectedIndex = iOldIndex;
            }
        }

        private void cmbBarcodeSeparate_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void label5_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared by both barcode radio buttons. The between-separator combos are enabled only when
        /// the group is enabled and the barcode-number mode is chosen.
        /// </summary>
        private void rdnBarcodeNum_CheckedChanged(object sender, EventArgs e)
        {
            cmbBarcodeBetweenSeparate.Enabled = groupBox2.Enabled && rdnBarcodeNum.Checked;
            cmbBarcodeBetweenSeparateNum.Enabled = groupBox2.Enabled && rdnBarcodeNum.Checked;
        }

        private void cmbSeparateChar_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void ckbisAutoRunOnStart_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckbisAccordingtoBills_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckbisLocalQuery_CheckedChanged(object sender, EventArgs e)
        {
            // Update from DB always follows local query, whether the user or another handler
            // changed it.
            this.ckbUpdateDataFromDB.Checked = ckbisLocalQuery.Checked;
        }



    }
}
