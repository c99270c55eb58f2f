/*
 * Lets the user open a label template by name, edit it in a property grid and save it back, all
 * through the Store of one print type. The form keeps one Repeater as the current template: Open
 * replaces it and binds it to the grid, and Save writes it under the name in the combo box. The
 * list of names is filled once, at construction, and the default template is opened straight away.
 */
using System;
using System.Windows.Forms;
using iShopFSMini.EPricePrint;
using iShopFsMini.PrintDesign;
using iShopFsMini.Printe;

namespace iShopFsMini.PrintDesignV2
{
    /// <summary>
    /// 模板设计: opens a template of the print type (or the default), edits its settings and label
    /// items, and saves it under its name.
    /// </summary>
    public class frmPrintDesignV2 : Form
    {
        private readonly PrintType printType;
        private readonly ComboBox cboName = new ComboBox { Width = 200 };
        private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
        private Repeater repeater;

        public frmPrintDesignV2(PrintType printType)
        {
            this.printType = printType;
            Text = "模板设计";
            Width = 520;
            Height = 600;
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            Button btnOpen = new Button { Text = "打开" };
            Button btnSave = new Button { Text = "保存" };
            btnOpen.Click += (s, e) => Open(cboName.Text);
            btnSave.Click += (s, e) => Save();
            top.Controls.Add(new Label { Text = "模板：", AutoSize = true });
            top.Controls.Add(cboName);
            top.Controls.Add(btnOpen);
            top.Controls.Add(btnSave);
            Controls.Add(grid);
            Controls.Add(top);
            cboName.Items.AddRange(Store.GetNames(printType).ToArray());
            Open(Store.defaultItem);
        }

        private void Open(string name)
        {
            // A blank name is ignored, so the current template stays open.
            if (string.IsNullOrWhiteSpace(name))
                return;
            repeater = Store.Load(name.Trim(), printType);
            // The trimmed text the user typed becomes the name, whatever name the loaded template
            // carried.
            repeater.Name = name.Trim();
            cboName.Text = repeater.Name;
            grid.SelectedObject = repeater;
        }

        private void Save()
        {
            if (cboName.Text.Trim().Length == 0)
            {
                MessageBox.Show("请输入模板名称！", iShopFSMini.Infrastructure.AppInfo.AppName);
                return;
            }
            try
            {
                // Typing a different name and saving saves under that name; cboName's list is not
                // updated with it.
                repeater.Name = cboName.Text.Trim();
                Store.Save(repeater, printType);
                MessageBox.Show("保存成功！", iShopFSMini.Infrastructure.AppInfo.AppName);
            }
            catch (Exception ex)
            {
                // A Store failure only shows its message, and the template stays open for another
                // try.
                MessageBox.Show(ex.Message, iShopFSMini.Infrastructure.AppInfo.AppName);
            }
        }
    }
}
