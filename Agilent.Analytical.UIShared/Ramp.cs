using System;

namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// Defines a one of the steps on a ramp program
    /// </summary>
    public class RampLine
    {
        /// <summary>
        /// The rate for this ramp line.
        /// </summary>
        public double Rate;
        /// <summary>
        /// The destination value of the ramp line.
        /// </summary>
        public double Next;
        /// <summary>
        /// The amount of time to hold at the destination value once it is reached.
        /// </summary>
        public double HoldTime;
    }
    /// <summary>
    /// A collection of Ramp Line programs
    /// </summary>
    public class RampProgram
    {
        /// <summary>
        /// Maximum meaningful ramp time
        /// </summary>
        public static readonly double MaxRunTime = 999.99;
        /// <summary>
        /// Ramp series. Can be NULL.
        /// </summary>
        public RampLine[] Ramp;
        /// <summary>
        /// Start with this value.
        /// </summary>
        public double InitialValue;
        /// <summary>
        /// Hold this start value for this time.
        /// </summary>
        public double InitialHoldTime;
        /// <summary>
        /// Post Run value
        /// </summary>
        public double PostRunValue;
        /// <summary>
        /// State is not used in math calculation but cane be used as a argument on set calls.
        /// </summary>
        public bool State;
        /// <summary>
        /// Calculate the whole ramp program and return the total ramp time.
        /// </summary>
        /// <returns>the total ramp time in minutes</returns>
        public double TotalRampTime()
        {
            // Same result as the static overload, capped at MaxRunTime.
            return TotalRampTime(this);
        }

        /// <summary>
        /// Calculate the whole ramp program and return the total ramp time.
        /// Answer is 999.99 if the ramp combined with the pre-ramp is longer than 999.99 minutes.
        /// </summary>
        /// <returns>the total ramp time in minutes</returns>
        public static double TotalRampTime(RampProgram rp)
            {
            // The initial hold always counts, even when Ramp is null or empty.
            double total = rp.InitialHoldTime;
            if (rp.Ramp != null)
                {
                double current = rp.InitialValue;
                // compute total ramp time
                foreach (RampLine line in rp.Ramp)
                    {
                    // A rate of zero or below ends the program: this line and every line after it
                    // add no time, and a zero rate would otherwise divide by zero.
                    if (line.Rate <= 0.0) break;
                    double dest = line.Next;
                    // Travel time is distance over rate, either direction; e.g. from 50 to 200 at
                    // rate 10 adds 15, plus the hold time.
                    total += line.HoldTime + Math.Abs(dest - current)/line.Rate;
                    // The next line ramps from this destination, not from the initial value.
                    current = dest;
                    }
                }
            // limit to max time
            return Math.Min(total, MaxRunTime);
            }
    }
}
