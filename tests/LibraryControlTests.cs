/*
 * Tests the library's controls through ExampleForm and through small forms built in place,
 * asserting on displayed text, back colours, raw values and grid cells. Each test shows its form
 * and pumps the message loop before asserting, so handles and bindings exist. Entries go through
 * the data binding or the grid's edit cycle, as a user's entry would. Tests that change the shared
 * pressure units put psi back afterwards, because Units.Notifier is shared by every test. A second
 * class checks QuantityProvider's per-control rules on bare text boxes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;
using UISharedExample;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library's controls as examples/UISharedExample joins them.
    /// </summary>
    public class LibraryControlTests
    {
        /// <summary>
        /// One DoEvents pass processes the messages queued by Show before a test reads control
        /// state.
        /// </summary>
        static ExampleForm Shown()
        {
            ExampleForm f = new ExampleForm();
            f.Show();
            Application.DoEvents();
            return f;
        }

        // What the user's entry does when the box is validated.
        static void Enter(TextBox box, string text)
        {
            box.Text = text;
            // WriteValue pushes the text to the bound value at once, without waiting for focus to
            // leave. The box needs the "Text" binding made by StartupBinding.
            box.DataBindings["Text"].WriteValue();
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches every descendant; indexing the first match throws IndexOutOfRangeException
            // when no control has that name.
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void OutOfRangeEntryIsMarkedAndTypedUnitsAreConverted()
        {
            using (ExampleForm f = Shown())
            {
                // The start value of 1e6 raw is shown in psi.
                Assert.Equal("14.504 psi", f.Pressure.Text);
                // The tooltip shows the raw range 0 to 2e6 converted to psi.
                Assert.Contains("0 <= psi <= 29.00755", f.Provider.Tools.GetToolTip(f.Pressure));
                ManualResetEvent changed = new ManualResetEvent(false);
                // An event is used so the test can wait, with a two-second limit, for StateChanged
                // even if it is raised after WriteValue returns.
                f.Provider.StateChanged += (s, e) => changed.Set();

                // 50 psi is above the 29.00755 psi maximum. Over-range entries are allowed, so the
                // value is stored as 50 / MicroBarToPsi raw and the box takes the alarm colour.
                Enter(f.Pressure, "50");
                Assert.Equal(QuantityProvider.AlarmColor, f.Pressure.BackColor);
                Assert.Equal(50 / Units.MicroBarToPsi, f.Provider.GetRawValue(f.Pressure), 3);
                Assert.True(changed.WaitOne(2000));

                // Still out of range, then back in: the normal colour returns.
                Enter(f.Pressure, "40");
                // The entry carries its own unit, so "1.5 bar" becomes 1.5e6 raw even though psi
                // is displayed. That is inside 0 to 2e6, so the alarm colour goes.
                Enter(f.Pressure, "1.5 bar");
                Assert.Equal(1.5e6, f.Provider.GetRawValue(f.Pressure), 6);
                Assert.NotEqual(QuantityProvider.AlarmColor, f.Pressure.BackColor);
            }
        }

        [Fact]
        public void UnitsSwitchShowsProvidedValuesInTheNewUnits()
        {
            using (ExampleForm f = Shown())
            {
                try
                {
                    // Setting SelectedItem fires the form's handler, which sets the shared units.
                    // The same 1e6 raw then reads "1 bar", and "100 kPa" after the next switch.
                    f.PressureUnits.SelectedItem = Units.EPressureUnits.BAR;
                    Assert.Equal("1 bar", f.Pressure.Text);
                    f.PressureUnits.SelectedItem = Units.EPressureUnits.KPA;
                    Assert.Equal("100 kPa", f.Pressure.Text);
                    // The oven temperature text does not change with the pressure unit.
                    Assert.Equal("50 C", f.Oven.SetpointTextBox.Text);
                }
                finally
                {
                    // Restored in finally so that later tests, which expect psi text, still pass
                    // after a failed assert.
                    Units.Notifier.CurrentUnits = Units.EPressureUnits.PSI;
                }
            }
        }

        [Fact]
        public void SetpointAndActualShowsBothAndTurnsOff()
        {
            using (ExampleForm f = Shown())
            {
                Assert.Equal("50 C", f.Oven.SetpointTextBox.Text);
                Assert.Equal(48.5, f.Oven.Actual);
                Assert.Equal("Setpoint", f.Oven.SetpointHeader.Text);
                int switched = 0;
                // Counts SetpointOnOff events so the test can check that one uncheck raises
                // exactly one event.
                f.Oven.SetpointOnOff += (s, e) => switched++;

                // The control's own checkbox is found by name and unchecked as a user would. The
                // test expects the setpoint box hidden, the "zone off" label shown and one event.
                Find<CheckBox>(f.Oven, "chkLeftSetpointText").Checked = false;
                Assert.False(f.Oven.SetpointTurnedOn);
                Assert.False(f.Oven.SetpointTextBox.Visible);
                Assert.True(Find<Label>(f.Oven, "lblSetpointZoneOff").Visible);
                Assert.Equal(1, switched);

                // With no checkbox left to turn it on, the setpoint zone is on again.
                f.Oven.CanTurnOff = false;
                Assert.True(f.Oven.SetpointTurnedOn);
                Assert.True(f.Oven.SetpointTextBox.Visible);
            }
        }

        [Fact]
        public void RampTableTimesEachRowAndShowsTheLimit()
        {
            using (ExampleForm f = Shown())
            {
                // RunTimes is a column, and its DataGridView is the ramp grid. Row 0 is the
                // initial hold and row 1 the first ramp: 1, then 1 + (200 - 50) / 10 + 2 = 18.
                DataGridView grid = f.Ramp.RunTimes.DataGridView;
                Assert.Equal(1.0, grid[f.Ramp.RunTimes.Index, 0].Value);
                Assert.Equal(18.0, grid[f.Ramp.RunTimes.Index, 1].Value);
                // The program read back totals the same 18 minutes as the last row.
                Assert.Equal(18.0, f.Ramp.ReadRamps().TotalRampTime(), 9);
                Label message = Find<Label>(f.Ramp, "lblRampMessage");
                // The limit message stays hidden while the program is within the maximum run time.
                Assert.False(message.Visible);

                // At a rate of 0.1, going from 50 to 200 takes 1500 minutes. The row's time is
                // expected to be capped at RampProgram.MaxRunTime, with the limit message shown.
                f.Ramp.SetRamps(new RampProgram { InitialValue = 50,
                    Ramp = new[] { new RampLine { Rate = 0.1, Next = 200 } } }, 5);
                Assert.Equal(RampProgram.MaxRunTime, grid[f.Ramp.RunTimes.Index, 1].Value);
                Assert.True(message.Visible);
                Assert.Equal(i18N.RampMsgLimitedToRunTimeMax, message.Text);
            }
        }

        [Fact]
        public void RampTableDropsRampsAfterAZeroRate()
        {
            using (ExampleForm f = Shown())
            {
                // Ramp 1 takes (100 - 50) / 10 = 5 minutes, which with the initial hold of 2 makes
                // 7. The second line's zero rate ends the program, so only one ramp is read back,
                // and its hold of 5 is not counted.
                f.Ramp.SetRamps(new RampProgram { InitialValue = 50, InitialHoldTime = 2,
                    Ramp = new[] {
                        new RampLine { Rate = 10, Next = 100 },
                        new RampLine { Rate = 0, Next = 300, HoldTime = 5 } } }, 5);
                RampProgram read = f.Ramp.ReadRamps();
                Assert.Single(read.Ramp);
                Assert.Equal(7.0, read.TotalRampTime(), 9);
                Assert.Equal("Ramp 1", f.Ramp.RunTimes.DataGridView.Rows[1].HeaderCell.Value);
            }
        }

        // A user's entry in a grid cell, committed as the grid commits it.
        static void TypeInto(DataGridView grid, int column, int row, string text)
        {
            // Making the cell current and opening its editor with text selected lets the typed
            // text replace the old value.
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // Marking the cell dirty makes EndEdit commit the editor's text through the grid's
            // normal parse path.
            grid.NotifyCurrentCellDirty(true);
            grid.EndEdit();
        }

        [Fact]
        public void RampTypedIntoTheNewRowIsTimed()
        {
            using (ExampleForm f = Shown())
            {
                DataGridView grid = f.Ramp.RunTimes.DataGridView;
                // Row 2 is the grid's new row, so the rate, value and hold typed there form a
                // second ramp.
                TypeInto(grid, f.Ramp.Rates.Index, 2, "20");
                TypeInto(grid, f.Ramp.Values.Index, 2, "300");
                TypeInto(grid, f.Ramp.HoldTimes.Index, 2, "1");
                // Moving the current cell to another row ends the row edit, and the grid commits
                // the new row. The test then expects "Ramp 2", a run time of 18 + (300 - 200) / 20
                // + 1 = 24, and a fresh new row at index 3.
                grid.CurrentCell = grid[f.Ramp.HoldTimes.Index, 0];

                Assert.Equal("Ramp 2", grid.Rows[2].HeaderCell.Value);
                Assert.Equal(24.0, grid[f.Ramp.RunTimes.Index, 2].Value);
                Assert.True(grid.Rows[3].IsNewRow);
            }
        }

        [Fact]
        public void ProgramSetInLoadIsTimed()
        {
            Exception thrown = null;
            // Exceptions thrown in the Load handler can be routed to Application.ThreadException
            // instead of failing the test, so they are recorded here and checked with Assert.Null.
            ThreadExceptionEventHandler record = (s, e) => thrown = e.Exception;
            Application.ThreadException += record;
            try
            {
                using (Form f = new Form())
                using (QuantityProvider provider = new QuantityProvider(new Container()))
                {
                    RampTable ramp = new RampTable();
                    provider.SetUnitsType(ramp, UnitsTypes.Temperature);
                    // The range is in raw temperature units.
                    ramp.SetValueRange(-80, 450);
                    f.Controls.Add(ramp);
                    provider.StartupBinding();
                    // The program is set in Form.Load, so it arrives during Show, after
                    // StartupBinding. The same times as in ExampleForm are expected.
                    f.Load += (s, e) => ramp.SetRamps(new RampProgram { InitialValue = 50, InitialHoldTime = 1,
                        Ramp = new[] { new RampLine { Rate = 10, Next = 200, HoldTime = 2 } } }, 5);
                    f.Show();
                    Application.DoEvents();
                    DataGridView grid = ramp.RunTimes.DataGridView;

                    Assert.Null(thrown);
                    Assert.Equal(1.0, grid[ramp.RunTimes.Index, 0].Value);
                    Assert.Equal(18.0, grid[ramp.RunTimes.Index, 1].Value);
                    Assert.True(grid.Rows[2].IsNewRow);
                    Assert.Equal(18.0, ramp.GetRamps().TotalRampTime(), 9);
                }
            }
            finally
            {
                // ThreadException is static, so the handler is removed even when an assert fails.
                Application.ThreadException -= record;
            }
        }

        [Fact]
        public void PressureTypedIntoTheGridIsStoredInRawUnits()
        {
            using (Form f = new Form())
            using (QuantityProvider provider = new QuantityProvider(new Container()))
            {
                RampTable ramp = new RampTable();
                provider.SetUnitsType(ramp, UnitsTypes.Pressure);
                ramp.SetValueRange(0, 7e6);
                f.Controls.Add(ramp);
                provider.StartupBinding();
                // Raw pressure values are used: 1e6 start, a rate of 1e5 and a target of 2e6.
                RampProgram program = new RampProgram { InitialValue = 1e6, InitialHoldTime = 1,
                    Ramp = new[] { new RampLine { Rate = 1e5, Next = 2e6, HoldTime = 1 } } };
                ramp.SetRamps(program, 5);
                f.Show();
                Application.DoEvents();
                DataGridView grid = ramp.Values.DataGridView;

                // "20" is read in the current display unit, psi, so Next is stored as 20 /
                // MicroBarToPsi raw while the cell still formats as "20". This relies on the other
                // tests putting psi back.
                TypeInto(grid, ramp.Values.Index, 1, "20");
                grid.CurrentCell = grid[ramp.HoldTimes.Index, 0];
                Assert.Equal(20 / Units.MicroBarToPsi, ramp.GetRamps().Ramp[0].Next, 3);
                Assert.Equal("20", grid[ramp.Values.Index, 1].FormattedValue);
            }
        }

        static void WhenShown<T>(Action<T> action) where T : Form
        {
            // Registered before the blocking DialogBox.Show call, so that the action can run on
            // the dialog once it opens.
            Modal.WhenOpen(form => form is T, form => action((T)form));
        }

        [Fact]
        public void DialogBoxReturnsThePressedButton()
        {
            // Clicking "No" returns its index, 1. With default 2, the AcceptButton returns 2.
            // Closing with no button returns -1, even for a null button list.
            WhenShown<DialogBox>(d => d.Controls.Find("btnpanel", true)[0].Controls.OfType<Button>().Single(b => b.Text == "No").PerformClick());
            Assert.Equal(1, DialogBox.Show("Keep?", "Dialog", new[] { "Yes", "No", "Cancel" }, 2));

            WhenShown<DialogBox>(d => ((Button)d.AcceptButton).PerformClick());
            Assert.Equal(2, DialogBox.Show("Keep?", "Dialog", new[] { "Yes", "No", "Cancel" }, 2));

            WhenShown<DialogBox>(d => d.Close());
            Assert.Equal(-1, DialogBox.Show("Keep?", "Dialog", null, 0));
        }

        [Fact]
        public void DisplaysShowAddedLines()
        {
            using (ExampleForm f = Shown())
            {
                // Each window takes its lines through AddLine and is closed inside the using
                // block, before the owner form is disposed.
                Display display = Display.Start(f, "Display");
                display.AddLine("first line");
                Assert.Contains("first line", Find<TextBox>(display, "txtDisplay").Text);
                display.Close();

                DisplayRtf rtf = DisplayRtf.Start(f, "Display RTF");
                rtf.AddLine("a\tb");
                // The rich text window keeps the tab character in its plain Text.
                Assert.Contains("a\tb", Find<RichTextBox>(rtf, "txtDisplayRtf").Text);
                rtf.Close();
            }
        }
    }

    /// <summary>
    /// Checks QuantityProvider's per-control rules on text boxes in a bare form, without
    /// ExampleForm.
    /// </summary>
    public class QuantityProviderRuleTests
    {
        static TextBox Provided(QuantityProvider qp, Form form, UnitsTypes units)
        {
            // Puts the box on the form before its units type is set. The caller sets range and
            // flags before StartupBinding.
            TextBox box = new TextBox();
            form.Controls.Add(box);
            qp.SetUnitsType(box, units);
            return box;
        }

        [Fact]
        public void AllowZeroAllowEmptyAndProhibitDecimal()
        {
            using (Form form = new Form())
            using (QuantityProvider qp = new QuantityProvider())
            {
                TextBox zero = Provided(qp, form, UnitsTypes.Temperature);
                TextBox empty = Provided(qp, form, UnitsTypes.Temperature);
                TextBox whole = Provided(qp, form, UnitsTypes.Temperature);
                qp.SetRange(zero, 50, 100);
                qp.SetAllowOverRange(zero, true);
                qp.SetAllowEmpty(empty, true);
                qp.SetProhibitDecimal(whole, true);
                qp.StartupBinding();
                form.Show();
                Application.DoEvents();

                // 0 is below the minimum of 50 and is marked even though over-range entries are
                // allowed. After SetAllowZero, the same entry is accepted.
                zero.Text = "0";
                zero.DataBindings["Text"].WriteValue();
                Assert.Equal(QuantityProvider.AlarmColor, zero.BackColor);
                qp.SetAllowZero(zero, true);
                zero.Text = "0";
                zero.DataBindings["Text"].WriteValue();
                Assert.NotEqual(QuantityProvider.AlarmColor, zero.BackColor);

                // With empty entries allowed, a cleared box stores NaN and shows the empty prompt.
                empty.Text = "";
                empty.DataBindings["Text"].WriteValue();
                Assert.True(double.IsNaN(qp.GetRawValue(empty)));
                Assert.Equal(i18N.EMPTY_PROMPT, empty.Text);

                // ProhibitDecimal rounds 2.6 to 3.
                qp.SetRawValue(whole, 2.6);
                Assert.Equal(3.0, qp.GetRawValue(whole));
            }
        }

        [Fact]
        public void UnknownTypedUnitsAreRejected()
        {
            using (Form form = new Form())
            using (QuantityProvider qp = new QuantityProvider())
            {
                TextBox box = Provided(qp, form, UnitsTypes.Time);
                TextBox other = new TextBox { Top = 40 };
                form.Controls.Add(other);
                qp.StartupBinding();
                form.Show();
                Application.DoEvents();
                // Each entry is committed by moving focus away and pumping messages. "90 s"
                // becomes 1.5 raw minutes. The unknown "3 weeks" leaves the raw value at 1.5 and
                // the text as typed.
                foreach (string entry in new[] { "90 s", "3 weeks" })
                {
                    box.Focus();
                    box.Text = entry;
                    other.Focus();
                    Application.DoEvents();
                }
                Assert.Equal(1.5, qp.GetRawValue(box), 9);
                Assert.Equal("3 weeks", box.Text);
            }
        }
    }
}
