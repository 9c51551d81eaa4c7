namespace Agilent.Analytical.UIShared
{
	public class RampLine
	{
		public double Rate ;
		public double Next ;
		public double HoldTime ;
	}
	public class RampProgram
	{
		public RampLine [] Ramp ;
		public double InitialValue ;
		public double InitialHoldTime ;
		public double PostRunValue ;
		public bool State ;

		public static readonly double MaxRunTime = 999.99 ;
		public double TotalRampTime () { return TotalRampTime (this) ; }
		public static double TotalRampTime (RampProgram rp)
		{
			double Total = rp.InitialHoldTime ;
			if (rp.Ramp != null)
			{
				double Value = rp.InitialValue ;
				foreach (RampLine Line in rp.Ramp)
				{
					// Lines after a zero or negative rate are ignored.
					if (Line.Rate <= 0.0) // Terminator line.
						break ;
					double Next = Line.Next ;
					// Each segment takes the distance to its target divided by the rate, plus its
					// hold. Example: 50 to 200 at rate 10 with hold 2 adds 17.
					Total += Line.HoldTime + System.Math.Abs (Next - Value) / Line.Rate ;
					Value = Next ;
				}
			}
			// Limit Runtime to "Indefinite" value of 999.99.
			return System.Math.Min (Total, MaxRunTime) ;
		}
	}
}
