using System;

namespace Agilent.Analytical.UIShared {
	public class FlowEngine {
		private const double TO_ML = 1.0e-3;
		private const double FLOWUNITS = 60.0E12;
		private const double VELUNITS = 100.0E6;
		private const double TIMEUNITS = 60.0E6;
		private const double TO_CM = 1.0e-4;
		private const double TO_M = 1.0e-2;
		private const double TO_SEC = 60.0;
		private const int ITERMAX = 20;
		private const double TOLERANCE = 0.0;
		protected FlowEngine() {
		}
		private struct IQVISCOSITY {
			public double n;
			public double r;
			public GasType gas;

			public IQVISCOSITY(double n, double r, GasType g) {
				this.n = n;
				this.r = r;
				this.gas = g;
			}
		}
		public static double TK = 273.15;	    //DON'T change these without a conscious effort to change with boss.
		public static double TNTP = 25.0 + TK; //("Normal Temperature Pressure")
		public static double PNTP = 1.01325E6; //101.325 kPa (!?)
		const double MIN_COLUMN_LENGTH = 1e-3;//m.		 

		public delegate double ViscosityCorrelation(double temperature, GasType gasType);
		public enum ViscositySelections { IQ, IQOHANA, OHANA };
		/// <summary>
		/// All flow formulas read the viscosity through this shared static, so changing
		/// ViscositySelection changes every later calculation in the process.
		/// </summary>
		public static ViscosityCorrelation Viscosity = IQViscosity; //A pointer to the old IQ viscosity formulation.
		private static ViscositySelections m_viscositySelection = ViscositySelections.IQ;
		public static ViscositySelections ViscositySelection {
			get {
				return m_viscositySelection;
			}
			set {
				m_viscositySelection = value;
				switch (m_viscositySelection) {
					case ViscositySelections.IQ:
						Viscosity = IQViscosity; //Pointer to the IQ viscosity formulation.
						break;
					case ViscositySelections.IQOHANA:
						Viscosity = OHIQViscosity; //Pointer to OHANA IQ viscosity formulation.
						break;
					case ViscositySelections.OHANA:
						Viscosity = OHViscosity; //Pointer to OHANA viscosity formulation.
						break;
					default:
						Viscosity = IQViscosity; //Default to the IQ viscosity formulation.
						break;
				}
			}
		}

		private static IQVISCOSITY[] vis = {
			  new IQVISCOSITY(0.68,  4.0426316, GasType.He),
			  new IQVISCOSITY(0.682, 1.8126488, GasType.H2),
			  new IQVISCOSITY(0.702, 3.2622356, GasType.N2),
			  new IQVISCOSITY(0.78,  2.640956,  GasType.Ar),
			  new IQVISCOSITY(0.82,  2.0644239, GasType.ArMe),
			  new IQVISCOSITY(0.74,  2.646415,  GasType.Air),
			  new IQVISCOSITY(0.739, 3.016918,  GasType.O2),
			  new IQVISCOSITY(0.7,   3.387568,  GasType.UNKNOWN) };//for UNKNOWN gas type

		private static double IQViscosity(double T, GasType gas) {
			for (int i = 0; i < vis.Length; i++) {
				if (vis[i].gas == gas) {
					// Power-law viscosity r*T^n in Kelvin. A gas missing from the table returns 0,
					// which later causes a division by zero.
					return vis[i].r * Math.Pow(T + TK, vis[i].n);
				}
			}
			return 0;
		}

		private static double OHIQViscosity(double oven_temp, GasType gas)
		{
			double temp = oven_temp + FlowEngine.TK; //Convert Celsius to Kelvin.
			double viscosity = 0; //Starting value for initialization.
			switch(gas)
			{
				case GasType.He:
					viscosity = 3.122773E-005 + (temp *(6.895108E-007 + (temp * (-6.20924E-010 + (temp * ( 5.580602E-013 + (temp * -2.219618E-016)))))));
					break;
				case GasType.H2:
					viscosity = 1.404125E-005 + (temp*(3.129024E-007 + (temp * (-2.804438E-010 + (temp * (2.518884E-013 + (temp * -1.001603E-016)))))));
					break;
				case GasType.N2:
					viscosity = 2.588612E-005 + (temp*(6.3369E-007 + (temp * (-5.404845E-010 + (temp * ( 4.822846E-013 + (temp * -1.912865E-016)))))));
					break;
				case GasType.Ar:
				case GasType.ArMe:
					viscosity = 2.183599E-005 + (temp*(8.048255E-007 + (temp * (-5.393655E-010 + (temp * ( 4.684067E-013 + (temp * -1.838751E-016)))))));
					break;
				case GasType.Air:
					viscosity = 2.168611E-005 + (temp*(6.41521E-007 + (temp * (-4.918736E-010 + (temp * ( 4.332895E-013 + (temp * -1.710053E-016)))))));
					break;
				case GasType.O2:
					viscosity = 2.478453E-005 + (temp*(7.293791E-007 + (temp * (-5.609402E-010 + (temp * ( 4.943015E-013 + (temp * -1.951106E-016)))))));
					break;
				default: //The Unknown gas type gets mapped to the IQOHANA N2 formula.
					viscosity = 2.588612E-005 + (temp*(6.3369E-007 + (temp * (-5.404845E-010 + (temp * ( 4.822846E-013 + (temp * -1.912865E-016)))))));
					break;
			}
			// The polynomials are in Kelvin. Scaling by 1e6 keeps them in the same units as
			// IQViscosity.
			return 1e6 * viscosity;
		}

		private static double OHViscosity(double oven_temp, GasType gas)
		{
			double temp = oven_temp + FlowEngine.TK; //Convert Celsius to Kelvin.
			double viscosity = 0; //Starting value for initialization.
			switch(gas)
			{
				case GasType.He:
					viscosity = 0.000025723489059520963 + (temp*(7.30341982014809E-07 + (temp*(-6.56569053901494E-10 + (temp*(5.489286117799873E-13 + (temp*-2.0240391822082316E-16)))))));
					break;
				case GasType.H2:
					viscosity = 0.000013937204032820325 + (temp*(3.2252259097855755E-07 + (temp*(-3.325875846461589E-10 + (temp*(3.762557284524676E-13 + (temp*-1.8584137299685522E-16)))))));
					break;
				case GasType.N2:
					viscosity = -0.0000035165109905155415 + (temp * (7.992521702958747E-07 + (temp*(-8.124808965749066E-10 + (temp*(6.405764846822611E-13 + (temp*-2.2501984861039704E-16)))))));
					break;
				case GasType.Ar:
				case GasType.ArMe:
					viscosity = -0.0000121714533209691800 + (temp * (1.0220510935766014E-06 + (temp*(-9.255370323809955E-10 + (temp*(6.540451149322363E-13 + (temp*-2.0385282513495804E-16)))))));
					break;
				case GasType.Air:
					viscosity = 0.000006225106626092245 + (temp * (7.08887779783842E-07 + (temp*(-3.8937410583751433E-10 + (temp*(-7.981302306494753E-15 + (temp*1.2447488093425412E-16)))))));
					break;
				case GasType.O2:
					viscosity = -0.000010253922444561128 + (temp * (9.570262024143351E-07 + (temp*(-9.904440602431349E-10 + (temp*(8.074295601547045E-13 + (temp*-2.9365211894688175E-16)))))));
					break;
				default: //The Unknown gas type gets mapped to the OHANA N2 formula.
					viscosity = -0.0000035165109905155415 + (temp * (7.992521702958747E-07 + (temp*(-8.124808965749066E-10 + (temp*(6.405764846822611E-13 + (temp*-2.2501984861039704E-16)))))));
					break;
			}
			return 1e6 * viscosity;
		}

