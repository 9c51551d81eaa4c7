/*
 * Tests library pieces that need no form. These are Units conversion and the shared pressure-units
 * notifier, QPInfo range rules, and RampProgram time totals. They also cover FlowEngine column
 * calculations and helper utilities for comparison, XML, enum names and parsing. Tests that change
 * Units.Notifier.CurrentUnits put the earlier value back in finally, because the notifier is
 * shared. Expected numbers are worked out from each test's inputs.
 */
using System;
using Agilent.Analytical.UIShared;
using Xunit;

namespace Tests
{
    public class UnitsTests
    {
        [Fact]
        public void PressureUnitsSwitchChangesEveryDisplay()
        {
            // The old unit is saved, so finally restores whatever the process had rather than
            // assuming psi.
            Units.EPressureUnits old = Units.Notifier.CurrentUnits;
            string changed = null;
            System.ComponentModel.PropertyChangedEventHandler h = (s, e) => changed = e.PropertyName;
            Units.Notifier.PropertyChanged += h;
            try
            {
                Units.Notifier.CurrentUnits = Units.EPressureUnits.BAR;
                // Setting CurrentUnits raises PropertyChanged under the name "PressureUnits".
                Assert.Equal("PressureUnits", changed);
                Assert.Equal("bar", Units.DisplayUnits(UnitsTypes.Pressure));
                // Raw pressure is in microbar: 2e6 is 2 bar, or 200 kPa. The rate unit adds
                // "/min".
                Assert.Equal(2.0, Units.RawToDisplay(2e6, UnitsTypes.Pressure), 9);
                Assert.Equal("2 bar", Units.RawToFormat(2e6, UnitsTypes.Pressure, true));
                Units.Notifier.CurrentUnits = Units.EPressureUnits.KPA;
                Assert.Equal("200 kPa", Units.RawToFormat(2e6, UnitsTypes.Pressure, true));
                Assert.Equal("kPa/min", Units.DisplayUnits(UnitsTypes.RateOfPressure));
            }
            finally
            {
                Units.Notifier.PropertyChanged -= h;
                Units.Notifier.CurrentUnits = old;
            }
        }

        [Theory]
        [InlineData("bar", 2.0, 2e6)]
        [InlineData("KPA", 200.0, 2e6)]
        [InlineData("psi", 14.503773773, 1e6)]
        public void ConvertUnitsTurnsEachPressureUnitIntoMicrobar(string units, double value, double raw)
        {
            // ConvertUnits turns a value in the named unit into raw microbar in place, returning
            // true for a known unit. "KPA" shows that case is ignored. 14.503773773 psi is about
            // 1e6, and precision 0 compares whole microbars.
            QPInfo info = new QPInfo();
            info.SetupField(UnitsTypes.Pressure);
            Assert.True(Units.ConvertUnits(ref value, units, info));
            Assert.Equal(raw, value, 0);
        }

        [Fact]
        public void ConvertUnitsRejectsUnknownUnits()
        {
            QPInfo pressure = new QPInfo();
            pressure.SetupField(UnitsTypes.Pressure);
            double d = 1.0;
            // An unknown unit returns false, but the value is still divided by the current
            // DisplayMultiplier, as if it were in the displayed unit.
            Assert.False(Units.ConvertUnits(ref d, "atm", pressure));
            Assert.Equal(1.0 / Units.Notifier.DisplayMultiplier, d, 6);

            QPInfo time = new QPInfo();
            time.SetupField(UnitsTypes.Time);
            double t = 90;
            // Raw time is in minutes, so 90 s becomes 1.5.
            Assert.True(Units.ConvertUnits(ref t, "s", time));
            Assert.Equal(1.5, t, 9);
            Assert.False(Units.ConvertUnits(ref t, "fortnight", time));

            QPInfo volume = new QPInfo();
            volume.SetupField(UnitsTypes.Volume);
            double v = 50;
            // A volume given in "%" is accepted unchanged.
            Assert.True(Units.ConvertUnits(ref v, "%", volume));
            Assert.Equal(50.0, v, 9);
        }

        [Fact]
        public void PressureUnitsRejectsAnUndefinedValue()
        {
            // An undefined enum value is refused with InvalidEnumArgumentException. PU maps an
            // unknown name to -1, and -1 back to "???".
            Assert.Throws<System.ComponentModel.InvalidEnumArgumentException>(
                () => Units.Notifier.CurrentUnits = (Units.EPressureUnits)7);
            Assert.Equal((Units.EPressureUnits)(-1), Units.PU("atm"));
            Assert.Equal("???", Units.PU((Units.EPressureUnits)(-1)));
        }

