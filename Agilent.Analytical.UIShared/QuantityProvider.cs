using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Agilent.Analytical.UIShared
{
    /// <summary>
    ///   Provides a convenient way to ascertain and enforce correct values within a range. It is intended to be used
    ///   with controls that display and accept user entered quantities that have units, e.g. meters, seconds, watts,
    ///   etc.
    /// </summary>
    ///
    /// <remarks>
    ///   <para>
    ///      <list type="bullet">
    ///         <item>
    ///            The <see cref="T:Agilent.Analytical.UIShared.QuantityProvider" /> is a standard Windows.Forms
    ///            component that may be added to a page or form to provide additional behavior to selected controls.
    ///         </item>
    ///         <item>
    ///            The <see cref="Errors" /> property will set the reference to the <see cref="T:System.Windows.Forms.ErrorProvider" />
    ///            that will be used by the QuantityProvider to indicate/alert out-of-range conditions.
    ///         </item>
    ///         <item>
    ///            The <see cref="Tools" /> property will set the reference to the <see cref="T:System.Windows.Forms.ToolTip" />
    ///            that will be used by the QuantityProvider to indicate/alert out-of-range conditions.
    ///         </item>
    ///         <item>
    ///            Controls that can be extended must be listed after QuantityProvider in the code. This is because the
    ///            Errors and Tools references must be set in the .InitializeComponent to ensure that they are assigned
    ///            valid references before any controls that are dependent upon them.
    ///         </item>
    ///      </list>
    ///   </para>
    /// </remarks>
    ///
    /// <seealso cref="ProvidePropertyAttribute">Used to define the available extender properties this QuantityProvider can manage.</seealso>
    ///
    [ProvideProperty("ActualDivider", typeof(Control))]
    [ProvideProperty("ActualBackground", typeof(Control))]
    [ProvideProperty("ActualForeground", typeof(Control))]
    [ProvideProperty("ActualFormat", typeof(Control))]
    [ProvideProperty("AllowEmpty", typeof(Control))]
    [ProvideProperty("AllowOverRange", typeof(Control))]
    [ProvideProperty("AllowZero", typeof(Control))]
    [ProvideProperty("NoTooltip", typeof(Control))]
    [ProvideProperty("NumericFormat", typeof(Control))]
    [ProvideProperty("ProhibitDecimal", typeof(Control))]
    [ProvideProperty("MaximumValue", typeof(Control))]
    [ProvideProperty("MinimumValue", typeof(Control))]
    [ProvideProperty("RawValue", typeof(Control))]
    [ProvideProperty("UnitsType", typeof(Control))]
    [ProvideProperty("DGAllowOverRange", typeof(DataGridViewColumn))]
    [ProvideProperty("DGAllowZero", typeof(DataGridViewColumn))]
    [ProvideProperty("DGNoTooltip", typeof(DataGridViewColumn))]
    [ProvideProperty("DGNumericFormat", typeof(DataGridViewColumn))]
    [ProvideProperty("DGMaximumValue", typeof(DataGridViewColumn))]
    [ProvideProperty("DGMinimumValue", typeof(DataGridViewColumn))]
    [ProvideProperty("DGUnitsType", typeof(DataGridViewColumn))]
    [ProvideProperty("A0_DGUnitsType", typeof(DataGridViewColumn))]
    [ProvideProperty("A0_UnitsType", typeof(Control))]
    public partial class QuantityProvider : Component, IExtenderProvider
    {
        #region Construction and destruction

        ///<summary>
        ///  Initializes a new instance of the <see cref="QuantityProvider" /> class.
        ///</summary>
        public QuantityProvider()
        {
            InitializeComponent();
        }

        ///<summary>
        ///  Initializes a new instance of the <see cref="QuantityProvider" /> class attached to the
        ///  specified container.
        ///</summary>
        ///<param name="container">
        ///  An <see cref="IContainer" /> that represents the container for the
        ///  <see cref="QuantityProvider" />.
        ///</param>
        public QuantityProvider(IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            InitializeComponent();
        }

        #endregion

        // The event details that must be fired whenever one of our controls has an error/fix transition.
        private EventHandler<EventArgs> m_evStateChanged;

        /// <summary>
        ///   Occurs when one of our controls has an error/fix transition.  This indicates that the represntation
        ///   of our contents to the real world has changed.
        /// </summary>
        public event EventHandler<EventArgs> StateChanged
        {
            // Lock-free add: combine with the handler seen last, and retry if another thread
            // replaced the field between the read and the CompareExchange.
            add
            {
                var handler1 = m_evStateChanged;
                EventHandler<EventArgs> handler2;
                do
                {
                    handler2 = handler1;
                    var handler3 = (EventHandler<EventArgs>)Delegate.Combine(handler2, value);
                    // Succeeds only while the field still holds handler2. A mismatch returns the
                    // newer delegate, which starts the next try.
                    handler1 = System.Threading.Interlocked.CompareExchange(ref m_evStateChanged, handler3, handler2);
                } while (handler1 != handler2);
            }
            // Lock-free remove. It mirrors the add loop, so concurrent add and remove calls never
            // lose each other's changes.
            remove
            {
                var handler1 = m_evStateChanged;
                EventHandler<EventArgs> handler2;
                do
                {
                    handler2 = handler1;
                    var handler3 = (EventHandler<EventArgs>) Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref m_evStateChanged, handler3, handler2);
                } while (handler1 != handler2);
            }
        }

        /// <summary>
        ///  Raises the <see cref="StateChanged"/> event.
        /// </summary>
        protected virtual void OnStateChanged()
        {
            OnStateChanged(EventArgs.Empty);
        }

        /// <summary>
        ///  Raises the <see cref="StateChanged"/> event with a specified event-data.
        /// </summary>
        /// 
        /// <param name="e">The event-data to be associated with the event.</param>
        protected virtual void OnStateChanged(EventArgs e)
        {
            // Make a temporary copy of the event to avoid possibility of
            // a race condition if the last subscriber unsubscribes
            // immediately after the null check and before the event is raised.
            var handler = m_evStateChanged;

            // Event will be null if there are no listeners
            if (handler != null)
            {
                // Call to post the event to all the subscribers
                foreach (EventHandler<EventArgs> subscriber in handler.GetInvocationList())
                {
                    // BeginInvoke works only on a delegate with a single target, which is why the
                    // invocation list is walked one subscriber at a time. Handlers run
                    // asynchronously on thread-pool threads, not on the UI thread, and the raising
                    // code never waits for them.
                    subscriber.BeginInvoke(this, e, null, null);
                }
            }
            return;
        }

        // Supplies the central error service to the quantity provider so that all controls/display have
        // a unified view of our selves.
        private ErrorProvider m_errors;

        /// <summary>
        ///  Gets or sets a reference to the centralized <see cref="ErrorProvider" /> component
        ///  to be used by a <see cref="QuantityProvider" />.
        /// </summary>
        /// 
        /// <returns>The current reference to the <see cref="ErrorProvider" />.</returns>
        /// 
        /// <value>
        ///  The value representing the currently set <see cref="ErrorProvider" />.
        /// </value>
        public ErrorProvider Errors
        {
            get { return m_errors; }
            set { m_errors = value; }
        }

        // Supplies the centralized tooltip service to the quantity provider.
        private ToolTip m_tools;

        /// <summary>
        ///  Gets or sets a reference to the centralized <see cref="ToolTip" /> component
        ///  to be used by a <see cref="QuantityProvider" />.
        /// </summary>
        /// 
        /// <returns>The current reference to the <see cref="ToolTip" />.</returns>
        /// 
        /// <value>
        ///  The value representing the currently set <see cref="ToolTip" />.
        /// </value>
        public ToolTip Tools
        {
            get { return m_tools; }
            set { m_tools = value; }
        }

        #region Common constants

        ///<summary>
        /// The color that is used to indicated that a control/contents are out-of-range.
        ///</summary>
        public static Color AlarmColor = Color.Yellow;

        ///<summary>
        /// The color that is used to indicated that a DataGridViewCell is out-of-range
        /// and the cell is selected.
        ///</summary>
        public static Color AlarmColorSelectedCell = Color.Orange;

        #endregion

        #region Quantity provided toolbox content

        // The quantity related properties of a control.
        private Dictionary<Control, QPInfo> m_controls = new Dictionary<Control, QPInfo>();

        // The quantity related properties of a data grid view control.
        private readonly Dictionary<DataGridViewColumn, QPInfo> m_dgColumns = new Dictionary<DataGridViewColumn, QPInfo>();

        // The list of DataGridViews in this container that contain QP columns.
        private readonly List<DataGridView> m_dgv = new List<DataGridView>();

        #endregion

        #region IExtenderProvider Members

        // Text boxes, combo boxes, quantity providees and data grid view columns can be extended.
        ///<summary>
        ///  Determines whether the specified object can be extended by this <see cref="QuantityProvider" />.
        ///</summary>
        ///<param name="extendee">The object to be extended.</param>
        public bool CanExtend(Object extendee)
        {
            // Only these four kinds receive the extender properties in the designer.
            return (extendee is TextBox) || (extendee is ComboBox) || (extendee is IQuantityProvidee) || (extendee is DataGridViewColumn);
        }

        // Required to manage the extender properties.
        private QPInfo GetQPInfo(Control ctrl)
        {
            // Creates an entry when needed, so every setter registers the control. Getters use
            // ContainsKey and never add one.
            QPInfo info;
            if (!m_controls.TryGetValue(ctrl, out info))
            {
                info = new QPInfo();
                m_controls.Add(ctrl, info);
            }
            return info;
        }

        // Required to manage the extender properties.
        private QPInfo GetQPInfo(DataGridViewColumn dgvColumn)
        {
            QPInfo info;
            if (!m_dgColumns.TryGetValue(dgvColumn, out info))
            {
                info = new QPInfo();
                m_dgColumns.Add(dgvColumn, info);
            }
            return info;
        }

        // Used to default set the extender properties.
        private QPInfo TryGetQPInfo(Control ctrl)
        {
            // Never creates an entry. Returns null for null or unregistered controls.
            QPInfo info;
            if (ctrl == null || !m_controls.TryGetValue(ctrl, out info))
            {
                info = null;
            }
            return info;
        }

        // Used to default set the DataGridView column extender properties.
        private QPInfo TryGetQPInfo(DataGridViewColumn dgvColumn)
        {
            QPInfo info;
            if (!m_dgColumns.TryGetValue(dgvColumn, out info))
            {
                info = null;
            }
            return info;
        }

        #region Actual display properties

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

        #endregion

        #region Property AllowEmpty - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the toggle (true/false) value indicating whether there is an empty value that is acceptable to a control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        /// 
        /// <returns>
        ///  TRUE if the user can leave the value empty, FALSE means they cannot.
        /// </returns>
        [Category("Quantity Description"),
        Description("Allow a value to be left empty and still be in range"),
        DefaultValue(false),
        DisplayName("Allow Empty")]
        public bool GetAllowEmpty(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) && m_controls[ctrl].AllowEmpty;
        }

        ///<summary>
        ///  Sets the tggle (true/false) value indicating whether there is an empty value that is acceptable to
        ///  a control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <param name="allowEmpty">
        ///  The state to set the value to. TRUE means there is a preferred "empty" state for the control's value.
        /// </param>
        public void SetAllowEmpty(Control ctrl, bool allowEmpty)
        {
            if (ctrl == null)
            {
                return;
            }

            GetQPInfo(ctrl).AllowEmpty = allowEmpty;
        }

        #endregion Property AllowEmpty

        #region Property AllowZero - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the toggle (true/false) value indicating whether zero is an allowable value for a control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        /// <returns>
        ///  TRUE if a zero value is allowed (independent of  a range) value for the control.
        /// </returns>
        [Category("Quantity Description"),
        Description("Allow a value to zero and still be in range"),
        DefaultValue(false),
        DisplayName("Allow Zero")]
        public bool GetAllowZero(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) && m_controls[ctrl].AllowZero;
        }

        ///<summary>
        ///  Sets the toggle (true/false) value indicating whether zero is an acceptable value for a
        ///  control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <param name="allowZero">
        ///  The new state indicating whether the Zero value is to be acceptable to the control.
        /// </param>
        public void SetAllowZero(Control ctrl, bool allowZero)
        {
            if (ctrl == null)
            {
                return;
            }

            GetQPInfo(ctrl).AllowZero = allowZero;
        }

        #endregion Property AllowZero

        #region Property ProhibitDecimal - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the toggle (true/false) value indicating that the the value of a control must be an
        ///  integer, i.e. no decimal values or scientific notation.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  TRUE if the value of the control must be an integer (i.e. no fractional values) part of the value.
        /// </returns>
        [Category("Quantity Description"),
        Description("Restrict a value to be an integer"),
        DefaultValue(false),
        DisplayName("Prohibit Decimal")]
        public bool GetProhibitDecimal(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) && m_controls[ctrl].ProhibitDecimal;
        }

        /// <summary>
        ///  Sets a toggle (true/false) value indicating that the the value of a control must be an
        ///  integer, i.e. no decimal values or scientific notation.
        ///</summary>
        /// 
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <param name="prohibitDecimal">
        ///  TRUE to ensure that the control contains an integer (no decimals or scientific notation) value.
        /// </param>
        public void SetProhibitDecimal(Control ctrl, bool prohibitDecimal)
        {
            if (ctrl == null)
            {
                return;
            }

            QPInfo info = GetQPInfo(ctrl);
            info.ProhibitDecimal = prohibitDecimal;

            // The setting is always recorded. Event wiring happens only at run time, so
            // designer-hosted controls are left unchanged.
            if (DesignMode)
            {
                return;
            }

            var qpee = ctrl as IQuantityProvidee;
            if (qpee != null)
            {
                // A provided control handles the integer restriction itself through Specialize,
                // and does not use the key and validation hooks below.
                qpee.Specialize(this, info);
                return;
            }

            if (!(ctrl is TextBox textBox))
            {
                return;
            }

            if (prohibitDecimal)
            {
                textBox.KeyPress += tb_KeyPress;
                textBox.Validated += tb_Validated;
                // Runs validation once now so the current value is rounded straight away, without
                // waiting for the user to leave the box.
                tb_Validated(textBox, EventArgs.Empty);
            }
            else
            {
                // Removing handlers that were never added does nothing, so clearing the flag on a
                // box that never had it set is harmless.
                textBox.KeyPress -= tb_KeyPress;
                textBox.Validated -= tb_Validated;
            }
        }

        private void tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Suppresses every key in the forbidden set, including all separator characters and
            // the exponent letters.
            e.Handled = s_forbiddenCharacters.Contains(Convert.ToString(e.KeyChar));
        }

        private void tb_Validated(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
                return;

            // A read-and-write round trip. SetRawValue rounds the value when ProhibitDecimal is
            // set and refreshes the background.
            double value = GetRawValue(textBox);
            SetRawValue(textBox, value);
        }

        #endregion Property ProhibitDecimal

        #region Property AllowOverRange - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the toggle (true/false) value indicating whether entering a value outside the range is
        ///  acceptable to a control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> ti get the property value from.
        /// </param>
        /// <returns>
        ///  TRUE if the value of the control can be outside of the defined range, FALSE if it must be
        ///  within the defined range.
        /// </returns>
        [Category("Quantity Description"),
        Description("Allow a user to enter a value outside the range limits"),
        DefaultValue(false),
        DisplayName("Allow Over-Range")]
        public bool GetAllowOverRange(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) && m_controls[ctrl].AllowOverRange;
        }

        /// <summary>
        ///  Set a toggle (true/false) value indicating whether entering a value outside the range is
        ///  acceptable to a control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> ti get the property value from.
        /// </param>
        ///
        /// <param name="allowOverRange">
        ///  TRUE if the value of the control can be outside of the defined range, FALSE if it must be
        ///  within the defined range.
        /// </param>
        public void SetAllowOverRange(Control ctrl, bool allowOverRange)
        {
            if (ctrl == null)
            {
                return;
            }

            GetQPInfo(ctrl).AllowOverRange = allowOverRange;
        }
        #endregion Property AllowOverRange

        #region Property NumericFormat - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the string containing the proper formatting for the numeric representation of the value.
        /// </summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  The string containing the formatting directives for the numeric part of a value.
        /// </returns>
        [Category("Quantity Description"),
        Description("Determines the formating of the numeric part of the displayed value"),
        DefaultValue("G5"),
        DisplayName("Numeric Format String")]
        public string GetNumericFormat(Control ctrl)
        {
            // G5 is the default when nothing is registered, and it matches the designer default.
            return m_controls.ContainsKey(ctrl) ? m_controls[ctrl].NumericFormat : "G5";
        }

        /// <summary>
        ///  Sets the string containing the proper formatting for the numeric representation of the value.
        /// </summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <param name="numericFormat">
        ///  The string containing the formatting directives for the numeric part of a value.
        /// </param>
        public void SetNumericFormat(Control ctrl, string numericFormat)
        {
            if (ctrl == null)
            {
                return;
            }

            GetQPInfo(ctrl).NumericFormat = numericFormat;

            var qpEmbedded = ctrl as IQuantityProvidee;
            if (qpEmbedded != null)
            {
                qpEmbedded.NumericFormat = numericFormat;
            }
        }

        #endregion Property NumericFormat

        #region Property MaximumValue - common to TextBoxes and ComboBoxes

        ///<summary>
        ///  Gets the upper range limit of the control, the maximum raw value to be acceptable to the control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  A value representing the maximum raw value acceptable to this control.
        /// </returns>
        [Category("Quantity Description"),
        Description("The maximum raw value to be allowed by the control"),
        DefaultValue(Double.MaxValue),
        DisplayName("Maximum Value")]
        public double GetMaximumValue(Control ctrl)
        {
            // Double.MaxValue and Double.MinValue are the "unbounded" defaults that the tooltip
            // code leaves out.
            return m_controls.ContainsKey(ctrl) ? m_controls[ctrl].MaxValue : Double.MaxValue;
        }

        ///<summary>
        ///  Sets the upper range limit of the control, the maximum raw value to be acceptable to the control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <param name="value">
        ///  The value representing the maximum raw value acceptable to this control.
        /// </param>
        public void SetMaximumValue(Control ctrl, double value)
        {
            if (ctrl == null)
            {
                return;
            }

            GetQPInfo(ctrl).MaxValue = value;
            UpdateTooltip(ctrl);
        }

        #endregion Property MaximumValue

        #region Property MinimumValue - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the lower range limit of the control, the minimum raw value to be acceptable to the control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  A value representing the minimum raw value acceptable to this control.
        /// </returns>
        [Category("Quantity Description"),
        Description("The minimum raw value to be allowed by the control"),
        DefaultValue(Double.MinValue),
        DisplayName("Minimum Value")]
        public double GetMinimumValue(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) ? m_controls[ctrl].MinValue : Double.MinValue;
        }

        ///<summary>
        ///  Sets the lower range limit of the control, the minimum raw value to be acceptable to the control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <param name="value">
        ///  A value representing the minimum raw value acceptable to this control.
        /// </param>
        public void SetMinimumValue(Control ctrl, double value)
        {
            if (ctrl == null)
            {
                return;
            }

            GetQPInfo(ctrl).MinValue = value;
            UpdateTooltip(ctrl);
        }

        #endregion Property MinimumValue

        #region Property RawValue - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the raw value associated with the control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  A value representing the real-world value.
        /// </returns>
        [Category("Quantity Description"),
        Description("The underlying value represented by the control"),
        DefaultValue(0.0),
        DisplayName("Raw Value")]
        public double GetRawValue(Control ctrl)
        {
            // An unregistered control reads as 0.0.
            return m_controls.ContainsKey(ctrl) ? m_controls[ctrl].RawValue : 0.0;
        }
        
        ///<summary>
        ///  Sets the raw value associated with the control.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        ///<param name="value">
        ///  A value representing the real-world value.
        ///</param>
        public void SetRawValue(Control ctrl, double value)
        {
            if (ctrl == null)
            {
                return;
            }

            QPInfo info = GetQPInfo(ctrl);

            if (info.ProhibitDecimal)
            {
                // Uses Math.Round's default banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4.
                value = Math.Round(value);
            }

            info.RawValue = value;
            // The background follows the stored IsInRange flag, which this method does not
            // recalculate. UpdateTooltip is the place that refreshes it from the value.
            FlagBackground(ctrl, info.IsInRange);
        }

        #endregion Property RawValue

        #region Property UnitsType - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the property that defines how the control's value is to be displayed.
        /// </summary>
        ///
        /// <remarks>
        ///  Setting the control to <see cref="UnitsTypes.None" /> essentially turns off the displaying of the
        ///  control's value in human readable form without the raw value scaling and units. If you want this
        ///  control to display the value in a human readable form with scaling/units, set the property to
        ///  a <see cref="UnitsTypes" /> value other than "None".
        /// </remarks>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  The <see cref="UnitsTypes" /> to be applied to this control's value.
        /// </returns>
        /// 
        /// <seealso cref="UnitsTypes" />
        [Category("Quantity Description"),
        Description("Provides for raw value to display value translation with localized units"),
        DefaultValue(UnitsTypes.None),
        DisplayName("Unit Type"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnitsTypes GetUnitsType(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) ? m_controls[ctrl].UnitsType : UnitsTypes.None;
        }

        // Obsolete
        //     This member is obsolete.Use GetUnitsType() instead.

        /// <summary>
        ///  Gets the property that defines how the control's value is to be displayed.
        /// </summary>
        ///
        /// <remarks>
        ///  Setting the control to <see cref="UnitsTypes.None" /> essentially turns off the displaying of the
        ///  control's value in human readable form without the raw value scaling and units. If you want this
        ///  control to display the value in a human readable form with scaling/units, set the property to
        ///  a <see cref="UnitsTypes" /> value other than "None".
        /// </remarks>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  The <see cref="UnitsTypes" /> to be applied to this control's value.
        /// </returns>
        /// 
        /// <seealso cref="UnitsTypes" />
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(UnitsTypes.None)]
        public UnitsTypes GetA0_UnitsType(Control ctrl)
        {
            // A hidden alias that forwards to the same property, so designer code naming the A0_
            // property still works.
            return GetUnitsType(ctrl);
        }

        /// <summary>
        ///  Sets the property that defines how the control's value is to be displayed.
        /// </summary>
        ///
        /// <remarks>
        ///  Setting the control to <see cref="UnitsTypes.None" /> essentially turns off the displaying of the
        ///  control's value in human readable form without the raw value scaling and units. If you want this
        ///  control to display the value in a human readable form with scaling/units, set the property to
        ///  a <see cref="UnitsTypes" /> value other than "None".
        /// </remarks>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to set the property value for.
        /// </param>
        ///
        /// <param name="unitType">
        ///  The <see cref="UnitsTypes" /> to be applied to this control's value.
        /// </param>
        /// 
        /// 
        /// <seealso cref="UnitsTypes" />
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetA0_UnitsType(Control ctrl, UnitsTypes unitType)
        {
            if (ctrl == null)
            {
                return;
            }

            SetUnitsType(ctrl, unitType);
        }

        /// <summary>
        ///  Sets the property that defines how the control's value is to be displayed.
        /// </summary>
        ///
        /// <remarks>
        ///  Setting the control to <see cref="UnitsTypes.None" /> essentially turns off the displaying of the
        ///  control's value in human readable form without the raw value scaling and units. If you want this
        ///  control to display the value in a human readable form with scaling/units, set the property to
        ///  a <see cref="UnitsTypes" /> value other than "None".
        /// </remarks>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to set the property value for.
        /// </param>
        ///
        /// <param name="unitType">
        ///  The <see cref="UnitsTypes" /> to be applied to this control's value.
        /// </param>
        /// 
        /// 
        /// <seealso cref="UnitsTypes" />
        
        public void SetUnitsType(Control ctrl, UnitsTypes unitType)
        {
            if (ctrl == null)
            {
                return;
            }

            if (unitType != UnitsTypes.None)
            {
                QPInfo info = GetQPInfo(ctrl);
                // Only a type other than None creates or updates the entry. Choosing None on a
                // control that was never registered adds nothing.
                info.SetupField(unitType);

                // Do the final specialization of the controls.
                var qpee = ctrl as IQuantityProvidee;
                if (qpee != null)
                {
                    // Specialization is skipped at design time so the designer never attaches
                    // runtime behaviour to the control.
                    if (!DesignMode)
                    {
                        qpee.Specialize(this, info);
                    }
                }
                else if (ctrl is TextBox textBox)
                {
                    // A read-only text box only displays values, so its range is opened to the
                    // full double span and it is never flagged.
                    if (textBox.ReadOnly)
                    {
                        info.MinValue = Double.MinValue;
                        info.MaxValue = Double.MaxValue;
                    }
                }
            }
            else if (m_controls.ContainsKey(ctrl))
            {
                ShutdownBinding(ctrl);
                m_controls.Remove(ctrl);
            }

            return;
        }

        #endregion Property UnitsType

        #region Property NoTooltip - common to TextBox and ComboBox

        /// <summary>
        ///  Gets the toggle (true/false) state indicating whether the control should display a tooltip indicating
        ///  to the user the current value, the units and the allowed valued ranges.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  TRUE if the display of a control's tooltip is to be suppressed, FALSE otherwise.
        /// </returns>
        [Category("Quantity Description"),
        Description("Inhibit showing the tooltip for this item"),
        DefaultValue(false),
        DisplayName("No Tooltip")]
        public bool GetNoTooltip(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl) && m_controls[ctrl].NoTooltip;
        }

        #endregion

        ///<summary>
        ///  Sets the toggle (true/false) state indicating whether the control should display a tooltip indicating
        ///  to the user the current value, the units and the allowed valued ranges.
        ///</summary>
        ///
        /// <param name="ctrl">
        ///  The <see cref="Control" /> to set the property value for.
        /// </param>
        ///
        /// <param name="value">
        ///  TRUE if the display of a control's tooltip is to be suppressed, FALSE otherwise.
        /// </param>
        public void SetNoTooltip(Control ctrl, bool value)
        {
            if (ctrl == null)
            {
                return;
            }

            GetQPInfo(ctrl).NoTooltip = value;
            UpdateTooltip(ctrl);
        }

    #region Not property related methods

    /// <summary>
    /// Ignored for controls without an entry, so the unit type must be set first to create one.
    /// </summary>
    public void SetDisplayUnits(Control ctrl, string units)
        {
            // Defaults to the common "localized" units imported with the pressure system.
            if (m_controls.ContainsKey(ctrl))
            {
                m_controls[ctrl].DisplayUnits = units;
            }
        }

        public string DisplayUnits(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl)
                       ? m_controls[ctrl].DisplayUnits
                       : string.Empty;
        }

        public void SetDisplayMultiplier(Control ctrl, double value)
        {
            if (m_controls.ContainsKey(ctrl))
            {
                m_controls[ctrl].DisplayMultiplier = value;
            }
        }

        public double DisplayMultiplier(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl)
                       ? m_controls[ctrl].DisplayMultiplier
                       : 1.0;
        }

        public void SetDisplayOffset(Control ctrl, double value)
        {
            if (m_controls.ContainsKey(ctrl))
                m_controls[ctrl].DisplayOffset = value;
        }

        public double DisplayOffset(Control ctrl)
        {
            return m_controls.ContainsKey(ctrl)
                       ? m_controls[ctrl].DisplayOffset
                       : 0.0;
        }

        /// <summary>
        /// Changes the limits only for registered controls, then recolours and updates the tooltip
        /// at once.
        /// </summary>
        public void SetRange(Control ctrl, double lowLimit, double highLimit)
        {
            if (m_controls.ContainsKey(ctrl))
            {
                m_controls[ctrl].MinValue = lowLimit;
                m_controls[ctrl].MaxValue = highLimit;

                UpdateTooltip(ctrl);
            }
        }

        /// <summary>
        /// Does nothing at design time, before the tooltip component exists, or for unregistered
        /// controls.
        /// </summary>
        public void UpdateTooltip(Control ctrl)
        {
            if (ctrl == null)
                return;
            if (DesignMode)
                return;
            if (Tools == null)
                return;
            if (!m_controls.ContainsKey(ctrl))
                return;

            // Set the tooltip.
            {
                var info = m_controls[ctrl];
                // The range flag is recalculated here from the stored raw value. The background is
                // then set from the same result.
                info.IsInRange = info.IsBetween(info.RawValue);
                Double displayValue = info.DisplayValue();
                Tools.SetToolTip(ctrl, GetItemTooltip(displayValue, info));
                FlagBackground(ctrl, info.IsInRange);
            }
        }

        public void UpdateTooltip(DataGridViewColumn dgvColumn)
        {
            if (dgvColumn == null)
                return;
            if (DesignMode)
                return;
            if (Tools == null)
                return;
            if (!m_dgColumns.ContainsKey(dgvColumn))
                return;

            // Set the tooltip.
            {
                var info = m_dgColumns[dgvColumn];
                // The column must already belong to a grid. A detached column has no DataGridView
                // here.
                DataGridView dgv = dgvColumn.DataGridView;
                // Refreshes the whole column, so changing one limit recolours every existing row.
                for (int row = 0; row < dgv.RowCount; ++row)
                {
                    DataGridViewCell cell = dgv[dgvColumn.Index, row];
                    if (cell.Value != null)
                    {
                        // Every non-null cell in a quantity column must hold a boxed double, or
                        // this cast throws.
                        Double value = (Double)cell.Value;
                        cell.ToolTipText = GetItemTooltip(info.DisplayValue(value), info);
                        FlagBackground(cell, info.IsBetween(value));
                    }
                }
            }
        }

        ///<summary>
        /// Toggle (true/false) value that indicates whether there is an empty value defined for the control or not.
        ///</summary>
        /// 
        ///<param name="ctrl">
        /// The <see cref="Control" /> for which we are defining the empty value prompt.
        ///</param>
        ///
        ///<param name="prompt">
        /// The value to be displayed in the control when it is empty (if "prompt" is supported by the control).
        ///</param>
        public void SetEmptyPrompt(Control ctrl, string prompt)
        {
            // Used in place of "NaN" in the tooltip and as the text shown when the box is left
            // empty.
            if (m_controls.ContainsKey(ctrl))
                m_controls[ctrl].EmptyPrompt = prompt;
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

        #endregion Not property related methods

        #region Exposes the DataGridViewColumn extender properties

        #region Property DGAllowOverRange - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the toggle (true/false) value indicating whether entering a value outside the range is
        ///  acceptable to a control.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> ti get the property value from.
        /// </param>
        /// <returns>
        ///  TRUE if the value of the control can be outside of the defined range, FALSE if it must be
        ///  within the defined range.
        /// </returns>
        [Category("Quantity Description"),
        Description("Allow a user to enter a value outside the range limits"),
        DefaultValue(false),
        DisplayName("Allow Over-Range")]
        public bool GetDGAllowOverRange(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn) && m_dgColumns[dgvColumn].AllowOverRange;
        }

        /// <summary>
        ///  Set a toggle (true/false) value indicating whether entering a value outside the range is
        ///  acceptable to a control.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> ti get the property value from.
        /// </param>
        ///
        /// <param name="allowOverRange">
        ///  TRUE if the value of the control can be outside of the defined range, FALSE if it must be
        ///  within the defined range.
        /// </param>
        public void SetDGAllowOverRange(DataGridViewColumn dgvColumn, bool allowOverRange)
        {
            if (dgvColumn == null)
            {
                return;
            }

            GetQPInfo(dgvColumn).AllowOverRange = allowOverRange;
        }
        #endregion Property DGAllowOverRange

        #region Property DGAllowZero - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the toggle (true/false) value indicating whether zero is an allowable value for a column.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to get the property value from.
        /// </param>
        /// <returns>
        ///  TRUE if a zero value is allowed (independent of  a range) value for the column.
        /// </returns>
        [Category("Quantity Description"),
        Description("Allow a user to enter a value of zero, even if below the lower limit"),
        DefaultValue(false),
        DisplayName("Allow Zero")]
        public bool GetDGAllowZero(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn) && m_dgColumns[dgvColumn].AllowZero;
        }

        ///<summary>
        ///  Sets the toggle (true/false) value indicating whether zero is an acceptable value for a
        ///  column.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to set the property value for.
        /// </param>
        ///
        /// <param name="allowZero">
        ///  The new state indicating whether the Zero value is to be acceptable to the column.
        /// </param>
        public void SetDGAllowZero(DataGridViewColumn dgvColumn, bool allowZero)
        {
            if (dgvColumn == null)
            {
                return;
            }

            GetQPInfo(dgvColumn).AllowZero = allowZero;
        }

        #endregion Property DGAllowZero

        #region Property DGNumericFormat - common to TextBoxes and ComboBoxes

        /// <summary>
        ///  Gets the string containing the proper formatting for the numeric representation of the cell(s) contents or value.
        /// </summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridView" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  The string containing the formatting directives for the numeric part of a value.
        /// </returns>
        [Category("Quantity Description"),
        Description("Determines the formating of the numeric part of the displayed value"),
        DefaultValue("G5"),
        DisplayName("Numeric Format String")]
        public string GetDGNumericFormat(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn) ? m_dgColumns[dgvColumn].NumericFormat: "G5";
        }

        /// <summary>
        ///  Sets the string containing the proper formatting for the numeric representation of the cell(s) contents or value.
        /// </summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridView" /> attached to the <see cref="QuantityProvider" />.
        /// </param>
        ///
        /// <param name="numericFormat">
        ///  The string containing the formatting directives for the numeric part of a value.
        /// </param>
        public void SetDGNumericFormat(DataGridViewColumn dgvColumn, string numericFormat)
        {
            if (dgvColumn == null)
            {
                return;
            }

            QPInfo info = GetQPInfo(dgvColumn);
            info.NumericFormat = numericFormat;
        }
        #endregion Property DGNumericFormat

        #region Property GetDGMaximumValue

        ///<summary>
        ///  Gets the upper range limit of the column, the maximum raw value to be acceptable to the column.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  A value representing the maximum raw value acceptable to the columnn.
        /// </returns>
        [Category("Quantity Description"),
        Description("The maximum raw value to be allowed by the control"),
        DefaultValue(Double.MaxValue),
        DisplayName("Maximum Value")]
        public double GetDGMaximumValue(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn) ? m_dgColumns[dgvColumn].MaxValue : Double.MaxValue;
        }

        ///<summary>
        ///  Sets the upper range limit of the column, the maximum raw value to be acceptable to the column.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to set the property value for.
        /// </param>
        ///
        /// <param name="value">
        ///  The value representing the maximum raw value acceptable to the column.
        /// </param>
        public void SetDGMaximumValue(DataGridViewColumn dgvColumn, double value)
        {
            if (dgvColumn == null)
            {
                return;
            }

            GetQPInfo(dgvColumn).MaxValue = value;
            UpdateTooltip(dgvColumn);
        }
        #endregion Property GetDGMaximumValue

        #region Property GetDGMinimumValue

        /// <summary>
        ///  Gets the lower range limit of the column, the minimum raw value to be acceptable to the column.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  A value representing the minimum raw value acceptable to this column.
        /// </returns>
        [Category("Quantity Description"),
        Description("The minimum raw value to be allowed by the control"),
        DefaultValue(Double.MinValue),
        DisplayName("Minimum Value")]
        public double GetDGMinimumValue(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn) ? m_dgColumns[dgvColumn].MinValue : Double.MinValue;
        }

        ///<summary>
        ///  Sets the lower range limit of the column, the minimum raw value to be acceptable to the column.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to set the property value for.
        /// </param>
        ///
        /// <param name="value">
        ///  A value representing the minimum raw value acceptable to this column.
        /// </param>
        public void SetDGMinimumValue(DataGridViewColumn dgvColumn, double value)
        {
            if (dgvColumn == null)
            {
                return;
            }

            GetQPInfo(dgvColumn).MinValue = value;
            UpdateTooltip(dgvColumn);
        }
        #endregion Property GetDGMinimumValue

        #region Property GetDGRawValue 

        // This function only exists to fill out the API set. Within the tool we more often deal with the transformed
        // value in the data grid columns and the cellstyle formatting covers most cases.

        /// <summary>
        ///  Gets the raw value associated with the column.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to get the property value from.
        /// </param>
        ///
        /// <param name="row">The row that we are to retrieve the value from.</param>
        ///
        /// <returns>
        ///  A value representing the real-world value.
        /// </returns>
        ///
        /// <remarks>
        /// <para>The underlying value is an untranslated "raw" value as opposed to the displayed value.</para>
        /// </remarks>
        ///
        public double GetDGRawValue(DataGridViewColumn dgvColumn, int row)
        {
            try
            {
                var value = dgvColumn.DataGridView[dgvColumn.Index, row].Value;
                // Any failure, such as a bad row index, a detached column or a non-double value,
                // reads as 0.0, the same as an empty cell.
                return value == null ? 0.0 : (double)value;
            }
            catch
            {
                // Just eat it.
            }
            return 0.0;
        }
        
        ///<summary>
        ///  Sets the raw value associated with the column.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to set the property value(s) for.
        /// </param>
        ///
        /// <param name="row">The row that we are to set the value for.</param>
        /// <param name="value">
        ///  A value representing the raw (untranslated) value.
        /// </param>

        public void SetDGRawValue(DataGridViewColumn dgvColumn, int row, double value)
        {
            if (dgvColumn == null)
            {
                return;
            }

            // Unregistered columns still get the value written. Only the range colouring is
            // skipped.
            QPInfo info = TryGetQPInfo(dgvColumn);
            // Rows past the end are ignored. A negative row is not checked here and is left to the
            // grid indexer.
            if (row >= dgvColumn.DataGridView.RowCount)
            {
                return;
            }

            DataGridViewCell cell = dgvColumn.DataGridView[dgvColumn.Index, row];
            cell.Value = value;
            if (info != null)
            {
                FlagBackground(cell, info.IsBetween(value));
            }
        }
        #endregion Property DGRawValue

        #region Property GetDGUnitsType

        // Obsolete.
        //      This member is obsolete.Use GetDGUnitsType() instead.

        /// <summary>
        ///  Gets the property that defines how the column's value is to be displayed.
        /// </summary>
        ///
        /// <remarks>
        ///  Setting the column to <see cref="UnitsTypes.None" /> essentially turns off the displaying of the
        ///  column's value in human readable form without the raw value scaling and units. If you want this
        ///  control to display the value in a human readable form with scaling/units, set the property to
        ///  a <see cref="UnitsTypes" /> value other than "None".
        /// </remarks>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  The <see cref="UnitsTypes" /> to be applied to this column.
        /// </returns>
        /// 
        /// <seealso cref="UnitsTypes" />
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(UnitsTypes.None)]
        public UnitsTypes GetA0_DGUnitsType(DataGridViewColumn dgvColumn)
        {
            // A hidden alias that forwards to GetDGUnitsType for designer code that uses the A0_
            // name.
            return GetDGUnitsType(dgvColumn);
        }

        /// <summary>
        ///  Sets the property that defines how the column's value is to be displayed.
        /// </summary>
        ///
        /// <remarks>
        ///  Setting the column to <see cref="UnitsTypes.None" /> essentially turns off the displaying of the
        ///  column's value in human readable form without the raw value scaling and units. If you want this
        ///  control to display the value in a human readable form with scaling/units, set the property to
        ///  a <see cref="UnitsTypes" /> value other than "None".
        /// </remarks>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to set the property value for.
        /// </param>
        ///
        /// <param name="unitType">
        ///  The <see cref="UnitsTypes" /> to be applied to this column's value.
        /// </param>
        /// 
        /// <seealso cref="UnitsTypes" />
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetA0_DGUnitsType(DataGridViewColumn dgvColumn, UnitsTypes unitType)
        {
            if (dgvColumn == null)
            {
                return;
            }

            SetDGUnitsType(dgvColumn, unitType);
        }
        
        /// <summary>
        ///  Gets the property that defines how the column's value is to be displayed.
        /// </summary>
        ///
        /// <remarks>
        ///  Setting the column to <see cref="UnitsTypes.None" /> essentially turns off the displaying of the
        ///  column's value in human readable form without the raw value scaling and units. If you want this
        ///  control to display the value in a human readable form with scaling/units, set the property to
        ///  a <see cref="UnitsTypes" /> value other than "None".
        /// </remarks>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  The <see cref="UnitsTypes" /> to be applied to this column.
        /// </returns>
        /// 
        /// <seealso cref="UnitsTypes" />
        [Description("Provides for raw value to display value translation with localized units"),
        DefaultValue(UnitsTypes.None),
        DisplayName("Unit Type"),
        Category("Quantity Description"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnitsTypes GetDGUnitsType(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn) ? m_dgColumns[dgvColumn].UnitsType : UnitsTypes.None;
        }

        /// <summary>
        ///  Sets the property that defines how the column's value is to be displayed.
        /// </summary>
        ///
        /// <remarks>
        ///  Setting the column to <see cref="UnitsTypes.None" /> essentially turns off the displaying of the
        ///  column's value in human readable form without the raw value scaling and units. If you want this
        ///  control to display the value in a human readable form with scaling/units, set the property to
        ///  a <see cref="UnitsTypes" /> value other than "None".
        /// </remarks>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to set the property value for.
        /// </param>
        ///
        /// <param name="unitType">
        ///  The <see cref="UnitsTypes" /> to be applied to this column's value.
        /// </param>
        /// 
        /// 
        /// <seealso cref="UnitsTypes" />
        public void SetDGUnitsType(DataGridViewColumn dgvColumn, UnitsTypes unitType)
        {
            if (dgvColumn == null)
            {
                return;
            }

            if (unitType != UnitsTypes.None)
            {
                QPInfo info = GetQPInfo(dgvColumn);
                info.SetupField(unitType);
            }
            else if (m_dgColumns.ContainsKey(dgvColumn))
            {
                m_dgColumns.Remove(dgvColumn);
            }
        }

        #endregion Property GetDGUnitsType

        #region Property GetDGNoTooltip

        /// <summary>
        ///  Gets the toggle (true/false) state indicating whether the cells in this column should display a tooltip indicating
        ///  to the user the current value, the units and the allowed valued ranges.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to get the property value from.
        /// </param>
        ///
        /// <returns>
        ///  TRUE if the display of a column's tooltip is to be suppressed, FALSE otherwise.
        /// </returns>
        [Category("Quantity Description"),
        Description("Inhibit showing the tooltip for this item"),
        DefaultValue(false),
        DisplayName("No Tooltip")]
        public bool GetDGNoTooltip(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn) && m_dgColumns[dgvColumn].NoTooltip;
        }
        #endregion
        
        ///<summary>
        ///  Sets the toggle (true/false) state indicating whether the column should display a tooltip indicating
        ///  to the user the current value, the units and the allowed valued ranges.
        ///</summary>
        ///
        /// <param name="dgvColumn">
        ///  The <see cref="DataGridViewColumn" /> to set the property value for.
        /// </param>
        ///
        /// <param name="value">
        ///  TRUE if the display of a column's tooltip is to be suppressed, FALSE otherwise.
        /// </param>
        public void SetDGNoTooltip(DataGridViewColumn dgvColumn, bool value)
        {
            if (dgvColumn == null)
            {
                return;
            }

            GetQPInfo(dgvColumn).NoTooltip = value;
            UpdateTooltip(dgvColumn);
        }

        #region Not property related methods

        public void SetDisplayUnits(DataGridViewColumn dgvColumn, string units)
        {
            // Defaults to the common "localized" units imported with the pressure system.
            if (m_dgColumns.ContainsKey(dgvColumn))
            {
                m_dgColumns[dgvColumn].DisplayUnits = units;
            }
        }

        public string DisplayUnits(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn)
                       ? m_dgColumns[dgvColumn].DisplayUnits
                       : string.Empty;
        }

        public void SetDisplayMultiplier(DataGridViewColumn dgvColumn, double value)
        {
            if (m_dgColumns.ContainsKey(dgvColumn))
            {
                m_dgColumns[dgvColumn].DisplayMultiplier = value;
            }
        }

        public double DisplayMultiplier(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn)
                       ? m_dgColumns[dgvColumn].DisplayMultiplier
                       : 1.0;
        }

        public void SetDisplayOffset(DataGridViewColumn dgvColumn, double value)
        {
            if (m_dgColumns.ContainsKey(dgvColumn))
            {
                m_dgColumns[dgvColumn].DisplayOffset = value;
            }
        }

        public double DisplayOffset(DataGridViewColumn dgvColumn)
        {
            return m_dgColumns.ContainsKey(dgvColumn)
                       ? m_dgColumns[dgvColumn].DisplayOffset
                       : 0.0;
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
        #endregion Not property related methods

        #endregion

        #endregion IExtenderProvider Members

        #region Internal support methods

        public void FlagBackground(Control ctrl, bool ok)
        {
            QPInfo info;
            if (m_controls.TryGetValue(ctrl, out info))
            {
                //
                // This check for the enabled status of the control is required to ensure that we do not
                // overwrite the default disabled color with the error color.
                //
                if (!ok && ctrl.BackColor != QuantityProvider.AlarmColor)
                {
                    // The control's current colour is taken as its normal colour before the alarm
                    // colour is painted, so a later in-range result can restore it. A control
                    // already flagged keeps the normal colour saved then.
                    info.NormalColor = ctrl.BackColor;
                }
                // A disabled control always shows its normal colour, even when out of range, so
                // the alarm never replaces the disabled look.
                ctrl.BackColor = ok || !ctrl.Enabled ? info.NormalColor : QuantityProvider.AlarmColor;
            }
        }

        public void SetBackground(Control ctrl, Color clr)
        {
            if (ctrl == null)
            {
                return;
            }

            QPInfo info;
            if (m_controls.TryGetValue(ctrl, out info))
            {
                info.NormalColor = clr;
                // The new colour becomes the normal colour at once. It is painted now only if the
                // control is in range, so an active alarm stays visible.
                if (info.IsInRange)
                {
                    ctrl.BackColor = clr;
                }
            }
            else
            {
                // Controls the provider does not manage get the colour directly.
                ctrl.BackColor = clr;
            }
        }

        /// <summary>
        ///  Flag a DataGridViewCell as out-of-range as indicated by the "ok" parameter.
        /// </summary>
        /// <param name="cell">The DataGridViewCell in question.</param>
        /// <param name="ok">True if the cell contains a value that is acceptable, false otherwise.</param>
        public static void FlagBackground(DataGridViewCell cell, bool ok)
        {
            if (cell == null)
            {
                return;
            }

            if (ok)
            {
                // Restores the column template colours rather than clearing the style, so a
                // template colour survives a return to in-range.
                cell.Style.BackColor = cell.DataGridView.Columns[cell.ColumnIndex].CellTemplate.Style.BackColor;
                cell.Style.SelectionBackColor = cell.DataGridView.Columns[cell.ColumnIndex].CellTemplate.Style.SelectionBackColor;
            }
            else
            {
                cell.Style.BackColor = QuantityProvider.AlarmColor;
                // Selected alarmed cells use a separate colour so the alarm is still visible under
                // the selection highlight.
                cell.Style.SelectionBackColor = QuantityProvider.AlarmColorSelectedCell;
            }
        }

        /// <summary>
        ///   Determine whether all of the controls, handled by a <see cref="QuantityProvider" /> are within range,
        ///   i.e. returns TRUE only if ALL of the controls have values that are in-range.
        /// </summary>
        ///
        /// <returns>
        ///  TRUE if ALL of the controls managed by the <see cref="QuantityProvider" /> are in-range, FALSE
        ///  if one or more are out-of-range.
        /// </returns>
        ///
        /// <remarks>
        ///  <para>
        ///     The loops that determine if the values are inside the preferred range are
        ///     executed by the "right side" if the fence, meaning that we will not short circuit the evaluation
        ///     of the remaining controls if an out-of-range entry is found early in the list. This is necessary
        ///     to ensure the the "error" alarm color shows the user the list of controls that are "alarming"
        ///     because of an out-of-range situation.
        ///  </para>
        /// </remarks>
        public bool AreOK()
        {
            bool retStatus = true;

            //
            // Since "Text" fields are the only fields that we would want to verify, the dictionary is
            // scanned to select only them for checking.
            //
            foreach (var entry in m_controls)
            {
                if (entry.Value.UnitsType != UnitsTypes.None &&
                    ((entry.Key is TextBox) || (entry.Key is ComboBox)))
                {
                    //
                    // We can not permit short circuiting of the control checking just because we may find
                    // a control early in the list that contains an out-of-range entry. This is because we
                    // need to update is display to highlight the problem control for the user.
                    //
                    bool retest = !entry.Key.Enabled;
                    if (!retest)
                    {
                        retest = entry.Value.IsInRange;
                    }
                    // Uses &= rather than returning early, so every remaining control still gets
                    // its background flagged after the first failure.
                    retStatus &= retest;
                    FlagBackground(entry.Key, retest);
                }
            }

            //
            // Every quantity column of an enabled grid is checked as well.
            //
            foreach (var entry in m_dgColumns)
            {
                var column = entry.Key;
                if (column != null &&
                    column.DataGridView != null &&
                    column.DataGridView.Enabled)
                {
                    // Only columns whose grid is still attached and enabled are checked. A removed
                    // or disabled grid never blocks the overall result.
                    retStatus &= IsOK(column);
                }
            }
            return retStatus;
        }

        public bool IsOK(DataGridViewColumn column)
        {
            if (column == null)
            {
                return false;
            }
            DataGridView dgv = column.DataGridView;
            int colIndex = column.Index;

            //
            // Scan the rows in the column to check if there is an out-of-range cell.
            //
            foreach (DataGridViewRow row in dgv.Rows)
            {
                // The grid's new-row placeholder holds no user value, so it is never counted as
                // out of range.
                if (!row.IsNewRow)
                {
                    // The check depends on the cell colour left by FlagBackground, not on the
                    // values. A cell that was never formatted or flagged counts as in range.
                    if (row.Cells[colIndex].Style.BackColor == AlarmColor)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        ///<summary>
        /// Determines whether the contents of a control, managed by the QuantityProvider, are within range.
        ///</summary>
        /// 
        /// <param name="ctrl">
        ///  The <see cref="Control" /> managed by the QuantityProvider to be examined.
        /// </param>
        /// 
        /// <returns>
        ///  TRUE if the contents of the control are inside the acceptable range limits, FALSE otherwise.
        /// </returns>
        public bool IsOK(Control ctrl)
        {
            if (ctrl == null)
            {
                return false;
            }
            // GetQPInfo adds an empty entry for a control that is not yet registered. Asking about
            // an unknown control therefore registers it.
            QPInfo info = GetQPInfo(ctrl);
            bool status = info.IsInRange;
            FlagBackground(ctrl, status);
            return status;
        }

        #region Basic component lifetime methods

        public void StartupBinding()
        {
            // The designer gets no unit notifications, tooltips or bindings.
            if (DesignMode)
                return;
            
            // Register for changes in the units display.
            Units.Notifier.PropertyChanged += OnChangedPressureUnits;

            // Create the tooltip provider.
            Tools = Container != null ? new ToolTip(Container) : new ToolTip();
            // Tooltip timings come from configuration. The second argument is the value in
            // milliseconds used when no setting is present.
            Tools.AutoPopDelay = Utility.GetConfigSetting("ToolAutoPopDelay", 10000);
            Tools.InitialDelay = Utility.GetConfigSetting("ToolInitialDelay", 100);
            Tools.ReshowDelay = Utility.GetConfigSetting("ToolReshowDelay", 50);

            foreach (var entry in m_controls)
            {
                if (entry.Value.UnitsType != UnitsTypes.None)
                {
                    StartupBinding(entry.Key);
                }
            }

            foreach (var entry in m_dgColumns)
            {
                if (entry.Value.UnitsType != UnitsTypes.None)
                {
                    var dgv = entry.Key.DataGridView;
                    // One grid can host several quantity columns. The list keeps each grid's
                    // handlers from being attached more than once.
                    if (!m_dgv.Contains(dgv))
                    {
                        m_dgv.Add(dgv);
                    }
                }
            }
            foreach (var dgv in m_dgv)
            {
                // Formatting and parsing are wired per grid, not per column. The handlers ignore
                // columns without an entry.
                dgv.CellFormatting += QDGCellFormatting;
                dgv.CellParsing += QDGCellParsing;
                // For Mono, whose grid never raises CellParsing: the text is parsed while the cell
                // still holds its old value, and stored once the grid has set its own parse.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    dgv.CellValidating += MonoCellValidating;
                    dgv.CellValueChanged += MonoCellValueChanged;
                }
            }
        }

        public void StartupBinding(Control ctl)
        {
            if (ctl == null)
            {
                return;
            }

            // Only base controls are permitted, IQuantityProvidees are special and not subject to the default treatment.
            if (ctl is IQuantityProvidee)
            {
                return;
            }

            QPInfo qpItem = TryGetQPInfo(ctl);
            if (qpItem == null)
            {
                return;
            }

            qpItem.BindToControl(ctl);

            // Now create and attach the Value binder for the field.
            Binding cb = ctl.DataBindings["Text"];
            cb.Format += QFormatter;
            cb.Parse += QParser;
            ctl.EnabledChanged += ctl_EnabledChanged;
        }

        private void ctl_EnabledChanged(object sender, EventArgs e)
        {
            // Re-flagging on enable changes keeps disabled controls in their normal colour and
            // restores the alarm when they are enabled again.
            IsOK(sender as Control);
        }

        public void ShutdownBinding()
        {
            // Unsubscribing from the static notifier comes first so this provider, and the
            // controls it holds, are no longer kept alive by that event source.
            Units.Notifier.PropertyChanged -= OnChangedPressureUnits;

            // First, release the tooltips.
            if (m_tools != null)
            {
                // Tooltips are released before the controls are unbound, so the
                // ShutdownBinding(Control) calls below skip clearing tooltip text.
                m_tools.Dispose();
                m_tools = null;
            }

            // Second, release the extended controls.
            if (m_controls != null)
            {
                foreach (var entry in m_controls)
                {
                    if (entry.Value.UnitsType != UnitsTypes.None)
                    {
                        ShutdownBinding(entry.Key);
                    }
                }
                m_controls.Clear();
                // After shutdown the control map is null. Members that use m_controls must not be
                // called on a provider that has been shut down.
                m_controls = null;
            }

            if (m_dgv != null)
            {
                foreach (var dgv in m_dgv)
                {
                    dgv.CellFormatting -= QDGCellFormatting;
                    dgv.CellParsing -= QDGCellParsing;
                    dgv.CellValidating -= MonoCellValidating;
                    dgv.CellValueChanged -= MonoCellValueChanged;
                }
                m_dgv.Clear();
                m_dgColumns.Clear();
            }
        }

        private void ShutdownBinding(Control ctl)
        {
            ctl.EnabledChanged -= ctl_EnabledChanged;

            // Only general text controls need nothing special.
            if (!(ctl is TextBox) && !(ctl is ComboBox))
            {
                return;
            }

            if (m_tools != null)
            {
                // An empty string removes the control's tooltip.
                m_tools.SetToolTip(ctl, string.Empty);
            }

            // Prevent lockup on item during shutdown.
            if (ctl is TextBox)
            {
                ctl.KeyPress -= tb_KeyPress;
                ctl.Validated -= tb_Validated;
            }

            Binding cb = ctl.DataBindings["Text"];
            if (cb != null)
            {
                cb.Format -= QFormatter;
                cb.Parse -= QParser;

                // All of the control's data bindings are cleared, not only the Text binding that
                // was hooked.
                ctl.DataBindings.Clear();
            }
        }

        /// <summary>
        ///  Handle the notification that the display units have changed and then fill out the units display text based
        ///  on the property. By convention in the UI we use the same string as the label to communicate the state to
        ///  the UI. Our convention is a capitol letter for what is being measured while the display is using English
        ///  units while the lower case is for International units.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event that triggered the handler.</param>
        private void OnChangedPressureUnits(object sender, PropertyChangedEventArgs e)
        {
            if (m_controls.Count > 0)
            {
                // Only the first registered control and first grid are tested. Any cross-thread
                // notification skips the whole refresh instead of marshalling it to the UI thread.
                if (m_controls.First().Key.InvokeRequired)
                    return;
            }
            if (m_dgv.Count > 0)
            {
                if (m_dgv[0].InvokeRequired)
                    return;
            }

            // Update each control that is displaying pressure units to the current state.
            foreach (var item in m_controls)
            {
                Control ctrl = item.Key;
                // Provided controls refresh themselves and are left out here.
                if (ctrl is TextBox || ctrl is ComboBox)
                {
                    // Only pressure and pressure-rate quantities depend on the pressure unit
                    // setting. Others keep their display.
                    if (item.Value.UnitsType == UnitsTypes.Pressure || item.Value.UnitsType == UnitsTypes.RateOfPressure)
                    {
                        // This is handled by Force the Format event on all controls. Each will only reread their
                        // portion of the environment based on the (new) state of the "PU" translation (mV, PSI, kPa).
                        item.Value.NotifyPropertyChanged("PU");
                        // Mono's bindings do not listen to PropertyChanged, so the value is read again.
                        ctrl.DataBindings["Text"]?.ReadValue();
                    }
                }
            }

            // Update each control that is displaying pressure units to the current state.
            foreach (var item in m_dgColumns)
            {
                if (item.Value.UnitsType == UnitsTypes.Pressure || item.Value.UnitsType == UnitsTypes.RateOfPressure)
                {
                    // This is handled by Force the Format event on all controls. Each will only reread their
                    // portion of the environment based on the (new) state of the "PU" translation (mV, PSI, kPa).
                    item.Value.NotifyPropertyChanged("PU");
                }
            }
        }

        #endregion

        // Handler of the text box format event. This one is from the internal repository to the user.
        protected void QFormatter(object sender, ConvertEventArgs e)
        {
            Binding bnd = sender as Binding;
            Control ctrl = bnd.Control;
            // Format events come only from bindings hooked by StartupBinding, so the control is
            // expected to have an entry.
            QPInfo info = m_controls[ctrl];

            // This handles the case where a newly added control is still "new" or has been initalized
            // wiht a value(s) that are inside of the UNDEFINED range, hence the transition to IsValid
            if (!info.IsValid)
            {
                ctrl.Select();
                Console.Beep();
                info.IsValid = true;
            }

            // Only conversions to display text are handled. Other target types keep the bound
            // value unchanged.
            if (e.DesiredType != typeof(string))
                return;

            // Calculate the displayed value and either insert its formated representation
            // into the textbox or insert the cleaned up version of the control's value.
            var rawValue = (double)e.Value;
            double displayValue = info.DisplayValue(rawValue);
            e.Value = info.FormatDisplay(rawValue, true);
            Tools.SetToolTip(ctrl, GetItemTooltip(displayValue, info));
        }
        
        private string GetItemTooltip(double displayValue, QPInfo info)
        {
            if (info.NoTooltip)
            {
                return string.Empty;
            }

            // Format the current display value. Show ALL significant digits so that the value can be
            // used without any manual conversion.
            string item = displayValue.ToString("G13");
            // Seeded empty, so the limits line can be built by appending pieces.
            string text = string.Empty;
            bool insertLimits = false;
            // A NaN value stands for "empty". When empty is allowed, the prompt text replaces
            // "NaN".
            if (double.IsNaN(displayValue) && info.AllowEmpty)
            {
                item = info.EmptyPrompt;
            }

            // Format the low limit.
            if (info.MinValue > Double.MinValue)
            {
                // When zero is allowed below a positive minimum, zero is listed first. For
                // example, a minimum of 5 with units "psi" gives "0; 5", then the separator, then
                // "psi".
                if (info.AllowZero && info.MinValue > 0)
                {
                    text = "0; ";
                }
                text += info.FormatDisplay(info.MinValue, false, "G7");
                text += i18N.LESSorEQUAL;
                insertLimits = true;
            }

            // Add the units string, no units or some filler for display values.
            if (info.DisplayUnits.Length > 0)
            {
                text += info.DisplayUnits;
                insertLimits = true;
            }
            else
            {
                // The placeholder keeps the bounds readable without units. It does not by itself
                // cause a limits line to be added.
                text += "...";
            }

            // Format the upper limit.
            if (info.MaxValue < Double.MaxValue)
            {
                text += i18N.LESSorEQUAL;
                text += info.FormatDisplay(info.MaxValue, false, "G7");
                insertLimits = true;
            }

            // Finals assemble the display value and the limits into the tooltip.
            if (insertLimits)
            {
                item += Environment.NewLine + text;
            }
            return item;
        }

        #endregion

        #region Conversion support

        private static Regex s_regexNumber;
        private static Regex s_regexSeparators;
        private static string s_otherSeparators;
        private static string s_forbiddenCharacters;

        static QuantityProvider()
        {
            // Runs once per process and builds the shared regexes from the current culture's
            // decimal separator. A later culture change is not picked up until OtherSeparators is
            // set again.
            OtherSeparators = ".,; ";
        }

        /// <summary>
        ///  Other Separators for localization support - space, mid dot, comma, and semi-colon are accepted and
        ///  converted into the local representation of the value, i.e. the NumberDecimalSeparator. They should be
        ///  concatenated as elements in a single string.
        /// </summary>
        public static string OtherSeparators
        {
            get { return s_otherSeparators; }
            set
            {
                // Create a list of characters that we are not to permit to be entered into a textbox.
                s_forbiddenCharacters = value + "Ee";
                // The current decimal separator is removed from the alternates so FixNumericString
                // never rewrites it. For example, with "." as the separator, ".,; " leaves ",; ".
                s_otherSeparators = value == null
                    ? string.Empty
                    : value.Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, string.Empty);

                // With no alternates left there is nothing to replace, and FixNumericString
                // returns its input unchanged.
                s_regexSeparators = string.IsNullOrEmpty(s_otherSeparators)
                                  ? null
                                  : new Regex("[" + s_otherSeparators + "]",
                                              RegexOptions.Compiled);
                // This matches the leading numeric run, including separators, digits, exponent and
                // signs. Whatever follows it is treated as the units text. For example, "12.5 psi"
                // matches "12.5 " and leaves "psi".
                s_regexNumber = new Regex("^["
                                        + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + s_otherSeparators
                                        + "0-9eE+-]+",
                                          RegexOptions.Compiled);
            }
        }

        ///<summary>
        /// Replaces the "other" known separators with the ".". If no "other" separators are defined then the
        /// string is returned unchanged. The idea is that we want to convert the "OtherSeparators" part of
        /// the eniteries into the value separator, which is the standard separator for double.TryParse, which
        /// is specifically forbidden from handling localization issues.
        ///</summary>
        /// <param name="s">The string containing Separators that we are to normalize to the format recognized
        ///  by the "double.TryParse" function.</param>
        /// 
        /// <returns>
        ///  Returns the string with the alternate separator characters recognized by
        ///  the QuantityProvider mapped into the NumeberDecimalSeparator expected by the double.TryParse.
        /// </returns>
        protected static string FixNumericString(string s)
        {
            return (string.IsNullOrEmpty(s) || (s_regexSeparators == null))
                       ? s
                       : s_regexSeparators.Replace(s, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, 1);
        }

        // Handler of the text box parse event. This one is to the internal repository from the user.
        //
        protected void QParser(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType != typeof(double))
                return;

            Binding bnd = sender as Binding;
            Control ctrl = bnd.Control;
            // A parse event for a control without an entry throws here. Only controls hooked by
            // StartupBinding reach this handler.
            QPInfo info = m_controls[ctrl];
            bool changed = false;

            // Extract the numeric and units portion of the text box and convert it.
            string units = string.Empty;
            // The binding must supply a string here. A null value throws on the cast and Trim.
            var displayText = ((string)e.Value).Trim();

            // An empty entry, or the prompt text echoed back, is stored as NaN. NaN is the "empty"
            // marker that GetItemTooltip tests for.
            if (info.AllowEmpty && (string.IsNullOrEmpty(displayText) || displayText == info.EmptyPrompt))
            {
                // NaN never equals NaN, so IsNaN is needed to tell whether the value was already
                // empty.
                changed = !double.IsNaN(info.RawValue);
                e.Value = double.NaN;
                info.RawValue = double.NaN;
                if (changed)
                {
                    OnStateChanged();
                }
                // The text is reset to the prompt so a blank box shows the prompt instead of
                // nothing.
                ctrl.Text = info.EmptyPrompt;
                return;
            }

            var m = s_regexNumber.Match(displayText);
            if (m.Success)
            {
                string[] arr = s_regexNumber.Split(displayText, 2);
                // Split with a count of 2 yields the text before and after the first numeric run.
                // The first part is empty because the pattern is anchored, so arr[1] is the units
                // part.
                units = arr[1].Trim();
                displayText = m.Value.Trim();
            }
            if (units.Length <= 0)
            {
                // With no units typed, the value is taken to be in the control's display units.
                units = info.DisplayUnits;
            }

            // Convert the entered units into the repository value.
            e.Value = string.Empty;
            double value;
            info.IsValid = double.TryParse(FixNumericString(displayText), out value);
            if (info.IsValid)
            {
                if (!string.IsNullOrEmpty(units)
                    && string.Compare(units, info.DisplayUnits, true) != 0)
                {
                    // Units that differ from the display units, compared case-insensitively, go
                    // through the conversion service. A failed conversion marks the entry invalid.
                    info.IsValid = Units.ConvertUnits(ref value, units, info);
                }
                else
                {
                    // This turns a display value into a raw value by reversing the offset and
                    // multiplier. For example, with offset 2 and multiplier 10, a display of 52
                    // gives a raw value of 5.
                    value = (value - info.DisplayOffset) / info.DisplayMultiplier;
                }
            }

            bool ok = info.IsBetween(value);
            // With over-range allowed, an out-of-range number is still stored below. It is marked
            // invalid only afterwards, at the final &=.
            if (!info.AllowOverRange)
            {
                info.IsValid &= ok;
            }
            // Computed before RawValue is overwritten. It compares the old stored value with the
            // new one, even when the new one is rejected.
            changed = (info.RawValue != value);
            if (info.IsValid)
            {
                e.Value = value;
                info.RawValue = value;
                FlagBackground(ctrl, ok);
            }
            // Whatever was stored, an out-of-range value leaves IsValid false. QFormatter then
            // selects the control and beeps on the next format.
            info.IsValid &= ok;

            // If there was a change in the state/value we want to notify interested parties, usually
            // processes that are monitoring for poller inhibits based on data validity.
            if (changed)
            {
                OnStateChanged();
            }
            return;
        }

        protected void QDGCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e == null || e.Value == null)
                return;

            DataGridView dgv = sender as System.Windows.Forms.DataGridView;
            DataGridViewColumn column = dgv.Columns[e.ColumnIndex];
            QPInfo info;
            if (m_dgColumns.TryGetValue(column, out info))
            {
                if (info.UnitsType != UnitsTypes.None)
                {
                    DataGridViewCell cell = dgv[e.ColumnIndex, e.RowIndex];
                    // A value that is not a double, such as text already substituted, is replaced
                    // by the cell's own value and left unformatted.
                    if (e.Value.GetType() != typeof(double))
                    {
                        e.Value = cell.Value;
                    }
                    else
                    {
                        double value = (double)e.Value;
                        double displayValue = info.DisplayValue(value);
                        // The grid shows only the number in the column's format. Units appear in
                        // the tooltip, not in the cell.
                        e.Value = displayValue.ToString(info.NumericFormat);
                        FlagBackground(cell, info.IsBetween(value));
                        cell.ToolTipText = GetItemTooltip(displayValue, info);
                    }
                    // Marking formatting as applied stops the grid from applying its own
                    // formatting to the replaced value.
                    e.FormattingApplied = true;
                }
            }
        }

        protected void QDGCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e == null || e.Value == null)
                return;

            DataGridView dgv = sender as System.Windows.Forms.DataGridView;
            DataGridViewColumn column = dgv.Columns[e.ColumnIndex];
            QPInfo info;
            if (m_dgColumns.TryGetValue(column, out info))
            {
                if (info.UnitsType != UnitsTypes.None)
                {
                    string text = FixNumericString(e.Value as string);
                    double newValue;
                    bool changed = false;
                    bool ok = true;
                    DataGridViewCell cell = dgv[e.ColumnIndex, e.RowIndex];
                    double? oldValue = cell.Value as double?;
                    if (double.TryParse(text, out newValue))
                    {
                        // Grid entries have no units suffix. The text is always read as display
                        // units and mapped back with offset and multiplier.
                        newValue = (newValue - info.DisplayOffset) / info.DisplayMultiplier;
                        ok = info.IsBetween(newValue);
                        if (!ok)
                        {
                            if (info.AllowOverRange)
                            {
                                e.Value = newValue;
                            }
                            else
                            {
                                // A rejected out-of-range entry reverts to the previous cell
                                // value. A cell with no previous value gets the lower limit
                                // instead.
                                newValue = oldValue == null ? info.MinValue : oldValue.Value;
                                e.Value = newValue;
                            }
                        }
                        else
                        {
                            e.Value = newValue;
                        }
                        // A lifted comparison with a null old value is always unequal, so the
                        // second test is explicit for clarity. A first entry always counts as a
                        // change.
                        changed = (newValue != oldValue) || (oldValue == null);
                    }
                    else if (oldValue == null)
                    {
                        // Unparsable text in an empty cell stores the lower limit. In a filled
                        // cell it keeps the old value, and no change is reported.
                        e.Value = info.MinValue;
                        changed = true;
                    }
                    else
                    {
                        e.Value = oldValue.Value;
                    }
                    // Parsing is marked as applied so the grid keeps the double set above and does
                    // not parse the text itself.
                    e.ParsingApplied = true;

                    if (changed)
                    {
                        FlagBackground(cell, ok);
                        OnStateChanged();
                    }
                }
            }
        }

        // For Mono: the parse of the cell being committed, which its grid stores over its own.
        private DataGridViewCellParsingEventArgs m_monoParsed;

        private void MonoCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            m_monoParsed = e.Cancel ? null : new DataGridViewCellParsingEventArgs(e.RowIndex, e.ColumnIndex,
                Convert.ToString(e.FormattedValue), typeof(double), dgv[e.ColumnIndex, e.RowIndex].InheritedStyle);
            if (m_monoParsed != null)
                QDGCellParsing(sender, m_monoParsed);
        }

        private void MonoCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCellParsingEventArgs parsed = m_monoParsed;
            m_monoParsed = null;
            DataGridView dgv = (DataGridView)sender;
            if (parsed != null && parsed.ParsingApplied && dgv.IsCurrentCellInEditMode
                && parsed.RowIndex == e.RowIndex && parsed.ColumnIndex == e.ColumnIndex)
                dgv[e.ColumnIndex, e.RowIndex].Value = parsed.Value;
        }

        #endregion
    }
}