		/// <summary>
		/// The Jones Dole correction for determining the Pressure a controller should be asked for given the desired actual Pressure.
		/// </summary>
		/// <param name="PGin">Gage Pressure In, the raw inlet pressure (desired) you would put a controller at.</param>
		/// <param name="PGout">Gage Pressure Out, or a fixed atmosphere/outlet pressure that you want to calibrate an actual pressure to.</param>
		/// <param name="Pamb">Absolute atmospheric pressure, another sort of fixed reference for calibration.</param>
		/// <returns>raw pressure to correct,note if PGout is negative, it uses -Pamb by default for a gage pressure.</returns>
		public static double jdp(double PGin, double PGout, double Pamb) {
			// A negative outlet gauge pressure is taken to mean vacuum, so it is clamped to an
			// absolute outlet of zero.
			if (PGout < 0) {
				PGout = -Pamb;
			}
			double rat = (PGout + Pamb) / (PGin + Pamb);
			// The pressure drop scaled by 1 + r/(1+r+r²), where r is the outlet/inlet absolute
			// ratio. For example r = 1 gives a factor of 4/3, and r = 0 gives 1.
			return (1 + rat / (1 + rat + rat * rat)) * (PGin - PGout);
		}

		/// <summary>
		/// Answers the question -> How fast is my carrier gas traveling.
		/// Given the current state of the setup, return to me its velocity as a function of those things.
		/// </summary>
		/// <param name="PGin">Gage Pressure In</param>
		/// <param name="PGout">Gage Pressure Out</param>
		/// <param name="T">Temperature of the column (assuming gas temperature is equal to the column temperature).</param>
		/// <param name="L">Length of the column.</param>
		/// <param name="D">Diameter of the column.</param>
		/// <param name="t">Thickness of the coating.</param>
		/// <param name="gas">The type of carrier gas.</param>
		/// <returns>The speed of the carrier gas through a column.</returns>
		public static double ColumnVelocity(double PGin, double PGout, double T, double L, double D, double t, GasType gas)
		{
			if (L < MIN_COLUMN_LENGTH)
			{
				return 0.0;
			}
			double p1 = PNTP + PGin;
			double p2 = PNTP + PGout;
			// The ratio is always 1 or below, whichever end is higher, so reversed flow uses the
			// same correction and the sign comes from p1 - p2.
			double t6 = (p1 < p2) ? p1 / p2 : p2 / p1;
			double velo;

			// Viscosity factor
			double visFactor = 1.0 + t6 * (1.0 + t6);
			// Equals (1+2r+r²)/(1+r+r²) for ratio r.
			visFactor = (visFactor + t6) / visFactor;

			// The bore is the outer diameter less the film on both walls. It is clamped at zero so
			// thick films give zero velocity, not a reversed sign from squaring.
			double substitute = D - (t + t); // Internal diameter
			if (substitute < 0)
			{
				substitute = 0;
			}

			velo = 2.34375E6 * (p1 - p2) * (substitute * substitute) * visFactor / L / Viscosity(T, gas);
			return velo;
		}
		/// <summary>
		/// Answers the question -> How fast is my carrier gas traveling.
		/// Given the column length and the holdup time, return to me its average velocity.
		/// </summary>
		/// <param name="L">Length of the column.</param>
		/// <param name="holdup">Holdup time of the column.</param>
		/// <returns>The speed of the carrier gas through a column.</returns>
		public static double ColumnVelocity(double L, double holdup) {
			if (holdup == 0.0) { //A zero holdup time means an infinite velocity.
				return double.PositiveInfinity;
		}
			return L / TO_M / holdup / TO_SEC;
		}
		/// <summary>
		/// A simplification function to limit procedure calls.
		/// </summary>
		/// <param name="PGin">Gage Pressure In</param>
		/// <param name="PGout">Gage Pressure Out</param>
		/// <param name="lpcopp">Column Operating Parameters (a struct of the following: 
		/// Temperature (Celsius), Length (Meters), Diameter (Meters), Coating Thickness (Meters)) </param>
		/// <returns>The speed of the carrier gas through a column.</returns>
		public static double ColumnVelocity(double PGin, double PGout, COPP lpcopp) {
			return ColumnVelocity(PGin, PGout, lpcopp.T, lpcopp.L, lpcopp.D, lpcopp.t, lpcopp.gas);
		}
		/// <summary>
		/// Answers the question -> How long does the carrier gas take to travel through the column.
		/// Given the current state of the setup, return to me its holdup time.
		/// </summary>
		/// <param name="PGin">Gage Pressure In</param>
		/// <param name="PGout">Gage Pressure Out</param>
		/// <param name="T">Temperature of the column (assuming gas temperature is equal to the column temperature).</param>
		/// <param name="L">Length of the column.</param>
		/// <param name="D">Diameter of the column.</param>
		/// <param name="t">Thickness of the coating.</param>
		/// <param name="gas">The type of carrier gas.</param>
		/// <returns>The holdup time of the carrier gas through a column.</returns>
		public static double ColumnHoldup(double PGin, double PGout, double T, double L, double D, double t, GasType gas)
		{
			double holdup;
			holdup = Math.Abs(ColumnVelocity(PGin, PGout, T, L, D, t, gas));
			// Holdup uses 60% of the value from ColumnVelocity, which is treated as the maximum
			// velocity.
			holdup *= 0.6; // average velocity is 60% of max
			if (holdup != 0.0)
				holdup = L / holdup;
			return holdup;
		}
		/// <summary>
		/// Answers the question -> How much carrier gas is flowing.
		/// Given the current state of the setup, return to me its volumetric flow as a function of those things.
		/// </summary>
		/// <param name="PGin">Gage Pressure In</param>
		/// <param name="PGout">Gage Pressure Out</param>
		/// <param name="T">Temperature of the column (assuming gas temperature is equal to the column temperature).</param>
		/// <param name="L">Length of the column.</param>
		/// <param name="D">Diameter of the column.</param>
		/// <param name="t">Thickness of the coating.</param>
		/// <param name="gas">The type of carrier gas.</param>
		/// <returns>The Volumetric Flow of the carrier gas through a column.</returns>
		public static double ColumnFlow(double PGin, double PGout, double T, double L, double D, double t, GasType gas) {
			if (L < MIN_COLUMN_LENGTH) {
				return 0;
			}
			double p1 = PNTP + PGin;
			double p2 = PNTP + PGout;
			double d4;
			double result;

			double substitute = D - (t + t); // Internal diameter
			if (substitute < 0)
			{
				substitute = 0;
			}
			d4 = substitute * substitute;
			d4 *= d4;

			result = FLOWUNITS * Math.PI / 256 * (TNTP / PNTP) * (p1 * p1 - p2 * p2) * d4 / L / (T + TK) / Viscosity(T, gas);
			return result;
		}
		/// <summary>
		/// A simplification function to limit procedure calls.
		/// </summary>
		/// <param name="PGin">Gage Pressure In</param>
		/// <param name="PGout">Gage Pressure Out</param>
		/// <param name="copp">Column Operating Parameters (a struct of the following: 
		/// Temperature (Celsius), Length (Meters), Diameter (Meters), Coating Thickness (Meters)) </param>
		/// <returns>The Volumetric Flow of the carrier gas through a column.</returns>
		public static double ColumnFlow(double PGin, double PGout, COPP copp) {
			return ColumnFlow(PGin, PGout, copp.T, copp.L, copp.D, copp.t, copp.gas);
		}

