/*
 * Defines the interface, enum and delegate types for a control that pairs an editable setpoint
 * value with an actual reading. All four delegates share the standard (sender, EventArgs)
 * signature, so handlers receive no extra data beyond the sender.
 */
namespace Agilent.Analytical.UIShared
{

	#region Delegates
	public delegate void ActualOnOffEvent(object sender, System.EventArgs e);
	public delegate void SetpointOnOffEvent(object sender, System.EventArgs e);
	/// <summary>
	/// Only two label placements exist, and the LabelLocation property below takes one of them.
	/// </summary>
	public enum SetpointLabelLocation
	{
		Left,
		Top
	}
	public delegate void SetpointLabelLocationChangedEvent(object sender, System.EventArgs e);
	public delegate void ShowHeadersChangedEvent(object sender, System.EventArgs e);

	#endregion // Delegates

	/// <summary>
	/// Only properties and events are declared, and every property is read-write; layout sizes mix
	/// integer box widths with float column widths and row heights.
	/// </summary>
	public interface ISetpointAndActual
	{
		#region properties

		bool ReadOnly { get; set; }
		bool HasActual { get; set; }
		double Setpoint { get; set; }
		double Actual { get; set; }
		string SetpointText { get; set; }
		string ToolTipText { get; set; }

		string SetpointOffMessage { get; set; }
		string ActualOffMessage { get; set; }

		string HeaderActualText { get; set; }
		string HeaderSetpointText { get; set; }
		bool ShowHeaders { get; set; }
		bool ShowActualHeader { get; set; }
		bool CanTurnOff { get; set; }
		bool SetpointTurnedOn { get; set; }
		bool ActualTurnedOn { get; set; }

		// Events

		event ActualOnOffEvent ActualOnOff;
		event SetpointOnOffEvent SetpointOnOff;

		int SetpointBoxWidth { get; set; }
		int ActualBoxWidth { get; set; }
		SetpointLabelLocation LabelLocation { get; set; }

		// Accessors for height and width information
		//   (allows for alignment of objects in multiple controls)
		float HeaderColumnWidth { get; set; }
		float SetpointColumnWidth { get; set; }
		float ActualColumnWidth { get; set; }
		float HeadingRowHeight { get; set; }
		float HeaderRowHeight { get; set; }
		float SetpointRowHeight { get; set; }
		#endregion //properties
	}


}
