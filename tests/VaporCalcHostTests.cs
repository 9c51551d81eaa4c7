/*
 * Tests VaporCalc hosted inside an application rather than stand-alone, using the shared CalcForm
 * fixture. They cover the order in which the add-solvent and add-liner panels validate their
 * fields, how remove and restore rewrite the XML data file, and the host-facing properties such as
 * LinerList, GCLiner and the pressure units. Every button press is followed by DoEvents so that
 * handler updates land before the assertions read them. A confirmation MessageBox is answered
 * through Modal.WhenOpen, which has to be armed before the click that opens the box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.Analytical.AgGCDB;
using GC_Calculator_Tools;
using GC_Calculator_Tools.Properties;
using Xunit;

namespace Tests
{
    /// <summary>
    /// VaporCalc hosted by an application (IsStandAlone = false), as examples/VaporCalcHost joins it.
    /// </summary>
    public class VaporCalcHostTests
    {
        /// <summary>
        /// PerformClick runs the handler at once, and DoEvents then processes any queued messages
        /// so that visibility and text changes are settled before the test reads them.
        /// </summary>
        static void Click(CalcForm f, string button)
        {
            f.Get<Button>(button).PerformClick();
            Application.DoEvents();
        }

        static Button Yes(Form form)
        {
            // The "&" mnemonic markers are stripped so that a "&Yes" caption still matches. A form
            // with no such button yields null, which is how the match in ClickAndAnswerYes tells
            // the MessageBox apart from the test form.
            return form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
        }

        // Presses Yes on the MessageBox the click opens.
        static void ClickAndAnswerYes(CalcForm f, string button)
        {
            // The timer is armed first because PerformClick does not return until the MessageBox
            // closes. The tick then fires inside that modal loop and presses Yes.
            Modal.WhenOpen(form => Yes(form) != null, form => Yes(form).PerformClick());
            Click(f, button);
        }

        static List<string> Items(CalcForm f, string combo)
        {
            // Cast<string> throws InvalidCastException if any item is not a string.
            return f.Get<ComboBox>(combo).Items.Cast<string>().ToList();
        }

        [Fact]
        public void AddSolventChecksEachFieldThenSelectsIt()
        {
            // Passing false means hosted mode: the add/remove button panel is shown and the logo
            // is hidden, the reverse of the stand-alone check in SaysWhenNoSolventOrLinerIsChosen.
            using (CalcForm f = new CalcForm(false))
            {
                Assert.True(f.Get<Panel>("panel_AddButtons").Visible);
                Assert.False(f.Get<Panel>("panel_logo").Visible);
                f.Choose("cb_liner", "4 mm ID straight");
                Click(f, "btn_AddSolvent");
                Assert.True(f.Get<Panel>("panel_AddSolvent").Visible);

                // Each OK press reports only the first failing check, in this order: name,
                // duplicate name, boiling point, density, molecular weight. The test fills one
                // more field per press to walk through that order.
                Click(f, "btn_okSolvent");
                Assert.Equal(Resources.msg_ErrSolventName, f.Text("lbl_ErrLabel"));
                // "wATER" clashes with the existing "Water", so the duplicate check ignores case.
                f.Get<TextBox>("tbox_SolventName").Text = "wATER";
                Click(f, "btn_okSolvent");
                Assert.Equal(Resources.msg_sameName, f.Text("lbl_ErrLabel"));
                f.Get<TextBox>("tbox_SolventName").Text = "Decane";
                Click(f, "btn_okSolvent");
                Assert.Equal(Resources.msg_ErrSolventBP, f.Text("lbl_ErrLabel"));
                f.Set("ud_SolventBP", 174);
                Click(f, "btn_okSolvent");
                Assert.Equal(Resources.msg_ErrSolventDensity, f.Text("lbl_ErrLabel"));
                f.Set("ud_SolventDensity", 0.73);
                Click(f, "btn_okSolvent");
                Assert.Equal(Resources.msg_ErrSolventMolWt, f.Text("lbl_ErrLabel"));
                f.Set("ud_SolventMolWt", 142.28);
                // Temperature and volume are set so that selecting the new solvent produces a
                // computed vapor volume.
                f.Set("ud_Temperature", 250);
                f.Set("ud_Volume", 1);
                Click(f, "btn_okSolvent");

                Assert.False(f.Get<Panel>("panel_AddSolvent").Visible);
                Assert.Equal("Decane", f.Get<ComboBox>("cb_solvent").SelectedItem);
                // label9 echoes the boiling point that was entered for the now-selected solvent.
                Assert.Equal("174", f.Text("label9"));
                Assert.NotEqual("", f.Text("tbox_VaporVolume"));
            }
        }

        [Fact]
        public void AddLinerChecksAndCancelLeavesTheList()
        {
            using (CalcForm f = new CalcForm(false))
            {
                List<string> before = Items(f, "cb_liner");
                Click(f, "btn_AddLiner");
                Click(f, "btn_okLiner");
                Assert.Equal(Resources.msg_ErrLinerName, f.Text("lbl_ErrLabel"));
                // A differently cased copy of an existing liner name is still reported as a
                // duplicate.
                f.Get<TextBox>("tbox_LinerName").Text = "4 MM ID STRAIGHT";
                Click(f, "btn_okLiner");
                Assert.Equal(Resources.msg_sameName, f.Text("lbl_ErrLabel"));
                f.Get<TextBox>("tbox_LinerName").Text = "Wide";
                Click(f, "btn_okLiner");
                Assert.Equal(Resources.msg_ErrLinerVolume, f.Text("lbl_ErrLabel"));
                // Cancelling after failed attempts must leave the liner list untouched and return
                // to the add-buttons panel.
                Click(f, "btn_cancelLiner");
                Assert.Equal(before, Items(f, "cb_liner"));
                Assert.True(f.Get<Panel>("panel_AddButtons").Visible);

                Click(f, "btn_AddLiner");
                f.Get<TextBox>("tbox_LinerName").Text = "Wide";
                f.Set("ud_LinerVolume", 1200);
                Click(f, "btn_okLiner");
                Assert.Equal("Wide", f.Get<ComboBox>("cb_liner").SelectedItem);
                // label13 shows the volume of the newly selected liner.
                Assert.Equal("1200", f.Text("label13"));
            }
        }

        [Fact]
        public void RemoveMarksTheDataFileAndRestoreReinstates()
        {
            // The control edits the copy beside the executable: under the test runner that is the
            // runner's folder, so the copy beside the test binaries is put there for the test.
            string file = Path.Combine(Application.StartupPath, "VaporVolumeData.xml");
            // This is the copy next to the test binaries, used as the source when the runner's
            // folder has none.
            string beside = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VaporVolumeData.xml");
            // The copied flag records whether the test created the file, so that cleanup deletes
            // only a file the test made and otherwise writes back the original text.
            bool copied = !File.Exists(file);
            if (copied)
                File.Copy(beside, file);
            string original = File.ReadAllText(file);
            try
            {
                using (CalcForm f = new CalcForm(false))
                {
                    f.Choose("cb_solvent", "Water");
                    // Removing a solvent does not delete its entry. The entry is renamed to
                    // removed_Water in the XML and dropped from the combo box.
                    ClickAndAnswerYes(f, "btn_rmvSolv");
                    Assert.DoesNotContain("Water", Items(f, "cb_solvent"));
                    Assert.Contains("<name>removed_Water</name>", File.ReadAllText(file));

                    // Switching to PSI before the restore checks that the rebuilt list keeps the
                    // unit-specific range and decimals: 150 is accepted and shown with three
                    // places.
                    f.Calc.PressureUnits = Agilent.Analytical.UIShared.Units.EPressureUnits.PSI;
                    ClickAndAnswerYes(f, "btn_defSolv");
                    Assert.DoesNotContain("removed_", File.ReadAllText(file));
                    Assert.Contains("Water", Items(f, "cb_solvent"));
                    // The restored list keeps the psi range and decimals.
                    f.Set("ud_Pressure", 150);
                    Assert.Equal("150.000", f.Text("ud_Pressure"));
                }
            }
            finally
            {
                if (copied)
                    File.Delete(file);
                else
                    File.WriteAllText(file, original);
            }
        }

        [Fact]
        public void HostSetsLinerListAndReadsTheChosenLiner()
        {
            using (CalcForm f = new CalcForm(false))
            {
                int changed = 0;
                // The constructor already set IsStandAlone to false before this handler was
                // attached. Setting it to false again still counts one event, so the event fires
                // even when the value does not change.
                f.Calc.IsStandAloneChanged += (s, e) => changed++;
                f.Calc.IsStandAlone = false;
                Assert.Equal(1, changed);

                f.Calc.LinerList = new List<Liner> {
                    new Liner { PartNumber = "L-1", Description = "Split", Volume = 990 },
                    new Liner { PartNumber = "L-2", Description = "Splitless", Volume = 900 } };
                // Each combo item is built as PartNumber, a space, then Description.
                Assert.Equal(new List<string> { "L-1 Split", "L-2 Splitless" }, Items(f, "cb_liner"));

                // "l-2" matches part number L-2 without regard to case. The volume of 1 that was
                // passed in is replaced by the list's 900, and the name by the full item text.
                f.Calc.GCLiner = new VaporCalc.Liner("l-2", 1);
                Assert.Equal("L-2 Splitless", f.Calc.GCLiner.name);
                Assert.Equal(900, f.Calc.GCLiner.volume);

                // An unknown name with zero volume adds no item. With a volume of 300 it is kept
                // as a custom liner with its own name and volume.
                f.Calc.GCLiner = new VaporCalc.Liner("Custom", 0);
                Assert.Equal(2, Items(f, "cb_liner").Count);
                f.Calc.GCLiner = new VaporCalc.Liner("Custom", 300);
                Assert.Equal("Custom", f.Calc.GCLiner.name);
                Assert.Equal(300, f.Calc.GCLiner.volume);

                // The maximum is raised to 20 before the volume is set to 15, and the value reads
                // back unchanged.
                f.Calc.InjectionVolumeMaximum = 20;
                f.Calc.InjectionVolume = 15;
                f.Calc.InletTemperature = 300;
                f.Calc.PressureUnits = Agilent.Analytical.UIShared.Units.EPressureUnits.BAR;
                f.Calc.InletPressure = 1.5;
                Assert.Equal(15, f.Calc.InjectionVolume);
                Assert.Equal("300", f.Text("ud_Temperature"));
                // In BAR the pressure is shown with four decimal places.
                Assert.Equal("1.5000", f.Text("ud_Pressure"));
                // Hiding the units control disables the unit radio buttons.
                f.Calc.PressureUnitsControlDisplayed = false;
                Assert.False(f.Get<RadioButton>("rb_Psi").Enabled);
            }
        }
    }
}