		public static double OutletVelocity(double PGin, double PGout, double T, double L, double D, double t, GasType gas)
		{
			double flow = ColumnFlow(PGin, PGout, T, L, D, t, gas);
			// Outlet velocity is taken at whichever end the gas leaves. When flow is reversed that
			// is the inlet.
			return OutletVelocity(flow, D, t, (flow >= 0) ? PGout : PGin, T);
		}

		public static double OutletVelocity(double PGin, double PGout, COPP copp)
		{
			double flow = ColumnFlow(PGin, PGout, copp.T, copp.L, copp.D, copp.t, copp.gas);
			return OutletVelocity(flow, copp.D, copp.t, (flow >= 0) ? PGout : PGin, copp.T);
		}

		public static double OutletVelocity(COPCON ops) {
			return OutletVelocity(ops.Pin, ops.Pout, ops.c);
		}

		public static double OutletVelocity(double flow, double D, double t, double PgOut, double Tout) {
			// The normal-condition flow is converted to the outlet pressure and temperature, then
			// divided by the cross section of the bore, inside the film.
			return flow * PNTP / (PgOut + PNTP) / (Math.PI * (D - 2 * t) * (D - 2 * t) / 4.0) / (TNTP / (Tout + TK)) / 600000.0;
		}

		public static double GainFactor(COPCON ops1, COPCON ops2) {
			if (!ValidateConditions(ops1)) {
				throw new ArgumentException("GainFactor sees Invalid Data for column 1");
			}
			if (!ValidateConditions(ops2)) {
				throw new ArgumentException("GainFactor sees Invalid Data for column 2");
			}
			// ops1 and ops2 are value copies, so these absolute conversions never reach the
			// caller.
			ops1.Pin += PNTP; // Convert to absolute
			ops1.Pout += PNTP; // Convert to absolute
			ops2.Pin += PNTP;
			ops2.Pout += PNTP;

			double temp1, temp2;
			double t1, t2;

			temp1 = (ops1.Pin * ops1.Pin - ops1.Pout * ops1.Pout);
			temp2 = (ops1.Pin * ops1.Pin * ops1.Pin - ops1.Pout * ops1.Pout * ops1.Pout);
			double av = Viscosity(ops1.c.T, ops1.c.gas) / Viscosity(ops2.c.T, ops2.c.gas);
			double dd = (ops1.c.D - 2 * ops1.c.t) / (ops2.c.D - 2 * ops2.c.t);

			// Picks the column-2 inlet pressure that gives the same flow as column 1, using a
			// length ratio and the cube of the bore ratio.
			ops2.Pin = Math.Sqrt(temp1 * av * (ops1.c.L / ops2.c.L) / (dd * dd * dd) + ops2.Pout*ops2.Pout);

			t1 = ops2.Pin * ops2.Pin - ops2.Pout * ops2.Pout;
			t2 = ops2.Pin * ops2.Pin * ops2.Pin - ops2.Pout * ops2.Pout * ops2.Pout;
			double d2 = t1 * temp2 / (dd * t2 * temp1);
			double factor = d2 * dd / (ops1.c.L / ops2.c.L) / (ops1.c.t / ops2.c.t);
			ops2.Pin -= PNTP; // Convert from absolute

			return factor;
		}

