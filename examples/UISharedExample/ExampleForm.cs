/*
 * Builds one form whose pressure box, oven setpoint control and ramp table all take their units
 * and ranges from a single QuantityProvider, with a units list and three buttons that open the
 * library's dialog and display windows. The provider settings are made first. StartupBinding runs
 * only after Controls.AddRange has put every provided control on the form, and the ramp program is
 * loaded after that. The units list writes the chosen pressure units into the shared
 * Units.Notifier, so every provided value is shown again in those units. The tests build this form
 * and read its public fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;

namespace UISharedExample
{
    /// <summary>
    /// One form that joins the library's controls the way an application does: a QuantityProvider
    /// gives a TextBox, a SetpointAndActual and an oven RampTable their units and ranges.
    /// </summary>
    public class ExampleForm : Form
    {
        /// <summary>
        /// Public read-only fields let the tests reach the provider and each control directly.
        /// </summary>
        public readonly QuantityProvider Provider;
        public readonly TextBox Pressure = new TextBox { Location = new Point(120, 12), Width = 120 };
        public readonly SetpointAndActual Oven = new SetpointAndActual { Location = new Point(12, 44) };
        public readonly RampTable Ramp = new RampTable { Location = new Point(12, 100) };
        public readonly ComboBox PressureUnits = new ComboBox { Location = new Point(260, 12), DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Handed to the QuantityProvider and ErrorProvider constructors, and disposed with the
        /// form in Dispose.
        /// </summary>
        readonly IContainer components = new Container();

        public ExampleForm()
        {
            Text = "UIShared example";
            ClientSize = new Size(460, 350);
            Provider = new QuantityProvider(components);
            Provider.Errors = new ErrorProvider(components);

            Provider.SetUnitsType(Pressure, UnitsTypes.Pressure);
            // The range is in raw units: 0 to 2e6 raw is 0 to 2 bar, which the tests see in the
            // tooltip as 0 to 29.00755 psi.
            Provider.SetRange(Pressure, 0, 2e6);
            // An entry above the range is kept and painted in the alarm colour rather than
            // refused, as the out-of-range test expects.
            Provider.SetAllowOverRange(Pressure, true);
            // 1e6 raw is 1 bar, shown as "14.504 psi" while psi is the current unit.
            Provider.SetRawValue(Pressure, 1e6);
            Provider.SetUnitsType(Oven, UnitsTypes.Temperature);
            Provider.SetUnitsType(Ramp, UnitsTypes.Temperature);
            Oven.HeaderSetpointText = "Setpoint";
            Oven.HeaderActualText = "Actual";
            Oven.SetpointText = "Oven";
            Oven.CanTurnOff = true;
            Oven.SetpointTurnedOn = true;
            Oven.Setpoint = 50;
            Oven.Actual = 48.5;

            PressureUnits.Items.AddRange(new object[] { Units.EPressureUnits.BAR, Units.EPressureUnits.KPA, Units.EPressureUnits.PSI });
            // The selection is made before the handler below is attached, so this first selection
            // writes nothing back.
            PressureUnits.SelectedItem = Units.Notifier.CurrentUnits;
            // Units.Notifier is static, so this one choice changes the pressure display of every
            // provided control in the process.
            PressureUnits.SelectedIndexChanged += (s, e) => Units.Notifier.CurrentUnits = (Units.EPressureUnits)PressureUnits.SelectedItem;

            Button dialog = new Button { Text = "Dialog", Location = new Point(12, 310) };
            // The title shows the index of the pressed button; the tests see -1 when the dialog is
            // closed without a button.
            dialog.Click += (s, e) => Text = "Pressed " + DialogBox.Show("Keep the changes?", "Dialog", new[] { "Yes", "No", "Cancel" }, 0);
            Button display = new Button { Text = "Display", Location = new Point(100, 310) };
            display.Click += (s, e) => Display.Start(this, "Display").AddLine("Oven setpoint " + Oven.Setpoint);
            Button rtf = new Button { Text = "Display RTF", Location = new Point(188, 310), Width = 90 };
            rtf.Click += (s, e) => DisplayRtf.Start(this, "Display RTF").AddLine("Pressure\t" + Pressure.Text);

            Controls.AddRange(new Control[] {
                new Label { Text = "Inlet pressure", Location = new Point(12, 15), Width = 100 },
                Pressure, PressureUnits, Oven, Ramp, dialog, display, rtf });
            // Runs once all provided controls are on the form.
            Provider.StartupBinding();
            // The program holds 50 for 1 minute, then rises to 200 at 10 per minute (15 minutes)
            // and holds for 2 minutes, so the tests expect run times of 1 and 18 for the two rows.
            Ramp.SetRamps(new RampProgram {
                InitialValue = 50, InitialHoldTime = 1, PostRunValue = 40,
                Ramp = new[] { new RampLine { Rate = 10, Next = 200, HoldTime = 2 } } }, 5);
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on explicit disposal, as the Form dispose pattern
            // requires.
            if (disposing)
                components.Dispose();
            base.Dispose(disposing);
        }

        [STAThread]
        static void Main()
        {
            Application.Run(new ExampleForm());
        }
    }
}
