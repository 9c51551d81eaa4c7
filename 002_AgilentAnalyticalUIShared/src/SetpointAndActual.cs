using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.Analytical.UIShared {
    public partial class SetpointAndActual : UserControl, IQuantityProvidee,ISetpointAndActual {
        /// <summary>
        /// borderThickness is the vertical offset in pixels given to a borderless text box; see
        /// SetpointBorderStyle and ActualBorderStyle. Without a QuantityProvider the control
        /// formats values with its stored format strings; after Specialize the provider handles
        /// units, ranges and formatting for both boxes.
        /// </summary>
        const int borderThickness = 3;
        private bool m_setpointZoneOn = true;
        private bool m_actualZoneOn = true;

        private bool m_setpointEnabled = true;
        private bool m_hasActual = true;
        private bool m_showHeader = true;
        private bool m_showActualHeaderColumn = true;
        private bool m_canTurnOff = false;

        private Color m_setpointBackColor = SystemColors.Window;
        private Color m_actualBackColor = SystemColors.Control;
        private QuantityProvider m_qtyProvider = null;
        /// <summary>
        /// Limits default to the full double range, so there is no effective limit until a range is
        /// set or Specialize supplies one.
        /// </summary>
        private double m_actualMin = Double.MinValue;
        private double m_actualMax = Double.MaxValue;
        private string m_actualFormat = "0.#";
        private double m_setpointMin = Double.MinValue;
        private double m_setpointMax = Double.MaxValue;
        private string m_setpointFormat = "G5";
        private SetpointLabelLocation m_labelLocation;
        /// <summary>
        /// These hold the values while no QuantityProvider is attached; Specialize pushes them into
        /// the provider.
        /// </summary>
        private double m_actual;
        private double m_setpoint;

        public  SetpointAndActual() {
            InitializeComponent();
            // The actual box is drawn borderless in the control's own background so it reads as
            // plain text, replacing the Control color set by the designer.
            txtActual.BorderStyle = BorderStyle.None;
            txtActual.BackColor = this.BackColor;
            // The label and setpoint columns start at 100; the unit depends on the column SizeType
            // taken from the resources.
            this.HeaderColumnWidth = 100f;
            this.SetpointColumnWidth = 100f;
            // The left and upper checkboxes share one handler; LabelLocation decides which one is
            // visible.
            this.chkLeftSetpointText.CheckedChanged += new EventHandler(chkSetpoint_CheckedChanged);
            this.chkUpperSetpointText.CheckedChanged += new EventHandler(chkSetpoint_CheckedChanged);
            // Text is selected on focus and on double-click, so typing replaces the whole value.
            this.txtSetpoint.GotFocus += new EventHandler(txtSetpoint_GotFocus);
            this.txtActual.GotFocus += new EventHandler(txtActual_GotFocus);
            this.txtSetpoint.DoubleClick += new EventHandler(txtSetpoint_DoubleClick);
            this.txtActual.DoubleClick += new EventHandler(txtActual_DoubleClick);
            this.txtSetpoint.KeyDown += new KeyEventHandler(txtSetpoint_KeyDown);
        }

        #region IControlRedraw

        [System.ComponentModel.Category( "Setpoint And Actual" )]
        [System.ComponentModel.DisplayName( "SetpointBackColor" )]
        [System.ComponentModel.Description( "sets the background color of the Setpoint textbox" ) ]
        public System.Drawing.Color SetpointBackColor {
            get {
                return m_setpointBackColor;
            }
            set {
                // Color.Transparent is ignored because a TextBox does not support a transparent
                // background and would throw on assignment. The stored color is left as it was.
                if (value == Color.Transparent) {
                    return;
                }

                m_setpointBackColor = value;
                txtSetpoint.BackColor = m_setpointBackColor;
                // Once Specialize has attached a provider, the color is also handed to it for this
                // box.
                if (m_qtyProvider != null) {
                    m_qtyProvider.SetBackground(txtSetpoint, m_setpointBackColor);
                }
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ActualBackColor")]
        [System.ComponentModel.Description( "sets the background color of the Actual textbox" )]
        public System.Drawing.Color ActualBackColor {
            get {
                return m_actualBackColor;
            }
            set {
                // Transparent is ignored for the same reason as in SetpointBackColor.
                if (value == Color.Transparent) {
                    return;
                }

                m_actualBackColor = value;
                txtActual.BackColor = m_actualBackColor;
                if (m_qtyProvider != null) {
                    m_qtyProvider.SetBackground(txtActual, m_actualBackColor);
                }
            }
        }

        public override System.Drawing.Color ForeColor {
            get {
                return base.ForeColor;
            }
            set {
                base.ForeColor = value;
                this.txtActual.ForeColor = value;
                this.txtSetpoint.ForeColor = value;
            }
        }
        
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointForeColor")]
        [System.ComponentModel.Description( "sets the text color of the Setpoint textbox" )]
        public System.Drawing.Color SetpointForeColor {
            get {
                return txtSetpoint.ForeColor;
            }
            set {
                txtSetpoint.ForeColor = value;
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ActualForeColor")]
        [System.ComponentModel.Description( "sets the text color of the Actual textbox" )]
        public System.Drawing.Color ActualForeColor {
            get {
                return txtActual.ForeColor;
            }
            set {
                txtActual.ForeColor = value;
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointBorderStyle")]
        [System.ComponentModel.Description( "sets the border style of the Setpoint textbox" )]
        public BorderStyle SetpointBorderStyle {
            get {
                return txtSetpoint.BorderStyle;
            }
            set {
                if (txtSetpoint.BorderStyle == value) {
                    return;
                }
                // A borderless box is moved down by borderThickness (3 pixels) so its text lines
                // up with boxes that draw a border. Bordered styles sit at Top 0. Any value
                // outside the enum returns without changing the style.
                switch (value) {
                case BorderStyle.None:
                    txtSetpoint.Top = SetpointAndActual.borderThickness;
                    break;
                case BorderStyle.FixedSingle:
                    txtSetpoint.Top = 0;
                    break;
                case BorderStyle.Fixed3D:
                    txtSetpoint.Top = 0;
                    break;
                default:
                    return;
                }
                txtSetpoint.BorderStyle = value;
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ActualBorderStyle")]
        [System.ComponentModel.Description( "sets the border style of the Actual textbox" )]
        public BorderStyle ActualBorderStyle {
            get {
                return txtActual.BorderStyle;
            }
            set {
                if (txtActual.BorderStyle == value) {
                    return;
                }
                // Same offset rule as SetpointBorderStyle, applied to the actual box.
                switch (value) {
                case BorderStyle.None:
                    txtActual.Top = SetpointAndActual.borderThickness;
                    break;
                case BorderStyle.FixedSingle:
                    txtActual.Top = 0;
                    break;
                case BorderStyle.Fixed3D:
                    txtActual.Top = 0;
                    break;
                default:
                    return;
                }
                txtActual.BorderStyle = value;
            }
        }

        void txtActual_DoubleClick(object sender, EventArgs e) {
            this.txtActual.SelectAll();
        }


        void txtActual_GotFocus(object sender, EventArgs e) {
            this.txtActual.SelectAll();
        }


        void txtSetpoint_DoubleClick(object sender, EventArgs e) {
            this.txtSetpoint.SelectAll();
        }

        void txtSetpoint_GotFocus(object sender, EventArgs e) {
            this.txtSetpoint.SelectAll();
        }


        void chkSetpoint_CheckedChanged(object sender, EventArgs e) {
            CheckBox cb = sender as CheckBox;
            if (cb != null) {
                this.TurnSetpointOnOrOff(cb.Checked);
            }
        }

        void txtSetpoint_KeyDown( object sender, KeyEventArgs e ) {
            // Enter commits the setpoint without leaving the box. ValidateChildren runs Validating
            // on every child, then Validate checks the active control, and Validated is raised on
            // this control only if that passes.
            if (e.KeyCode == Keys.Enter) {
                //Force all validation event procs to fire
                ValidateChildren();
                //Force current validating proc to fire
                if (Validate()) {
                    this.OnValidated( new EventArgs() );
                }
            }
        }

        #endregion

        [System.ComponentModel.Browsable(false)]
        public TextBox SetpointTextBox {
            get { return txtSetpoint; }
        }

        [System.ComponentModel.Browsable(false)]
        public TextBox ActualTextBox {
            get { return txtActual; }
        }


        [System.ComponentModel.Browsable(false)]
        public Label SetpointLabel {
            get { return lblLeftSetpointText; }
        }


        [System.ComponentModel.Browsable(false)]
        public Label SetpointHeader {
            get { return lblSetpointHeader; }
        }


        [System.ComponentModel.Browsable(false)]
        public Label ActualHeader {
            get { return lblActualHeader; }
        }

        public static void SuspendControlRedraw( Control control ) {
            // The handle check matters because reading control.Handle would otherwise create the
            // window just to suspend drawing. Null and disposed controls are skipped.
            if (control != null && !control.IsDisposed && control.IsHandleCreated) {
                // WM_SETREDRAW with wParam 0 stops painting of the window until it is turned back
                // on.
                uint WM_SETREDRAW = 11;
                NativeMethods.SendMessage( new System.Runtime.InteropServices.HandleRef( control, control.Handle ),
                    WM_SETREDRAW, new IntPtr( 0 ), new IntPtr( 0 ) );
            }
        }

        public static void ResumeControlRedraw( Control control ) {
            if (control != null && !control.IsDisposed && control.IsHandleCreated) {
                uint WM_SETREDRAW = 11;
                // turn on WM_SETREDRAW and force a redraw
                NativeMethods.SendMessage( new System.Runtime.InteropServices.HandleRef( control, control.Handle ),
                    WM_SETREDRAW, new IntPtr( 1 ), new IntPtr( 0 ) );
                // Refresh is needed because changes made while redraw was off are not painted on
                // their own.
                control.Refresh();
            }
        }

        private void TurnSetpointOnOrOff(bool on) {
            // With CanTurnOff false, the zone state, the Enabled flag and the visibility are left
            // untouched and no SetpointOnOff event is raised; only the repaint happens.
            if (m_canTurnOff) {                                         // no action if no checkbox visible
                // The event fires only on a real change, but the enabled and visible states below
                // are reapplied every time, so a repeated call still restores the display.
                if (m_setpointZoneOn != on) {                           // no action if no state change
                    m_setpointZoneOn = on;
                    this.SetpointOnOffChanged();
                }
                txtSetpoint.Enabled = on;
                // When the off message is exactly "@!", the box stays visible even while the zone
                // is off. Enabled was already set from the unmodified flag on the line above, so
                // the box shows but refuses input and the off label stays hidden. Moving this line
                // above the Enabled assignment would re-enable editing.
                on |= this.lblSetpointZoneOff.Text == "@!";             // alternative for showing but disabling data entry
                this.lblSetpointZoneOff.Visible = !on;
                this.txtSetpoint.Visible = on;
                ((on) ? (Control)this.txtSetpoint : this.lblSetpointZoneOff).BringToFront();
            }
            this.Refresh();
        }

        private void TurnActualOnOrOff(bool on) {
            if (m_canTurnOff) {
                // The box and the off label share one spot, and the shown one is brought to the
                // front. Unlike the setpoint, the event below is raised after visibility is
                // updated, so handlers see the new display.
                if (on) {
                    this.lblActualZoneOff.Visible = false;
                    this.txtActual.Visible = true;
                    this.txtActual.BringToFront();
                }
                else {
                    this.lblActualZoneOff.Visible = true;
                    this.txtActual.Visible = false;
                    this.lblActualZoneOff.BringToFront();
                }
                if (m_actualZoneOn != on) {
                    m_actualZoneOn = on;
                    this.ActualOnOffChanged();
                }
            }
            // the following statement is added to handle the scenario that the user of this control 
            // does not want to turn the setpoint/actual right-checkbox and corresponding text on and off
            // although the checkbox is already invisible by default.     
            if (!HasActual) {
                this.lblActualZoneOff.Visible = false;              // also invisible ActualOffMessage
                this.txtActual.Visible = false;
            }
            this.Refresh();
        }

        private void DetermineHeaderVisibility() {
            if (this.ShowHeaders) {
                this.lblSetpointHeader.Visible = true;
                if (m_showActualHeaderColumn) {
                    this.lblActualHeader.Visible = true;
                }
                else {
                    this.lblActualHeader.Visible = false;
                }
                // When headers are shown, the heading row is 22 high; a height of 0 collapses it.
                // The actual header can be hidden alone through ShowActualHeader while the
                // setpoint header stays.
                this.HeadingRowHeight = 22f;
            } else {
                this.lblSetpointHeader.Visible = false;
                this.lblActualHeader.Visible = false;
                this.HeadingRowHeight = 0f;
            }
            this.Refresh();
        }

        private void CopyQPInfo( TextBox tb, QPInfo info ) {
            // Copies every QPInfo setting onto one box, including the range. A box that needs
            // different limits must have them set afterwards, as Specialize does for the actual.
            this.m_qtyProvider.SetUnitsType( tb, info.UnitsType );
            this.m_qtyProvider.SetAllowEmpty( tb, info.AllowEmpty );
            this.m_qtyProvider.SetAllowOverRange( tb, info.AllowOverRange );
            this.m_qtyProvider.SetDisplayMultiplier( tb, info.DisplayMultiplier );
            this.m_qtyProvider.SetDisplayOffset( tb, info.DisplayOffset );
            this.m_qtyProvider.SetDisplayUnits( tb, info.DisplayUnits );
            this.m_qtyProvider.SetEmptyPrompt( tb, info.EmptyPrompt );
            this.m_qtyProvider.SetNumericFormat( tb, info.NumericFormat );
            this.m_qtyProvider.SetRange( tb, info.MinValue, info.MaxValue );
            this.m_qtyProvider.SetProhibitDecimal(tb, info.ProhibitDecimal);
            this.Refresh();
        }


        #region IQuantityProvidee Members

        public void Specialize( QuantityProvider qtyProvider, QPInfo info ) {
            if (qtyProvider == null || info == null) {
                return;
            }
            // components is normally created by InitializeComponent; this guard keeps the Add
            // below from failing if it is null.
            if (components == null) {
                components = new System.ComponentModel.Container();
            }
            // Only one QuantityProvider may ever be attached. Calling again with the same instance
            // is allowed and reapplies all settings; a different instance throws. The casts to
            // object force a reference comparison, so an overloaded equality on the provider type
            // cannot make two instances look equal.
            if (m_qtyProvider != null && (object)m_qtyProvider != (object)qtyProvider) {
                throw new InvalidOperationException( "SetpointAndActual: attempting to change the QuantityProvider object" );
            }
            // The provider is added to components only on the first call, so repeated calls do not
            // add it twice, and it is disposed with this control through Dispose.
            if (m_qtyProvider == null) {
                components.Add( qtyProvider );
            }

            m_qtyProvider = qtyProvider;
            this.CopyQPInfo( txtSetpoint, info );
            this.CopyQPInfo( txtActual, info );

            // CopyQPInfo above gave the actual box the range from info; this replaces it with the
            // actual's own limits, so it must come after the copy. With the defaults the actual
            // runs from Double.MinValue to Double.MaxValue.
            m_qtyProvider.SetRange(txtActual, m_actualMin, m_actualMax);

            // The setpoint keeps the range from info. The stored fields are overwritten so
            // SetpointMinimum and SetpointMaximum report what the provider now enforces; values
            // set earlier through those properties are discarded.
            m_setpointMin = info.MinValue;
            m_setpointMax = info.MaxValue;

            m_qtyProvider.SetBackground( txtActual, m_actualBackColor );
            m_qtyProvider.SetBackground( txtSetpoint, m_setpointBackColor );

            // CopyQPInfo applied info.NumericFormat to both boxes. These calls must follow it so
            // the control's own formats ("0.#" and "G5" unless changed) take effect.
            m_qtyProvider.SetNumericFormat( txtActual, m_actualFormat );
            m_qtyProvider.SetNumericFormat( txtSetpoint, m_setpointFormat );

            // Values assigned before a provider was attached were only kept in the fields and
            // written as text. They are pushed into the provider last, after units, range and
            // format are in place.
            m_qtyProvider.SetRawValue( txtActual, m_actual );
            m_qtyProvider.SetRawValue( txtSetpoint, m_setpoint );
        }

        #endregion

        public string NumericFormat {
            // Write-only. It applies one format to both boxes, but only when a provider is
            // attached; before Specialize it has no effect. The stored format fields are not
            // updated, so the format getters see it only by reading back from the provider.
            set {
                if (m_qtyProvider != null) {
                    m_qtyProvider.SetNumericFormat( this.txtSetpoint, value );
                    m_qtyProvider.SetNumericFormat( this.txtActual, value );
                }
            }
        }




        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ReadOnly")]
        [System.ComponentModel.Description( "sets whether user can edit the Setpoint" )]
        public bool ReadOnly {
            get {
                return this.txtSetpoint.ReadOnly;
            }
            set {
                this.txtSetpoint.ReadOnly = value;
                // Drawing is suspended while the border change moves the box and the colors
                // change, so the intermediate state is not painted. When read-only, the box blends
                // into the control, taking the control's background and losing its border.
                SetpointAndActual.SuspendControlRedraw( this );
                if (value) {
                    this.SetpointBackColor = this.BackColor;
                    this.SetpointBorderStyle = BorderStyle.None;
                } else {
                    this.SetpointBorderStyle = BorderStyle.Fixed3D;
                    this.SetpointBackColor = m_setpointBackColor;
                }
                SetpointAndActual.ResumeControlRedraw( this );
            }
        }

        [System.ComponentModel.DisplayName("Setpoint")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.Description( "raw value of the Setpoint" )]
        public double Setpoint {
            get {
                if (m_qtyProvider == null) {
                    return m_setpoint;
                }
                // Once a provider is attached, the box's parsed value is the source of truth, and
                // the field is refreshed to the last value read.
                m_setpoint = this.m_qtyProvider.GetRawValue( txtSetpoint );
                return m_setpoint;
            }
            set {
                this.m_setpoint = value;
                if (m_qtyProvider == null) {
                    // Without a provider the text is produced with the current culture. With the
                    // default "G5", 123.456789 shows as "123.46".
                    this.txtSetpoint.Text = value.ToString( this.m_setpointFormat );
                    return;
                }
                this.m_qtyProvider.SetRawValue( this.txtSetpoint, value );
            }
        }


        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointMaximum")]
        [System.ComponentModel.Description( "maximum value of the Setpoint" )]
        [System.ComponentModel.DefaultValue(Double.MaxValue)]
        public double SetpointMaximum {
            get {
                return this.m_setpointMax;
            }
            set {
                this.m_setpointMax = value;
                if (m_qtyProvider != null) {
                    this.m_qtyProvider.SetMaximumValue( this.txtSetpoint, this.m_setpointMax );
                }
            }
        }

        [System.ComponentModel.DefaultValue(Double.MinValue)]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointMinimum")]
        [System.ComponentModel.Description( "minimum value of the Setpoint" )]
        public double SetpointMinimum {
            get {
                return this.m_setpointMin;
            }
            set {
                this.m_setpointMin = value;
                if (m_qtyProvider != null) {
                    this.m_qtyProvider.SetMinimumValue( this.txtSetpoint, this.m_setpointMin );
                }
            }
        }

        /// <summary>
        /// The minimum is applied before the maximum, each as a separate call to the provider.
        /// </summary>
        public void SetSetpointRange( double minValue, double maxValue ) {
            this.SetpointMinimum = minValue;
            this.SetpointMaximum = maxValue;
        }

        [System.ComponentModel.DefaultValue("G5")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointNumericFormat")]
        [System.ComponentModel.Description( "format string for displaying the Setpoint" )]
        public string SetpointNumericFormat {
            get {
                // With a provider attached, the provider's format is authoritative, including one
                // set through NumericFormat, and the field is refreshed to match.
                if (m_qtyProvider != null) {
                    this.m_setpointFormat = m_qtyProvider.GetNumericFormat( this.txtSetpoint );
                }
                return this.m_setpointFormat;
            }
            set {
                this.m_setpointFormat = value;
                if (m_qtyProvider != null) {
                    this.m_qtyProvider.SetNumericFormat( this.txtSetpoint, value );
                }
            }
        }

        [System.ComponentModel.DisplayName("Actual")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.Description( "raw value of the actual" )]
        public double Actual {
            get {
                if (m_qtyProvider == null) {
                    return m_actual;
                }
                m_actual = this.m_qtyProvider.GetRawValue( txtActual );
                return m_actual;
            }
            set {
                m_actual = value;
                if (m_qtyProvider == null) {
                    // Without a provider the actual uses its own format. With the default "0.#",
                    // 12.34 shows as "12.3" and 12.0 as "12".
                    this.txtActual.Text = value.ToString(this.m_actualFormat);
                    return;
                }
                this.m_qtyProvider.SetRawValue( this.txtActual, value );
            }
        }
        
        [System.ComponentModel.DefaultValue(Double.MaxValue)]
        [System.ComponentModel.Description( "maximum value of the Actual" )]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ActualMaximum")]
        public double ActualMaximum {
            get {
                return this.m_actualMax;
            }
            set {
                this.m_actualMax = value;
                if (m_qtyProvider != null) {
                    this.m_qtyProvider.SetMaximumValue( this.txtActual, this.m_actualMax );
                }
            }
        }

        [System.ComponentModel.DefaultValue(Double.MinValue)]
        [System.ComponentModel.DisplayName("ActualMinimum")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.Description( "minimum value of the Actual" )]
        public double ActualMinimum {
            get {
                return this.m_actualMin;
            }
            set {
                this.m_actualMin = value;
                if (m_qtyProvider != null) {
                    this.m_qtyProvider.SetMinimumValue( this.txtActual, this.m_actualMin );
                }
            }
        }

        [System.ComponentModel.DefaultValue("0.#")]
        [System.ComponentModel.Description( "format string for displaying the Actual" )]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ActualNumericFormat")]
        public string ActualNumericFormat {
            get {
                if (m_qtyProvider != null) {
                    this.m_actualFormat = m_qtyProvider.GetNumericFormat( this.txtActual );
                }
                return this.m_actualFormat;
            }
            set {
                this.m_actualFormat = value;
                if (m_qtyProvider != null) {
                    this.m_qtyProvider.SetNumericFormat( this.txtActual, value );
                }
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.DisplayName("HasActual")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.Description( "sets whether the actual is displayed" )]
        public bool HasActual {
            set {
                // Only the box's visibility changes here; the off message label is handled by
                // TurnActualOnOrOff.
                m_hasActual = value;
                this.txtActual.Visible = value;
                this.Refresh();
            }
            get {
                return m_hasActual;
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.DisplayName("SetpointEnabled")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.Description( "sets whether the setpoint and associated checkbox are enabled" )]
        public bool SetpointEnabled {
            set {
                // The box, both checkboxes, both labels and the off message are enabled or
                // disabled together. TurnSetpointOnOrOff also writes txtSetpoint.Enabled.
                m_setpointEnabled = value;
                this.txtSetpoint.Enabled = value;
                this.chkLeftSetpointText.Enabled = value;
                this.chkUpperSetpointText.Enabled = value;
                this.lblLeftSetpointText.Enabled = value;
                this.lblUpperSetpointText.Enabled = value;
                this.lblSetpointZoneOff.Enabled = value;
            }
            get {
                return m_setpointEnabled;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ToolTipText")]
        [System.ComponentModel.Localizable( true )]
        [System.ComponentModel.Description( "sets any tooltip for the control" )]
        public string ToolTipText {
            get {
                // The getter reads from the left label only. The setter gives the same text to
                // every label, every checkbox and the control itself, so they always agree.
                return this.tTip.GetToolTip( this.lblLeftSetpointText );
            }
            set {
                this.tTip.SetToolTip( this.lblLeftSetpointText, value );
                this.tTip.SetToolTip( this.chkLeftSetpointText, value );
                this.tTip.SetToolTip( this.lblUpperSetpointText, value );
                this.tTip.SetToolTip( this.chkUpperSetpointText, value );
                this.tTip.SetToolTip( this, value );

            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Localizable( true )]
        [System.ComponentModel.DisplayName("SetpointText")]
        [System.ComponentModel.Description( "sets the Setpoint's label" )]
        public string SetpointText {		// name it as setpoint for the designer-user to find
            get {
                return this.Text;
            }
            set {
                this.Text = value;
            }
        }

        public override string Text {
            get {
                return lblLeftSetpointText.Text;
            }
            set {
                // The text goes into all four captions so that switching LabelLocation or
                // CanTurnOff needs no copying; the base control text is not used.
                lblLeftSetpointText.Text = value;
                chkLeftSetpointText.Text = value;
                lblUpperSetpointText.Text = value;
                chkUpperSetpointText.Text = value;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointOffMessage")]
        [System.ComponentModel.Localizable( true )]
        [System.ComponentModel.Description( "sets the text displayed when the setpoint zone is Off (if '@!', then show but disable data entry)" )]
        public string SetpointOffMessage {
            get {
                return this.lblSetpointZoneOff.Text;
            }
            set {
                this.lblSetpointZoneOff.Text = value;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Localizable( true )]
        [System.ComponentModel.DisplayName("ActualOffMessage")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.Description( "sets the text displayed when the actual zone is Off" )]
        public string ActualOffMessage {
            get {
                return this.lblActualZoneOff.Text;
            }
            set {
                this.lblActualZoneOff.Text = value;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("HeaderActualText")]
        [System.ComponentModel.Localizable( true )]
        [System.ComponentModel.Description( "sets the text displayed in the actuals header area" )]
        public string HeaderActualText {
            get {
                return this.lblActualHeader.Text;
            }
            set {
                this.lblActualHeader.Text = value;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("HeaderSetpointText")]
        [System.ComponentModel.Localizable( true )]
        [System.ComponentModel.Description( "sets the text displayed in the setpoints header area" )]
        public string HeaderSetpointText {
            get {
                return this.lblSetpointHeader.Text;
            }
            set {
                this.lblSetpointHeader.Text = value;
            }
        }

        [System.ComponentModel.DefaultValue("true")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ShowActualHeader")]
        [System.ComponentModel.Description( "set whether the actual header is displayed if ShowHeaders is true" )]
        public bool ShowActualHeader {
            get {
                return m_showActualHeaderColumn;
            }
            set {
                m_showActualHeaderColumn = value;
                this.DetermineHeaderVisibility();
            }
        }

        [System.ComponentModel.DefaultValue("true")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ShowHeaders")]
        [System.ComponentModel.Description( "set whether actual and setpoint headers are displayed" )]
        public bool ShowHeaders {
            get {
                return m_showHeader;
            }
            set {
                m_showHeader = value;
                this.DetermineHeaderVisibility();
                // ShowHeadersChanged is raised after visibility and row height are updated, and on
                // every assignment, even when the value is unchanged.
                this.OnShowHeadersChanged();
            }
        }

        [System.ComponentModel.DefaultValue("false")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("CanTurnOff")]
        [System.ComponentModel.Description( "set whether a checkbox is displayed to turn setpoint/actual on/off" )]
        public bool CanTurnOff {
            get {
                return m_canTurnOff;
            }
            set {
                this.m_canTurnOff = value;
                // Changing CanTurnOff forces both zones back on. When CanTurnOff becomes true and
                // a zone was off, this raises SetpointOnOff or ActualOnOff. When it becomes false,
                // these calls only repaint, and the stored on/off flags keep their old values.
                this.TurnSetpointOnOrOff( true );
                this.TurnActualOnOrOff( true );
                if (this.LabelLocation == SetpointLabelLocation.Left) {
                    this.chkLeftSetpointText.Visible = CanTurnOff;
                    this.lblLeftSetpointText.Visible = !CanTurnOff;
                    this.chkUpperSetpointText.Visible = false;
                    this.lblUpperSetpointText.Visible = false;
                } else {
                    this.chkUpperSetpointText.Visible = CanTurnOff;
                    this.lblUpperSetpointText.Visible = !CanTurnOff;
                    this.chkLeftSetpointText.Visible = false;
                    this.lblLeftSetpointText.Visible = false;
                }
                this.Refresh();
            }
        }

        [System.ComponentModel.DefaultValue("true")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointTurnedOn")]
        [System.ComponentModel.Description( "on/off state of the setpoint zone" )]
        public bool SetpointTurnedOn {
            get {
                return this.m_setpointZoneOn;
            }
            set {
                this.TurnSetpointOnOrOff( value );
                // Setting Checked fires chkSetpoint_CheckedChanged, which calls
                // TurnSetpointOnOrOff again with the same value. That second call finds no state
                // change, so SetpointOnOff is raised at most once per assignment. Both checkboxes
                // are updated so whichever one LabelLocation shows matches the state.
                chkLeftSetpointText.Checked = value;
                chkUpperSetpointText.Checked = value;
            }
        }

        [System.ComponentModel.DefaultValue("true")]
        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ActualTurnedOn")]
        [System.ComponentModel.Description( "on/off state of the actual zone" )]
        public bool ActualTurnedOn {
            get {
                return this.m_actualZoneOn;
            }
            set {
                this.TurnActualOnOrOff( value );
            }
        }


        #region Event Defs

        // declare private event Delegates

        private SetpointLabelLocationChangedEvent m_labelLocationChangedHandler;
        private ShowHeadersChangedEvent m_showHeadersChangedHandler;
        private SetpointOnOffEvent m_setpointOnOffHandler;
        private ActualOnOffEvent m_actualOnOffHandler;

        private void OnLabelLocationChanged() {
            if (m_labelLocationChangedHandler != null)
                m_labelLocationChangedHandler(this, new EventArgs());
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("LabelLocationChanged")]
        [System.ComponentModel.Description( "Label Location Changed Event" )]
        public event SetpointLabelLocationChangedEvent LabelLocationChanged {
            add {
                m_labelLocationChangedHandler = (SetpointLabelLocationChangedEvent)System.Delegate.Combine( m_labelLocationChangedHandler, value );
            }
            remove {
                m_labelLocationChangedHandler = (SetpointLabelLocationChangedEvent)System.Delegate.Remove( m_labelLocationChangedHandler, value );
            }
        }

        private void OnShowHeadersChanged() {
            if (m_showHeadersChangedHandler != null)
                m_showHeadersChangedHandler(this, new EventArgs());
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ShowHeadersChanged")]
        [System.ComponentModel.Description( "Show Headers Changed Event" )]
        public event ShowHeadersChangedEvent ShowHeadersChanged {
            add {
                m_showHeadersChangedHandler = (ShowHeadersChangedEvent)System.Delegate.Combine( m_showHeadersChangedHandler, value );
            }
            remove {
                m_showHeadersChangedHandler = (ShowHeadersChangedEvent)System.Delegate.Remove( m_showHeadersChangedHandler, value );
            }
        }

        private void SetpointOnOffChanged() {
            if (m_setpointOnOffHandler != null)
                m_setpointOnOffHandler(this, new EventArgs());
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointOnOff")]
        [System.ComponentModel.Description( "Setpoint On Off Event" )]
        public event SetpointOnOffEvent SetpointOnOff {
            add {
                m_setpointOnOffHandler = (SetpointOnOffEvent)System.Delegate.Combine( m_setpointOnOffHandler, value );
            }
            remove {
                m_setpointOnOffHandler = (SetpointOnOffEvent)System.Delegate.Remove( m_setpointOnOffHandler, value );
            }
        }

        private void ActualOnOffChanged() {
            if (m_actualOnOffHandler != null)
                m_actualOnOffHandler(this, new EventArgs());
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ActualOnOff")]
        [System.ComponentModel.Description( "Actual On Off Event" )]
        public event ActualOnOffEvent ActualOnOff {
            add {
                m_actualOnOffHandler = (ActualOnOffEvent)System.Delegate.Combine( m_actualOnOffHandler, value );
            }
            remove {
                m_actualOnOffHandler = (ActualOnOffEvent)System.Delegate.Remove( m_actualOnOffHandler, value );
            }
        }

        #endregion

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointBoxWidth")]
        [System.ComponentModel.Description( "Width of setpoint textbox" )]
        [System.ComponentModel.Localizable( true )]
        public int SetpointBoxWidth {
            get {
                return this.txtSetpoint.Width;
            }
            set {
                this.txtSetpoint.Width = value;
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ActualBoxWidth")]
        [System.ComponentModel.Description( "Width of actual textbox" )]
        [System.ComponentModel.Localizable( true )]
        public int ActualBoxWidth {
            get {
                return this.txtActual.Width;
            }
            set {
                this.txtActual.Width = value;
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DefaultValue(SetpointLabelLocation.Left)]
        [System.ComponentModel.DisplayName("LabelLocation")]
        [System.ComponentModel.Description( "Set location of the setpoint label" )]
        public SetpointLabelLocation LabelLocation {
            get {
                return this.m_labelLocation;
            }
            set {
                this.m_labelLocation = value;
                // Left placement collapses the upper label row to 0, and Top placement collapses
                // the label column to 0. In the active pair the checkbox shows when CanTurnOff is
                // true and the label shows otherwise, while the other pair is hidden.
                if (this.m_labelLocation == SetpointLabelLocation.Left) {
                    this.pnlLeftSetpointText.Visible = true;
                    this.HeaderRowHeight = 0f;
                    // A label column collapsed by an earlier Top placement is restored to 100 only
                    // when headers are shown.
                    if (this.HeaderColumnWidth == 0f && this.ShowHeaders) {
                        this.HeaderColumnWidth = 100f;
                    }
                    this.chkLeftSetpointText.Visible = CanTurnOff;
                    this.lblLeftSetpointText.Visible = !CanTurnOff;
                    this.chkUpperSetpointText.Visible = false;
                    this.lblUpperSetpointText.Visible = false;
                } else {
                    this.pnlUpperSetpointText.Visible = true;
                    this.HeaderColumnWidth = 0f;
                    if (this.HeaderRowHeight == 0f && this.ShowHeaders) {
                        this.HeaderRowHeight = 22f;
                    }
                    this.chkUpperSetpointText.Visible = CanTurnOff;
                    this.lblUpperSetpointText.Visible = !CanTurnOff;
                    this.chkLeftSetpointText.Visible = false;
                    this.lblLeftSetpointText.Visible = false;
                }
                this.Refresh();
                // LabelLocationChanged is raised after the layout is updated, and on every
                // assignment, even when the location is unchanged.
                this.OnLabelLocationChanged();
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("HeaderColumnWidth")]
        [System.ComponentModel.Description( "Width of the Label Column" )]
        [System.ComponentModel.Localizable( true )]
        public float HeaderColumnWidth {
            get {
                // ColumnStyles 0, 1 and 2 are the label, setpoint and actual columns, matching the
                // designer's Controls.Add positions. RowStyles 0, 1 and 2 are the heading, upper
                // label and value rows.
                return this.tblSetpointAndActual.ColumnStyles[0].Width;
            }
            set {
                this.tblSetpointAndActual.ColumnStyles[0].Width = value;
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointColumnWidth")]
        [System.ComponentModel.Description( "Width of the Setpoint Column" )]
        [System.ComponentModel.Localizable( true )]
        public float SetpointColumnWidth {
            get {
                return this.tblSetpointAndActual.ColumnStyles[1].Width;
            }
            set {
                this.tblSetpointAndActual.ColumnStyles[1].Width = value;
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("ActualColumnWidth")]
        [System.ComponentModel.Description( "Width of the actual Column" )]
        [System.ComponentModel.Localizable( true )]
        public float ActualColumnWidth {
            get {
                return this.tblSetpointAndActual.ColumnStyles[2].Width;
            }
            set {
                this.tblSetpointAndActual.ColumnStyles[2].Width = value;
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("HeadingRowHeight")]
        [System.ComponentModel.Description( "Height of the heading row" )]
        [System.ComponentModel.Localizable( true )]
        public float HeadingRowHeight {
            get {
                // DetermineHeaderVisibility overwrites this with 22 or 0 whenever ShowHeaders or
                // ShowActualHeader is assigned.
                return this.tblSetpointAndActual.RowStyles[0].Height;
            }
            set {
                this.tblSetpointAndActual.RowStyles[0].Height = value;
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("HeaderRowHeight")]
        [System.ComponentModel.Description( "if LableLocation = Top, the height of the label row" )]
        [System.ComponentModel.Localizable( true )]
        public float HeaderRowHeight {
            get {
                return this.tblSetpointAndActual.RowStyles[1].Height;
            }
            set {
                this.tblSetpointAndActual.RowStyles[1].Height = value;
            }
        }

        [System.ComponentModel.Category("Setpoint And Actual")]
        [System.ComponentModel.DisplayName("SetpointRowHeight")]
        [System.ComponentModel.Description( "Height of the row containing the setpoint value" )]
        [System.ComponentModel.Localizable( true )]
        public float SetpointRowHeight {
            get {
                return this.tblSetpointAndActual.RowStyles[2].Height;
            }
            set {
                this.tblSetpointAndActual.RowStyles[2].Height = value;
            }
        }


    }
}