		public static double SpeedupFactor(COPCON ops1, ref COPCON ops2, ref double factor, ENSpeedupTarget target) {
			if (!ValidateConditions(ops1)) {
				throw new ArgumentException("SpeedupFactor sees Invalid Data for column 1");
			}
			if (!ValidateConditions(ops2)) {
				throw new ArgumentException("SpeedupFactor sees Invalid Data for column 2");
			}

			double t1, t2;
			double new_velocity;
			double phaseratio;
			
			t1 = HoldupTime(ColumnVelocity(ops1.Pin, ops1.Pout, ops1.c), ops1.c.L);
			phaseratio = Phase_Ratio(ops1.c) / Phase_Ratio(ops2.c);
			// In the speed-up mode t2 is measured from column 2. In the other modes it is the
			// target holdup, from the factor corrected for phase ratio.
			t2 = (target == ENSpeedupTarget.SpeedupFactor) ? HoldupTime(ColumnVelocity(ops2.Pin, ops2.Pout, ops2.c), ops2.c.L) : t1 / factor / phaseratio;

			switch (target) {
				case ENSpeedupTarget.SpeedupFactor:
					factor = t1 / t2 / phaseratio;
					break;
				case ENSpeedupTarget.PInlet:
					// The target holdup becomes an average velocity, and the inlet pressure needed
					// for it is then solved.
					new_velocity = ColumnVelocity(ops2.c.L, t2);
					ops2.Pin = PressureFromVelocity(new_velocity, ops2.Pout, ops2.c.T, ops2.c.L, ops2.c.D, ops2.c.t, ops2.c.gas);
					break;
				case ENSpeedupTarget.ColumnDiameter:
					ops2.c.D = DiameterFromHoldup(ops2.Pin, ops2.Pout, ops2.c.T, t2, ops2.c.L, ops2.c.t, ops2.c.gas);
					break;
				case ENSpeedupTarget.ColumnLength:
					ops2.c.L = LengthFromHoldup(ops2.Pin, ops2.Pout, ops2.c.T, t2, ops2.c.D, ops2.c.t, ops2.c.gas);
					break;
			}
			return factor;
		}
		/// <summary>
		/// Computes the phase ratio of a column.
		/// </summary>
		/// <param name="diameter">Diameter of the bore of the column.</param>
		/// <param name="filmThickness">Coating thickness of the column.</param>
		public static double Phase_Ratio(double diameter, double filmThickness) {
			if (diameter == 0 || filmThickness == 0) { //Returns 0 if either diameter or filmThickness are 0.
				return 0.0;
			}
			double x = 1.0 - 2.0 * filmThickness / diameter;
			// The exact ratio of gas volume to film volume: x² / (1 - x²), with x = bore/outer
			// diameter. For example d = 250 and t = 0.25 gives about 249.5.
			return 1.0 / (1.0 / x / x - 1.0);
		}
		/// <summary>
		/// Approximates the phase ratio of a column.
		/// </summary>
		/// <param name="diameter">Diameter of the bore of the column.</param>
		/// <param name="filmThickness">Coating thickness of the column.</param>
		public static double ApproximatePhase_Ratio(double diameter, double filmThickness) {
			if (diameter == 0 || filmThickness == 0) {
				return 0.0;
			}
			return diameter / 4.0 / filmThickness;
		}
		/// <summary>
		/// Answers the question -> What is the film thickness given a phase ratio of a column?
		/// </summary>
		/// <param name="diameter">Column Diameter.</param>
		/// <param name="phaseRatio">Phase Ratio given of a column.</param>
		/// <returns>Approximate filmThickness of a column.</returns>
		public static double FilmGivenPhase_Ratio(double diameter, double phaseRatio) {
			if (phaseRatio == 0.0) { //Failure Condition: when phaseRatio is 0.
				return 0.0;
			}
			// Inverse of Phase_Ratio: t = d/2 * (1 - 1/sqrt(1 + 1/β)).
			return diameter / 2.0 * (1.0 - 1.0 / Math.Sqrt(1.0 + 1.0 / phaseRatio));
		}
		/// <summary>
		/// As above but with approx.
		/// </summary>
		/// <param name="diameter">Column Diameter.</param>
		/// <param name="phaseRatio">Phase Ratio given of a column.</param>
		/// <returns>Approximate filmThickness of a column.</returns>
		public static double FilmGivenApproxPhase_Ratio(double diameter, double phaseRatio) {
			if (phaseRatio == 0.0) { //Failure Condition: when phaseRatio is 0.
				return 0.0;
			}
			return diameter / 4.0 / phaseRatio;
		}
		/// <summary>
		/// Phase ratio for the given column operating parameters.
		/// </summary>
		/// <param name="copp">Struct with the following for Column Operating Parameters: (Temperature (Celsius), Length (Meters), Diameter (Meters), Coating Thickness (Meters))</param>
		public static double Phase_Ratio(COPP copp)
		{
			return Phase_Ratio(copp.D, copp.t);
		}
		/// <summary>
		/// Approximate phase ratio for the given column operating parameters.
		/// </summary>
		/// <param name="copp">Struct with the following for Column Operating Parameters: (Temperature (Celsius), Length (Meters), Diameter (Meters), Coating Thickness (Meters))</param>
		public static double ApproximatePhase_Ratio(COPP copp)
		{
			return ApproximatePhase_Ratio(copp.D, copp.t);
		}

		public static bool ValidateConditions(COPCON ops)
		{
			// The range check used before speed-up and gain calculations: pressure must drop along
			// the column, the outlet must not be below vacuum, there must be a real bore and a
			// film, and temperature must be within -100 to 500.
			return ops.Pout >= -PNTP &&
				   ops.Pin > ops.Pout &&
				   ops.c.L >= 1E-2 &&
				   ops.c.D >= 1E-5 &&
				   (ops.c.D - 2 * ops.c.t) >= 1E-5 &&
				   ops.c.t > 0 &&
				   ops.c.T >= -100 &&
				   ops.c.T <= 500 &&
				   Enum.IsDefined(typeof(GasType), ops.c.gas);
		}

		public static double LengthFromFlow(double PGin, double PGout, double T, double F, double D, double t, GasType gas)
		{
			if (F == 0.0)
			{
				return 0.0;
			}

			double pin = PNTP + PGin;
			double pout = PNTP + PGout;
			double temp1, temp2;

			double substitute = D - (t + t); // Internal diameter
			if (substitute < 0)
			{
				substitute = 0;
			}
			temp1 = substitute * substitute;
			temp2 = temp1 * temp1;

			// The same Poiseuille expression as ColumnFlow, with F in place of L.
			return FLOWUNITS * Math.PI / 256 * (TNTP / PNTP) * (pin * pin - pout * pout) * temp2 / F / (T + TK) / Viscosity(T, gas);
		}

		public static double DiameterFromFlow(double PGin, double PGout, double T, double F, double L, double t, GasType gas)
		{
			if (PGin == PGout)
			{
				return 0.0;
			}
			double pin = PNTP + PGin;
			double pout = PNTP + PGout;

			// Inverse of ColumnFlow for the bore: d⁴ = F*L*T*η*k*(PNTP/TNTP)/(Pin² - Pout²). The
			// film is then added back.
			double temp1 = F * L * (T + TK) * Viscosity(T, gas) * 1.3581221810508402E-12 * (PNTP / TNTP) / (pin * pin - pout * pout);
			if (temp1 < 0)
			{
				return 0.0;
			}

			return Math.Sqrt(Math.Sqrt(temp1)) + (t + t);
		}

		public static double LengthFromHoldup(double PGin, double PGout, double T, double h, double D, double t, GasType gas)
		{
			if (PGin == PGout)
			{
				return 0.0;
			}
			double temp = (D - t - t) * LoD(h, PGin, PGout, T, gas);
			return temp;
		}

		public static double DiameterFromHoldup(double PGin, double PGout, double T, double h, double L, double t, GasType gas)
		{
			if (PGin == PGout)
			{
				return double.PositiveInfinity;
			}

			double temp = t + t + L/LoD(h, PGin, PGout, T, gas);
			return temp;
		}
		/// <summary>
		/// Ratio of column length to internal diameter for the given holdup time.
		/// </summary>
		private static double LoD(double holdup, double Pin, double Pout, double T, GasType gas) {
			Pin += PNTP; 
			Pout += PNTP;
			double t6 = Pout / Pin;
			// L/d = sqrt(k * holdup/η * ΔP * compressibility), from holdup = L²/(k*d²*ΔP/η).
			return Math.Sqrt(1.40625E6 * (holdup / Viscosity(T, gas)) * (Pin - Pout) * (1 + t6 / (1 + t6 * (1 + t6))));
		}

		public static double ColumnPressure(double F, double PGout, double T, double L,	double D, double t, GasType gas)
		{
			double temp2, temp4, temp6;
			
			double temp = D - (t + t);
			if (temp <= 0) {
				return 0.0;
			}
			temp2 = temp * temp;
			temp4 = temp2 * temp2;

			temp6 = PNTP + PGout;
			// Inverse of ColumnFlow: Pin² = Pout² + F/g, with g the column conductance.
			return Math.Sqrt(temp6 * temp6 + 1.3581221810508402E-12 * F * (PNTP / TNTP) / temp4 * L * (T + TK) * Viscosity(T, gas)) - PNTP;
		
		}