        [Fact]
        public void QPInfoRangeHonoursAllowZeroAndAllowEmpty()
        {
            // With a minimum of 50, 0 is out of range until AllowZero is set. 401 is above the
            // temperature field's maximum. NaN is out of range until AllowEmpty is set, and then
            // it formats as EmptyPrompt.
            QPInfo info = new QPInfo();
            info.SetupField(UnitsTypes.Temperature);
            info.MinValue = 50;
            info.RawValue = 0;
            Assert.False(info.IsInRange);
            info.AllowZero = true;
            info.RawValue = 0;
            Assert.True(info.IsInRange);
            info.RawValue = 401;
            Assert.False(info.IsInRange);
            info.RawValue = double.NaN;
            Assert.False(info.IsInRange);
            info.AllowEmpty = true;
            info.RawValue = double.NaN;
            Assert.True(info.IsInRange);
            Assert.Equal(info.EmptyPrompt, info.FormatDisplay(true));
        }
    }

    public class RampProgramTests
    {
        [Fact]
        public void TotalRampTimeAddsHoldsAndRampSegments()
        {
            RampProgram rp = new RampProgram();
            rp.InitialValue = 50;
            rp.InitialHoldTime = 1;
            rp.Ramp = new[] {
                new RampLine { Rate = 10, Next = 200, HoldTime = 2 },
                new RampLine { Rate = 5, Next = 150, HoldTime = 0 } };
            // The total is the hold of 1, plus (200 - 50) / 10 = 15, plus the hold of 2, plus (200
            // - 150) / 5 = 10, so a falling ramp counts its size. That makes 28.
            Assert.Equal(1 + 15 + 2 + 10, rp.TotalRampTime(), 9);
        }

        [Fact]
        public void TotalRampTimeStopsAtZeroRateAndIsCapped()
        {
            RampProgram rp = new RampProgram();
            rp.InitialValue = 50;
            rp.Ramp = new[] {
                new RampLine { Rate = 10, Next = 100, HoldTime = 0 },
                new RampLine { Rate = 0, Next = 300, HoldTime = 5 },
                new RampLine { Rate = 10, Next = 400, HoldTime = 5 } };
            // 50 to 100 at 10 takes 5 minutes. The zero rate ends the program, so its hold and the
            // later ramp are not counted. The static overload gives the same result.
            Assert.Equal(5.0, RampProgram.TotalRampTime(rp), 9);

            rp.Ramp = null;
            rp.InitialHoldTime = 2000;
            // With no ramps, only the 2000-minute hold counts, and the total is capped at
            // MaxRunTime.
            Assert.Equal(RampProgram.MaxRunTime, rp.TotalRampTime());
        }
    }

    public class FlowEngineTests
    {
        // 30 m x 0.25 mm x 0.25 um at 100 C, helium, 1 bar gauge inlet to atmosphere.
        const double L = 30, D = 250e-6, t = 0.25e-6, T = 100, Pin = 1e6;

        [Fact]
        public void ColumnFlowAndPressureAreInverse()
        {
            // The flow from Pin to an outlet of 0 must be plausible, between 0.5 and 5. Each
            // inverse function gives its input back: pressure to whole units, pressure from
            // velocity in thousands, and length to three places.
            double flow = FlowEngine.ColumnFlow(Pin, 0, T, L, D, t, GasType.He);
            Assert.InRange(flow, 0.5, 5);
            Assert.Equal(Pin, FlowEngine.ColumnPressure(flow, 0, T, L, D, t, GasType.He), 0);
            double v = FlowEngine.ColumnVelocity(Pin, 0, T, L, D, t, GasType.He);
            Assert.Equal(Pin / 1000, FlowEngine.PressureFromVelocity(v, 0, T, L, D, t, GasType.He) / 1000, 0);
            double holdup = FlowEngine.ColumnHoldup(Pin, 0, T, L, D, t, GasType.He);
            Assert.Equal(L, FlowEngine.LengthFromHoldup(Pin, 0, T, holdup, D, t, GasType.He), 3);
            Assert.Equal(L, FlowEngine.LengthFromFlow(Pin, 0, T, flow, D, t, GasType.He), 3);

            // Calibrating the length from a flow gives the length back, and the diameter at that
            // length gives the diameter back.
            double calL, calD;
            // LFROMF gives the length from the flow. DFROMF is then given that length and gives
            // the diameter back.
            Assert.True(FlowEngine.CalibrateColumn(out calL, out calD, Pin, 0, T, L, D, t, GasType.He, FlowEngine.PNTP, flow, 0, FlowEngine.CalibrationMode.LFROMF));
            Assert.Equal(L, calL, 3);
            Assert.True(FlowEngine.CalibrateColumn(out calL, out calD, Pin, 0, T, calL, D, t, GasType.He, FlowEngine.PNTP, flow, 0, FlowEngine.CalibrationMode.DFROMF));
            Assert.Equal(D, calD, 12);

            // Two halves in series carry the flow of the whole column.
            double[] pressures, velocities;
            double totalHoldup;
            // A COPP describes one column segment. Two half-length segments in series must carry
            // the flow of one full-length segment.
            FlowEngine.COPP half = new FlowEngine.COPP(T, L / 2, D, t, GasType.He);
            double whole = FlowEngine.NewCompoundColumnFlow(Pin, 0, GasType.He,
                new[] { new FlowEngine.COPP(T, L, D, t, GasType.He) }, out pressures, out velocities, out totalHoldup);
            Assert.Equal(whole, FlowEngine.NewCompoundColumnFlow(Pin, 0, GasType.He, new[] { half, half },
                out pressures, out velocities, out totalHoldup), 9);
        }

