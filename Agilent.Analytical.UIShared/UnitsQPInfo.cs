/*
 * Holds the pressure display choice that QPInfo reads for pressure quantities, converts values
 * between units, and defines the colours and format used to show measured actual values. Units is
 * a single shared instance reached through Notifier: setting CurrentUnits updates a pressure label
 * and a multiplier from raw microbar, which QPInfo's DisplayUnits and DisplayMultiplier getters
 * pick up. The static helpers build a fresh QPInfo per call, run SetupField, and use it to scale
 * or format one raw value. ActualProperties resolves colour names to Brushes and Pens members by
 * reflection, and any unset value falls back to the shared DefaultProperties instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Agilent.Analytical.UIShared
{
  [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Kpa")]
  [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ba")]
  public sealed class Units : INotifyPropertyChanged
  {
    /// <summary>
    /// Psi per microbar, so multiplying a raw microbar value gives psi; for example 6.894757e6 uBar
    /// times this factor is 100 psi.
    /// </summary>
    public const double MicroBarToPsi = 1.450377377302092e-005;

    #region Pre-build Units
    /// <summary>
    /// Shared static instances set up once by the static constructor; any change to their
    /// properties is seen by every caller that uses them.
    /// </summary>
    public static QPInfo FlowUnits; //  ml/min
    public static QPInfo LongLengthUnits; // m
    public static QPInfo ShortLengthUnits; // micrometers
    public static QPInfo PressureUnits;  // bar/psi/kPa
    public static QPInfo TemperatureUnits; // C
    public static QPInfo TimeUnits; // min
    public static QPInfo VelocityUnits; // cm/s
    public static QPInfo VolumeUnits; // ul
    #endregion

    #region Public Properties
    
    public event PropertyChangedEventHandler PropertyChanged;

    public static Units Notifier
    {
      get { return s_notifier; }
    }

    public enum EPressureUnits { BAR, KPA, PSI };
    /// <summary>
    /// Acts only when the value changes; an undefined enum value throws before any field is
    /// touched. Multipliers scale from microbar: 2.5e6 uBar times 1e-6 is 2.5 bar, and 1e6 uBar
    /// times 1e-4 is 100 kPa. The event is raised under the name "PressureUnits".
    /// </summary>
    public EPressureUnits CurrentUnits
    {
      get { return m_currentUnits; }
      set
      {
        if (value != m_currentUnits) {
          switch (value) {
          case EPressureUnits.BAR:
            m_displayMultiplier = 1.0e-6; // from microbar
            break;
          case EPressureUnits.KPA:
            m_displayMultiplier = 1.0e-4; // from microbar
            break;
          case EPressureUnits.PSI:
            m_displayMultiplier = MicroBarToPsi;
            break;
          default:
            throw new InvalidEnumArgumentException("Attempt to set invalid pressure units.", (int)value, typeof(EPressureUnits));
          }
          m_currentUnits = value;
          m_displayPressureUnits = PU(value);
          NotifyPropertyChanged("PressureUnits");
        }
      }
    }

    /// <summary>
    /// Return a string with display units for some QPInfo type (such as Pressure).
    /// </summary>
    public static string DisplayUnits(UnitsTypes unit)
    {
      // For pressure types the QPInfo getter reads Notifier, so the label follows the current
      // pressure choice.
      QPInfo qpi = new QPInfo();
      qpi.SetupField(unit);
      return qpi.DisplayUnits;
    }

    public String DisplayPressureUnits
    {
      get { return m_displayPressureUnits; }
    }

    public Double DisplayMultiplier
    {
      get { return m_displayMultiplier; }
    }

    /// <summary>
    /// Case-insensitive match against the localized labels; no match yields -1 cast to the enum,
    /// which is not one of its three members.
    /// </summary>
    public static EPressureUnits PU(string localString)
    {
      if (string.Compare(localString, i18N.BAR, true) == 0) {
        return EPressureUnits.BAR;
      } else if (string.Compare(localString, i18N.KPA, true) == 0) {
        return EPressureUnits.KPA;
      } else if (string.Compare(localString, i18N.PSI, true) == 0) {
        return EPressureUnits.PSI;
      } else {
        return (EPressureUnits)(-1);
      }
    }

    /// <summary>
    /// Any value other than the three members, including the -1 from the string overload, gives
    /// "???".
    /// </summary>
    public static string PU(EPressureUnits pu)
    {
      switch (pu) {
      case EPressureUnits.BAR:
        return i18N.BAR;
      case EPressureUnits.KPA:
        return i18N.KPA;
      case EPressureUnits.PSI:
        return i18N.PSI;
      default:
        return "???";
      }
    }
    #endregion

    #region Conversion Methods

    #region Public Methods

    /// <summary>
    /// Convert a double value into a particular unit of type DataUnits where DataUnits is 
    /// a subset of UnitsTypes.  
    /// </summary>
    public static double RawToDisplay(double value, UnitsTypes unit)
    {
      // Returns value times the multiplier plus the offset that SetupField picks; for
      // ShortLengths, 0.000025 m times 1e6 gives 25 microns.
      QPInfo qpi = new QPInfo();
      qpi.SetupField(unit);
      return qpi.DisplayValue(value);
    }

    /// <summary>
    /// Convert a double value to a particular, well define QPInfog which contains format information.
    /// </summary>
    public static string RawToFormat(double value, UnitsTypes unit, bool showUnits)
    {
      // Uses the QPInfo default NumericFormat "G5"; a new QPInfo has AllowEmpty false, so NaN is
      // formatted as a number rather than replaced by EmptyPrompt.
      QPInfo qpi = new QPInfo();
      qpi.SetupField(unit);
      return qpi.FormatDisplay(value, showUnits);
    }

    /// <summary>
    /// convert from passed in units to set raw units, update display value, and change units.
    /// </summary>
    public static bool ConvertUnits(ref double d, string actualUnits, QPInfo info)
    {
      // Converts d in place into the raw units of info's type and returns true only when
      // actualUnits is recognized for that type.
      switch (info.UnitsType) {
      case UnitsTypes.Pressure:
        // Raw pressure is microbar: 2 bar becomes 2e6, 10 kPa becomes 1e5, and 1 psi becomes about
        // 68947.6.
        switch (PU(actualUnits)) {
        // We want to get up these values as raw, thus reverse the operation.
        case EPressureUnits.BAR:
          d *= 1e+6;
          break;
        case EPressureUnits.PSI:    
          d /= MicroBarToPsi;
          break;
        case EPressureUnits.KPA:    
          d *= 10000.0;
          break;
        default:
          // An unrecognized label is treated as the current display units, so d is still
          // converted, but false is returned.
          d /= Notifier.DisplayMultiplier;
          return false;
        }
        return true;
      // Raw time is minutes: 2 hours becomes 120 and 90 seconds becomes 1.5; minutes leave d
      // unchanged.
      case UnitsTypes.Time:
        if (actualUnits.Equals(i18N.hour, StringComparison.OrdinalIgnoreCase)) {
          d *= 60.0;
        } else if (actualUnits.Equals(i18N.second, StringComparison.OrdinalIgnoreCase)) {
          d /= 60.0;
        } else if (!actualUnits.Equals(i18N.minute, StringComparison.OrdinalIgnoreCase)) {
          return false;
        }
        return true;
      // Raw volume is microliters: 0.5 mL becomes 500.
      case UnitsTypes.Volume:
        if (actualUnits.Equals(i18N.milliLiters, StringComparison.OrdinalIgnoreCase)) {
          d *= 1000.0;
        } else if (actualUnits.Equals("%")) {
          // A percentage is taken of info.MaxValue; with the Volume maximum of 100, 25 percent
          // becomes 25.
          d *= info.MaxValue / 100.0;
        } else if (!actualUnits.Equals("ul", StringComparison.OrdinalIgnoreCase)
            && !actualUnits.Equals(i18N.microLiters, StringComparison.OrdinalIgnoreCase)) {
          return false;
        }
        return true;
      // Other types return false and leave d unchanged.
      default:
      case UnitsTypes.Velocity:
        return false;
      }
    }

    #endregion
    #endregion

    #region Private Methods

    private Units()
    {
    }

    /// <summary>
    /// The field starts as BAR, the first enum member, so setting PSI here passes the change check
    /// and fills the multiplier and label.
    /// </summary>
    private Units(EPressureUnits currentUnits)
    {
      CurrentUnits = currentUnits;
    }

    private void NotifyPropertyChanged(String propertyName)
    {
        // The handler is copied to a local so an unsubscribe between the null check and the call
        // cannot leave it null.
        PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) { 
           handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion
    #region Private Constructors
    /// <summary>
    /// s_notifier must be assigned first, because SetupField for Pressure reads Units.Notifier and
    /// would otherwise dereference null.
    /// </summary>
    static Units()
    {
      s_notifier = new Units(EPressureUnits.PSI);

      FlowUnits = new QPInfo();
      FlowUnits.SetupField(UnitsTypes.Flow);

      LongLengthUnits = new QPInfo();
      LongLengthUnits.SetupField(UnitsTypes.LongLengths);

      ShortLengthUnits = new QPInfo();
      ShortLengthUnits.SetupField(UnitsTypes.ShortLengths);

      PressureUnits = new QPInfo();
      PressureUnits.SetupField(UnitsTypes.Pressure);

      TemperatureUnits = new QPInfo();
      TemperatureUnits.SetupField(UnitsTypes.Temperature);

      TimeUnits = new QPInfo();
      TimeUnits.SetupField(UnitsTypes.Time);

      VelocityUnits = new QPInfo();
      VelocityUnits.SetupField(UnitsTypes.Velocity);

      VolumeUnits = new QPInfo();
      VolumeUnits.SetupField(UnitsTypes.Volume);
    }
    #endregion

    #region Private Data members
    private static Units s_notifier;
    private EPressureUnits m_currentUnits;
    private string m_displayPressureUnits;
    private double m_displayMultiplier;
    #endregion
  } // End Class

  /// <summary>
  /// Display settings for a measured actual value; each getter returns the DefaultProperties value
  /// when this instance's own value is unset.
  /// </summary>
  public class ActualProperties
  {
    public static readonly string DefaultFormat = "G4";
    public static readonly string DefaultForeground = "Maroon";
    public static readonly string DefaultBackground = "LightGoldenrodYellow";
    public static readonly string DefaultDivider = "Black";
    /// <summary>
    /// Static initializers run in textual order, so the default strings above are already set. The
    /// private constructor throws if any default fails to resolve to a brush or pen.
    /// </summary>
    public static ActualProperties DefaultProperties = new ActualProperties(
        ActualProperties.DefaultFormat,
        ActualProperties.DefaultForeground,
        ActualProperties.DefaultBackground,
        ActualProperties.DefaultDivider);

    private string m_format;
    private string m_fgColor;
    private string m_bgColor;
    private string m_divColor;
    private Brush m_fgBrush;
    private Brush m_bgBrush;
    private Pen m_divPen;

    public ActualProperties()
    {
    }

    private ActualProperties(string format, string foreground, string background, string divider)
    {
      ActualDisplay(format, foreground, background, divider);

      // During this construction DefaultProperties is still null, so an invalid name clears the
      // field instead of substituting a default, and this check catches it.
      if (m_fgBrush == null || m_bgBrush == null || m_divPen == null) {
        throw new InvalidOperationException("QuantityProvider: Actual properties default values are not valid");
      }
    }

    public void ActualDisplay(string format, string foreground, string background, string divider)
    {
      Format = format;
      fgColor = foreground;
      bgColor = background;
      divColor = divider;
    }

    public string Format
    {
      get
      {
        if (!string.IsNullOrEmpty(m_format)) {
          return m_format;
        }
        else /* this.m_format is null */ {
          return DefaultProperties.m_format;
        }
      }
      set
      {
        // Only the default instance substitutes "G4" for an empty value; other instances store it
        // and so fall back to the default on read.
        if (this == DefaultProperties && string.IsNullOrEmpty(value)) {
          m_format = DefaultFormat;
        }
        else {
          m_format = value;
        }
      }
    }

    public string fgColor
    {
      get
      {
        if (!string.IsNullOrEmpty(m_fgColor)) {
          return m_fgColor;
        }
        else /* this.m_fgColor is null */ {
          return DefaultProperties.m_fgColor;
        }
      }
      set
      {
        // The name must be a known Color and also match a static property of Brushes. A known name
        // with no matching property leaves the previous colour and brush unchanged.
        if (IsValidColorName(value)) {
          Brush b = (ActualProperties.SystemObjectFromColor<Brushes>(value) as Brush);
          if (b != null) {
            m_fgColor = value;
            m_fgBrush = b;
            return;
          }
        }
        else if (this == DefaultProperties) {
          // An invalid name on the default instance resets it to the default through this same
          // setter; on other instances both fields are cleared so the getters fall back to the
          // default.
          fgColor = DefaultForeground;
        }
        else {
          m_fgColor = null;
          m_fgBrush = null;
        }
      }
    }

    public string bgColor
    {
      get
      {
        if (!string.IsNullOrEmpty(m_bgColor)) {
          return m_bgColor;
        }
        else /* this.m_bgColor is null */ {
          return DefaultProperties.m_bgColor;
        }
      }
      set
      {
        // Same resolution and fallback rules as fgColor, applied to the background brush.
        if (IsValidColorName(value)) {
          Brush b = (ActualProperties.SystemObjectFromColor<Brushes>(value) as Brush);
          if (b != null) {
            m_bgColor = value;
            m_bgBrush = b;
            return;
          }
        }
        else if (this == DefaultProperties) {
          bgColor = DefaultBackground;
        }
        else {
          m_bgColor = null;
          m_bgBrush = null;
        }
      }
    }

    public string divColor
    {
      get
      {
        if (!string.IsNullOrEmpty(m_divColor)) {
          return m_divColor;
        }
        else /* this.m_divColor is null */ {
          return DefaultProperties.m_divColor;
        }
      }
      set
      {
        // Same rules as fgColor, but the name is looked up on Pens to get the divider pen.
        if (IsValidColorName(value)) {
          Pen p = (ActualProperties.SystemObjectFromColor<Pens>(value) as Pen);
          if (p != null) {
            m_divColor = value;
            m_divPen = p;
            return;
          }
        }
        else if (this == DefaultProperties) {
          divColor = DefaultDivider;
        } else {
          m_divColor = null;
          m_divPen = null;
        }
      }
    }

    /// <summary>
    /// Read by QPInfo.ForegroundBrush; bgBrush and divPen below fall back to the default instance
    /// in the same way.
    /// </summary>
    internal Brush fgBrush
    {
      get
      {
        if (m_fgBrush != null) {
          return m_fgBrush;
        } else { /* this.m_fgBrush is null */
          return DefaultProperties.m_fgBrush;
        }
      }
    }

    internal Brush bgBrush
    {
      get
      {
        if (m_bgBrush != null) {
          return m_bgBrush;
        } else { /* this.m_bgBrush is null */
          return DefaultProperties.m_bgBrush;
        }
      }
    }

    internal Pen divPen
    {
      get
      {
        if (m_divPen != null) {
          return m_divPen;
        } else { /* this.m_divPen is null*/
          return DefaultProperties.m_divPen;
        }
      }
    }

    public static Boolean IsValidColorName(string colorName)
    {
      if (string.IsNullOrEmpty(colorName)) { return false; }
      // Color.FromName does not throw on an unknown name; it returns a colour whose IsKnownColor
      // is false.
      return Color.FromName(colorName).IsKnownColor;
    }

    public static object SystemObjectFromColor<T>(string color) where T : class
    {
      // Looks up a public static property whose name matches the colour and invokes its getter
      // without a target; an absent property gives null.
      System.Reflection.PropertyInfo pi = typeof(T).GetProperty(color);
      if (pi == null) {
        return null;
      } else {
        return pi.GetGetMethod().Invoke(null, null);
      }
    }
  }
} // End Namespace