		public static double ColumnPressure(double F, double PGout, COPP copp) {
			return ColumnPressure(F, PGout, copp.T, copp.L, copp.D, copp.t, copp.gas);
		}

		public static double PressureFromVelocity(double v, double PGout, double T, double L, double D, double t, GasType gas)
		{
			double PGin = GuessPressure(v, PGout, T, L, D, t, gas);
			COPP parms;
			parms.T = T;
			parms.L = L;
			parms.D = D;
			parms.t = t;
			parms.gas = gas;
			PIterate<COPP>(ColumnVelocity, v, ref PGin, PGout, parms);			
			return PGin;
		}

		private static double GuessPressure(double V, double PGout, double T, double L, double D, double t, GasType gas)
		{
			if (D < 1E-10)
			{
				return PGout;
			}
			// A linear starting guess for the pressure, assuming outlet-free flow. It is refined
			// by PIterate.
			return (PGout + 4.266666666666666E-07 * Viscosity(T, gas) * L * V / (D * D));
		}

		public static bool CalibrateColumn(out double calL, out double calD, double PGin, double PGout, double T, double L, 
											double D, double t, GasType gas, double Pamb, double measuredFlow, double measuredHoldup, CalibrationMode mode)
		{
			calD = D;
			calL = L;

			if (D <= 0 || L <= 0)
			{
				return false;
			}

			double velocity = 0;
			double flow = 0;
			double temp;
			switch(mode)
			{
				case CalibrationMode.LFROMF:
				case CalibrationMode.DFROMF:
				case CalibrationMode.LDCALIB:
					if (measuredFlow <= 0)
					{
						return false;
					}
					temp = FloCo(PGin, PGout, Pamb, T, gas);
					if (temp <= 0)
					{
						return false;
					}
					// Dividing by the per-gas coefficient leaves flow proportional to bore⁴/L,
					// which the length and diameter modes below invert.
					flow = measuredFlow / temp;
					break;
			}
			switch(mode)
			{
				case CalibrationMode.LFROMH:
				case CalibrationMode.DFROMH:
				case CalibrationMode.LDCALIB:
					// This product gives (L/d)², since holdup = L²/(velocity coefficient * d²).
					// The modes below take its square root.
					velocity = measuredHoldup * VelCo(PGin, PGout, Pamb, T, gas);
					if (velocity <= 0)
					{
						return false;
					}					
					break;
			}

			calD = D; // for safety
			calL = L;

			switch(mode)
			{
				case CalibrationMode.LFROMF:
					temp = calD - 2 * t;
					temp *= temp;
					temp *= temp;
					calL = temp / flow;
					break;
				case CalibrationMode.DFROMF:
					calD = Math.Pow(flow * calL, 0.25) + 2 * t;
					break;
				case CalibrationMode.LFROMH:
					temp = calD - 2 * t;
					calL = temp * Math.Sqrt(velocity);
					break;
				case CalibrationMode.DFROMH:
					calD = calL / Math.Sqrt(velocity) + 2 * t;
					break;
				case CalibrationMode.LDCALIB:
					// Given (L/d)² = velocity and d⁴/L = flow, then L³ = velocity² * flow. The
					// diameter follows from L/sqrt(velocity).
					calL = Math.Pow(velocity * velocity * flow, (1.0 / 3.0));
					calD = calL / Math.Sqrt(velocity) + 2 * t;
					break;
			}
			return true;
		}

		public static double PUncorrected(double PGin, double PGout, double Pamb)
		{
			double pOut;
			pOut = PGin;
			// Inverts jdp: it finds the raw controller pressure whose corrected value equals jdp
			// at the standard ambient PNTP.
			PIterate<double>(jdp, jdp(PGin, PGout, PNTP), ref pOut, PGout, Pamb);
			return pOut;
		}

		private static double FloCo(double PGin, double PGout, double Pamb, double T, GasType gas)
		{
			double pOut;
			double fout;

			if (PGout < 0)
			{
				PGout = -Pamb;
			}
			// The correction is applied to the inlet only. The outlet is taken as the plain gauge
			// value plus ambient.
			pOut = PUncorrected(PGin, PGout, Pamb) + Pamb;

			fout = PGout + Pamb;
			return (FLOWUNITS * Math.PI / 256 * (TNTP / PNTP) * (pOut * pOut - fout * fout) / (T + TK) / Viscosity(T, gas));
		}

		private static double VelCo(double PGin, double PGout, double Pamb, double T, GasType gas)
		{
			return (1.40625E6 / Viscosity(T, gas) * jdp(PGin, PGout, Pamb));
		}

		private delegate double PFUNCTION<T>(double pIn, double pOut, T parms);

		/// <summary>
		/// Solves f(PGin) = fSpec for PGin, starting from lpPGin.
		/// </summary>
		private static bool PIterate<T>(PFUNCTION<T> f, double fSpec, ref double lpPGin, double PGout, T lpp)
		{
			double f1;
			double f0 = 0;

			double p2, p1;
			double fRet = 0;
			double fPrev;

			// The outlet pressure acts as the previous point, so the first secant step uses PGout
			// paired with a residual of -fSpec, as if f(PGout) were zero.
			f1 = PGout;
			fRet = -fSpec;
			p2 = lpPGin;
			for (int i = ITERMAX; i > 0; i--)
			{
				// Secant method. f0 and f1 are the last two pressures tried, fPrev and fRet their
				// residuals. Iteration stops on an exact hit, a stalled residual, or a stalled
				// pressure, which also guards against the divide by zero below.
				f0 = f1;
				fPrev = fRet;
				f1 = p2;
				fRet = f.Invoke(f1, PGout, lpp) - fSpec;
				if ((fRet == 0) ||
					QPInfo.ApproximatelyEqual(fRet, fPrev) ||
					QPInfo.ApproximatelyEqual(f1, f0)) 
				{
					lpPGin = f1;
					return true;
				}
				p1 = f1 - (f0 - f1) * fRet / (fPrev - fRet);
				p2 = p1;
			}

			// After ITERMAX steps without converging, the outlet pressure is returned, meaning no
			// pressure difference. Callers cannot tell this apart from a real solution unless they
			// read the bool.
			lpPGin = PGout;
			return false;
		}

