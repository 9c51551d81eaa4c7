/*
 * Shared fixture and stand-alone tests for VaporCalc. CalcForm places the control in a shown Form
 * and finds child controls by name. Modal answers dialogs from inside their modal loop. The tests
 * compare the displayed vapor volume with an ideal-gas reference formula and check unit conversion
 * and the advisory messages. Parallel runs are disabled because the tests share the message loop,
 * Application.OpenForms and the on-disk data file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GC_Calculator_Tools;
using GC_Calculator_Tools.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The VaporCalc control in a Form, the way Program.Main (stand-alone) or a host joins it.
    /// </summary>
    public sealed class CalcForm : IDisposable
    {
        /// <summary>
        /// Calc is added to Form, so disposing Form disposes Calc as well.
        /// </summary>
        public readonly Form Form = new Form();
        public readonly VaporCalc Calc = new VaporCalc();

        public CalcForm(bool standAlone)
        {
            // The mode is set before the control is shown.
            Calc.IsStandAlone = standAlone;
            Form.ClientSize = Calc.Size;
            Form.Controls.Add(Calc);
            // Show followed by DoEvents lets load-time handlers run before the tests query any
            // controls.
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name) where T : Control
        {
            // Find searches all nested children. If no control has that name, [0] throws, and the
            // cast throws if the control has a different type.
            return (T)Calc.Controls.Find(name, true)[0];
        }

        public string Text(string name)
        {
            return Get<Control>(name).Text;
        }

        public void Choose(string combo, string item)
        {
            Get<ComboBox>(combo).SelectedItem = item;
        }

        public void Set(string upDown, double value)
        {
            // NumericUpDown throws ArgumentOutOfRangeException for values outside its Minimum and
            // Maximum.
            Get<NumericUpDown>(upDown).Value = (decimal)value;
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }

    public static class Modal
    {
        /// <summary>
        /// Runs action on the first open form that matches, once a modal loop shows it.
        /// </summary>
        public static void WhenOpen(Func<Form, bool> match, Action<Form> action)
        {
            // A Windows Forms Timer ticks on the UI thread through the message loop, so it also
            // ticks inside a MessageBox's modal loop.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (form != null)
                {
                    // The timer is disposed before the action runs, so it acts only once, even if
                    // the action opens another loop.
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
        }
    }

    public class VaporCalcTests
    {
        // CalculateVolume: ideal gas, pressure in gauge atmospheres.
        static double Volume(double uL, double density, double mw, double tempC, double atm)
        {
            // Example: 0.5 µL of methanol (0.791 / 32.04) at 250 °C and about 0.691 gauge atm
            // gives 22400 × 0.02469 × 1.916 × 0.5914 × 0.5, or about 313 µL.
            return 22400 * (density / mw) * ((tempC + 273) / 273) * (1 / (atm + 1)) * uL;
        }

        [Fact]
        public void VaporVolumeAndPercentFollowTheInputs()
        {
            using (CalcForm f = new CalcForm(true))
            {
                f.Choose("cb_solvent", "Methanol");
                f.Choose("cb_liner", "4 mm ID straight");
                Assert.Equal("65", f.Text("label9"));
                Assert.Equal("0.791", f.Text("label10"));
                Assert.Equal("32.04", f.Text("label11"));
                Assert.Equal("990", f.Text("label13"));

                f.Set("ud_Volume", 0.5);
                f.Set("ud_Temperature", 250);
                f.Set("ud_Pressure", 70);
                // The factor turns the up-down value of 70 into the atmospheres that Volume takes.
                double v = Volume(0.5, 0.791, 32.04, 250, 70 * 0.009869233);
                // The int cast truncates, so 313.3 is shown as "313 μL", and 31% of the 990 µL
                // liner.
                Assert.Equal((int)v + " μL", f.Text("tbox_VaporVolume"));
                Assert.Equal((int)(v / 990 * 100) + "%", f.Text("tbox_VolumePercentage"));
                Assert.Equal("", f.Text("lbl_Capacity"));

                f.Set("ud_Volume", 2);
                // At 2 µL the vapor is about 1253 µL, over the 990 µL liner (126%), so the
                // capacity advisory appears.
                Assert.Equal(Resources.msg_LinerAdvisory, f.Text("lbl_Capacity"));
                Assert.Equal((int)(Volume(2, 0.791, 32.04, 250, 70 * 0.009869233) / 990 * 100) + "%",
                    f.Text("tbox_VolumePercentage"));
            }
        }

        [Fact]
        public void PressureUnitsConvertTheShownPressure()
        {
            using (CalcForm f = new CalcForm(true))
            {
                f.Choose("cb_solvent", "Water");
                f.Choose("cb_liner", "4 mm ID straight");
                f.Set("ud_Volume", 1);
                f.Set("ud_Temperature", 250);
                f.Set("ud_Pressure", 100);
                string volume = f.Text("tbox_VaporVolume");
                NumericUpDown pressure = f.Get<NumericUpDown>("ud_Pressure");
                HScrollBar bar = f.Get<HScrollBar>("tbar_Pressure");

                f.Get<RadioButton>("rb_Psi").Checked = true;
                // A value of 100 in the starting units reads as 14.50 psi, 1.0 bar and 100 kPa.
                // The scroll bar value follows the psi value times 1000.
                Assert.Equal(14.50, Math.Round((double)pressure.Value, 2));
                Assert.Equal(3, pressure.DecimalPlaces);
                Assert.Equal(14503, bar.Value);
                Assert.Equal(Agilent.Analytical.UIShared.Units.EPressureUnits.PSI, f.Calc.PressureUnits);

                f.Get<RadioButton>("rb_Bar").Checked = true;
                Assert.Equal(1.0, Math.Round((double)pressure.Value, 4));
                Assert.Equal(4, pressure.DecimalPlaces);

                f.Calc.PressureUnits = Agilent.Analytical.UIShared.Units.EPressureUnits.KPA;
                Assert.Equal(100.0, Math.Round((double)pressure.Value, 1));
                // The volume is changed and changed back to force a recalculation. The identical
                // text shows that the round trip through units does not alter the result.
                f.Set("ud_Volume", 2);
                f.Set("ud_Volume", 1);
                Assert.Equal(volume, f.Text("tbox_VaporVolume"));
            }
        }

        [Fact]
        public void AdvisesWhenTheInletIsNearTheBoilingPoint()
        {
            using (CalcForm f = new CalcForm(true))
            {
                f.Choose("cb_solvent", "Water");
                f.Choose("cb_liner", "4 mm ID straight");
                f.Set("ud_Volume", 0.1);
                f.Set("ud_Temperature", 115);
                // The advisory shows at 115 °C and clears at 121 °C for water, so its threshold
                // lies between those temperatures.
                Assert.Equal(Resources.msg_BpAdvisory, f.Text("lbl_Capacity"));
                f.Set("ud_Temperature", 121);
                Assert.Equal("", f.Text("lbl_Capacity"));
            }
        }

        [Fact]
        public void SaysWhenNoSolventOrLinerIsChosen()
        {
            using (CalcForm f = new CalcForm(true))
            {
                // Stand-alone mode shows the logo and hides the add/remove buttons.
                Assert.True(f.Get<Panel>("panel_logo").Visible);
                Assert.False(f.Get<Panel>("panel_AddButtons").Visible);
                f.Set("ud_Volume", 1);
                // The missing solvent is reported first. Only after a solvent is chosen does the
                // missing liner message replace it.
                Assert.Equal(Resources.msg_NoSolventSelected, f.Text("lbl_Capacity"));
                f.Choose("cb_solvent", "Water");
                Assert.Equal(Resources.msg_NoLinerSelected, f.Text("lbl_Capacity"));
            }
        }
    }
}