        [Fact]
        public void ShortColumnAndZeroHoldupGiveNoFlowAndInfiniteVelocity()
        {
            // A zero length gives no flow, and a zero holdup gives infinite velocity. A bore only
            // twice the film thickness gives a pressure of 0.
            Assert.Equal(0.0, FlowEngine.ColumnFlow(Pin, 0, T, 0, D, t, GasType.He));
            Assert.Equal(double.PositiveInfinity, FlowEngine.ColumnVelocity(L, 0.0));
            Assert.Equal(0.0, FlowEngine.ColumnPressure(1, 0, T, L, 2 * t, t, GasType.He));
        }

        [Fact]
        public void PhaseRatioAndFilmAreInverse()
        {
            // For 250 um and 0.25 um the phase ratio falls between 240 and 260, and
            // FilmGivenPhase_Ratio gives the film back.
            double beta = FlowEngine.Phase_Ratio(D, t);
            Assert.InRange(beta, 240, 260);
            Assert.Equal(t, FlowEngine.FilmGivenPhase_Ratio(D, beta), 12);
        }
    }

    public class UtilityTests
    {
        public class Sample
        {
            public string Name;
            public double Value { get; set; }
        }

        [Fact]
        public void AreEqualComparesPublicMembers()
        {
            // AreEqual compares public fields and properties, and its out string names the member
            // that differs. For plain decimals, the string holds the differing value.
            Sample a = new Sample { Name = "x", Value = 1 };
            Assert.True(Utility.AreEqual(a, new Sample { Name = "x", Value = 1 }));
            string why;
            Assert.False(Utility.AreEqual(a, new Sample { Name = "x", Value = 2 }, out why));
            Assert.Contains("Value", why);
            Assert.False(Utility.AreEqual(1.5m, 2.5m, out why));
            Assert.Contains("2.5", why);
        }

        [Fact]
        public void XmlRoundTripKeepsValues()
        {
            Sample a = new Sample { Name = "n", Value = 2.5 };
            // The round trip through PutToXml and GetFromXml keeps both the field and the
            // property. Empty input still yields an object.
            Sample b = Utility.GetFromXml<Sample>(Utility.PutToXml(a));
            Assert.Equal("n", b.Name);
            Assert.Equal(2.5, b.Value);
            Assert.NotNull(Utility.GetFromXml<Sample>(""));
        }

        [Fact]
        public void EnumNamesComeFromTheLibraryStrings()
        {
            // Display names come from the library's strings. Match finds "PSI" regardless of case.
            // GasType.He displays with angle brackets.
            i18NEnum<Units.EPressureUnits> units = new i18NEnum<Units.EPressureUnits>();
            Assert.Equal("kPa", units.Display(Units.EPressureUnits.KPA));
            Assert.Equal(Units.EPressureUnits.PSI, units.Match("PSI"));
            Assert.Equal("bar", new WrapEnum<Units.EPressureUnits>(Units.EPressureUnits.BAR).ToString());
            Assert.Equal("<He>", new i18NEnum<GasType>().Display(GasType.He));
            Assert.Equal(2.0, Pneumatics.HoldupVelocity(25, 30), 12);
        }

        [Fact]
        public void TryParseDefaultFallsBack()
        {
            // The fallback is returned when parsing fails, and the result takes the fallback's
            // type.
            Assert.Equal(3.0, Utility.TryParseDefault("abc", 3.0));
            Assert.Equal(7, Utility.TryParseDefault("7", 1));
        }
    }
}