		private static bool PIterate2<T>(PFUNCTION<T> f, double fSpec, ref double xToFind, double PGout, T parms) {
			double f0;
			double f1 = 0;

			double p2, p1;
			double test;
			double fRet = 0;
			double fPrev;

			// test is always 0 here, so only an exact zero residual, or a repeated residual or x,
			// ends the loop early.
			test = 0*Math.Abs(fSpec);

			f0 = 0;
			fRet = -fSpec;
			p2 = xToFind;
			for (int i = ITERMAX; i > 0; i--) {
				f1 = f0;
				fPrev = fRet;
				f0 = p2;
				fRet = f.Invoke(f0, PGout, parms) - fSpec;

				// Unlike PIterate, this compares exactly. On failure xToFind keeps the last secant
				// estimate from before the final step, not a reset value.
				if ((Math.Abs(fRet)<=test) || fRet == fPrev || (f0== f1)) {
					xToFind = f0;
					return true;
				}
				p1 = f0 - (f1 - f0) * fRet / (fPrev - fRet);
				p2 = p1;
			}

			return false;
		}

		private struct HoldupParms {
			public COPP columnOps;
			public double fco;
		}

		public static double NewCompoundColumnFlow(double PGin, double PGout, GasType gas, COPP[] columnOps,
											out double[] pressures, out double[] velocities, out double totalHoldup)
		{
			double ret = 0;

			totalHoldup = double.PositiveInfinity;
			pressures = null;
			velocities = null;

			if (columnOps == null) {
				throw new ArgumentNullException("Column Operating Parameters cannot be null.");
			}
			int cols = columnOps.Length;
			if (cols <= 0) {
				throw new ArgumentException("Must have at least 1 column specified.");
			}

			double pIntStart = PGin + PNTP;
			double pIntStart2 = pIntStart * pIntStart;
			double pIntEnd = PGout + PNTP;
			double pIntEnd2 = pIntEnd * pIntEnd;


			pressures = new double[cols + 1];
			pressures[0] = PGin;
			// Interior and outlet entries are held as absolute pressures until the final loop
			// subtracts PNTP, while pressures[0] is already gauge. Any code reading pressures
			// before that loop must allow for this mix.
			pressures[cols] = pIntEnd;
			velocities = new double[cols];

			if (NoFlow(PGin, PGout, ref pressures, ref velocities)) {
				return 0;
			}

			//Solver for compound column flow.
			//P[n-1]^2 - (g[n]/(g[n-1]+g[n]))P[n]^2 + (g[n-1]/(g[n-1]+g[n]))P[n-2]^2

			double[] g = new double[cols];
			for (int i = 0; i < cols; i++) { //Dump into g 
				g[i] = FCO(gas, columnOps[i]);
			}

			//In general cols > 1;
			if (cols > 1) {
				double[] A = new double[cols-1];
				double[] B = new double[cols-1];
				double[] C = new double[cols-1];
				double[] D = new double[cols-1];
				int g_len;
				// Row k is the flow balance at the joint after column k: -g[k]*P[k-1]² +
				// (g[k]+g[k+1])*P[k]² - g[k+1]*P[k+1]² = 0, in squared absolute pressures.
				for (g_len = 0; g_len < cols-1; g_len++) {
					A[g_len] = -g[g_len];
					C[g_len] = -g[g_len + 1];
					B[g_len] = g[g_len] + g[g_len + 1];
					D[g_len] = 0;
				}
				// Only the first and last rows get a source term, from the fixed inlet and outlet
				// squared pressures; with two columns both go into the one row. Every interior row
				// balances to zero, so all columns carry the same flow.
				D[0] = g[0] * pIntStart2;
				D[cols - 2] += g[cols - 1] * pIntEnd2;
				double[] P2;
				// A, B and C come straight from positive conductances, so B dominates each row. A
				// failure here means a zero or non-finite conductance.
				if (!SolveTriDiagonal(A, B, C, D, out P2)) {
					throw new ApplicationException("Compound Calc Failed!");
				}
				for (int P2_len = 0; P2_len < P2.Length; P2_len++) {
					pressures[P2_len+1] = Math.Sqrt(P2[P2_len]);
				}
			}

			// The flow through column 0 equals the flow through every column, so g[0] times its
			// squared pressure drop gives the series flow.
			ret = g[0] * (pIntStart2 - pressures[1] * pressures[1]);

			// Only coated columns (t > 0) add to the holdup total. Uncoated transfer lines still
			// take part in the pressure split.
			totalHoldup = 0;
			for (int i = 0; i < cols; i++) {
				// The shared carrier gas is written back into the caller's array elements, because
				// COPP is a struct held in the array.
				columnOps[i].gas = gas;
				pressures[i + 1] -= PNTP;
				velocities[i] = ColumnVelocity(pressures[i], pressures[i + 1], columnOps[i]);
				if (0.0 < columnOps[i].t) {
					totalHoldup += HoldupTime(velocities[i], columnOps[i].L);
				}
			}
			return ret;
		}

