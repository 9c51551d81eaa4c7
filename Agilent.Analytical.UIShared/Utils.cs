/*
 * Declares a delegate that compares two objects and returns a bool, plus enums for unit categories
 * and gas types.
 */
namespace Agilent.Analytical.UIShared
{
	public delegate bool ObjComparer (object o1, object o2);
	public enum UnitsTypes { None, Dimensionless, Flow, LongLengths, Pressure, RateOfFlow, RateOfPressure, RateOfTemperature, ShortLengths, Temperature, Time, Velocity, Volume }
	public enum GasType { He, H2, N2, Ar, ArMe, Air, O2, UNKNOWN }
}
