using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;


namespace Agilent.Analytical.UIShared
{
  /// <summary>
  /// QPInfo - Quantity Provider Information.
  /// <para>This is the primary type used by applications to display values in panel, form, and straight-dll mode. Tied closely to ucQP, ie.
  /// the QP displays one quantity QPInfo.</para>
  /// <para>The important difference between the two types is that .RawValue is always in "Raw Units" but this flavor provides properties
  /// that allow display of "Actual" and "Display" values. In the mass spectrometer "Raw" was in psi, and above methods allowed display
  /// of bar or kPa.</para>
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long")]
  [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "short")]
  [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "uBar")]
  public class QPInfo : INotifyPropertyChanged
  {
    /// <summary>
    /// G5 keeps five significant digits, so 1.23456789 formats as "1.2346".
    /// </summary>
    public const string DefaultFormat = "G5";

    /// <summary>
    /// Relative tolerance, scaled by the sum of the two values in ApproximatelyEqual, not an
    /// absolute difference.
    /// </summary>
    private const double tol = 1.0e-14;  // tolerance to account for round-off noise
    private ActualProperties actualProperties = new ActualProperties();
    /// <summary>
    /// Null means no measured value has been set; Actual then falls back to the raw value.
    /// </summary>
    private double? m_actual;
    private UnitsTypes m_unitsType;
    private string m_emptyPrompt = i18N.EMPTY_PROMPT;
    private bool m_allowEmpty;
    private bool m_allowZero;
    private bool m_allowOverRange;
    private bool m_prohibitDecimal;
    private bool m_isInRange = true;
    private bool m_isValid = true;
    /// <summary>
    /// Starts as NaN, so a new instance reads back 0.0 through RawValue unless AllowEmpty is set.
    /// </summary>
    private double m_rawValue = double.NaN;    // internal value in R.unitType.
    private string m_rawUnits = "";
    private string m_numericFormat = DefaultFormat;
    private string m_displayUnits = "";       // override this value.
    private double m_displayMultiplier = 1.0; // enforce 'P' for pressure during get{}
    private double m_displayOffset;
    private double m_minValue = double.MinValue;
    private double m_maxValue = double.MaxValue;
    private Color m_normalColor = SystemColors.Window;

    /// <summary>
    /// <para>QPInfo represents a quantity to display in a QP on a GUI.</para>
    /// <para>To use this type: </para>
    /// <list type="number">
    /// <item><description>Construct a collection of QPInfo objects.</description></item>
    /// <item><description>Initialize each QPInfo using the information below.</description></item>
    /// <item><description>Soft-add them to the collection of ucQP 'toolbar' object.</description></item>
    /// <item><description>Open the business object connection, use the methods to push/pull values down/up during updates.</description></item>
    /// <item><description>Optionally intialize user command return tables during .Connect with ucQP.QIReturn.Tag = n.</description></item>
    /// <item><description>Optionally push/pull data to/from PULs.</description></item>
    /// </list>
    /// <para>Note: You must SoftAdd each initialized QPInfo to your QP (control it contains) so that they are linked.</para>
    /// </summary>
    public QPInfo()
    {
    }

    /// <summary>
    /// These appearance properties go to actualProperties, which falls back to
    /// ActualProperties.DefaultProperties for any value left unset or set to an unusable color
    /// name.
    /// </summary>
    public string ActualFormat
    {
      get { return actualProperties.Format; }
      set { actualProperties.Format = value; }
    }

    public string ActualForeground
    {
      get { return actualProperties.fgColor; }
      set { actualProperties.fgColor = value; }
    }

    public Brush ForegroundBrush
    {
      get { return actualProperties.fgBrush; }
    }

    public string ActualBackground
    {
      get { return actualProperties.bgColor; }
      set { actualProperties.bgColor = value; }
    }

    public Brush BackgroundBrush
    {
      get { return actualProperties.bgBrush; }
    }

    public string ActualDivider
    {
      get { return actualProperties.divColor; }
      set { actualProperties.divColor = value; }
    }

    public Pen DividerPen
    {
      get { return actualProperties.divPen; }
    }

    public string EmptyPrompt
    {
      get { return m_emptyPrompt; }
      set { m_emptyPrompt = value; }
    }

    public bool NoTooltip { get; set; }

    public double Actual
    {
      // Reads the field rather than RawValue, so an empty (NaN) raw value comes through as NaN
      // here and is not forced to zero.
      get { return m_actual ?? m_rawValue; }
      set { m_actual = value; }
    }

    public bool HasActual
    {
      get { return m_actual.HasValue; }
    }

    /// <summary>
    /// Input validation flags
    /// </summary>
    public bool IsInRange
    {
      get { return m_isInRange; }
      set { m_isInRange = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsValid
    {
      get { return m_isValid; }
      set { m_isValid = value; }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public void NotifyPropertyChanged(String propertyName)
    {
      // The handler is copied to a local first, so a subscriber leaving between the null check and
      // the call cannot cause a null reference.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) {
        handler(this, new PropertyChangedEventArgs("RawValue"));
      }
    }

    /// <summary>
    /// <para>The value the user or instrument provides. "Raw" within this context means that no formatting is associated
    /// with the data. The raw value is stored internally as a double in terms of .U_us. No matter how many formats this
    /// value is converted to, it is stored in base units internally for all operations (send-to-CIU).</para>
    /// <para>RawValue is intended to be a double when given to ucQP for display. While .netFx provides IFormattable below
    /// in FormatDisplay(), this type uses our own proprietary formatting scheme as defined in UIShared.</para>
    /// <para>While we can argue that RawValue may be a tad unnecessary (since QP provides ensureU_us), it is used
    /// by pages to access this value.</para>
    /// <para>Enforce that empty value is not present; assign zero to fix value.</para>
    /// </summary>
    public double RawValue
    {
      get
      {
        // This getter changes state: when empty is not allowed, NaN is replaced by 0.0 for good.
        // No change notification is raised for it.
        if (!m_allowEmpty && double.IsNaN(m_rawValue)) {
          m_rawValue = 0.0;
        }
        return m_rawValue;
      }
      set
      {
        // The value is stored before it is checked, so an out-of-range value is kept and only
        // flagged through IsInRange.
        m_rawValue = value;
        // An allowed empty (NaN) or an allowed zero counts as in range even when it falls outside
        // MinValue..MaxValue.
        IsInRange = AllowEmpty && double.IsNaN(value) || AllowZero && value == 0.0;
        if (!IsInRange) {
          // Plain comparison with no round-off tolerance, unlike IsBetween. NaN always fails it.
          IsInRange = MinValue <= value && value <= MaxValue;
        }
        NotifyPropertyChanged("RawValue");
      }
    }

    /// <summary>
    /// Assigning the UnitsType property does not affect the RawValue property, RawUnits are still assigned via separate call.
    /// To change both the QPs UnitsType and RawUnits, you must call SetupField() once.
    /// </summary>
    public UnitsTypes UnitsType
    {
      get { return m_unitsType; }
      set { m_unitsType = value; }
    }

    /// <summary>
    /// This is the data source where we get .RawValue from. Note that we don't need .RawUnits for to copy values from buffer but is useful
    /// when reporting to the user (in case their unit doesn't match).
    /// </summary>
    public string RawUnits
    {
      get { return m_rawUnits; }
      set { m_rawUnits = value; }
    }

    /// <summary>
    /// Used by IFormattable to create a string representation of .RawValue. This property is passed into FormatDisplay().
    /// </summary>
    public string NumericFormat
    {
      get { return m_numericFormat; }
      set
      {
        m_numericFormat = value;
        NotifyPropertyChanged("NumericFormat");
      }
    }

    public bool AllowEmpty
    {
      get { return m_allowEmpty; }
      set
      {
        m_allowEmpty = value;
        NotifyPropertyChanged("AllowEmpty");
      }
    }

    public bool AllowZero
    {
      get { return m_allowZero; }
      set
      {
        m_allowZero = value;
        NotifyPropertyChanged("AllowZero");
      }
    }

    public bool AllowOverRange
    {
      get { return m_allowOverRange; }
      set
      {
        m_allowOverRange = value;
        NotifyPropertyChanged("AllowOverRange");
      }
    }

    public bool ProhibitDecimal
    {
      get { return m_prohibitDecimal; }
      set
      {
        m_prohibitDecimal = value;
        NotifyPropertyChanged("ProhibitDecimal");
      }
    }

    /// <summary>
    /// <para>Override the UIShared base value.</para>
    /// <para>We can possible read this value from our raw buffer or it may be in intrinsic with default -1.0. Regardless, the value
    /// is over-written by OnUICommand.</para>
    /// </summary>
    public string DisplayUnits
    {
      get
      {
        // Pressure types take their units from the global notifier on every read, overwriting the
        // stored field. A value set through the setter lasts only until the next get.
        if (m_unitsType == UnitsTypes.Pressure) {
          m_displayUnits = Units.Notifier.DisplayPressureUnits;
        } else if (m_unitsType == UnitsTypes.RateOfPressure) {
          m_displayUnits = Units.Notifier.DisplayPressureUnits + i18N.permin;
        }
        return m_displayUnits;
      }
      set
      {
        m_displayUnits = value;
        NotifyPropertyChanged("DisplayUnits");
      }
    }

    public double DisplayMultiplier
    {
      get
      {
        // As with DisplayUnits, pressure types re-read the global multiplier on every get, so a
        // change to Units.Notifier.CurrentUnits takes effect without calling SetupField again.
        if (m_unitsType == UnitsTypes.Pressure || m_unitsType == UnitsTypes.RateOfPressure) {
          m_displayMultiplier = Units.Notifier.DisplayMultiplier;
        }
        return m_displayMultiplier;
      }
      set
      {
        m_displayMultiplier = value;
        NotifyPropertyChanged("DisplayMultiplier");
      }
    }

    public double DisplayOffset
    {
      get { return m_displayOffset; }
      set
      {
        m_displayOffset = value;
        NotifyPropertyChanged("DisplayOffset");
      }
    }

    public double MinValue
    {
      get { return m_minValue; }
      set { m_minValue = value; }
    }

    public double MaxValue
    {
      get { return m_maxValue; }
      set { m_maxValue = value; }
    }

    public Color NormalColor
    {
      get { return m_normalColor; }
      set { m_normalColor = value; }
    }

    public void BindToControl(Control ctrl)
    {
      // Records the control's background before binding, so NormalColor holds the color to restore
      // after an out-of-range highlight.
      NormalColor = ctrl.BackColor;
      ctrl.DataBindings.Add("Text", this, "RawValue");
    }

    /// <summary>
    /// <para>Return a display value.</para>
    /// <para>- Does not check setting for .AllowEmpty.</para>
    /// <para>- Display units are multiple & offset after the fact.</para>
    /// </summary>
    public double DisplayValue()
    {
      return DisplayValue(RawValue);
    }

    public double DisplayValue(double value)
    {
      // Example: Pressure shown in psi, 1,000,000 uBar * 1.450377e-5 + 0 = 14.504 psi.
      // ShortLengths: 0.0005 m * 1e6 = 500 microns.
      return value * DisplayMultiplier + DisplayOffset;
    }

    /// <summary>
    /// <para>Create a printable string for .RawValue.</para>
    /// <para>Note that the 'this' property is an IFormattable interface method.</para>
    /// </summary>
    public string FormatDisplay(bool showUnits)
    {
      return FormatDisplay(RawValue, showUnits, NumericFormat);
    }

    public string FormatDisplay(double rawValue, bool showUnits)
    {
      return FormatDisplay(rawValue, showUnits, NumericFormat);
    }

    /// <summary>
    /// Format rawValue using parameter format; displayMultiplies/add added display units to allow
    /// different units of the same type to be shown (ie. {psi,bar,kPa}.
    /// </summary>
    public string FormatDisplay(double rawValue, bool showUnits, string format)
    {
      string s;
      // An explicit NaN skips the RawValue zero coercion. Without AllowEmpty it goes through
      // ToString and prints the culture's NaN symbol.
      if (AllowEmpty && double.IsNaN(rawValue)) {
        s = EmptyPrompt;
      } else {
        // Formats with the current culture. Example: 2.0 bar in G5 gives "2", and with units "2
        // bar".
        s = DisplayValue(rawValue).ToString(format); // <-- IFormattable of rawValue
        if (showUnits && DisplayUnits.Length > 0) {
          s += " " + DisplayUnits;
        }
      }
      return s;
    }


    /// <summary>
    /// <para>Initialize a row to be placed in the user's defined QPInfo array.</para>
    /// <para>Application writers can initialize their own value as desired but they reuse this method to initialize the
    /// predefined QPInfos like .ShortLengths.</para>
    /// </summary>
    public void SetupField(UnitsTypes unitType)
    {
      // Same type means nothing is reset: Actual, limits, multiplier and offset stay as they are.
      // A new instance starts at default(UnitsTypes), so asking for that type keeps the
      // constructor defaults.
      if (m_unitsType == unitType) {
        return;
      }
      Units n = Units.Notifier;
      // The measured actual belongs to the old unit type and would be misread in the new one.
      m_actual = null; // delete measured actual on change

      // Fields are written directly, so SetupField raises no PropertyChanged events.
      m_unitsType = unitType;
      m_displayMultiplier = 1.0;
      m_displayOffset = 0.0;

      switch (unitType) {
      case UnitsTypes.Flow:
        m_displayUnits = i18N.ML_PER_MIN;
        m_rawUnits = m_displayUnits;
        m_minValue = 0.0;
        m_maxValue = 1000.0;
        break;
      case UnitsTypes.LongLengths:
        m_displayUnits = i18N.meter;
        m_rawUnits = m_displayUnits;
        m_minValue = 0.0;
        m_maxValue = 1000.0;
        break;
      case UnitsTypes.Pressure:
        m_displayUnits = n.DisplayPressureUnits;
        m_displayMultiplier = n.DisplayMultiplier;
        // Pressure is always stored in uBar. Only the display multiplier changes with the user's
        // choice of bar, kPa or psi.
        m_rawUnits = "uBar"; // some date, one day we decided to make raw units be uBar
        m_minValue = 0.0;
        m_maxValue = 6.894757293168362e+06; // 100 psi in uBar
        break;
      case UnitsTypes.RateOfFlow:
        m_displayUnits = i18N.mLperminRate;
        m_rawUnits = m_displayUnits;
        m_minValue = 0.0;
        m_maxValue = 1000.0;
        break;
      case UnitsTypes.RateOfPressure:
        m_displayUnits = n.DisplayPressureUnits + i18N.permin;
        m_displayMultiplier = n.DisplayMultiplier;
        m_rawUnits = "uBar/min";
        m_minValue = 0.0;
        m_maxValue = 1.0342135939752543e+07; // 150 psi/min in uBar/min
        break;
      case UnitsTypes.RateOfTemperature:
        m_displayUnits = i18N.degCpermin;
        m_rawUnits = m_displayUnits;
        m_minValue = 0.0;
        m_maxValue = 350.0;
        break;
      case UnitsTypes.ShortLengths:
        m_displayUnits = i18N.microns;
        // Raw value is meters. The multiplier shows it in microns, so the 0.01 m maximum displays
        // as 10000.
        m_displayMultiplier = 1.0e6;
        m_rawUnits = i18N.meter;
        m_minValue = 0.0;
        m_maxValue = 0.01;  // 0-10 mm
        break;
      case UnitsTypes.Temperature:
        m_displayUnits = i18N.degC;
        m_rawUnits = m_displayUnits;
        m_minValue = 0.0;
        m_maxValue = 400.0;
        break;
      case UnitsTypes.Time:
        m_displayUnits = i18N.minute;
        m_rawUnits = m_displayUnits;
        m_minValue = 0.0;
        m_maxValue = 999.99;
        break;
      case UnitsTypes.Velocity:
        m_displayUnits = i18N.cmPerSec;
        m_rawUnits = m_displayUnits;
        // No maximum is set here; the current MaxValue is kept. On a new instance that is
        // double.MaxValue, which LTE treats as having no upper bound.
        m_minValue = 0;
        break;
      case UnitsTypes.Volume:
        m_displayUnits = i18N.microLiters;
        m_rawUnits = m_displayUnits;
        m_minValue = 0.0;
        m_maxValue = 100.0;
        break;
      default:
      // Any unlisted type is treated as dimensionless. Limits, multiplier and offset keep the
      // values set before the switch.
      case UnitsTypes.Dimensionless:
        m_displayUnits = string.Empty;
        m_rawUnits = m_displayUnits;
        break;
      }
    }

    /// <summary>
    /// <para>Check to see if the passed in value is within the MinValue/MaxValue range.</para>
    /// </summary>
    public bool IsBetween(double test)
    {
      // With AllowZero, zero passes even when MinValue is above zero.
      if (AllowZero && test == 0.0) {
        return true;
      }

      return LTE(test, MaxValue) && GTE(test, MinValue);
    }

    /// <summary>
    /// This is a public interface for use when we want to compare a value without messing with the creation of
    /// a QPInfo each time or know what all of it's properties are. Try not to use this for pressure (ie. we should use a QPInfo).
    /// </summary>
    /// <param name="test">test variable</param>
    /// <param name="lo">low limit value</param>
    /// <param name="hi">high limit value</param>
    /// <returns>true if in range, false otherwise</returns>
    public static bool IsBetween(double test, double lo, double hi)
    {
      return LTE(test, hi) && GTE(test, lo);
    }

    public static bool ApproximatelyEqual(double test, double limit)
    {
      // Example: 1000.0000000000001 against 1000 differs by about 1.1e-13, which is within 1e-14 *
      // 2000 = 2e-11, so the two count as equal. When test + limit is near zero, only near-exact
      // matches pass.
      return Math.Abs(test - limit) <= Math.Abs(tol * (test + limit));
    }

    /// <summary>
    /// Check to see if the value is less-than-or-equal to limit to an excepted round off tolerance.
    /// </summary>
    /// <param name="test">value to test</param>
    /// <param name="limit">limit to test for</param>
    public static bool LTE(double test, double limit)
    {
      // double.MaxValue is taken to mean no upper limit, so any test value passes it, NaN
      // included.
      if (limit == double.MaxValue ||
          test <= limit ||
          ApproximatelyEqual(test, limit)) {
        return true;
      } else {
        return false;
      }
    }

    public static bool GTE(double test, double limit)
    {
      // double.MinValue is taken to mean no lower limit, so any test value passes it, NaN
      // included.
      if (limit == double.MinValue ||
          test >= limit ||
          ApproximatelyEqual(test, limit)) {
        return true;
      } else {
        return false;
      }
    }
  } // End Class
} // End Namespace
