using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;

namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// Automatically adds tooltips and validation for a textbox showing some kind of quantity.
    /// </summary>
    [ProvideProperty("A0_UnitsType", typeof(Control))]                      // Most people will never use A0_* but present it so you get decent Property Editor behavior
    [ProvideProperty("UnitsType", typeof(Control))]
    [ProvideProperty("MinimumValue", typeof(Control))]
    [ProvideProperty("MaximumValue", typeof(Control))]
    [ProvideProperty("NumericFormat", typeof(Control))]
    [ProvideProperty("NoTooltip", typeof(Control))]
    [ProvideProperty("ActualDivider", typeof(Control))]
    [ProvideProperty("ActualBackground", typeof(Control))]
    [ProvideProperty("ActualForeground", typeof(Control))]
    [ProvideProperty("ActualFormat", typeof(Control))]
    [ProvideProperty("RawValue", typeof(Control))]
    [ProvideProperty("AllowZero", typeof(Control))]
    [ProvideProperty("AllowOverRange", typeof(Control))]
    [ProvideProperty("AllowEmpty", typeof(Control))]

    [ProvideProperty("A0_DGUnitsType", typeof(DataGridViewColumn))]         // Most people will never use A0_* but present it so you get decent Property Editor behavior
    [ProvideProperty("DGUnitsType", typeof(DataGridViewColumn))]
    [ProvideProperty("DGMinimumValue", typeof(DataGridViewColumn))]
    [ProvideProperty("DGMaximumValue", typeof(DataGridViewColumn))]
    [ProvideProperty("DGNumericFormat", typeof(DataGridViewColumn))]
    [ProvideProperty("DGNoTooltip", typeof(DataGridViewColumn))]
    [ProvideProperty("DGAllowZero", typeof(DataGridViewColumn))]
    [ProvideProperty("DGAllowOverRange", typeof(DataGridViewColumn))]
    public class QuantityProvider : Component, IExtenderProvider
    {
        #region IExtenderProvider Implementation
        public bool CanExtend(Object extendee)
        {
            // Only these types receive the extender properties in the designer.
            return extendee is TextBox
                || extendee is ComboBox
                || extendee is IQuantityProvidee
                || extendee is DataGridViewColumn;
        }
        #endregion

        private Dictionary<Control, QPInfo> m_controls = new Dictionary<Control, QPInfo>();
        private Dictionary<DataGridViewColumn, QPInfo> m_dgColumns = new Dictionary<DataGridViewColumn, QPInfo>();
        private List<DataGridView> m_dgv = new List<DataGridView>();

        /// <summary>
        /// This lazily creates and registers an info record. The Try variants below look up a
        /// record without adding one.
        /// </summary>
        private QPInfo GetQPInfo(Control ctrl)
        {
            QPInfo qpi;
            if (!m_controls.TryGetValue(ctrl, out qpi))
            {
                qpi = new QPInfo();
                m_controls.Add(ctrl, qpi);
            }

            return qpi;
        }

        private QPInfo GetQPInfo(DataGridViewColumn dgvColumn)
        {
            QPInfo qpi;
            if (!m_dgColumns.TryGetValue(dgvColumn, out qpi))
            {
                qpi = new QPInfo();
                m_dgColumns.Add(dgvColumn, qpi);
            }

            return qpi;
        }

        private QPInfo TryGetQPInfo(Control ctrl)
        {
            QPInfo qpi;
            if (ctrl == null || !m_controls.TryGetValue(ctrl, out qpi))
                qpi = null;

            return qpi;
        }

        private QPInfo TryGetQPInfo(DataGridViewColumn dgvColumn)
        {
            QPInfo qpi;
            if (!m_dgColumns.TryGetValue(dgvColumn, out qpi))
                qpi = null;

            return qpi;
        }

        #region Properties

        [DisplayName("Actual Format")]
        [Description("numeric format string for any actual")]
        [Category("Quantity Description"), DefaultValue("G4")]
        public string GetActualFormat(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].ActualFormat : string.Empty;
        }
        public void SetActualFormat(Control ctrl, string actualFormat)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).ActualFormat = actualFormat;
        }

        [DisplayName("Actual Foreground")]
        [Description("Color of the actual display's text")]
        [Category("Quantity Description"), DefaultValue("Maroon")]
        public string GetActualForeground(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].ActualForeground : "Transparent";
        }
        public void SetActualForeground(Control ctrl, string actualForeground)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).ActualForeground = actualForeground;
        }

        [DisplayName("Actual Background")]
        [Description("Color of the actual display's background")]
        [Category("Quantity Description"), DefaultValue("LightGoldenrodYellow")]
        public string GetActualBackground(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].ActualBackground : "Transparent";
        }
        public void SetActualBackground(Control ctrl, string actualBackground)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).ActualBackground = actualBackground;
        }

        [DisplayName("Actual Divider")]
        [Description("Color of the actual display's dividing line")]
        [Category("Quantity Description"), DefaultValue("Black")]
        public string GetActualDivider(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].ActualDivider : "Transparent";
        }
        public void SetActualDivider(Control ctrl, string actualDivider)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).ActualDivider = actualDivider;
        }

        [DisplayName("Allow Empty")]
        [Description("Allow a value to be left empty and still be in range")]
        [Category("Quantity Description"), DefaultValue(false)]
        public bool GetAllowEmpty(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) && m_controls[ctrl].AllowEmpty;
        }
        public void SetAllowEmpty(Control ctrl, bool allowEmpty)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).AllowEmpty = allowEmpty;
        }

        [DisplayName("Allow Zero")]
        [Description("Allow a value to zero and still be in range")]
        [Category("Quantity Description"), DefaultValue(false)]
        public bool GetAllowZero(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) && m_controls[ctrl].AllowZero;
        }
        public void SetAllowZero(Control ctrl, bool allowZero)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).AllowZero = allowZero;
        }

        [DisplayName("Allow Over-Range")]
        [Description("Allow a user to enter a value outside the range limits")]
        [Category("Quantity Description"), DefaultValue(false)]
        public bool GetAllowOverRange(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) && m_controls[ctrl].AllowOverRange;
        }
        public void SetAllowOverRange(Control ctrl, bool allowOverRange)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).AllowOverRange = allowOverRange;
        }

        [DisplayName("Numeric Format String")]
        [Description("Determines the formating of the numeric part of the displayed value")]
        [Category("Quantity Description"), DefaultValue("G5")]
        public string GetNumericFormat(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].NumericFormat : "G5";
        }
        public void SetNumericFormat(Control ctrl, string numericFormat)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).NumericFormat = numericFormat;
            IQuantityProvidee qctrl = ctrl as IQuantityProvidee;
            if (qctrl != null)
                qctrl.NumericFormat = numericFormat;
        }

        [DisplayName("Maximum Value")]
        [Description("The maximum raw value to be allowed by the control")]
        [Category("Quantity Description"), DefaultValue(double.MaxValue)]
        public double GetMaximumValue(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].MaxValue : double.MaxValue;
        }
        public void SetMaximumValue(Control ctrl, double value)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).MaxValue = value;
            UpdateTooltip(ctrl);
        }

        [DisplayName("Minimum Value")]
        [Description("The minimum raw value to be allowed by the control")]
        [Category("Quantity Description"), DefaultValue(double.MinValue)]
        public double GetMinimumValue(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].MinValue : double.MinValue;
        }
        public void SetMinimumValue(Control ctrl, double value)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).MinValue = value;
            UpdateTooltip(ctrl);
        }

        [DisplayName("Raw Value")]
        [Description("The underlying value represented by the control")]
        [Category("Quantity Description"), DefaultValue(0.0)]
        public double GetRawValue(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].RawValue : 0;
        }
        public void SetRawValue(Control ctrl, double value)
        {
            if (ctrl == null)
                return;

            QPInfo qpi = GetQPInfo(ctrl);
            qpi.RawValue = value;
            // The highlight uses the IsInRange value that is already stored. RawValue is not
            // range-checked here.
            FlagBackground(ctrl, qpi.IsInRange);
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(UnitsTypes.None)]
        public UnitsTypes GetA0_UnitsType(Control ctrl)
        {
            // Most people will never use A0_UnitsType but this provides for decent effects in the UI Editor
            return GetUnitsType(ctrl);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetA0_UnitsType(Control ctrl, UnitsTypes unitType)
        {
            // Most people will never use A0_UnitsType but this provides for decent effects in the UI Editor
            if (ctrl == null)
                return;

            SetUnitsType(ctrl, unitType);
        }

        [DisplayName("Unit Type")]
        [Description("Provides for raw value to display value translation with localized units")]
        [Category("Quantity Description"), DefaultValue(UnitsTypes.None), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnitsTypes GetUnitsType(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].UnitsType : UnitsTypes.None;
        }
        public void SetUnitsType(Control ctrl, UnitsTypes unitType)
        {
            if (ctrl == null)
                return;

            // UnitsTypes.None removes the provider from the control entirely. Any other type
            // creates the info and sets it up again through SetupField.
            if (unitType != UnitsTypes.None)
            {
                QPInfo qpi = GetQPInfo(ctrl);
                qpi.SetupField(unitType);

                if (ctrl is IQuantityProvidee)
                {
                    // Specialize runs only at run time, so the designer never sees the provider's
                    // changes.
                    if (!DesignMode)
                        ((IQuantityProvidee)ctrl).Specialize(this, qpi);
                }
                else if (ctrl is TextBox && ((TextBox)ctrl).ReadOnly)
                {   // if ReadOnly, then undo the editing restrictions set by SetupField()
                    qpi.MinValue = double.MinValue;
                    qpi.MaxValue = double.MaxValue;
                }
            }
            else if (m_controls.ContainsKey(ctrl))
            {
                ShutdownBinding(ctrl);
                m_controls.Remove(ctrl);
            }
        }

        [DisplayName("No Tooltip")]
        [Description("Inhibit showing the tooltip for this item")]
        [Category("Quantity Description"), DefaultValue(false)]
        public bool GetNoTooltip(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) && m_controls[ctrl].NoTooltip;
        }
        public void SetNoTooltip(Control ctrl, bool value)
        {
            if (ctrl == null)
                return;

            GetQPInfo(ctrl).NoTooltip = value;
            UpdateTooltip(ctrl);
        }

        #region indirect set/get of units display info
        public void SetDisplayUnits(Control ctrl, string units)
        {
            if (m_controls.ContainsKey(ctrl))
                m_controls[ctrl].DisplayUnits = units;
        }
        public string DisplayUnits(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].DisplayUnits : string.Empty;
        }

        public void SetDisplayMultiplier(Control ctrl, double value)
        {
            if (m_controls.ContainsKey(ctrl))
                m_controls[ctrl].DisplayMultiplier = value;
        }
        public double DisplayMultiplier(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].DisplayMultiplier : 1;
        }

        public void SetDisplayOffset(Control ctrl, double value)
        {
            if (m_controls.ContainsKey(ctrl))
                m_controls[ctrl].DisplayOffset = value;
        }
        public double DisplayOffset(Control ctrl)
        {
            return (m_controls.ContainsKey(ctrl)) ? m_controls[ctrl].DisplayOffset : 0;
        }

        public void SetRange(Control ctrl, double lowLimit, double highLimit)
        {
            if (m_controls.ContainsKey(ctrl))
            {
                m_controls[ctrl].MinValue = lowLimit;
                m_controls[ctrl].MaxValue = highLimit;
                UpdateTooltip(ctrl);
            }
        }

        public void UpdateTooltip(Control ctrl)
        {
            if (ctrl == null)
                return;

            if (DesignMode || m_tools == null || !m_controls.ContainsKey(ctrl))
                return;

            QPInfo qpi = m_controls[ctrl];
            // IsInRange is recomputed here from the current range and raw value. The background
            // then follows the new result.
            qpi.IsInRange = qpi.IsBetween(qpi.RawValue);
            double disp = qpi.DisplayValue();
            m_tools.SetToolTip(ctrl, GetItemTooltip(disp, qpi));
            FlagBackground(ctrl, qpi.IsInRange);
        }

        public void UpdateTooltip(DataGridViewColumn dgvColumn)
        {
            if (dgvColumn == null)
                return;

            if (DesignMode || m_tools == null || !m_dgColumns.ContainsKey(dgvColumn))
                return;

            QPInfo qpi = m_dgColumns[dgvColumn];
            DataGridView dgv = dgvColumn.DataGridView;
            // The grid must exist. Every non-null cell is unboxed as a double.
            for (int row = 0; row < dgv.RowCount; row++)
            {
                DataGridViewCell cell = dgv[dgvColumn.Index, row];
                if (cell.Value == null)
                    continue;

                double raw = (double)cell.Value;
                cell.ToolTipText = GetItemTooltip(qpi.DisplayValue(raw), qpi);
                FlagBackground(cell, qpi.IsBetween(raw));
            }
        }

        public void SetEmptyPrompt(Control ctrl, string prompt)
        {
            if (m_controls.ContainsKey(ctrl))
                m_controls[ctrl].EmptyPrompt = prompt;
        }
        #endregion

        #region DataGridView column properties
        [DisplayName("Allow Over-Range")]
        [Description("Allow a user to enter a value outside the range limits")]
        [Category("Quantity Description"), DefaultValue(false)]
        public bool GetDGAllowOverRange(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn) && m_dgColumns[dgvColumn].AllowOverRange;
        }
        public void SetDGAllowOverRange(DataGridViewColumn dgvColumn, bool allowOverRange)
        {
            if (dgvColumn == null)
                return;

            GetQPInfo(dgvColumn).AllowOverRange = allowOverRange;
        }

        [DisplayName("Allow Zero")]
        [Description("Allow a user to enter a value of zero, even if below the lower limit")]
        [Category("Quantity Description"), DefaultValue(false)]
        public bool GetDGAllowZero(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn) && m_dgColumns[dgvColumn].AllowZero;
        }
        public void SetDGAllowZero(DataGridViewColumn dgvColumn, bool allowZero)
        {
            if (dgvColumn == null)
                return;

            GetQPInfo(dgvColumn).AllowZero = allowZero;
        }

        [DisplayName("Numeric Format String")]
        [Description("Determines the formating of the numeric part of the displayed value")]
        [Category("Quantity Description"), DefaultValue("G5")]
        public string GetDGNumericFormat(DataGridViewColumn dgvColumn)
        {
            return (m_dgColumns.ContainsKey(dgvColumn)) ? m_dgColumns[dgvColumn].NumericFormat : "G5";
        }
        public void SetDGNumericFormat(DataGridViewColumn dgvColumn, string numericFormat)
        {
            if (dgvColumn == null)
                return;

            QPInfo qpi = GetQPInfo(dgvColumn);
            qpi.NumericFormat = numericFormat;
        }

        [DisplayName("Maximum Value")]
        [Description("The maximum raw value to be allowed by the control")]
        [Category("Quantity Description"), DefaultValue(double.MaxValue)]
        public double GetDGMaximumValue(DataGridViewColumn dgvColumn)
        {
            return (m_dgColumns.ContainsKey(dgvColumn)) ? m_dgColumns[dgvColumn].MaxValue : double.MaxValue;
        }
        public void SetDGMaximumValue(DataGridViewColumn dgvColumn, double value)
        {
            if (dgvColumn == null)
                return;

            GetQPInfo(dgvColumn).MaxValue = value;
            UpdateTooltip(dgvColumn);
        }

        [DisplayName("Minimum Value")]
        [Description("The minimum raw value to be allowed by the control")]
        [Category("Quantity Description"), DefaultValue(double.MinValue)]
        public double GetDGMinimumValue(DataGridViewColumn dgvColumn)
        {
            return (m_dgColumns.ContainsKey(dgvColumn)) ? m_dgColumns[dgvColumn].MinValue : double.MinValue;
        }
        public void SetDGMinimumValue(DataGridViewColumn dgvColumn, double value)
        {
            if (dgvColumn == null)
                return;

            GetQPInfo(dgvColumn).MinValue = value;
            UpdateTooltip(dgvColumn);
        }

        /// <summary>
        /// Any failure, such as a null column, a bad row or a non-double value, yields 0 and never
        /// an exception.
        /// </summary>
        public double GetDGRawValue(DataGridViewColumn dgvColumn, int row)
        {
            try
            {
                object value = dgvColumn.DataGridView[dgvColumn.Index, row].Value;
                return (value == null) ? 0 : (double)value;
            }
            catch
            {
            }
            return 0;
        }
        public void SetDGRawValue(DataGridViewColumn dgvColumn, int row, double value)
        {
            if (dgvColumn == null)
                return;

            QPInfo qpi = TryGetQPInfo(dgvColumn);
            // Rows past the end are ignored, but a negative row index is not checked and the
            // indexer throws.
            if (row >= dgvColumn.DataGridView.RowCount)
                return;

            DataGridViewCell cell = dgvColumn.DataGridView[dgvColumn.Index, row];
            cell.Value = value;
            if (qpi != null)
                FlagBackground(cell, qpi.IsBetween(value));
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(UnitsTypes.None)]
        public UnitsTypes GetA0_DGUnitsType(DataGridViewColumn dgvColumn)
        {
            return GetDGUnitsType(dgvColumn);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetA0_DGUnitsType(DataGridViewColumn dgvColumn, UnitsTypes unitType)
        {
            if (dgvColumn == null)
                return;

            SetDGUnitsType(dgvColumn, unitType);
        }

        [DisplayName("Unit Type")]
        [Description("Provides for raw value to display value translation with localized units")]
        [Category("Quantity Description"), DefaultValue(UnitsTypes.None), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnitsTypes GetDGUnitsType(DataGridViewColumn dgvColumn)
        {
            return (m_dgColumns.ContainsKey(dgvColumn)) ? m_dgColumns[dgvColumn].UnitsType : UnitsTypes.None;
        }
        public void SetDGUnitsType(DataGridViewColumn dgvColumn, UnitsTypes unitType)
        {
            if (dgvColumn == null)
                return;

            if (unitType != UnitsTypes.None)
            {
                QPInfo qpi = GetQPInfo(dgvColumn);
                qpi.SetupField(unitType);
            }
            else if (m_dgColumns.ContainsKey(dgvColumn))
                m_dgColumns.Remove(dgvColumn);
        }

        [DisplayName("No Tooltip")]
        [Description("Inhibit showing the tooltip for this item")]
        [Category("Quantity Description"), DefaultValue(false)]
        public bool GetDGNoTooltip(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn) && m_dgColumns[dgvColumn].NoTooltip;
        }
        /// <summary>
        /// This overload takes a bool and stores it as NoTooltip. It is the setter that pairs with
        /// GetDGNoTooltip.
        /// </summary>
        public void SetDGMaximumValue(DataGridViewColumn dgvColumn, bool value)
        {
            if (dgvColumn == null)
                return;

            GetQPInfo(dgvColumn).NoTooltip = value;
            UpdateTooltip(dgvColumn);
        }

        public void SetDisplayUnits(DataGridViewColumn dgvColumn, string units)
        {
            if (m_dgColumns.ContainsKey(dgvColumn))
                m_dgColumns[dgvColumn].DisplayUnits = units;
        }
        public string DisplayUnits(DataGridViewColumn dgvColumn)
        {
            return (m_dgColumns.ContainsKey(dgvColumn)) ? m_dgColumns[dgvColumn].DisplayUnits : string.Empty;
        }

        public void SetDisplayMultiplier(DataGridViewColumn dgvColumn, double value)
        {
            if (m_dgColumns.ContainsKey(dgvColumn))
                m_dgColumns[dgvColumn].DisplayMultiplier = value;
        }
        public double DisplayMultipllier(DataGridViewColumn dgvColumn)
        {
            return (m_dgColumns.ContainsKey(dgvColumn)) ? m_dgColumns[dgvColumn].DisplayMultiplier : 1;
        }

        public void SetDisplayOffset(DataGridViewColumn dgvColumn, double value)
        {
            if (m_dgColumns.ContainsKey(dgvColumn))
                m_dgColumns[dgvColumn].DisplayOffset = value;
        }
        public double DisplayOffset(DataGridViewColumn dgvColumn)
        {
            return (m_dgColumns.ContainsKey(dgvColumn)) ? m_dgColumns[dgvColumn].DisplayOffset : 0;
        }

        public void SetRange(DataGridViewColumn dgvColumn, double lowLimit, double highLimit)
        {
            if (m_dgColumns.ContainsKey(dgvColumn))
            {
                m_dgColumns[dgvColumn].MinValue = lowLimit;
                m_dgColumns[dgvColumn].MaxValue = highLimit;
                UpdateTooltip(dgvColumn);
            }
        }
        #endregion
        #endregion

        #region Events
        private EventHandler<EventArgs> _handler;
        /// <summary>
        /// Handlers are added and removed with a compare-exchange loop, so concurrent subscribers
        /// never lose one another's updates without needing a lock.
        /// </summary>
        public event EventHandler<EventArgs> StateChanged
        {
            add
            {
                EventHandler<EventArgs> x = _handler, n;
                do
                {
                    n = x;
                    EventHandler<EventArgs> n2 = (EventHandler<EventArgs>)Delegate.Combine(n, value);
                    x = Interlocked.CompareExchange(ref _handler, n2, n);
                } while ((object)x != (object)n);
            }
            remove
            {
                EventHandler<EventArgs> x = _handler, n;
                do
                {
                    n = x;
                    EventHandler<EventArgs> n2 = (EventHandler<EventArgs>)Delegate.Remove(n, value);
                    x = Interlocked.CompareExchange(ref _handler, n2, n);
                } while ((object)x != (object)n);
            }
        }

        /// <summary>Raises the StateChanged event.</summary>
        protected virtual void OnStateChanged() { OnStateChanged(EventArgs.Empty); }
        /// <summary>Raises the StateChanged event.</summary>
        /// <param name="e">The EventArgs associated with this event.</param>
        protected virtual void OnStateChanged(EventArgs e)
        {
            EventHandler<EventArgs> n = _handler;
            if (n != null)
                n.BeginInvoke(this, e, null, null);
        }

        public QuantityProvider() { InitializeComponent(); }
        public QuantityProvider(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        #endregion

        #region Core Content

        #region Properties
        /// <summary>Defines where to record out-of-band conditions.</summary>
        public ErrorProvider Errors
        {
            get { return m_errors; }
            set { m_errors = value; }
        }
        private ErrorProvider m_errors;

        /// <summary>Provides tooltips for showing the corresponding display units.</summary>
        public ToolTip Tools
        {
            get { return m_tools; }
            set { m_tools = value; }
        }
        private ToolTip m_tools;
        #endregion

        #region Useful Utility Methods
        public void FlagBackground(Control ctrl, bool ok)
        {
            QPInfo qpi;
            if (m_controls.TryGetValue(ctrl, out qpi))
            {
                // NormalColor is captured only while the control is not already showing
                // AlarmColor, so repeated failures never overwrite the saved color with the alarm
                // color.
                if (!ok && (ctrl.BackColor != AlarmColor))
                    qpi.NormalColor = ctrl.BackColor;

                ctrl.BackColor = ok ? qpi.NormalColor : AlarmColor;
            }
        }
        public void SetBackground(Control ctrl, Color clr)
        {
            if (ctrl == null)
                return;

            QPInfo qpi;
            if (m_controls.TryGetValue(ctrl, out qpi))
            {
                qpi.NormalColor = clr;
                // While the control is flagged out of range, the new color is only remembered, and
                // it shows once the value is back in range.
                if (qpi.IsInRange)
                    ctrl.BackColor = clr;
            }
            else
                ctrl.BackColor = clr;
        }

        public static Color AlarmColor = Color.Yellow;
        public static Color AlarmColorSelectedCell = Color.Orange;
        /// <summary>
        /// The cell must belong to a DataGridView, because its column template is read from there.
        /// </summary>
        public static void FlagBackground(DataGridViewCell cell, bool ok)
        {
            if (cell == null)
                return;

            if (ok)
            {
                // Clearing the alarm restores the column template's colors, so any per-cell color
                // set earlier is lost.
                cell.Style.BackColor = cell.DataGridView.Columns[cell.ColumnIndex].CellTemplate.Style.BackColor;            // fetch the user specified background color for the entire column
                cell.Style.SelectionBackColor = cell.DataGridView.Columns[cell.ColumnIndex].CellTemplate.Style.SelectionBackColor;          // fetch the user specified background color for the entire column
            }
            else
            {
                cell.Style.BackColor = AlarmColor;
                cell.Style.SelectionBackColor = AlarmColorSelectedCell;
            }
        }

        /// <summary>this can be used to poll all controls to see if any are quantitatively invalid</summary>
        public bool AreOK()
        {
            bool ok = true;
            foreach (KeyValuePair<Control, QPInfo> kvp in m_controls)
            {
                if (kvp.Value.UnitsType == UnitsTypes.None)
                    continue;

                Control ctrl = kvp.Key;
                if (ctrl is TextBox || ctrl is ComboBox)
                {
                    // A disabled control always passes and has its alarm highlight cleared.
                    bool inRange = !ctrl.Enabled;           // if the control is disabled, then it needs not pass inspection
                    if (!inRange)
                        inRange = kvp.Value.IsInRange;

                    ok &= inRange;
                    FlagBackground(ctrl, inRange);
                }
            }
            foreach (KeyValuePair<DataGridViewColumn, QPInfo> kvp in m_dgColumns)
                ok &= IsOK(kvp.Key);

            return ok;
        }

        /// <summary>
        /// A column counts as OK when no row except the new-entry row shows AlarmColor. This relies
        /// on FlagBackground having been run on each cell, not on the stored values.
        /// </summary>
        public bool IsOK(DataGridViewColumn column)
        {
            if (column == null)
                return false;

            DataGridView dgv = column.DataGridView;
            int colIndex = column.Index;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (row.IsNewRow)
                    continue;

                if (row.Cells[colIndex].Style.BackColor == AlarmColor)
                    return false;
            }
            return true;
        }

        public bool IsOK(Control ctrl)
        {
            if (ctrl == null)
                return false;

            // GetQPInfo adds an entry for an unknown control, so calling this on an unregistered
            // control registers it.
            QPInfo qpi = GetQPInfo(ctrl);
            bool inRange = qpi.IsInRange;
            FlagBackground(ctrl, inRange);
            return inRange;
        }

        /// <summary>
        /// This must run after all extender properties are loaded, because it binds only the
        /// controls and columns whose UnitsType is already set.
        /// </summary>
        public void StartupBinding()
        {   // this should be done after the Extender Property values are loaded
            if (DesignMode)
                return;

            // potentially cheap move here, since at runtime we don't need to capture changes to Extender Properties
            Units.Notifier.PropertyChanged += new PropertyChangedEventHandler(OnChangedPressureUnits);

            // create the sole ToolTip manager we will use on behalf of all the controls we are servicing
            m_tools = new ToolTip(this.Container);
            // Delays come from configuration, with these millisecond defaults.
            m_tools.AutoPopDelay = Utility.GetConfigSetting<int>("ToolAutoPopDelay", 10000);
            m_tools.InitialDelay = Utility.GetConfigSetting<int>("ToolInitialDelay", 100);
            m_tools.ReshowDelay = Utility.GetConfigSetting<int>("ToolReshowDelay", 50);

            foreach (KeyValuePair<Control, QPInfo> kvp in m_controls)
                if (kvp.Value.UnitsType != UnitsTypes.None)
                    StartupBinding(kvp.Key);

            foreach (KeyValuePair<DataGridViewColumn, QPInfo> kvp in m_dgColumns)
                if (kvp.Value.UnitsType != UnitsTypes.None)
                {
                    // Each grid is stored once, so its handlers are attached once even when
                    // several of its columns are quantity columns.
                    if (!m_dgv.Contains(kvp.Key.DataGridView))
                        m_dgv.Add(kvp.Key.DataGridView);
                }

            foreach (DataGridView dgv in m_dgv)
            {
                dgv.CellFormatting += new DataGridViewCellFormattingEventHandler(QDGCellFormatting);
                dgv.CellParsing += new DataGridViewCellParsingEventHandler(QDGCellParsing);
            }
        }

        /// <summary>
        /// IQuantityProvidee controls do their own handling through Specialize, so they are skipped
        /// here.
        /// </summary>
        public void StartupBinding(Control ctl)
        {
            if (ctl == null)
                return;

            if (ctl is IQuantityProvidee)
                return;

            QPInfo qpi = TryGetQPInfo(ctl);
            if (qpi == null)
                return;

            // The control must already have a "Text" data binding when this runs, or the next line
            // yields null and the handler hookup throws.
            qpi.BindToControl(ctl);                                                                 // binding deliberately needs to be late
            Binding binding = ctl.DataBindings["Text"];
            binding.Format += QFormatter;
            binding.Parse += QParser;
        }

        public void ShowActual(TextBox tb, double actual)
        {
            if (tb == null)
                return;

            QPInfo qpi = TryGetQPInfo(tb);
            if (qpi == null || qpi.UnitsType == UnitsTypes.None)
                return;

            using (Graphics gfx = tb.CreateGraphics())
            {
                // Three pixels are taken off each measured width to trim the padding that
                // MeasureString adds.
                float lspace = gfx.MeasureString(qpi.FormatDisplay(true), tb.Font).Width - 3;
                string oldText = qpi.FormatDisplay(qpi.Actual, true, qpi.ActualFormat);

                qpi.Actual = actual;
                string actText = qpi.FormatDisplay(actual, true, qpi.ActualFormat);
                float rwidth = gfx.MeasureString(actText, tb.Font).Width - 3;
                // By default, each half of the box goes to one value: the entry on the left and
                // the actual value on the right.
                float totalspace = tb.Width / 2;
                if (rwidth > totalspace || lspace > totalspace)
                {   // the numbers don't fit in symmetrically, so allocate as required
                    // When both values fit side by side, the right value gets its full width.
                    // Otherwise the left value keeps its width and the actual value is clipped.
                    if ((lspace + rwidth <= tb.Width) && (lspace <= totalspace))
                        totalspace = tb.Width - rwidth;                                                         // what remains for the left number
                    else
                        totalspace = lspace;                                                                    // looks like you got to have it
                }
                using (Bitmap actValue = new Bitmap(tb.Width - (int)totalspace, tb.Height, gfx))
                {
                    using (Graphics gfxAct = Graphics.FromImage(actValue))
                    {
                        gfxAct.FillRectangle(qpi.BackgroundBrush, 0, 0, actValue.Width, actValue.Height);
                        gfxAct.DrawLine(qpi.DividerPen, 0, 0, 0, actValue.Height);
                        gfxAct.DrawString(actText, tb.Font, qpi.ForegroundBrush, 0, 1);
                    }

                    // The box is refreshed only when the actual text changed. The overlay is then
                    // drawn straight onto the control surface, so it lasts only until the next
                    // repaint.
                    if (oldText != actText)
                        tb.Refresh();
                    gfx.DrawImage(actValue, totalspace - 1, 0);            // with the -1 it gives a little separation, without it there is just a merge/dash
                }   // seems this will not update when the text in the control is changed until the refresh is forced
            }
        }

        /// <summary>
        /// m_controls is set to null here, so afterwards any member that touches m_controls throws.
        /// The grid column map is only cleared.
        /// </summary>
        public void ShutdownBinding()
        {
            Units.Notifier.PropertyChanged -= OnChangedPressureUnits;

            // destroy the sole ToolTip manager we were using on behalf of all the controls we were servicing
            if (m_tools != null)
            {
                m_tools.Dispose();
                m_tools = null;
            }

            if (m_controls != null)
            {
                foreach (KeyValuePair<Control, QPInfo> ctlQpi in m_controls)
                    if (ctlQpi.Value.UnitsType != UnitsTypes.None)
                        ShutdownBinding(ctlQpi.Key);

                m_controls.Clear();
                m_controls = null;
            }

            if (m_dgv != null)
            {
                foreach (DataGridView dgv in m_dgv)
                {
                    dgv.CellFormatting -= QDGCellFormatting;
                    dgv.CellParsing -= QDGCellParsing;
                }
                m_dgv.Clear();
                m_dgColumns.Clear();
            }
        }
        /// <summary>
        /// Clearing DataBindings removes every binding on the control, not just the Text binding
        /// hooked up here.
        /// </summary>
        private void ShutdownBinding(Control ctl)
        {
            if (!(ctl is TextBox) && !(ctl is ComboBox))
                return;

            if (m_tools != null)                                        // Stop ToolTips from being shown by this control
                m_tools.SetToolTip(ctl, string.Empty);

            Binding binding = ctl.DataBindings["Text"];
            if (binding != null)
            {
                binding.Format -= QFormatter;
                binding.Parse -= QParser;
                ctl.DataBindings.Clear();
            }
        }

        /// <summary>Change control's displayed/parsed value to match the newly selected pressure units.</summary>
        private void OnChangedPressureUnits(object sender, PropertyChangedEventArgs e)
        {
            // Only pressure-type fields are notified. A "PU" change makes their bindings reformat
            // in the new pressure units.
            foreach (KeyValuePair<Control, QPInfo> ctlQpi in m_controls)
                if (ctlQpi.Key is TextBox || ctlQpi.Key is ComboBox)
                    if (ctlQpi.Value.UnitsType == UnitsTypes.Pressure || ctlQpi.Value.UnitsType == UnitsTypes.RateOfPressure)
                        ctlQpi.Value.NotifyPropertyChanged("PU");

            foreach (KeyValuePair<DataGridViewColumn, QPInfo> kvp in m_dgColumns)
                if (kvp.Value.UnitsType == UnitsTypes.Pressure || kvp.Value.UnitsType == UnitsTypes.RateOfPressure)
                    kvp.Value.NotifyPropertyChanged("PU");
        }

        // we do the formatting externally so we can dump out the ToolTips on the fly for our items
        protected void QFormatter(object sender, ConvertEventArgs e)
        {
            Binding binding = sender as Binding;
            Control ctl = binding.Control;
            QPInfo qpi = m_controls[ctl];
            // IsValid is cleared by QParser on a rejected entry. The reset below makes the
            // focus-and-beep alert fire once per bad entry and not on every later format pass.
            if (!qpi.IsValid)
            {
                ctl.Select();
                Console.Beep();
                qpi.IsValid = true; // prevent multiple alerts after the control loses focus
            }

            // The validity alert above runs for any conversion direction, but only string targets
            // get the formatted display text.
            if (e.DesiredType != typeof(string))
                return;

            // e.Value is unboxed directly as double, so the bound property must be a double.
            double raw = (double)e.Value;                           // Raw->Display->Formatted
            double disp = qpi.DisplayValue(raw);

            e.Value = qpi.FormatDisplay(raw, true);               // store formatted string as value
            // m_tools is assigned only in StartupBinding, and that is also where this handler is
            // attached.
            m_tools.SetToolTip(ctl, GetItemTooltip(disp, qpi));
        }

        private string GetItemTooltip(double displayValue, QPInfo info)
        {
            if (info.NoTooltip)
                return string.Empty;

            // G13 shows nearly full double precision, so the tooltip gives more detail than the
            // formatted text.
            string text = displayValue.ToString("G13");           // get actual full detail of numeric value
            string tip = string.Empty;
            bool gotInfo = false;

            // A NaN value means the field is empty, and it is shown as the prompt only when empty
            // values are allowed.
            if (double.IsNaN(displayValue) && info.AllowEmpty)
                text = info.EmptyPrompt;

            // The infinite-looking defaults MinValue and MaxValue mean "no limit", and no bound
            // text is added for them. For example, with min 1, max 10 and units "mL" the tip reads
            // "1≤mL≤10" (the symbol comes from i18N.LESSorEQUAL).
            if (info.MinValue > double.MinValue)
            {
                // AllowZero lets 0 through even below a positive minimum, so it is listed as a
                // separate permitted value.
                if (info.AllowZero && (info.MinValue > 0))
                    tip = "0; ";
                tip += info.FormatDisplay(info.MinValue, false, "G7") + i18N.LESSorEQUAL;
                gotInfo = true;
            }
            if (info.DisplayUnits.Length > 0)
            {
                tip += info.DisplayUnits;
                gotInfo = true;
            }
            else
                tip = tip + "...";
            if (info.MaxValue < double.MaxValue)
            {
                tip = tip + i18N.LESSorEQUAL + info.FormatDisplay(info.MaxValue, false, "G7");
                gotInfo = true;
            }

            if (gotInfo)
                text = text + Environment.NewLine + tip;

            return text;
        }
        #endregion

        #region Other Handling
        private static Regex s_regexNumber;
        private static Regex s_regexSeparators;
        private static string s_otherSeparators;

        /// <summary>
        /// The static constructor builds the regex fields through the OtherSeparators setter.
        /// QParser depends on s_regexNumber being non-null.
        /// </summary>
        static QuantityProvider()
        {
            OtherSeparators = ".,; ";
        }

        /// <summary>Allow numeric values to contain things such as commas or spaces without braeking badly</summary>
        public static string OtherSeparators {
            get {
                return s_otherSeparators;
            }
            set {
                // The current culture's decimal separator is taken out of the list, so it is never
                // rewritten as another separator. With "." as the decimal separator, ".,; "
                // becomes ",; ".
                s_otherSeparators = (value != null) ? value.Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, string.Empty) : string.Empty;
                // A character class is built from the separators without escaping, so every
                // character must be literal inside [ ]. An empty list disables rewriting.
                s_regexSeparators = string.IsNullOrEmpty(s_otherSeparators) ? null : new Regex(string.Format("[{0}]", s_otherSeparators), RegexOptions.Compiled);
                // The pattern matches the leading run of digits, separators, exponent letters and
                // signs, and that run is treated as the number. Whatever follows it is taken as
                // units.
                s_regexNumber = new Regex(string.Format("^[{0}{1}0-9eE+-]+", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, s_otherSeparators), RegexOptions.Compiled);
            }
        }
        /// <summary>
        /// Only the first separator that is not the decimal separator is replaced (count 1). For
        /// example, "1,5" becomes "1.5" under a "." culture, while "1,234,5" becomes "1.234,5",
        /// which then fails to parse.
        /// </summary>
        protected static string FixNumericString(string s)
        {
            if (string.IsNullOrEmpty(s) || (s_regexSeparators == null))
                return s;

            return s_regexSeparators.Replace(s, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, 1);
        }

        // we take this externally so that we get a chance to deal with odd conditions such as empty and outside the range (before the error is issued)
        protected void QParser(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType != typeof(double))
                return;

            Binding binding = sender as Binding;
            Control ctl = binding.Control;
            QPInfo qpi = m_controls[ctl];
            bool isEmpty = false;
            string units = string.Empty;
            string dispText = ((string)e.Value).Trim();

            // An empty entry, or one equal to the prompt text, becomes NaN when AllowEmpty is set.
            // StateChanged is raised only when the previous raw value was not already NaN.
            if (qpi.AllowEmpty && (string.IsNullOrEmpty(dispText) || (dispText == qpi.EmptyPrompt)))
            {
                isEmpty = !double.IsNaN(qpi.RawValue);
                e.Value = double.NaN;
                qpi.RawValue = double.NaN;
                if (isEmpty)
                    OnStateChanged();  // only generate an event for a change to the control's value
                // The text is reset to the prompt so that the next parse of it takes this same
                // empty branch again.
                ctl.Text = qpi.EmptyPrompt;
                return;
            }

            Match numMatch = s_regexNumber.Match(dispText);
            if (numMatch.Success)
            {                                                       // parse off any units from the trailing portion of the string
                // Split with a count of 2 cuts the text at the numeric prefix matched by
                // s_regexNumber, so split[1] is whatever follows the number, for example "12.5
                // kPa" gives " kPa". The match succeeded here, so the split always returns at
                // least two elements.
                string[] split = s_regexNumber.Split(dispText, 2);  // splits the entered string on the first occurance of a non-numeric character
                units = split[1].Trim();                            // the last element after the split will be the text to the right of the first non-numeric character
                dispText = numMatch.Value.Trim();                   // the first element after the split will be the substring up to, but not including, the first non-numeric
            }
            if (units.Length <= 0)
                units = qpi.DisplayUnits;                               // default to the unit type's ToolTip display

            // The empty string stays in e.Value unless parsing and the range rules succeed, so a
            // rejected entry never reaches the bound raw value.
            e.Value = string.Empty;                                 // don't allow Raw value to update until quantity is determined to be Parseable
            double val;
            qpi.IsValid = double.TryParse(FixNumericString(dispText), out val);
            if (qpi.IsValid)
            {
                // Units typed after the number that differ from the display units
                // (case-insensitive) are converted by Units.ConvertUnits. Otherwise the
                // display-to-raw inverse applies: raw = (display - offset) / multiplier, so with
                // multiplier 1000 and offset 0, an entry of 2500 gives 2.5.
                if (!String.IsNullOrEmpty(units) && string.Compare(units, qpi.DisplayUnits, true) != 0)
                    qpi.IsValid = Units.ConvertUnits(ref val, units, qpi);          // usespecified units make Raw where we want
                else
                    val = (val - qpi.DisplayOffset) / qpi.DisplayMultiplier;
            }

            // A failed parse leaves val at 0, so the range check then runs on 0 and not on the
            // typed text. IsValid is already false in that case.
            bool inRange = qpi.IsBetween(val);
            // With AllowOverRange set, an out-of-range value is still stored and only highlighted.
            // IsValid is then cleared at 1093, which makes QFormatter beep and reselect the
            // control.
            if (!qpi.AllowOverRange)
                qpi.IsValid &= inRange;
            // The name isEmpty is reused here to mean "the raw value differs from the stored one",
            // and it decides whether StateChanged is raised. It is computed before RawValue is
            // overwritten.
            isEmpty = (qpi.RawValue != val);
            if (qpi.IsValid)
            {
                e.Value = val;                                      // store parsed value as Raw value
                qpi.RawValue = val;

                FlagBackground(ctl, inRange);
            }
            // This runs after the store on purpose: an accepted over-range value still marks the
            // field invalid for the next format pass.
            qpi.IsValid &= inRange;

            if (isEmpty)
                OnStateChanged();  // only generate an event for a change to the control's value
        }

        protected void QDGCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if ((e == null) || (e.Value == null))
                return;

            DataGridView dgv = sender as DataGridView;
            DataGridViewColumn column = dgv.Columns[e.ColumnIndex];

            QPInfo qpi;
            if (m_dgColumns.TryGetValue(column, out qpi) && (qpi.UnitsType != UnitsTypes.None))
            {
                DataGridViewCell cell = dgv[e.ColumnIndex, e.RowIndex];
                // Non-double values are shown as the cell holds them, and no range check or
                // tooltip is applied.
                if (e.Value.GetType() != typeof(double))
                    e.Value = cell.Value;
                else
                {
                    double raw = (double)e.Value;                           // Raw->Display->Formatted
                    double val = qpi.DisplayValue(raw);
                    e.Value = val.ToString(qpi.NumericFormat);             // store formatted string as value
                    FlagBackground(cell, qpi.IsBetween(raw));
                    cell.ToolTipText = GetItemTooltip(val, qpi);
                }
                // FormattingApplied stops the grid from applying its own format to the string set
                // above.
                e.FormattingApplied = true;
            }
        }

        protected void QDGCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if ((e == null) || (e.Value == null))
                return;

            DataGridView dgv = sender as DataGridView;
            DataGridViewColumn column = dgv.Columns[e.ColumnIndex];

            QPInfo qpi;
            if (m_dgColumns.TryGetValue(column, out qpi) && (qpi.UnitsType != UnitsTypes.None))
            {
                // Grid cells get separator rewriting but no unit-suffix parsing, unlike text
                // boxes.
                string val = FixNumericString(e.Value as string);           // should eliminate all but available most recent character of invalid entries

                double raw;
                bool changed = false;
                bool inRange = true;
                DataGridViewCell cell = dgv[e.ColumnIndex, e.RowIndex];
                // The cast requires the cell value to be null or a boxed double.
                double? value = (double?)cell.Value;
                if (double.TryParse(val, out raw))
                {
                    // Display->Raw uses the same inverse as the text boxes: raw = (display -
                    // offset) / multiplier.
                    raw = (raw - qpi.DisplayOffset) / qpi.DisplayMultiplier;  // Display->Raw
                    inRange = qpi.IsBetween(raw);                       // Quantity will be constrained to the range
                    // An out-of-range entry that is not allowed keeps the cell's previous value,
                    // or MinValue when the cell was empty, so the cell never holds a rejected
                    // number.
                    if (!inRange && !qpi.AllowOverRange)
                        raw = value ?? qpi.MinValue;

                    e.Value = raw;
                    // A cell that was null always counts as changed, even when the parsed value
                    // happens to be 0.
                    changed = (raw != value) || (!value.HasValue);
                }
                else if (!value.HasValue)
                {
                    e.Value = qpi.MinValue;
                    changed = true;
                }
                else
                    e.Value = value.Value;

                e.ParsingApplied = true;
                if (changed)
                {
                    FlagBackground(cell, inRange);
                    OnStateChanged();  // only generate an event for a change to the control's value
                }
            }
        }
        #endregion

        #region Control things after the Extender Properties are set
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ShutdownBinding();

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
        #endregion
    }
}
