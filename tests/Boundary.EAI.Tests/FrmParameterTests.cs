/*
 * The tests drive the real FrmParameter form. They reach its controls by reflection through their
 * designer field names, click Save, and then open a second dialog to show what was stored. Each
 * test instance points ClsGlobal.xmlConfigPath at a new temp folder, so Parameter.xml is absent at
 * first; Dispose deletes the folder. Save shows a modal message box, and a WinForms timer that
 * polls Application.OpenForms closes it and records what was shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Boundary.EAI;
using Control.STK;
using DBAccess.EAI;
using Xunit;

namespace Boundary.EAI.Tests
{
    /// <summary>
    /// The parameter dialog as the clerk uses it: values chosen in the form, Save, and the stored
    /// values shown again by a new dialog.
    /// </summary>
    public class FrmParameterTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own GUID-named folder
        /// and starts without a saved file.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "eai-" + Guid.NewGuid().ToString("N"));

        public FrmParameterTests()
        {
            ClsGlobal.xmlConfigPath = dir;
        }

        public void Dispose()
        {
            // A recursive delete, so the folder goes together with everything Save wrote into it.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        static T Field<T>(Form frm, string name)
        {
            // Only private instance fields are searched; for a wrong name GetField returns null
            // and the call throws NullReferenceException.
            return (T)frm.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(frm);
        }

        /// <summary>
        /// Clicks Save and closes the message it shows; returns the names of the message forms it closed.
        /// </summary>
        static List<string> Save(Form frm)
        {
            var seen = new List<string>();
            // A Windows Forms timer ticks through the message loop, so it still fires inside the
            // modal loop of the message box that the click opens.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied first because Close removes the form from that collection
                // while the loop is still running.
                foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (open != frm) { seen.Add(open.GetType().Name); open.Close(); }
                }
            };
            timer.Start();
            // PerformClick returns only once the modal message has been closed by the timer; only
            // then is the timer stopped.
            Field<Button>(frm, "button4").PerformClick();
            timer.Stop();
            return seen;
        }

        [Fact]
        public void Saved_settings_are_read_back_by_the_next_dialog()
        {
            using (var frm = new FrmParameter())
            {
                frm.Show();
                // Skin index 2 reads back as the text 银色 and is stored as Silver.ssk, as the
                // asserts below show.
                Field<ComboBox>(frm, "cmbdefaultSkinName").SelectedIndex = 2;
                Field<RadioButton>(frm, "rdbBluetooth").Checked = true;
                Field<RadioButton>(frm, "rdnBarcodeNum").Checked = true;
                // Separator index 3 reads back as 分号 and is stored as ";".
                Field<ComboBox>(frm, "cmbBarcodeSeparate").SelectedIndex = 3;
                Field<ComboBox>(frm, "cmbBarcodeSeparateNum").SelectedIndex = 2;
                Field<ComboBox>(frm, "cmbdefaultNumber").SelectedIndex = 4;
                Field<CheckBox>(frm, "ckbisAutoRunOnStart").Checked = true;

                // On success, Save shows exactly one message and sets DialogResult to OK.
                Assert.Single(Save(frm));
                Assert.Equal(DialogResult.OK, frm.DialogResult);
            }

            using (var again = new FrmParameter())
            {
                again.Show();
                Assert.Equal("银色", Field<ComboBox>(again, "cmbdefaultSkinName").Text);
                Assert.True(Field<RadioButton>(again, "rdbBluetooth").Checked);
                Assert.True(Field<RadioButton>(again, "rdnBarcodeNum").Checked);
                Assert.Equal("分号", Field<ComboBox>(again, "cmbBarcodeSeparate").Text);
                Assert.Equal("2", Field<ComboBox>(again, "cmbBarcodeSeparateNum").Text);
                Assert.Equal(4, Field<ComboBox>(again, "cmbdefaultNumber").SelectedIndex);
                Assert.True(Field<CheckBox>(again, "ckbisAutoRunOnStart").Checked);
            }
            // The static values on ClsParameterControl after the second dialog has loaded,
            // including two the test never set: the version "1.0" and a TXT folder inside the
            // config folder.
            Assert.Equal("Silver.ssk", ClsParameterControl.defaultSkinName);
            Assert.Equal(";", ClsParameterControl.defaultBarcodeSeparate);
            Assert.Equal("1.0", ClsParameterControl.defaultTransFileVer);
            Assert.Equal(dir + "\\TXT", ClsParameterControl.ssFileSaveDir);
        }

        [Fact]
        public void Without_a_separator_chosen_the_save_fails_and_stores_nothing()
        {
            using (var frm = new FrmParameter())
            {
                frm.Show();
                // SelectedIndex -1 leaves the separator box with nothing selected.
                Field<ComboBox>(frm, "cmbBarcodeSeparate").SelectedIndex = -1;

                // The one message here is the refusal, and DialogResult stays not OK.
                Assert.Single(Save(frm));

                Assert.NotEqual(DialogResult.OK, frm.DialogResult);
            }
            // No Parameter.xml in the temp folder: a refused save writes nothing.
            Assert.False(File.Exists(Path.Combine(dir, "Parameter.xml")));
        }
    }
}