		/// <summary>
		/// Solves the flow through a compound column, that is several columns in series, for the given inlet and outlet pressures.
		/// </summary>
		/// <param name="PGin">Gage Pressure at the compound column inlet.</param>
		/// <param name="PGout">Gage Pressure at the compound column outlet.</param>
		/// <param name="gas">The carrier gas.</param>
		/// <param name="columnOps">Array of COPPs that will be in Series (with each other).</param>
		/// <param name="pressures">Gage pressures at the ends of each column, indexed in order of front to end of compound column.</param>
		/// <param name="velocities">Average velocity through each column, indexed in order of front to end of compound column.</param>
		/// <param name="totalHoldup">Sum of the holdup times of the coated columns.</param>
		/// <returns>The flow through the compound column.</returns>
		public static double CompoundColumnFlow(double PGin, double PGout, GasType gas, COPP[] columnOps, 
											out double[] pressures, out double[] velocities, out double totalHoldup)
		{
			double ret = 0;

			totalHoldup = double.PositiveInfinity;
			pressures = null;
			velocities = null;

			if (columnOps == null)
			{
				throw new ArgumentNullException("Column Operating Parameters cannot be null.");
			}
			int cols = columnOps.Length;
			// More than five columns go to the general tridiagonal solver. The closed forms below
			// cover one to five.
			if (cols > 5) {
				return NewCompoundColumnFlow(PGin, PGout, gas, columnOps, out pressures, out velocities, out totalHoldup);
			}
			if (cols <= 0 || cols > 5) { //The rest of this modules deals with cols in the range [1,5]
				throw new ArgumentException("Must Specify 1, 2, 3, 4, or 5 columns in series.");
			}

			double pIntStart = PGin + PNTP;
			double pIntStart2 = pIntStart * pIntStart;
			double pIntEnd = PGout + PNTP;
			double pIntEnd2 = pIntEnd * pIntEnd;


			pressures = new double[cols + 1];
			pressures[0] = PGin;
			// Interior and outlet entries are held as absolute pressures until the final loop
			// subtracts PNTP, while pressures[0] is already gauge.
			pressures[cols] = pIntEnd;
			velocities = new double[cols];

			if (NoFlow(PGin, PGout, ref pressures, ref velocities)) {
				return 0;
			}

			double[] g = new double[cols];
			for (int i = 0; i < cols; i++) { //Dump into g 
				g[i] = FCO(gas, columnOps[i]);
			}

			// One column needs no case here, because pressures[1] already holds the absolute
			// outlet pressure set above.
			switch(cols) {
				case 2:
					// Two columns: equal flow g0*(Pin²-P1²) = g1*(P1²-Pout²) gives P1² = (g0*Pin²
					// + g1*Pout²)/(g0+g1). For example g0 = g1 gives P1² as the mean of Pin² and
					// Pout².
					pressures[1] = Math.Sqrt((g[0]*pIntStart2+g[1]*pIntEnd2)/(g[0]+g[1]));
					break;
				case 3:
					// Three columns: v3 is the sum of pairwise products of the conductances and is
					// the common denominator of both interior squared pressures.
					double v3 = g[0]*g[1]+g[0]*g[2]+g[1]*g[2];
					pressures[1] = Math.Sqrt((g[0]*(g[1]+g[2])*pIntStart2+g[1]*g[2]*pIntEnd2)/v3);
					pressures[2] = Math.Sqrt((g[0]*g[1]*pIntStart2+g[2]*(g[0]+g[1])*pIntEnd2)/v3);
					break;
				case 4:
					// Five columns in series: each interior squared pressure is a weighted mix of
					// the squared inlet and outlet pressures, from a closed-form solution of equal
					// mass flow through every column.
					double v4 = g[0]*g[1]*g[2]+g[0]*g[1]*g[3]+g[0]*g[2]*g[3]+g[1]*g[2]*g[3];
					pressures[1] = Math.Sqrt((pIntStart2*g[0]*(g[1]*g[2]+g[1]*g[3]+g[2]*g[3])+pIntEnd2*g[1]*g[2]*g[3])/v4);
					pressures[2] = Math.Sqrt((pIntStart2*g[0]*(g[1]*g[2]+g[1]*g[3])+pIntEnd2*g[3]*(g[0]*g[2]+g[1]*g[2]))/v4);
					pressures[3] = Math.Sqrt((pIntStart2*g[0]*g[1]*(g[0]*g[2]+g[1]*g[2])/(g[0]+g[1])+pIntEnd2*g[3]*(g[0]*g[1]+g[0]*g[2]+g[1]*g[2]))/v4);
					break;
				case 5:
					double v5 = g[0]*g[1]*g[2]*g[3]+g[0]*g[1]*g[2]*g[4]+g[0]*g[1]*g[3]*g[4]+g[0]*g[2]*g[3]*g[4]+g[1]*g[2]*g[3]*g[4];
					pressures[1] = Math.Sqrt((pIntStart2*g[0]*(g[1]*g[2]*g[3]+g[1]*g[2]*g[4]+g[1]*g[3]*g[4]+g[2]*g[3]*g[4])+pIntEnd2*g[1]*g[2]*g[3]*g[4])/v5);
					pressures[2] = Math.Sqrt((pIntStart2*g[0]*(g[1]*g[2]*g[3]+g[1]*g[2]*g[4]+g[1]*g[3]*g[4])+pIntEnd2*g[4]*(g[0]*g[2]*g[3]+g[1]*g[2]*g[3]))/v5);
					pressures[3] = Math.Sqrt((pIntStart2*g[0]*(g[1]*g[2]*g[3]+g[1]*g[2]*g[4])+pIntEnd2*g[4]*(g[0]*g[1]*g[3]+g[0]*g[2]*g[3]+g[1]*g[2]*g[3]))/v5);
					pressures[4] = Math.Sqrt((pIntStart2*g[0]*g[1]*g[2]*(g[0]*g[1]*g[3]+g[0]*g[2]*g[3]+g[1]*g[2]*g[3])/(g[0]*g[1]+g[0]*g[2]+g[1]*g[2])+pIntEnd2*g[4]*(g[0]*g[1]*g[2]+g[0]*g[1]*g[3]+g[0]*g[2]*g[3]+g[1]*g[2]*g[3]))/v5);
					break;
			}

			ret = g[0]*(pIntStart2 - pressures[1]*pressures[1]);

			totalHoldup = 0;
			for (int i = 0; i < cols; i++) {
				columnOps[i].gas = gas;
				pressures[i + 1] -= PNTP;
				velocities[i] = ColumnVelocity(pressures[i], pressures[i + 1], columnOps[i]);
				if (0.0 < columnOps[i].t) {
					totalHoldup += HoldupTime(velocities[i], columnOps[i].L);
				}
			}
			return ret;
		}

		private static bool NoFlow(double PGin, double PGout, ref double[] pressures, ref double[] velocities) {
			// Both sides are shifted by PNTP before comparing, so the tolerance acts on absolute
			// pressures and near-zero gauge values do not fail a relative test.
			if (!QPInfo.ApproximatelyEqual(PGin + PNTP, PGout + PNTP)) {
				return false;
			}

			for (int i = 0; i < velocities.Length; i++) {
				pressures[i] = PGin;
				velocities[i] = 0.0;
			}
			// On no flow every entry is gauge, unlike the flow path, where interior pressures pass
			// through absolute values first.
			pressures[velocities.Length] = PGout;
			return true;
		}

		public static double CompoundColumnPressure(double flow, double PGout, GasType gas, COPP[] columnOps, 
											out double[] pressures, out double[] velocities, out double totalHoldup)
		{
			totalHoldup = 0.0;
			pressures = null;
			velocities = null;

			if (columnOps == null)
				throw new ArgumentNullException("Column Operating Parameters cannot be null.");

			int cols = columnOps.Length;
			if (cols <= 0)
				throw new ArgumentException("Must Specify 1 or more columns in series.");

			pressures = new double[cols+1];
			velocities = new double[cols];
			double[] gTerms = new double[cols];
			int i;
			for (i=0; i<cols; i++) {
				gTerms[i] = FCO(gas, columnOps[i]);
			}

			// The loop walks from the outlet back to the inlet. Each column adds flow/g to the
			// squared pressure, because flow = g*(Pup² - Pdown²) for each column.
			i = cols;
			double p0 = PGout + PNTP;
			do {
				pressures[i] = p0;
				--i;
				p0 = Math.Sqrt(p0 * p0 + flow/gTerms[i]);
			} while (i > 0);

			// pressures[0] becomes gauge here. Entries 1..cols are still absolute until the loop
			// below.
			pressures[0] = p0 - PNTP;
			for (i=0; i<cols; i++) {
				columnOps[i].gas = gas;
				pressures[i+1]			-= PNTP;
				velocities[i]			 = ColumnVelocity(pressures[i], pressures[i+1], columnOps[i]);
				if (columnOps[i].t > 0.0)
					totalHoldup			+= HoldupTime(velocities[i], columnOps[i].L);
			}
	
			return pressures[0];
		}

