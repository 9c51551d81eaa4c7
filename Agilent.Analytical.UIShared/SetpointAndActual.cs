namespace Agilent.Analytical.UIShared
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	
#region class SetpointAndActual
	/// <summary>
	/// A UI custom control for displaying a quantity with a setpoint and an actual value
	/// </summary>
	public partial class SetpointAndActual : 
		System.Windows.Forms.UserControl,
		IQuantityProvidee,
		ISetpointAndActual
	{
		#region Fields

		private Color m_actualBackColor = System.Drawing.SystemColors.Control;
		private double m_actual;
		private double m_actualMax = double.MaxValue;
		private double m_actualMin = double.MinValue;
		private bool m_actualZoneOn = true;
		private bool m_canTurnOff;
		private string m_actualFormat = "0.#";
		private bool m_hasActual = true;
		private bool m_setpointEnabled = true;
		private bool m_setpointZoneOn = true;
		private Color m_setpointBackColor = System.Drawing.SystemColors.Window;
		private double m_setpoint;
		private double m_setpointMax = double.MaxValue;
		private double m_setpointMin = double.MinValue;
		private IContainer components;
		private QuantityProvider m_qtyProvider;
		private SetpointLabelLocation m_labelLocation;
		private const int borderThickness = 3;
		private string m_setpointFormat = "G5";
		private bool m_showActualHeaderColumn = true;
		private bool m_showHeader = true;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public SetpointAndActual()
		{
			this.InitializeComponent();

			// The actual box is borderless and matches the control background, so it reads as a
			// display value, not an input.
			this.txtActual.BorderStyle = BorderStyle.None;
			this.txtActual.BackColor = this.BackColor;
			// These are the starting widths of the label column and the setpoint column.
			// LabelLocation may later set the label column to 0.
			this.HeaderColumnWidth = 100;
			this.SetpointColumnWidth = 100;

			// Both checkboxes share one handler. The sender's Checked state decides the setpoint
			// zone state.
			this.chkLeftSetpointText.CheckedChanged += new EventHandler(this.chkSetpoint_CheckedChanged);
			this.chkUpperSetpointText.CheckedChanged += new EventHandler(this.chkSetpoint_CheckedChanged);

			this.txtSetpoint.GotFocus += new EventHandler(this.txtSetpoint_GotFocus);
			this.txtActual.GotFocus += new EventHandler(this.txtActual_GotFocus);

			this.txtSetpoint.DoubleClick += new EventHandler(this.txtSetpoint_DoubleClick);
			this.txtActual.DoubleClick += new EventHandler(this.txtActual_DoubleClick);

			this.txtSetpoint.KeyDown += new KeyEventHandler(this.txtSetpoint_KeyDown);
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the background color of the actual textbox
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the background color of the Actual textbox")]
		[DisplayName("ActualBackColor")]
		public System.Drawing.Color ActualBackColor
		{
			get { return this.m_actualBackColor; }
			set
			{
				// A TextBox does not accept a transparent BackColor, so Transparent is ignored and
				// the previous color is kept.
				if (value == Color.Transparent)
				{
					return;
				}

				this.m_actualBackColor = value;
				this.txtActual.BackColor = this.m_actualBackColor;
				// The provider keeps its own background for each textbox, so it is told about the
				// new color as well.
				if (this.m_qtyProvider != null)
				{
					this.m_qtyProvider.SetBackground(this.txtActual, this.m_actualBackColor);
				}
			}
		}

		/// <summary>
		/// get or set the actual value to have range validation applied
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("raw value of the actual")]
		[DisplayName("Actual")]
		public double Actual
		{
			get
			{
				if (this.m_qtyProvider == null)
				{
					return this.m_actual;
				}

				// Once a provider is attached, it holds the value. The field is only a cache
				// refreshed on each read.
				this.m_actual = this.m_qtyProvider.GetRawValue(this.txtActual);
				return this.m_actual;
			}

			set
			{
				// The field is kept even with a provider, so a value set before Specialize is
				// pushed to the provider then.
				this.m_actual = value;
				if (this.m_qtyProvider == null)
				{
					// With no provider, the value is formatted locally. For example, 12.345 with
					// the default "0.#" shows as "12.3".
					this.txtActual.Text = value.ToString(this.m_actualFormat);
					return;
				}

				this.m_qtyProvider.SetRawValue(this.txtActual, value);
			}
		}

		/// <summary>
		/// Gets or sets the maximum value for the actual
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("maximum value of the Actual")]
		[DisplayName("ActualMaximum")]
		[DefaultValue(double.MaxValue)]
		public double ActualMaximum
		{
			get { return this.m_actualMax; }

			set
			{
				this.m_actualMax = value;
				if (this.m_qtyProvider != null)
				{
					this.m_qtyProvider.SetMaximumValue(this.txtActual, this.m_actualMax);
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum value for the actual
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("minimum value of the Actual")]
		[DisplayName("ActualMinimum")]
		[DefaultValue(double.MinValue)]
		public double ActualMinimum
		{
			get { return this.m_actualMin; }

			set
			{
				this.m_actualMin = value;
				if (this.m_qtyProvider != null)
				{
					this.m_qtyProvider.SetMinimumValue(this.txtActual, this.m_actualMin);
				}
			}
		}

		/// <summary>
		/// Gets or sets the format of the actual
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("format string for displaying the Actual")]
		[DisplayName("ActualNumericFormat")]
		[DefaultValue("0.#")]
		public string ActualNumericFormat
		{
			get
			{
				if (this.m_qtyProvider != null)
				{
					// The provider's format wins over the cached field once Specialize has run.
					this.m_actualFormat = this.m_qtyProvider.GetNumericFormat(this.txtActual);
				}

				return this.m_actualFormat;
			}

			set
			{
				this.m_actualFormat = value;
				if (this.m_qtyProvider != null)
				{
					this.m_qtyProvider.SetNumericFormat(this.txtActual, value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the forecolor of the actual
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the text color of the Actual textbox")]
		[DisplayName("ActualForeColor")]
		public System.Drawing.Color ActualForeColor
		{
			get { return this.txtActual.ForeColor; }
			set { this.txtActual.ForeColor = value; }
		}

		/// <summary>
		/// Get the actual textbox so that it can be passed as a Gui Widget to the 
		/// UIShared.ValidationProvider
		/// </summary>
		public TextBox ActualTextBox
		{
			get { return this.txtActual; }
		}

		[System.ComponentModel.Browsable(false)]
		public Label SetpointLabel
		{
			get { return lblLeftSetpointText; }
		}

		[System.ComponentModel.Browsable(false)]
		public Label SetpointHeader
		{
			get { return lblSetpointHeader; }
		}

		[System.ComponentModel.Browsable(false)]
		public Label ActualHeader
		{
			get { return lblActualHeader; }
		}

		/// <summary>
		/// Gets or sets whether actual is visible
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets whether the actual is displayed")]
		[DisplayName("HasActual")]
		[DefaultValue(true)]
		public bool HasActual
		{
			get
			{
				return this.m_hasActual;
			}

			set
			{
				this.m_hasActual = value;
				this.txtActual.Visible = value;

				this.Refresh();
			}
		}

		/// <summary>
		/// Gets whether the actual is turned on/off
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("on/off state of the actual zone")]
		[DisplayName("ActualTurnedOn")]
		[DefaultValue("true")]
		public bool ActualTurnedOn
		{
			get
			{
				return this.m_actualZoneOn;
			}
			set
			{
				this.TurnActualOnOrOff(value);
			}
		}

		/// <summary>
		/// Gets or sets the width of the actual textbox
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Width of actual textbox")]
		[DisplayName("ActualBoxWidth")]
		[Localizable(true)]
		public int ActualBoxWidth
		{
			get { return this.txtActual.Width; }
			set { this.txtActual.Width = value; }
		}

		/// <summary>
		/// Gets or sets the width of the actual column
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Width of the actual Column")]
		[DisplayName("ActualColumnWidth")]
		[Localizable(true)]
		public float ActualColumnWidth
		{
			// Column 2 holds the actual panel.
			get { return this.tblSetpointAndActual.ColumnStyles[2].Width; }
			set { this.tblSetpointAndActual.ColumnStyles[2].Width = value; }
		}

		/// <summary>
		/// Gets or sets the shown text when the actual is Off
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the text displayed when the actual zone is Off")]
		[DisplayName("ActualOffMessage")]
		[Localizable(true)]
		[DefaultValue("")]
		public string ActualOffMessage
		{
			get
			{
				return this.lblActualZoneOff.Text;
			}
			set
			{
				this.lblActualZoneOff.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the Style property of the actual textbox 
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the border style of the Actual textbox")]
		[DisplayName("ActualBorderStyle")]
		public System.Windows.Forms.BorderStyle ActualBorderStyle
		{
			get { return this.txtActual.BorderStyle; }
			set
			{
				// The early return leaves Top alone when the style does not change.
				if (this.txtActual.BorderStyle == value)
				{
					return;
				}

				switch (value)
				{
					// BorderStyle has only the three values below, so only an out-of-range cast
					// value gets here, and it is ignored.
					default:
						return;
					case BorderStyle.None:
						// A borderless box moves down by borderThickness (3) so its text lines up
						// with a bordered box, which sits at Top 0.
						this.txtActual.Top = borderThickness;
						break;
					case BorderStyle.FixedSingle:
					case BorderStyle.Fixed3D:
						this.txtActual.Top = 0;
						break;
				}

				this.txtActual.BorderStyle = value;
			}
		}

		/// <summary>
		/// Gets or sets the shown text when the actual header text
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the text displayed in the actuals header area")]
		[DisplayName("HeaderActualText")]
		[Localizable(true)]
		[DefaultValue("")]
		public string HeaderActualText
		{
			get
			{
				return this.lblActualHeader.Text;
			}
			set
			{
				this.lblActualHeader.Text = value;
			}
		}
		/// <summary>
		/// Gets or sets whether the setpoint can be turned off
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("set whether a checkbox is displayed to turn setpoint/actual on/off")]
		[DisplayName("CanTurnOff")]
		[DefaultValue("false")]
		public bool CanTurnOff
		{
			get { return this.m_canTurnOff; }
			set
			{
				// The zone calls do nothing while m_canTurnOff is false, so the field allows them
				// first and takes the new value after them; a zone turned off while it could be is
				// then turned back on when it no longer can.
				this.m_canTurnOff = true;

				// zone gets turned on each time visibility changed so there isn't
				// a looks-on but not really on problem
				this.TurnSetpointOnOrOff(true);
				this.TurnActualOnOrOff(true);
				this.m_canTurnOff = value;
				// Exactly one of the four label or checkbox controls is left visible. The checkbox
				// appears only when the zones can be turned off.
				if (this.LabelLocation == SetpointLabelLocation.Left)
				{
					this.chkLeftSetpointText.Visible = this.CanTurnOff;
					this.lblLeftSetpointText.Visible = !this.CanTurnOff;
					this.chkUpperSetpointText.Visible = false;
					this.lblUpperSetpointText.Visible = false;
				}
				else
				{
					this.chkUpperSetpointText.Visible = this.CanTurnOff;
					this.lblUpperSetpointText.Visible = !this.CanTurnOff;
					this.chkLeftSetpointText.Visible = false;
					this.lblLeftSetpointText.Visible = false;
				}

				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the forecolor of the control
		/// </summary>
		public override System.Drawing.Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}

			set
			{
				base.ForeColor = value;
				this.txtActual.ForeColor = value;
				this.txtSetpoint.ForeColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the header column width
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Width of the Label Column")]
		[DisplayName("HeaderColumnWidth")]
		[Localizable(true)]
		public float HeaderColumnWidth
		{
			// Column 0 holds the left label panel. A top label location sets it to 0.
			get { return this.tblSetpointAndActual.ColumnStyles[0].Width; }
			set { this.tblSetpointAndActual.ColumnStyles[0].Width = value; }
		}

		/// <summary>
		/// Gets or sets the height of the heading row
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Height of the heading row")]
		[DisplayName("HeadingRowHeight")]
		[Localizable(true)]
		public float HeadingRowHeight
		{
			// Row 0 holds the headers. DetermineHeaderVisibility sets it to 22 or 0.
			get { return this.tblSetpointAndActual.RowStyles[0].Height; }
			set { this.tblSetpointAndActual.RowStyles[0].Height = value; }
		}

		/// <summary>
		/// Gets or sets the header row height : only used w/ Lablel Location = Top
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("if LableLocation = Top, the height of the label row")]
		[DisplayName("HeaderRowHeight")]
		[Localizable(true)]
		public float HeaderRowHeight
		{
			// Row 1 holds the upper label. A left label location sets it to 0.
			get { return this.tblSetpointAndActual.RowStyles[1].Height; }
			set { this.tblSetpointAndActual.RowStyles[1].Height = value; }
		}

		/// <summary>
		/// Gets or sets the text displayed in the setpoints header area
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the text displayed in the setpoints header area")]
		[DisplayName("HeaderSetpointText")]
		[Localizable(true)]
		[DefaultValue("")]
		public string HeaderSetpointText
		{
			get
			{
				return this.lblSetpointHeader.Text;
			}
			set
			{
				this.lblSetpointHeader.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the label location for the setpoint
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Set location of the setpoint label")]
		[DisplayName("LabelLocation")]
		[DefaultValue(SetpointLabelLocation.Left)]
		public SetpointLabelLocation LabelLocation
		{
			get { return this.m_labelLocation; }

			set
			{
				this.m_labelLocation = value;
				if (this.m_labelLocation == SetpointLabelLocation.Left)
				{
					this.pnlLeftSetpointText.Visible = true;
					// The left layout collapses row 1, the upper label row, to 0. It restores
					// column 0 to 100 only if a top layout had zeroed it and headers are shown.
					this.HeaderRowHeight = 0;
					if (this.HeaderColumnWidth == 0 && this.ShowHeaders)
					{
						this.HeaderColumnWidth = 100;
					}

					this.chkLeftSetpointText.Visible = this.CanTurnOff;
					this.lblLeftSetpointText.Visible = !this.CanTurnOff;
					this.chkUpperSetpointText.Visible = false;
					this.lblUpperSetpointText.Visible = false;
				}
				else
				{
					this.pnlUpperSetpointText.Visible = true;
					// The top layout collapses column 0, the left label column, to 0. It gives row
					// 1 a height of 22 only if it was 0 and headers are shown.
					this.HeaderColumnWidth = 0;
					if (this.HeaderRowHeight == 0 && this.ShowHeaders)
					{
						this.HeaderRowHeight = 22;
					}

					this.chkUpperSetpointText.Visible = this.CanTurnOff;
					this.lblUpperSetpointText.Visible = !this.CanTurnOff;
					this.chkLeftSetpointText.Visible = false;
					this.lblLeftSetpointText.Visible = false;
				}

				// The repaint happens before the event, so handlers see the new layout.
				this.Refresh();

				this.OnLabelLocationChanged();
			}
		}

		/// <summary>
		/// Gets or sets whether the actual header is
		/// displayed if ShowHeaders is true
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("set whether the actual header is displayed if ShowHeaders is true")]
		[DisplayName("ShowActualHeader")]
		[DefaultValue("true")]
		public bool ShowActualHeader
		{
			get { return this.m_showActualHeaderColumn; }
			set
			{
				this.m_showActualHeaderColumn = value;
				this.DetermineHeaderVisibility();
			}
		}

		/// <summary>
		/// Gets or sets whether actual and setpoint headers are displayed
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("set whether actual and setpoint headers are displayed")]
		[DisplayName("ShowHeaders")]
		[DefaultValue("true")]
		public bool ShowHeaders
		{
			get { return this.m_showHeader; }
			set
			{
				this.m_showHeader = value;
				this.DetermineHeaderVisibility();
				this.OnShowHeadersChanged();
			}
		}

		/// <summary>
		/// Gets or sets the setpoint
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("raw value of the Setpoint")]
		[DisplayName("Setpoint")]
		public double Setpoint
		{
			get
			{
				if (this.m_qtyProvider == null)
				{
					return this.m_setpoint;
				}
				
				this.m_setpoint = this.m_qtyProvider.GetRawValue(this.txtSetpoint);
				return this.m_setpoint;
			}

			set
			{
				this.m_setpoint = value;
				if (this.m_qtyProvider == null)
				{
					// With no provider, the value is formatted locally. For example, 12.345678
					// with the default "G5" shows as "12.346".
					this.txtSetpoint.Text = value.ToString(this.m_setpointFormat);
					return;
				}
				
				this.m_qtyProvider.SetRawValue(this.txtSetpoint, value);
			}
		}

		/// <summary>
		/// Gets or sets the state of the setpoint on/off state
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("on/off state of the setpoint zone")]
		[DisplayName("SetpointTurnedOn")]
		[DefaultValue("true")]
		public bool SetpointTurnedOn
		{
			get
			{
				return this.m_setpointZoneOn;
			}
			set
			{
				// Setting Checked fires CheckedChanged, which calls TurnSetpointOnOrOff again with
				// the same value. No second event is raised, because the state already matches.
				this.TurnSetpointOnOrOff(value);
				this.chkLeftSetpointText.Checked = value;
				this.chkUpperSetpointText.Checked = value;
			}
		}

		/// <summary>
		/// Gets or sets the background color of the setpoint textbox
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the background color of the Setpoint textbox")]
		[DisplayName("SetpointBackColor")]
		public System.Drawing.Color SetpointBackColor
		{
			get { return this.m_setpointBackColor; }
			set
			{
				// A TextBox does not accept a transparent BackColor, so Transparent is ignored and
				// the previous color is kept.
				if (value == Color.Transparent)
				{
					return;
				}

				this.m_setpointBackColor = value;
				this.txtSetpoint.BackColor = this.m_setpointBackColor;
				if (this.m_qtyProvider != null)
				{
					this.m_qtyProvider.SetBackground(this.txtSetpoint, this.m_setpointBackColor);
				}
			}
		}

		/// <summary>
		/// Gets or sets the border style of the setpoint textbox
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the border style of the Setpoint textbox")]
		[DisplayName("SetpointBorderStyle")]
		public System.Windows.Forms.BorderStyle SetpointBorderStyle
		{
			get { return this.txtSetpoint.BorderStyle; }
			set
			{
				if (this.txtSetpoint.BorderStyle == value)
				{
					return;
				}

				switch (value)
				{
					default:
						return;
					case BorderStyle.None:
						// A borderless box moves down by borderThickness (3) so its text lines up
						// with a bordered box, which sits at Top 0.
						this.txtSetpoint.Top = borderThickness;
						break;
					case BorderStyle.FixedSingle:
					case BorderStyle.Fixed3D:
						this.txtSetpoint.Top = 0;
						break;
				}

				this.txtSetpoint.BorderStyle = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum value for the setpoint
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("maximum value of the Setpoint")]
		[DisplayName("SetpointMaximum")]
		[DefaultValue(double.MaxValue)]
		public double SetpointMaximum
		{
			get { return this.m_setpointMax; }

			set
			{
				this.m_setpointMax = value;
				if (this.m_qtyProvider != null)
				{
					this.m_qtyProvider.SetMaximumValue(this.txtSetpoint, this.m_setpointMax);
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum value for the setpoint
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("minimum value of the Setpoint")]
		[DisplayName("SetpointMinimum")]
		[DefaultValue(double.MinValue)]
		public double SetpointMinimum
		{
			get { return this.m_setpointMin; }

			set
			{
				this.m_setpointMin = value;
				if (this.m_qtyProvider != null)
				{
					this.m_qtyProvider.SetMinimumValue(this.txtSetpoint, this.m_setpointMin);
				}
			}
		}

		/// <summary>
		/// Gets or sets the format of the setpoint
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("format string for displaying the Setpoint")]
		[DisplayName("SetpointNumericFormat")]
		[DefaultValue("G5")]
		public string SetpointNumericFormat
		{
			get
			{
				if (this.m_qtyProvider != null)
				{
					// The provider's format wins over the cached field once Specialize has run.
					this.m_setpointFormat = this.m_qtyProvider.GetNumericFormat(this.txtSetpoint);
				}

				return this.m_setpointFormat;
			}

			set
			{
				this.m_setpointFormat = value;
				if (this.m_qtyProvider != null)
				{
					this.m_qtyProvider.SetNumericFormat(this.txtSetpoint, value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the forecolor of the setpoint
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the text color of the Setpoint textbox")]
		[DisplayName("SetpointForeColor")]
		public System.Drawing.Color SetpointForeColor
		{
			get { return this.txtSetpoint.ForeColor; }
			set { this.txtSetpoint.ForeColor = value; }
		}

		/// <summary>
		/// Get the setpoint textbox so that it can be passed as a Gui Widget to the 
		/// UIShared.ValidationProvider
		/// </summary>
		public TextBox SetpointTextBox
		{
			get { return this.txtSetpoint; }
		}

		/// <summary>
		/// Gets or sets whether setpoint is enabled (and whether its corresponding
		/// checkbox is enabled)
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets whether the setpoint and associated checkbox are enabled")]
		[DisplayName("SetpointEnabled")]
		[DefaultValue(true)]
		public bool SetpointEnabled
		{
			get
			{
				return this.m_setpointEnabled;
			}

			set
			{
				this.m_setpointEnabled = value;
				this.txtSetpoint.Enabled = value;
				this.chkLeftSetpointText.Enabled = value;
				this.chkUpperSetpointText.Enabled = value;
				this.lblLeftSetpointText.Enabled = value;
				this.lblUpperSetpointText.Enabled = value;
				this.lblSetpointZoneOff.Enabled = value;
			}
		}
		/// <summary>
		/// Gets or sets the shown text when the setpoint is Off
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the text displayed when the setpoint zone is Off (if '@!', then show but disable data entry)")]
		[DisplayName("SetpointOffMessage")]
		[Localizable(true)]
		[DefaultValue("")]
		public string SetpointOffMessage
		{
			get
			{
				return this.lblSetpointZoneOff.Text;
			}
			set
			{
				this.lblSetpointZoneOff.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the height of the row containing the setpoint value
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Height of the row containing the setpoint value")]
		[DisplayName("SetpointRowHeight")]
		[Localizable(true)]
		public float SetpointRowHeight
		{
			// Row 2 holds the left label, setpoint and actual panels.
			get { return this.tblSetpointAndActual.RowStyles[2].Height; }
			set { this.tblSetpointAndActual.RowStyles[2].Height = value; }
		}

		/// <summary>
		/// Gets or sets the width of the setpoint textbox
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Width of setpoint textbox")]
		[DisplayName("SetpointBoxWidth")]
		[Localizable(true)]
		public int SetpointBoxWidth
		{
			get { return this.txtSetpoint.Width; }
			set { this.txtSetpoint.Width = value; }
		}

		/// <summary>
		/// Gets or sets the width of the setpoint column
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Width of the Setpoint Column")]
		[DisplayName("SetpointColumnWidth")]
		[Localizable(true)]
		public float SetpointColumnWidth
		{
			// Column 1 holds the setpoint panel and the upper label.
			get { return this.tblSetpointAndActual.ColumnStyles[1].Width; }
			set { this.tblSetpointAndActual.ColumnStyles[1].Width = value; }
		}

		/// <summary>
		/// Gets or sets the label for the whole custom control
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets the Setpoint's label")]
		[DisplayName("SetpointText")]
		[Localizable(true)]
		[DefaultValue("")]
		public string SetpointText
		{
			get
			{
				return this.Text;
			}
			set
			{
				this.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the setpoint label text shown on the labels and checkboxes
		/// </summary>
		public override string Text
		{
			get
			{
				return this.lblLeftSetpointText.Text;
			}
			set
			{
				// The text is copied to all four label and checkbox controls, so either layout and
				// either CanTurnOff setting shows it. The getter reads the left label.
				this.lblLeftSetpointText.Text = value;
				this.chkLeftSetpointText.Text = value;
				this.lblUpperSetpointText.Text = value;
				this.chkUpperSetpointText.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets any tooltip for the control
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets any tooltip for the control")]
		[DisplayName("ToolTipText")]
		[DefaultValue("")]
		[Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Localizable(true)]
		public string ToolTipText
		{
			get
			{
				return this.tTip.GetToolTip(this.lblLeftSetpointText);
			}

			set
			{
				// The tooltip goes on every label and checkbox and on the control itself, so it
				// appears whichever of them is visible.
				this.tTip.SetToolTip(this.lblLeftSetpointText, value);
				this.tTip.SetToolTip(this.chkLeftSetpointText, value);
				this.tTip.SetToolTip(this.lblUpperSetpointText, value);
				this.tTip.SetToolTip(this.chkUpperSetpointText, value);
				this.tTip.SetToolTip(this, value);
			}
		}

		/// <summary>
		/// Gets or sets whether user can edit the setpoint
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("sets whether user can edit the Setpoint")]
		[DisplayName("ReadOnly")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				return this.txtSetpoint.ReadOnly;
			}
			set
			{
				this.txtSetpoint.ReadOnly = value;
				// The border and color changes below are wrapped so the setpoint box repaints
				// once, not once per step.
				SuspendControlRedraw(this);

				if (value)
				{
					// A read-only setpoint takes the control's background and loses its border, so
					// it looks like the actual box. Its own color is kept for when it is editable
					// again.
					Color setpointBackColor = this.m_setpointBackColor;
					this.SetpointBackColor = this.BackColor;
					this.m_setpointBackColor = setpointBackColor;
					this.SetpointBorderStyle = BorderStyle.None;
				}
				else
				{
					this.SetpointBorderStyle = BorderStyle.Fixed3D;
					this.SetpointBackColor = this.m_setpointBackColor;
				}

				ResumeControlRedraw(this);
			}
		}

		/// <summary>
		/// Occurs when the label location changes
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Label Location Changed Event")]
		[DisplayName("LabelLocationChanged")]
		public event SetpointLabelLocationChangedEvent LabelLocationChanged;

		/// <summary>
		/// Occurs when the visibility of the headers changes
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Show Headers Changed Event")]
		[DisplayName("ShowHeadersChanged")]
		public event ShowHeadersChangedEvent ShowHeadersChanged;

		/// <summary>
		/// Occurs when the setpoint zone is turned on or off
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Setpoint On Off Event")]
		[DisplayName("SetpointOnOff")]
		public event SetpointOnOffEvent SetpointOnOff;

		/// <summary>
		/// Occurs when the actual zone is turned on or off
		/// </summary>
		[Category("Setpoint And Actual")]
		[Description("Actual On Off Event")]
		[DisplayName("ActualOnOff")]
		public event ActualOnOffEvent ActualOnOff;

		#endregion Properties

		#region Event Raisers
		private void OnLabelLocationChanged()
		{
			if (this.LabelLocationChanged != null)
			{
				this.LabelLocationChanged(this, new EventArgs());
			}
		}

		private void OnShowHeadersChanged()
		{
			if (this.ShowHeadersChanged != null)
			{
				this.ShowHeadersChanged(this, new EventArgs());
			}
		}

		private void SetpointOnOffChanged()
		{
			if (this.SetpointOnOff != null)
			{
				this.SetpointOnOff(this, new EventArgs());
			}
		}

		private void ActualOnOffChanged()
		{
			if (this.ActualOnOff != null)
			{
				this.ActualOnOff(this, new EventArgs());
			}
		}
		#endregion

		#region Methods

		// Public Methods

		/// <summary>
		/// applies GLP/GMP Business Logic to the control
		/// </summary>
		/// <param name="qtyProvider">QuantityProvider control on the form</param>
		/// <param name="info">Information holder for setting up control</param>
		public void Specialize(QuantityProvider qtyProvider, QPInfo info)
		{
			// If either argument is null, the call is ignored and the control keeps formatting
			// values itself.
			if (qtyProvider == null || info == null)
			{
				return;
			}

			this.m_qtyProvider = qtyProvider;
			if (components == null)
			{
				components = new System.ComponentModel.Container();
			}
			// A provider that no container owns is disposed together with this control, through
			// components in Dispose. One the form owns stays with the form, for its other controls.
			if (m_qtyProvider.Container == null)
			{
				components.Add(m_qtyProvider);
			}

			// CopyQPInfo gives both boxes the range from info. The next line then replaces the
			// actual box's range with this control's own actual limits, so it must stay after both
			// copies.
			this.CopyQPInfo(this.txtSetpoint, info);
			this.CopyQPInfo(this.txtActual, info);
			
			this.m_qtyProvider.SetRange(this.txtActual, this.m_actualMin, this.m_actualMax);
			// These fields mirror the provider's setpoint range, so SetpointMinimum and
			// SetpointMaximum report what the provider enforces.
			this.m_setpointMin = info.MinValue;
			this.m_setpointMax = info.MaxValue;
			this.m_qtyProvider.SetBackground(this.txtActual, this.m_actualBackColor);
			this.m_qtyProvider.SetBackground(this.txtSetpoint, this.m_setpointBackColor);
			// These run after CopyQPInfo, so the control's own formats override
			// info.NumericFormat.
			this.m_qtyProvider.SetNumericFormat(this.txtActual, this.m_actualFormat);
			this.m_qtyProvider.SetNumericFormat(this.txtSetpoint, this.m_setpointFormat);
			// Values stored before Specialize are pushed last, so they are shown with the final
			// range and format.
			this.m_qtyProvider.SetRawValue(this.txtActual, this.m_actual);
			this.m_qtyProvider.SetRawValue(this.txtSetpoint, this.m_setpoint);
		}

		/// <summary>
		/// Prevent drawing of a control and its child controls
		/// </summary>
		/// <param name="control">Control to suspend drawing</param>
		public static void SuspendControlRedraw(System.Windows.Forms.Control control)
		{
            if (control != null)
            {
                // Reading Handle would create the window if it did not exist yet. Checking
                // IsHandleCreated first keeps this call from forcing early handle creation, and
                // makes it do nothing before the control is shown.
                if (!control.IsDisposed && control.IsHandleCreated)
                {
                    // WM_SETREDRAW with a wParam of 0 stops the window from repainting until
                    // drawing is turned back on. Every call here must be paired with
                    // ResumeControlRedraw, or the control stays frozen on screen.
                    uint WM_SETREDRAW = 0xB;
                    NativeMethods.SendMessage(new HandleRef(control, control.Handle), WM_SETREDRAW, new System.IntPtr(0), new System.IntPtr(0));
                }
            }
		}

		/// <summary>
		/// Resume drawing of a control that has had drawing suspended.  This must be called after using
	/// SuspendControlDraw, or the result is not specified.
		/// </summary>
		/// <param name="control">Control to resume drawing</param>
		public static void ResumeControlRedraw(System.Windows.Forms.Control control)
		{

            if (control != null)
            {
                if (!control.IsDisposed && control.IsHandleCreated)
                {
                    uint WM_SETREDRAW = 0xB;
                    // A wParam of 1 turns drawing back on. Changes made while drawing was off were
                    // not painted, so the Refresh that follows is needed to show them.
                    NativeMethods.SendMessage(new HandleRef(control, control.Handle), WM_SETREDRAW, new System.IntPtr(1), new System.IntPtr(0));
                    control.Refresh();
                }
            }
		}

		/// <summary>
		/// Set the numeric format of the setpoint and actual to the same thing.
		/// </summary>
		public string NumericFormat
		{
			set
			{
				// This does nothing before Specialize and leaves the cached format fields
				// unchanged. The format getters read back from the provider.
				if (this.m_qtyProvider != null)
				{
					this.m_qtyProvider.SetNumericFormat(this.txtSetpoint, value);
					this.m_qtyProvider.SetNumericFormat(this.txtActual, value);
				}
			}
		}

		/// <summary>
		/// sets the value ranges for the setpoint
		/// </summary>
		/// <param name="minValue">minimum value for setpoint</param>
		/// <param name="maxValue">maximum value for setpoint</param>
		public void SetSetpointRange(double minValue, double maxValue)
		{
			// The minimum is applied before the maximum, and each value goes to the provider as
			// given.
			this.SetpointMinimum = minValue;
			this.SetpointMaximum = maxValue;
		}

		// Private Methods

		/// <summary>
		/// turns the setpoint zone on or off, showing the off message when it is off
		/// </summary>
		/// <param name="on">true to turn the setpoint zone on</param>
		private void TurnSetpointOnOrOff(bool on)
		{
			// When CanTurnOff is false, on/off requests change neither the state nor the
			// visibility. Only the repaint happens.
			if (this.m_canTurnOff)
			{
				// SetpointOnOff is raised only on a real change, so repeated calls with the same
				// value stay silent.
				if (this.m_setpointZoneOn != on)
				{
					this.m_setpointZoneOn = on;
					this.SetpointOnOffChanged();
				}

				this.txtSetpoint.Enabled = on;

				// an off message of "@!" keeps the setpoint shown but disabled
				bool showSetpoint = on || this.lblSetpointZoneOff.Text == "@!";
				this.lblSetpointZoneOff.Visible = !showSetpoint;
				this.txtSetpoint.Visible = showSetpoint;
				if (showSetpoint)
				{
					// The textbox and the off label share pnlSetpoint. Z-order decides which of
					// the two is seen.
					this.txtSetpoint.BringToFront();
				}
				else
				{
					this.lblSetpointZoneOff.BringToFront();
				}
			}

			this.Refresh();
		}

		/// <summary>
		/// turns the actual zone on or off, showing the off message when it is off
		/// </summary>
		/// <param name="on">true to turn the actual zone on</param>
		private void TurnActualOnOrOff(bool on)
		{
			if (this.m_canTurnOff)
			{
				if (on)
				{
					this.lblActualZoneOff.Visible = false;
					this.txtActual.Visible = true;
					this.txtActual.BringToFront();
				}
				else
				{
					this.lblActualZoneOff.Visible = true;
					this.txtActual.Visible = false;
					this.lblActualZoneOff.BringToFront();
				}

				// ActualOnOff is raised only when the state actually changes.
				if (this.m_actualZoneOn != on)
				{
					this.m_actualZoneOn = on;
					this.ActualOnOffChanged();
				}
			}

			// HasActual false overrides the zone state, and both the actual box and its off
			// message stay hidden.
			if (!this.HasActual)
			{
				this.lblActualZoneOff.Visible = false;
				this.txtActual.Visible = false;
			}

			this.Refresh();
		}

		/// <summary>
		/// shows or hides the setpoint and actual headers
		/// </summary>
		private void DetermineHeaderVisibility()
		{
			// ShowActualHeader matters only while ShowHeaders is true.
			if (this.ShowHeaders)
			{
				this.lblSetpointHeader.Visible = true;
				this.lblActualHeader.Visible = this.m_showActualHeaderColumn;
				// The heading row is 22 high when shown and 0 when hidden. This overwrites any
				// HeadingRowHeight set earlier.
				this.HeadingRowHeight = 22;
			}
			else
			{
				this.lblSetpointHeader.Visible = false;
				this.lblActualHeader.Visible = false;
				this.HeadingRowHeight = 0;
			}

			this.Refresh();
		}

		/// <summary>
		/// copies the quantity settings onto a textbox of the quantity provider
		/// </summary>
		/// <param name="tb">textbox to set up</param>
		/// <param name="info">Information holder for setting up control</param>
		private void CopyQPInfo(TextBox tb, QPInfo info)
		{
			// This copies every quantity setting from info to one textbox. Specialize calls it for
			// both boxes and then overrides some settings.
			this.m_qtyProvider.SetUnitsType(tb, info.UnitsType);
			this.m_qtyProvider.SetAllowEmpty(tb, info.AllowEmpty);
			this.m_qtyProvider.SetAllowOverRange(tb, info.AllowOverRange);
			this.m_qtyProvider.SetDisplayMultiplier(tb, info.DisplayMultiplier);
			this.m_qtyProvider.SetDisplayOffset(tb, info.DisplayOffset);
			this.m_qtyProvider.SetDisplayUnits(tb, info.DisplayUnits);
			this.m_qtyProvider.SetEmptyPrompt(tb, info.EmptyPrompt);
			this.m_qtyProvider.SetNumericFormat(tb, info.NumericFormat);
			this.m_qtyProvider.SetRange(tb, info.MinValue, info.MaxValue);
			this.m_qtyProvider.SetProhibitDecimal(tb, info.ProhibitDecimal);
			this.Refresh();
		}

		/// <summary>
		/// double click selects all of the text in the textbox
		/// </summary>
		private void txtActual_DoubleClick(object sender, EventArgs e)
		{
			this.txtActual.SelectAll();
		}

		/// <summary>
		/// get focus selects all of the text in the textbox
		/// </summary>
		private void txtActual_GotFocus(object sender, EventArgs e)
		{
			this.txtActual.SelectAll();
		}

		/// <summary>
		/// toggles the state of the setpoint zone on/off
		/// </summary>
		private void chkSetpoint_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox box = sender as CheckBox;
			if (box != null)
			{
				this.TurnSetpointOnOrOff(box.Checked);
			}
		}

		/// <summary>
		/// double click selects all of the text in the textbox
		/// </summary>
		private void txtSetpoint_DoubleClick(object sender, EventArgs e)
		{
			this.txtSetpoint.SelectAll();
		}

		/// <summary>
		/// get focus selects all of the text in the textbox
		/// </summary>
		private void txtSetpoint_GotFocus(object sender, EventArgs e)
		{
			this.txtSetpoint.SelectAll();
		}

		/// <summary>
		/// [Enter] key get treated same as Mouse Click outside of the textbox focus area
		/// </summary>
		private void txtSetpoint_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Enter validates the child controls and then the control itself. Validated is
				// raised only when Validate reports success.
				this.ValidateChildren();
				if (this.Validate())
				{
					this.OnValidated(new EventArgs());
				}
			}
		}

		#endregion Methods
	}
#endregion class SetpointAndActual
}