		public static double CompoundColumnHoldup(double holdup, double PGout, GasType gas, COPP[] columnOps, out double[] pressures, out double[] velocities)
		{
			pressures = null;
			velocities = null;

			if (columnOps == null)
				throw new ArgumentNullException("Column Operating Parameters cannot be null.");

			int cols = columnOps.Length;
			if (cols <= 0)
				throw new ArgumentException("Must Specify 1 or more columns in series.");

			HoldupParms[] parms = new HoldupParms[cols];
			double totalVolume = 0.0;
			int i;
			for (i=0; i<cols; i++) {
				columnOps[i].gas = gas;
				if (columnOps[i].t > 0.0)
					totalVolume	+= Math.PI/4 * columnOps[i].D * columnOps[i].D * columnOps[i].L;
				parms[i].columnOps = columnOps[i];
				parms[i].fco = FCO(gas, columnOps[i]);
			}

			if (totalVolume <= 0.0)
				throw new ArgumentOutOfRangeException("Invalid Column Operating Parameters, at least one column must have a coating");

			// The starting flow guess is the coated volume divided by the holdup. TO_ML squared
			// scales the meter geometry toward the flow units used by FCO.
			totalVolume /= TO_ML * TO_ML * holdup;
			// The secant solver adjusts the flow until the inverse of the summed coated holdup
			// equals 1/holdup. Holdup falls as flow rises, so the inverse is the better-behaved
			// target.
			PIterate2<HoldupParms[]>(CCH, 1.0/holdup, ref totalVolume, PGout, parms);
			double ret3 = 0;
			// This runs once more at the solved flow, only to fill the pressure and velocity
			// outputs. Its own holdup result is thrown away.
			CompoundColumnPressure(totalVolume, PGout, gas, columnOps, out pressures, out velocities, out ret3);
			return totalVolume;
		}

		private static double CCH(double flow, double PGout, HoldupParms[] hups) {
			int cols = hups.Length;
			double p0;

			double totalCarrier = 0.0;
			double last = PGout + PNTP;
			double v;
			do {
				p0 = last;
				--cols;
				// The same backward walk as CompoundColumnPressure, but with velocities computed
				// from gauge pressures to build the holdup sum.
				last = Math.Sqrt(p0 * p0 + flow / hups[cols].fco);

				if (hups[cols].columnOps.t > 0.0) {
					v = ColumnVelocity(last - PNTP, p0 - PNTP, hups[cols].columnOps);
					totalCarrier += HoldupTime(v, hups[cols].columnOps.L);
				}
			} while (cols > 0);

			// If no column is coated, totalCarrier stays 0 and this returns infinity.
			// CompoundColumnHoldup rejects that case before iterating.
			return (1.0 / totalCarrier);
		}

		private static void VerifyCopp(COPP copp) {
			// The bore D - 2t must stay positive. Otherwise the fourth power in FCO hides a
			// negative bore, or the conductance becomes zero and the solvers divide by it.
			if (copp.D == 0.0 || copp.L == 0.0 || copp.t < 0.0 || copp.D - 2 * copp.t <= 0.0) {
				throw new ArgumentOutOfRangeException("Invalid Column Operating Parameters");
			}
		}

		private static double FCO(GasType gas, COPP copp) {
			VerifyCopp(copp);
			double tmp = (copp.D - 2 * copp.t);
			tmp *= tmp;
			tmp *= tmp;
			// Conductance g in flow = g*(Pin² - Pout²): it scales with the fourth power of the
			// bore, and inversely with length, absolute temperature and viscosity. This is the
			// same expression ColumnFlow uses.
			return FLOWUNITS * Math.PI / 256 * (TNTP/PNTP) * tmp / copp.L / (copp.T + TK) / Viscosity(copp.T, gas);
		}

		/// <summary>
		/// Answers the question -> How long does it take for anything to travel through a column based on the carrier gas pressure.
		/// </summary>
		/// <param name="averageVelocity">The average velocity of the carrier gas through the column.</param>
		/// <param name="length">The length of the column.</param>
		/// <returns>The holdup, or in more common terms the residence time of a compound through a column.</returns>
		public static double HoldupTime(double averageVelocity, double length) {
			// Velocity is in cm/s and length in meters, so this gives holdup in minutes. Abs makes
			// reversed flow give a positive time.
			return length / Math.Abs(averageVelocity * TO_M * TO_SEC);
		}

		/// <summary>
		/// Solves a tridiagonal system given in a[i]*x[i-1]+b[i]*x[i]+c[i]*x[i+1]=d[i] format.
		/// </summary>
		public static bool SolveTriDiagonal(double[] a, double[] b, double[] c, double[] d, out double[] x) { 
			// Thomas algorithm. x is allocated before validation, so callers always get a non-null
			// array even on failure.
			int arrLen = a.Length;
			x = new double[arrLen];

			if (arrLen <= 0 || b.Length != arrLen || c.Length != arrLen || d.Length != arrLen) {
				return false;
			}

			double[] c1 = new double[arrLen];
			double[] d1 = new double[arrLen];

			if (b[0] == 0) {
				return false;
			}

			c1[0] = c[0] / b[0];
			d1[0] = d[0] / b[0];

			for (int i = 1; i < arrLen; i++) {
				double denom = b[i] - a[i] * c1[i - 1];
				if (denom == 0) {
					return false;
				}
				c1[i] = c[i] / denom;
				d1[i] = (d[i] - a[i] * d1[i - 1]) / denom;
			}
			x[arrLen - 1] = d1[arrLen-1];
			for (int i = arrLen - 2; i >= 0; i--) {
                // Back substitution after forward elimination. It does not pivot, so it relies on
                // the diagonal staying nonzero, which is checked above.
                x[i] = d1[i] - c1[i] * x[i + 1];
			}
			return true;
		}

		public struct COPP {
			public double T;
			public double L;
			public double D;
			public double t;
			public GasType gas;

			public COPP(double temperature, double length, double diameter, double filmThickness, GasType gas) {
				T = temperature;
				L = length;
				D = diameter;
				t = filmThickness;
				this.gas = gas;
			}
		}

		public struct COPCON {
			public COPP c;
			public double Pin;
			public double Pout;

			public override string ToString() {
				return string.Format("in: {0}; out: {1}; {2} @ {3}; {4} x {5} x {6}",
					Units.RawToFormat(Pin, UnitsTypes.Pressure, true),
					Units.RawToFormat(Pout, UnitsTypes.Pressure, true),
					c.gas,
					Units.RawToFormat(c.T, UnitsTypes.Temperature, true),
					Units.RawToFormat(c.L, UnitsTypes.LongLengths, true),
					Units.RawToFormat(c.D, UnitsTypes.ShortLengths, true),
					Units.RawToFormat(c.t, UnitsTypes.ShortLengths, true));
			}
		}

		public enum CalibrationMode {
			LFROMF = 0,
			DFROMF = 1,
			LFROMH = 2,
			DFROMH = 3,
			LDCALIB = 4,
		}

		public enum ENSpeedupTarget {
			SpeedupFactor = 0,
			PInlet = 1,
			ColumnLength = 2,
			ColumnDiameter = 3,
		}
	}
}
