using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Agilent.Analytical.AgGCDB;
using System.Drawing;
using System.Text;
using static Agilent.Analytical.UIShared.Units;

namespace GC_Calculator_Tools
{
    /// <summary>
    /// Represents a user control of the Vapor Calculator product.
    /// </summary>
    public partial class VaporCalc : UserControl
    {
        #region Constructor/Initialization

        /// <summary>
        /// The top-level constructor for the VaporCalc UserControl class.
        /// </summary>
        public VaporCalc()
        {
            InitializeComponent();

            //set styles inherited from Control parent class
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.EnableNotifyMessage |
                ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();

            // add the pressure units controls to a collection
            // for use in changing them
            this.groupBox1.Controls.AddRange(new Control[] { 
                this.rb_Kpa, this.rb_Psi, this.rb_Bar }
            );

            // Created once. What it draws is lost when the panel repaints, which is why
            // panel_CapacityBar_Paint redraws the last bar.
            this.g = this.panel_CapacityBar.CreateGraphics();
            this.lbl_ErrLabel.ForeColor = Color.Red;

            // populate the drop down menus
            this.PerformDataImport();
        }
        #endregion
        #region Event Handlers
        private void VaporCalc_Load(object sender, EventArgs e)
        {
            // Read at Load, so a host must set IsStandAlone before the control loads. Later
            // changes only raise IsStandAloneChanged.
            if (!this.IsStandAlone)
            {
                // control hosted by an application.  Show Add buttons and hide logo
                this.panel_AddButtons.Visible = true;
                this.panel_logo.Visible = false;
                return;
            }
            else
            {
                this.panel_AddButtons.Visible = false;
                this.panel_AddLiner.Visible = false;
                this.panel_AddSolvent.Visible = false;
                this.panel_logo.Visible = true;
            }

        }
        #endregion
        #region Public Methods and Properties
        /// <summary>
        /// Populates Solvent and Liner Comboxes with data from the embedded data resource.
        /// </summary>
        public void PerformDataImport()
        {
            PerformDataImport("both");
        }

        /// <summary>
        /// Populates one or both comboboxes with data from the embedded data resource.
        /// </summary>
        /// <param name="type">Comprised of values "both", "solvent" or "liner" to populate
        /// that type of combobox.</param>
        public void PerformDataImport(string type)
        {
            // based upon the parameter values passed in populate comboboxes from the
            // embedded data resource
            if (type == "both")
            {
                // Lists are rebuilt from scratch, so custom entries from this session are lost.
                // solventBox and linerBox are assigned here and must be set before
                // UpdateVaporVolume runs.
                this.solventArray = new SortedList<string, Solvent>();
                this.linerArray = new SortedList<string, Liner>();
                this.linerBox = this.cb_liner;
                this.solventBox = this.cb_solvent;
                this.PopulateSolventArray();
                this.PopulateLinerArray();
                this.PopulateSolventComboBox();
                this.PopulateLinerComboBox();
                if (this.solventBox.SelectedIndex > -1)
                {
                    this.UpdateSolventProperties();
                }
                if (this.linerBox.SelectedIndex > -1)
                {
                    this.UpdateLinerProperties();
                }
            }
            else if (type == "solvent")
            {
                this.solventArray = new SortedList<string, Solvent>();
                this.solventBox = this.cb_solvent;
                this.PopulateSolventArray();
                this.PopulateSolventComboBox();
                if (this.solventBox.SelectedIndex > -1)
                {
                    this.UpdateSolventProperties();
                }
            }
            else
            {
                // Any type other than "both" or "solvent" reloads liners.
                this.linerArray = new SortedList<string, Liner>();
                this.linerBox = this.cb_liner;
                this.PopulateLinerArray();
                this.PopulateLinerComboBox();
                if (this.linerBox.SelectedIndex > -1)
                {
                    this.UpdateLinerProperties();
                }
            }
            // The kPa scroll limit and two decimals apply only while kPa is chosen. psi and bar
            // keep the range and decimals that changePressureBar set for them.
            if (this.currentUnits == 1)
            {
                this.SetInputDefaults();
            }
        }

        /// <summary>
        /// Allows consuming app to determine whether or not the user control is presented
        /// in a stand-alone format.
        /// </summary>
        public bool IsStandAlone
        {
            get { return this._IsStandAlone; }
            set
            {
                this._IsStandAlone = value;
                // Raised on every assignment, even when the value is unchanged.
                this.OnIsStandAloneChanged(System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Allows the control's pressure units to be disabled since an application
        /// can have one fixed set of units.
        /// </summary>
        public bool PressureUnitsControlDisplayed
        {
            get { return this.groupBox1.Enabled; }
            set
            {
                this.groupBox1.Enabled = value;
                this.rb_Bar.Enabled = value;
                this.rb_Kpa.Enabled = value;
                this.rb_Psi.Enabled = value;
            }
        }

        /// <summary>
        /// Allows hosting application to programmatically set the pressure units.
        /// </summary>
        public EPressureUnits PressureUnits
        {
            get
            {
                if (this.rb_Kpa.Checked)
                {
                    return EPressureUnits.KPA;
                }
                else if (this.rb_Bar.Checked)
                {
                    return EPressureUnits.BAR;
                }
                else
                {
                    // Also returned when no button is checked.
                    return EPressureUnits.PSI;
                }
            }
            set
            {
                switch (value)
                {
                    // passed in item determines radio button to check
                    case EPressureUnits.KPA:
                        this.rb_Kpa.Checked = true;
                        break;
                    case EPressureUnits.PSI:
                        this.rb_Psi.Checked = true;
                        break;
                    case EPressureUnits.BAR:
                        this.rb_Bar.Checked = true;
                        break;
                    // Other values leave the current selection.
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Client sets injection volume in uL.
        /// </summary>
        public double InjectionVolume
        {
            get
            {
                return (double)this.ud_Volume.Value;
            }
            set
            {
                // NumericUpDown throws ArgumentOutOfRangeException outside Minimum..Maximum. The
                // designer maximum is 10.
                this.ud_Volume.Value = (decimal)value;
            }
        }
        /// <summary>
        /// Client sets minimum injection volume in uL.
        /// </summary>
        public double InjectionVolumeMinimum
        {
            get
            {
                return (double)this.ud_Volume.Minimum;
            }
            set
            {
                this.ud_Volume.Minimum = (decimal)value;
            }
        }
        /// <summary>
        /// Client sets maximum injection volume in uL.
        /// </summary>
        public double InjectionVolumeMaximum
        {
            get
            {
                return (double)this.ud_Volume.Maximum;
            }
            set
            {
                this.ud_Volume.Maximum = (decimal)value;
            }
        }
        /// <summary>
        /// Client sets inlet temperature in C.
        /// </summary>
        public double InletTemperature
        {
            get { return (double)this.ud_Temperature.Value; }
            set { this.ud_Temperature.Value = (decimal)value; }
        }
        /// <summary>
        /// Client sets inlet pressure value.
        /// </summary>
        public double InletPressure
        {
            get { return (double)this.ud_Pressure.Value; }
            set { this.ud_Pressure.Value = (decimal)value; }
        }
        /// <summary>
        /// Client determines what liner to use and can check or set the volume of
        /// the liner.
        /// </summary>
        public Liner GCLiner
        {
            get
            {
                // used when copying an existing liner to the GC Method Instance
                Liner l;
                // Name and volume come from the selected liner entry. A liner must be selected,
                // since index -1 throws.
                l.volume = this.linerArray.Values[this.cb_liner.SelectedIndex].volume;
                l.name = this.linerArray.Values[this.cb_liner.SelectedIndex].name;
                return l;
            }
            set
            {
                // Liner Setter:
                // client defines the name and volume of a liner
                // this is used to update the dropdown list
                // often used for passing in data from external database
                string name = value.name;
                double volume = value.volume;
                // A zero volume or an empty name leaves the list unchanged.
                if (volume != 0 && !string.IsNullOrEmpty(name))
                {
                    this.UpdateGCLiner(name, volume);
                }
            }
        }
        /// <summary>
        /// Client can pass in a list of Agilent.Analytical.AgGCDB.Liner items for populating
        /// the Liner combobox.
        /// </summary>
        public List<Agilent.Analytical.AgGCDB.Liner> LinerList
        {
            get { return this.importedLinerList; }
            set 
            { 
                // null is ignored. Any other list replaces every liner, including those from the
                // embedded data.
                if (value != null)
                {
                    this.importedLinerList = value;
                    PopulateLinerArrayFromImportedList();
                    PopulateLinerComboBox();
                }
            }
        }
        #endregion
        #region Protected Methods and Properties

        /// <summary>
        /// Event fired when IsStandAlone property is changed.  Consuming app hooks
        /// into change to make adjustments to user interface for custom comboboxes.
        /// </summary>
        public event EventHandler IsStandAloneChanged
        {
            // Explicit accessors keep the handlers in ch, which OnIsStandAloneChanged invokes.
            add { this.ch = (EventHandler)System.Delegate.Combine(ch, value); }
            remove { this.ch = (EventHandler)System.Delegate.Remove(ch, value); }

        }
        /// <summary>
        /// Raises the control's public IsStandAloneChanged event.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected void OnIsStandAloneChanged(EventArgs e)
        {
            if (ch != null)
            {
                ch(this, e);
            }

        }
        #endregion
        #region Private Code
        /// <summary>
        /// boilingPoint is compared with the inlet temperature in Celsius. density and
        /// molecularWeight feed CalculateVolume.
        /// </summary>
        private struct Solvent
        {
            public string name;
            public double boilingPoint;
            public double density;
            public double molecularWeight;

            public Solvent(string n, double bPoint, double dens, double molWeight)
            {
                this.name = n;
                this.boilingPoint = bPoint;
                this.density = dens;
                this.molecularWeight = molWeight;
            }
        }
        /// <summary>
        /// volume is compared with the vapor volume in uL.
        /// </summary>
        public struct Liner
        {
            public string name;
            public double volume;

            public Liner(string n, double vol)
            {
                this.name = n;
                this.volume = vol;
            }
        }
        private void SetInputDefaults()
        {
            // set up defaults for the pressure controls
            // increment amount, maximum amount
            tbar_Pressure.Maximum = KPAMAX;
            ud_Pressure.Increment = (decimal).01;
            ud_Pressure.DecimalPlaces = 2;
        }

        private EventHandler ch;

        /// <summary>
        /// Unit code shared by radioCheck, getUnitMax, getUDMax and getFactor: 1 kPa, 2 psi, 3 bar,
        /// and 0 when no button is checked. It starts at 1 because the designer checks rb_Kpa.
        /// </summary>
        private int currentUnits = 1;
        /// <summary>
        /// These flags mark which control started the current change. Setting a NumericUpDown's
        /// Value from code raises its ValueChanged at once. The handler sees the flag, stores the
        /// value and recalculates instead of pushing the value back to the control that sent it.
        /// </summary>
        private bool fromUpdown = false;
        private bool fromScrollbar = false;
        private bool fromRadio = false;

        /// <summary>
        /// The file edited by RemoveElement and ReinstateRemovedElements sits beside the
        /// executable.
        /// </summary>
        private string folderPath = Application.StartupPath + @"\";
        private double injectionVolume, inletTemp, inletPressure, vaporVolume;

        /// <summary>
        /// Scroll bar maxima are in scaled integers (pressure * getFactor): 103509 / 100 for kPa,
        /// 151009 / 1000 for psi and 103509 / 10000 for bar. Users can only scroll a WinForms
        /// scroll bar to Maximum - LargeChange + 1. With the default LargeChange of 10 that is
        /// 103500 (1035.00 kPa or 10.35 bar) and 151000 (151.000 psi).
        /// </summary>
        private int KPAMAX = 103509,
                    PSIMAXTBAR = 151009,
                    BARMAXTBAR = 103509;
        /// <summary>
        /// Up-down caps per unit, applied in ud_Pressure_ValueChanged. 1035 kPa and 10.35 bar are
        /// the same pressure.
        /// </summary>
        private decimal UDKPAMAX = 1035M,         
                        UDPSIMAX = 150.1M,
                        UDBARMAX = 10.35M;

        private bool _IsStandAlone = false;
        private bool shouldShowCapacityWarning = true;
        private List<Agilent.Analytical.AgGCDB.Liner> importedLinerList;

        private int paintPosition = 0;
        private ComboBox solventBox, linerBox;
        /// <summary>
        /// SortedList keeps its keys sorted and unique, and the combo boxes are filled in that same
        /// order. A combo's SelectedIndex therefore indexes Values directly throughout the class.
        /// Anything that adds or removes an entry must change the list and the combo together.
        /// </summary>
        private SortedList<string, Solvent> solventArray;
        private SortedList<string, Liner> linerArray;

        //Graphics used to draw the capacity bar
        private Graphics g;
        private int redrawPaintPosition = 0;
        private Color redrawColor = Color.GhostWhite;

        private void UpdateSolventProperties()
        {
            // Needs a selected solvent, since index -1 throws ArgumentOutOfRangeException. Callers
            // check SelectedIndex first.
            this.label9.Text = this.solventArray.Values[this.cb_solvent.SelectedIndex].boilingPoint.ToString();
            this.label10.Text = this.solventArray.Values[this.cb_solvent.SelectedIndex].density.ToString();
            this.label11.Text = this.solventArray.Values[this.cb_solvent.SelectedIndex].molecularWeight.ToString();
        }
        private void UpdateLinerProperties()
        {
            this.label13.Text = this.linerArray.Values[this.cb_liner.SelectedIndex].volume.ToString();
        }
        private void UpdateInjection(double injection)
        {
            this.injectionVolume = injection;

            // Capped at the up-down's maximum first so its Value assignment stays in range.
            if (this.injectionVolume > (double)ud_Volume.Maximum)
            {
                this.injectionVolume = (double)ud_Volume.Maximum;
            }
            this.ud_Volume.Value = (decimal)this.injectionVolume;
            // The scroll bar holds uL * 100, so 2.5 uL is 250. Above tbar_Injection.Maximum / 100
            // (11 uL with the designer value), injectionVolume is cut to that limit so the Value
            // assignment stays in range.
            if ((this.injectionVolume * 100) > this.tbar_Injection.Maximum)
            {
                this.injectionVolume = this.tbar_Injection.Maximum / 100.0;
            }

            this.tbar_Injection.Value = (int)(this.injectionVolume * 100);
        }
        private void UpdateInletTemp(int temp)
        {
            this.inletTemp = temp;
            this.ud_Temperature.Value = (decimal)this.inletTemp;
            // The scroll bar holds degrees * 10, so 250 C is 2500. The int parameter drops
            // fractions.
            this.tbar_Temperature.Value = (int)this.inletTemp * 10;
            this.tbar_Temperature.Update();
            this.ud_Temperature.Update();
        }

        /// <summary>
        /// The sender picks the direction. From the up-down, the scroll bar moves. From the scroll
        /// bar, the up-down is set and capped at its Maximum. From anything else (a radio button),
        /// the up-down gets the value in the new units. Each branch sets its flag before writing so
        /// the triggered handler knows the source.
        /// </summary>
        private void UpdateInletPressure(object sender, double pressure)
        {
            this.inletPressure = pressure;

            if (sender is NumericUpDown)
            {
                int maxValue = (int)pressure;
                if (maxValue > this.getUnitMax(this.radioCheck()))
                {
                    maxValue = this.getUnitMax(this.radioCheck());
                }
                this.fromUpdown = true;
                // Flooring keeps the position at or below the typed value: 14.5037 psi becomes
                // 14503.
                tbar_Pressure.Value = (int)Math.Floor((pressure * getFactor(this.radioCheck())));
            }
            else if (sender is ScrollBar)
            {
                this.fromScrollbar = true;
                // NumericUpDown.Value throws ArgumentOutOfRangeException above Maximum.
                if ((decimal)pressure > this.ud_Pressure.Maximum)
                {
                    this.ud_Pressure.Value = this.ud_Pressure.Maximum;
                }
                else
                {
                    this.ud_Pressure.Value = (decimal)pressure;
                }
            }
            else
            {
                this.fromRadio = true;
                this.ud_Pressure.Value = (decimal)pressure;
            }
        }
        /// <summary>
        /// This method focuses on calculating the Vapor Volume and displaying to the user.
        /// </summary>
        private void UpdateVaporVolume()
        {
            // When both lists lack a selection, only the solvent error is shown.
            if (this.solventBox.SelectedIndex < 0)
            {
                this.ShowErrorMessage(solventBox, Properties.Resources.msg_NoSolventSelected);
            }
            else if (linerBox.SelectedIndex < 0)
            {
                ShowErrorMessage(linerBox, Properties.Resources.msg_NoLinerSelected);
            }
            else
            {
                //control error messages from looping constantly
                if (lbl_Capacity.Text != Properties.Resources.msg_BpAdvisory &&
                    lbl_Capacity.Text != Properties.Resources.msg_LinerAdvisory)
                {
                    // Messages are cleared only while no advisory is shown, so an advisory stays
                    // until its own branch below clears it.
                    ShowErrorMessage(null, "");
                }
                
                // p keeps the raw value only when currentUnits is outside 1..3.
                double p = this.inletPressure;

                //check temperature against selected solvent bp
                if (inletTemp - 20 < solventArray.Values[this.solventBox.SelectedIndex].boilingPoint)
                {
                    //advise user that injector temp may be too low for boiling point of solvent
                    if (!this.lbl_Capacity.Text.Equals(Properties.Resources.msg_BpAdvisory))
                    {
                        // The advisory shows when the inlet is less than 20 degrees above the
                        // solvent boiling point. Example: bp 100 and inlet 115 give 115 - 20 = 95
                        // < 100. Clearing shouldShowCapacityWarning keeps the liner advisory below
                        // from overwriting this text.
                        ShowErrorMessage(ud_Temperature, Properties.Resources.msg_BpAdvisory);
                        lbl_Capacity.Text = Properties.Resources.msg_BpAdvisory;
                        this.shouldShowCapacityWarning = false;
                    }
                }
                else
                {
                    ShowErrorMessage(null, "");
                    // The inlet is warm enough, so the liner advisory may show again.
                    this.shouldShowCapacityWarning = true;
                }

                //convert selected pressure units for variable p

                if (currentUnits == 1)
                {
                    // CalculateVolume takes atmospheres. 1 kPa = 0.009869233 atm, 1 psi =
                    // 0.06804596 atm and 1 bar = 0.9869233 atm, so 100 kPa becomes about 0.987
                    // atm.
                    p = inletPressure * 0.009869233;
                }
                else if (currentUnits == 2)
                {
                    p = inletPressure * (0.06804596);
                }
                else if (currentUnits == 3)
                {
                    p = inletPressure * (0.9869233);
                }

                //calculate vapor volume
                this.vaporVolume = this.CalculateVolume(this.injectionVolume, this.inletTemp,
                    p);

                this.tbox_VaporVolume.Text = ((int)this.vaporVolume).ToString() + " μL";
                this.tbox_VaporVolume.Update();

                //calculate volume percentage based on selected liner volume
                double vPercentage = PercentCapacity(vaporVolume,
                    linerArray.Values[this.linerBox.SelectedIndex].volume);

                this.tbox_VolumePercentage.Text = vPercentage.ToString() + "%";
                this.tbox_VolumePercentage.Update();

                //Format the CapacityBar
                Color barColor;
                int paintPos;

                if (vPercentage > 100)
                {
                    // The text box keeps the real percent set above. Only the bar is limited to
                    // 100, and the liner advisory appears only while the boiling-point advisory is
                    // inactive.
                    vPercentage = 100;
                    if (this.shouldShowCapacityWarning)
                    {
                        this.lbl_Capacity.Text = Properties.Resources.msg_LinerAdvisory;
                    }

                }

                //convert the percentage to a number usable for the bar size
                paintPos = (int)((panel_CapacityBar.Size.Width * vPercentage) / 100.00);

                // paintPos above is the bar width times the percent / 100, so 200 px at 60% gives
                // 120 px. Colors: lime green up to 75%, gold above 75%, and salmon at 100%, which
                // includes any clamped overflow.
                barColor = Color.FromArgb(255, 0, 255, 0);
                barColor = Color.LimeGreen;

                if (vPercentage > 75)
                {
                    barColor = Color.Gold;

                    if (vPercentage >= 100)
                    {
                        barColor = Color.Salmon;
                    }
                }

                //this is the paint position we need to paint the bar
                //if we are making the current percentage smaller than the last one, 
                //then we need to draw white
                if (paintPos < paintPosition)
                {
                    // The bar shrank. Drawing through g is not kept by the panel, so the area
                    // right of the new end is painted white to hide the old, wider bar.
                    using (SolidBrush whiteBrush = new SolidBrush(Color.White))
                    g.FillRectangle(whiteBrush, paintPos, 0, panel_CapacityBar.Size.Width - paintPos, panel_CapacityBar.Size.Height);
                }

                // Kept for panel_CapacityBar_Paint, which repaints this bar when the panel is
                // redrawn.
                this.redrawPaintPosition = paintPos;
                this.redrawColor = barColor;

                //finally we draw the colored rectangle
                using (SolidBrush currentBrush = new SolidBrush(barColor))
                g.FillRectangle(currentBrush, 0, 0, paintPos, panel_CapacityBar.Size.Height);

                //store so we may erase next paint
                paintPosition = paintPos;
            }
            // Every pass clears all three source flags, so the next edit starts with none set.
            this.fromScrollbar = false;
            this.fromUpdown = false;
            this.fromRadio = false;
        }
        private int getUnitMax(int units)
        {

            //get the maximum integer value based on the selected pressure units
            int maxValue;
            switch (units)
            {
                case 1:
                    maxValue = KPAMAX;
                    break;
                case 2:
                    maxValue = PSIMAXTBAR;
                    break;
                case 3:
                    maxValue = BARMAXTBAR;
                    break;
                default:
                    maxValue = BARMAXTBAR;
                    break;
            }
            return maxValue;
        }
        private decimal getUDMax(int units)
        {
            //get the maximum decimal value based on the selected pressure units
            decimal maxValue;
            switch (units)
            {
                case 1:
                    maxValue = UDKPAMAX;
                    break;
                case 2:
                    maxValue = UDPSIMAX;
                    break;
                case 3:
                    maxValue = UDBARMAX;
                    break;
                default:
                    maxValue = UDBARMAX;
                    break;
            }
            return maxValue;
        }
        private int radioCheck()
        {
            //this method is required to quickly check the radiobuttons
            if (rb_Kpa.Checked)
            {
                return 1;
            }

            if (rb_Psi.Checked)
            {
                return 2;
            }

            if (rb_Bar.Checked)
            {
                return 3;
            }

            return 0;
        }

        private Double CalculateVolume(Double injectionVol, Double temp, Double inletPres)
        {
            double vaporVol;

            // Reads the solvent at the combo's selected index, under the same index rule.
            Solvent s = this.solventArray.Values[this.solventBox.SelectedIndex];

            // Ideal-gas estimate. Liquid volume times density over molecular weight gives moles.
            // 22400 is the molar gas volume at 273 K and 1 atm. (temp + 273) / 273 scales it to
            // the inlet temperature given in Celsius. 1 / (inletPres + 1) treats inletPres as
            // gauge atmospheres and adds one atmosphere. With density in g/mL and molecular weight
            // in g/mol the result is in uL. Example: 1 uL, density 1.0, MW 20, 273 C and 1 atm
            // gauge give 22400 * 0.05 * 2 * 0.5 * 1 = 1120 uL.
            vaporVol = 22400 * (s.density / s.molecularWeight) * ((temp + 273) / 273)
                * (1 / (inletPres + 1)) * injectionVol;
            return vaporVol;
        }

        private void ShowErrorMessage(Control sender, string message)
        {
            if (sender == null)
            {
                this.lbl_Capacity.ResetText();
                this.err_AddFields.Clear();
            }
            else
            {
                this.err_AddFields.SetError(sender, message);
                this.lbl_Capacity.Text = message;
                this.lbl_Capacity.Update();
            }
        }

        /// <summary>
        /// Truncates to a whole percent: 1120 uL of vapor in a 900 uL liner is 124.4%, shown as
        /// 124.
        /// </summary>
        private static Int32 PercentCapacity(Double vaporVolume, Double linerVolume)
        {
            //returns the percentage
            return (Int32)(vaporVolume / linerVolume * 100);
        }
        /// <summary>
        /// 10^(units + 1) gives 100 for kPa, 1000 for psi and 10000 for bar. This matches the 2, 3
        /// and 4 decimals that changePressureBar sets, so one scroll step is one unit of the last
        /// decimal. Example: 12.345 psi becomes 12345. With unit code 0 the factor is 10.
        /// </summary>
        private static Double getFactor(int units)
        {
            //Factors are required to jump decimal places to get integers that can be used by scroll bars
            return Math.Pow(10, units + 1);
        }
        /// <summary>
        /// from and to are unit codes (1 kPa, 2 psi, 3 bar). Equal or unknown codes change nothing.
        /// </summary>
        private void changePressureBar(int from, int to)
        {
            if (from == 1)
            {
                // from kPa
                if (to == 2)
                {
                    //to psi
                    this.tbar_Pressure.Maximum = PSIMAXTBAR;
                    this.ud_Pressure.Increment = (decimal).001;
                    this.ud_Pressure.DecimalPlaces = 3;
                }
                if (to == 3)
                {
                    //to bar
                    this.tbar_Pressure.Maximum = BARMAXTBAR;
                    this.ud_Pressure.Increment = (decimal).0001;
                    this.ud_Pressure.DecimalPlaces = 4;
                }
            }
            if (from == 2)
            {
                //from psi
                if (to == 1)
                {
                    //to kPa
                    this.fromRadio = true;
                    // PSIMAXTBAR is above KPAMAX, so a psi position can lie beyond the kPa range.
                    // It is pulled inside before Maximum drops.
                    if (this.tbar_Pressure.Value > KPAMAX)
                        this.tbar_Pressure.Value = KPAMAX - 1;
                    this.tbar_Pressure.Maximum = KPAMAX;
                    this.ud_Pressure.Increment = (decimal).01;
                    this.ud_Pressure.DecimalPlaces = 2;
                }
                if (to == 3)
                {
                    //to bar
                    this.fromRadio = true;
                    this.tbar_Pressure.Maximum = BARMAXTBAR;
                    this.ud_Pressure.Increment = (decimal).0001;
                    this.ud_Pressure.DecimalPlaces = 4;
                }
            }
            if (from == 3)
            {
                //from bar
                if (to == 1)
                {
                    //to kPa
                    this.tbar_Pressure.Maximum = KPAMAX;
                    this.ud_Pressure.Increment = (decimal).01;
                    this.ud_Pressure.DecimalPlaces = 2;
                }
                if (to == 2)
                {
                    //to psi
                    this.tbar_Pressure.Maximum = PSIMAXTBAR;
                    this.ud_Pressure.Increment = (decimal).001;
                    this.ud_Pressure.DecimalPlaces = 3;
                }
            }

        }

        private void PopulateSolventArray()
        {
            //Populates the solvent list with data from the embedded data resource
            this.solventArray.Clear();

            // I convert it to bytearray and in the sequence, convert to stream and read from xml
            byte[] array = new byte[Properties.Resources.VaporVolumeData.Length];
            ASCIIEncoding encoding = new ASCIIEncoding();
            // ASCIIEncoding turns any non-ASCII character into '?', so names in the resource must
            // be ASCII to survive intact.
            array = encoding.GetBytes(Properties.Resources.VaporVolumeData);
            
            // now I have the array. Convert it to a stream
            MemoryStream stream = new MemoryStream(array);
            
            // That said, I read the stream to the xml file:
            // Streams are sequential so you need to set its Position property to 0 to reset the stream to its beginning when you want to re-read its contents.
            stream.Seek(0, SeekOrigin.Begin);

            // The data carries a DTD: parse it, but resolve no external resources
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            // ReadToFollowing only moves forward. If an element is missing or out of order, the
            // value is taken from a later entry.
            XmlReader reader = XmlReader.Create(stream, settings);

            // read from xml
            while (reader.ReadToFollowing("solvent") || reader.ReadToFollowing("custom_solvent"))
            {
                // xml sequence: <name>, <boilingpoint>, <density>, <molarweight>
                reader.ReadToFollowing("name");
                string n = reader.ReadElementContentAsString();
                // Names containing "removed_" are the entries hidden by RemoveElement. A duplicate
                // name makes Add throw ArgumentException.
                if (!n.Contains("removed_"))
                {
                    reader.ReadToFollowing("boilingpoint");
                    double b = reader.ReadElementContentAsDouble();
                    reader.ReadToFollowing("density");
                    double d = reader.ReadElementContentAsDouble();
                    reader.ReadToFollowing("molarweight");
                    double m = reader.ReadElementContentAsDouble();
                    this.solventArray.Add(n, new Solvent(n, b, d, m));
                }
            }
            reader.Close();
        }

        private void PopulateLinerArray()
        {
            //Populates the liner list with data from the embedded data resource.
            this.linerArray.Clear();
            // I convert it to bytearray and in the sequence, convert to stream and read
            byte[] array = new byte[Properties.Resources.VaporVolumeData.Length];
            ASCIIEncoding encoding = new ASCIIEncoding();
            array = encoding.GetBytes(Properties.Resources.VaporVolumeData);

            // now I have the array. Convert it to a stream
            MemoryStream stream = new MemoryStream(array);

            // That said, I read the stream to the xml file:
            // Streams are sequential so you need to set its Position property to 0 to reset the stream to its beginning when you want to re-read its contents.
            stream.Seek(0, SeekOrigin.Begin);
            // The data carries a DTD: parse it, but resolve no external resources
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(stream, settings);

            while (reader.ReadToFollowing("liner") || reader.ReadToFollowing("custom_liner"))
            {
                reader.ReadToFollowing("name");
                string n = reader.ReadElementContentAsString();

                if (!n.Contains("removed_"))
                {
                    reader.ReadToFollowing("volume");
                    double v = reader.ReadElementContentAsDouble();
                    this.linerArray.Add(n, new Liner(n, v));
                }
            }
            reader.Close();
        }

        private void PopulateLinerArrayFromImportedList()
        {
            this.linerArray.Clear();
            string n;
            double v;

            foreach (Agilent.Analytical.AgGCDB.Liner l in this.importedLinerList)
            {
                // The key is the part number and description joined by a space, which is the form
                // UpdateGCLiner matches by prefix. Two imported liners with the same key make Add
                // throw ArgumentException.
                n = l.PartNumber + " " + l.Description;
                v = l.Volume;
                this.linerArray.Add(n, new Liner(n, v));

            }
        }

        private void PopulateSolventComboBox()
        {
            // test if box has item already. Validate and Add to array of solvent Items
            this.solventBox.Items.Clear();
            this.solventBox.BeginUpdate();
            foreach (KeyValuePair<string, Solvent> kvp in this.solventArray)
            {
                if (!this.solventBox.Items.Contains(kvp.Key))
                {
                    this.solventBox.Items.Add(kvp.Key);
                }
            }
            this.solventBox.EndUpdate();
        }

        private void PopulateLinerComboBox()
        {
            // test if box has item already. Validate and Add to array of liner Items
            this.linerBox.Items.Clear();
            this.linerBox.BeginUpdate();
            foreach (KeyValuePair<string, Liner> kvp in this.linerArray)
            {
                if (!this.linerBox.Items.Contains(kvp.Key))
                {
                    this.linerBox.Items.Add(kvp.Key);
                }
            }
            this.linerBox.EndUpdate();
        }


        //adds a new solvent or liner entered by the user to the dropdown lists
        private bool AddCustomElement(string elementType)
        {
            if (elementType == "solvent")
            {
                Solvent s;
                s = new Solvent();

                // The name is required, and whitespace alone counts as empty.
                if (string.IsNullOrEmpty(this.tbox_SolventName.Text.Trim()))
                {
                    // name of solvent is required
                    err_AddFields.SetError(this.tbox_SolventName,
                        Properties.Resources.msg_ErrSolventName);
                    this.lbl_ErrLabel.Text = Properties.Resources.msg_ErrSolventName;
                    this.lbl_ErrLabel.Update();
                    return false;
                }

                foreach (string existingItem in this.cb_solvent.Items)
                {
                    // Case-insensitive duplicate check against the combo items. An exact duplicate
                    // key would also make SortedList.Add throw.
                    if (existingItem.ToLower().CompareTo(tbox_SolventName.Text.ToLower()) == 0)
                    {
                        err_AddFields.SetError(this.tbox_SolventName, Properties.Resources.msg_sameName);
                        this.lbl_ErrLabel.Text = Properties.Resources.msg_sameName;
                        this.lbl_ErrLabel.Update();
                        return false;                    
                    }
                }

                err_AddFields.Clear();
                lbl_ErrLabel.Text = string.Empty;
                s.name = tbox_SolventName.Text;

                // Zero means not entered, because button1_Click resets each field to 0.
                if (ud_SolventBP.Value == 0)
                {
                    //boiling point is required
                    err_AddFields.SetError(ud_SolventBP, Properties.Resources.msg_ErrSolventBP);
                    this.lbl_ErrLabel.Text = Properties.Resources.msg_ErrSolventBP;
                    this.lbl_ErrLabel.Update();
                    return false;
                }

                err_AddFields.Clear();
                lbl_ErrLabel.Text = string.Empty;
                s.boilingPoint = (double)ud_SolventBP.Value;

                if (ud_SolventDensity.Value == 0)
                {
                    err_AddFields.SetError(ud_SolventDensity, Properties.Resources.msg_ErrSolventDensity);
                    this.lbl_ErrLabel.Text = Properties.Resources.msg_ErrSolventDensity;
                    this.lbl_ErrLabel.Update();
                    return false;
                }

                err_AddFields.Clear();
                lbl_ErrLabel.Text = string.Empty;
                s.density = (double)ud_SolventDensity.Value;

                if (ud_SolventMolWt.Value == 0)
                {
                    err_AddFields.SetError(ud_SolventMolWt,
                        Properties.Resources.msg_ErrSolventMolWt);
                    this.lbl_ErrLabel.Text = Properties.Resources.msg_ErrSolventMolWt;
                    this.lbl_ErrLabel.Update();
                    return false;
                }
                err_AddFields.Clear();
                lbl_ErrLabel.Text = string.Empty;
                s.molecularWeight = (double)ud_SolventMolWt.Value;
                try
                {
                    // The entry lives only in memory and no file is written. Selecting it raises
                    // SelectedIndexChanged, which recalculates.
                    this.solventArray.Add(s.name, s);
                    this.PopulateSolventComboBox();
                    this.cb_solvent.SelectedIndex = this.cb_solvent.Items.IndexOf(s.name);
                }
                catch (IOException Ioe)
                {
                    MessageBox.Show(Properties.Resources.msg_insufficientPriv + "\n" + Ioe.StackTrace);
                    return false;

                }
                return true;
            }
            else
            {
                Liner l;
                l = new Liner();
                if (string.IsNullOrEmpty(this.tbox_LinerName.Text.Trim()))
                {
                    err_AddFields.SetError(this.tbox_LinerName, Properties.Resources.msg_ErrLinerName);
                    this.lbl_ErrLabel.Text = Properties.Resources.msg_ErrLinerName;
                    this.lbl_ErrLabel.Update();
                    return false;
                }
                foreach (string existingItem in this.cb_liner.Items)
                {
                    if (existingItem.ToLower().CompareTo(tbox_LinerName.Text.ToLower()) == 0)
                    {
                        err_AddFields.SetError(this.tbox_LinerName, Properties.Resources.msg_sameName);
                        this.lbl_ErrLabel.Text = Properties.Resources.msg_sameName;
                        this.lbl_ErrLabel.Update();
                        return false;
                    }
                }

                lbl_ErrLabel.Text = "";
                l.name = tbox_LinerName.Text;
                if (ud_LinerVolume.Value == 0)
                {
                    err_AddFields.Clear();
                    lbl_ErrLabel.ResetText();
                    err_AddFields.SetError(ud_LinerVolume,
                        Properties.Resources.msg_ErrLinerVolume);
                    this.lbl_ErrLabel.Text = Properties.Resources.msg_ErrLinerVolume;
                    this.lbl_ErrLabel.Update();
                    return false;
                }
                lbl_ErrLabel.Text = "";
                l.volume = (double)ud_LinerVolume.Value;
                // Memory only, as for solvents. Selecting it triggers the recalculation.
                this.linerArray.Add(l.name, l);
                this.PopulateLinerComboBox();
                this.cb_liner.SelectedIndex = this.cb_liner.Items.IndexOf(l.name);
                return true;
            }
        }
        //add new liner as dropdown selection if the liner name and value do not already exist
        private void UpdateGCLiner(string NewLiner, double LinerVolume)
        {
            //verify that the cb_liner doesn't already contain the current name and volume of the liner that is passed in
            int counter = -1;
            // Case-insensitive match on either the full name or the name followed by a space, so
            // "ABC" selects an imported entry "ABC Split". The first match is selected and nothing
            // is added. Otherwise a new entry is added and selected.
            string lookFor = NewLiner + " ";
            Liner l;
            l = new Liner();

            foreach (string item in this.cb_liner.Items)
            {
                counter++;
                if (item.ToLower().StartsWith(lookFor.ToLower()) ||
                    string.Equals(item, NewLiner, StringComparison.OrdinalIgnoreCase))
                {
                    this.cb_liner.SelectedIndex = counter;
                    return;
                }
            }

            lbl_ErrLabel.Text = "";
            l.name = NewLiner;
            l.volume = LinerVolume;
            this.linerArray.Add(l.name, l);
            this.PopulateLinerComboBox();
            this.cb_liner.SelectedIndex = this.cb_liner.Items.IndexOf(l.name);
        }

        //removes the selected element
        private void RemoveElement(string name)
        {
            string xmlFileName = folderPath + "VaporVolumeData.xml";

            // With no file beside the executable, nothing changes.
            if (File.Exists(xmlFileName))
            {
                // Clears read-only so Save can overwrite the file.
                File.SetAttributes(folderPath + "VaporVolumeData.xml", FileAttributes.Normal);
                FileStream fs = new FileStream(folderPath + "VaporVolumeData.xml", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fs);

                //Select the name element for the element containing the string in the name parameter, add removed_ to the name.  this will change the name for 
                //regular elements so that they cannot display in the dropdowns.  for custom elements, remove the entire element.
                XmlNode node = null;
                // Takes the first element with a name child whose text equals name exactly,
                // compared case-sensitively.
                foreach (XmlNode candidate in doc.SelectNodes("//*[name]"))
                {
                    if (candidate["name"].InnerText == name)
                    {
                        node = candidate;
                        break;
                    }
                }

                if (node != null)
                {
                    try
                    {
                        // Elements whose text contains "custom_" are removed outright, and only as
                        // direct children of /VaporVolumeData. Others stay, with "removed_"
                        // prefixed to their first child, expected to be name.
                        if (node.InnerText.Contains("custom_"))
                        {
                            doc.SelectSingleNode("/VaporVolumeData").RemoveChild(node);
                        }
                        else
                        {
                            XmlElement newElem = doc.CreateElement("name");
                            newElem.InnerText = "removed_" + node.FirstChild.InnerText;
                            node.ReplaceChild(newElem, node.FirstChild);
                        }
                    }
                    catch (NullReferenceException ex)
                    {
                        //problem encountered, notify user
                        ShowErrorMessage(lbl_ErrLabel, ex.StackTrace);
                    }
                }
                // The stream is closed before Save writes to the same path.
                fs.Close();
                doc.Save(xmlFileName);
            }
        }

        //removes all custom entries
        private void RemoveCustomElements(string nodeType)
        {
            return;
        }
        //reinstates all elements that were flagged as removed
        private void ReinstateRemovedElements(string nodeType)
        {
            string xmlFileName = folderPath + "VaporVolumeData.xml";

            if (File.Exists(xmlFileName))
            {
                File.SetAttributes(folderPath + "VaporVolumeData.xml", FileAttributes.Normal);
                FileStream fs = new FileStream(folderPath + "VaporVolumeData.xml", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fs);

                //nodes that contain "removed_" need to have this removed in order to reinstate them
                XmlNodeList nodeList = doc.SelectNodes(@"/*/*/*[contains(.,'removed_')]");
                // The XPath picks third-level elements, such as a name inside an entry under the
                // root, whose text contains removed_. Every occurrence of the marker is stripped.
                foreach (XmlNode node in nodeList)
                {
                    string cleanName = node.InnerText.Replace("removed_", "");
                    node.InnerText = cleanName;

                }

                fs.Close();
                doc.Save(xmlFileName);
            }
        }

        #endregion

        #region Event Handlers

        private void cb_solvent_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            if (cb.SelectedIndex > -1)
            {
                // Clears the error marks before recalculating.
                this.err_AddFields.Clear();
                this.UpdateSolventProperties();
                this.UpdateVaporVolume();
            }
        }

        private void cb_liner_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            if (cb.SelectedIndex > -1)
            {
                this.UpdateLinerProperties();
                this.UpdateVaporVolume();
            }
        }

        private void radioButtonChanged(object sender, EventArgs e)
        {
            //When a pressure units option button is clicked we have to change the scroll bars pressure range and trigger scroll event

            int newUnits = this.radioCheck();

            //check to see if our units have actually changed.  The radio buttons now fire and event
            //when they are enabled/disabled on application level.
            if (newUnits == currentUnits)
            {
                // A switch raises CheckedChanged on two buttons. The call that finds currentUnits
                // already updated returns here.
                return;
            }

            // p is still in the old units. Scroll range and decimals switch before the converted
            // value is written. Each branch sets currentUnits first, so handlers triggered by the
            // write read the new units. Examples: 100 kPa becomes 14.50377 psi or 1 bar, and 1 bar
            // becomes about 14.5038 psi.
            double p = this.inletPressure;

            //change scroll bar ranges for different pressure values
            this.changePressureBar(currentUnits, newUnits);

            //convert and update inlet pressure
            if (currentUnits == 1)
            {
                //from kPa
                if (newUnits == 2) { this.currentUnits = newUnits; this.UpdateInletPressure(sender, p * 0.1450377); } //to psi
                if (newUnits == 3) { this.currentUnits = newUnits; this.UpdateInletPressure(sender, p * 0.01); } //to bar
            }
            else if (currentUnits == 2) //from psi
            {
                if (newUnits == 1) { this.currentUnits = newUnits; this.UpdateInletPressure(sender, p / 0.1450377); } //to kpa
                if (newUnits == 3) { this.currentUnits = newUnits; this.UpdateInletPressure(sender, p * 0.06894757); } //to bar
            }
            else if (currentUnits == 3) //from bar
            {
                if (newUnits == 1) { this.currentUnits = newUnits; this.UpdateInletPressure(sender, p / 0.01); } //to kpa
                if (newUnits == 2) { this.currentUnits = newUnits; this.UpdateInletPressure(sender, p / 0.06894757); } //to psi
            }
            // Clears the flag in case no handler consumed it.
            this.fromRadio = false;

        }

        private void tbar_Injection_Scroll(object sender, EventArgs e)
        {
            if (this.fromUpdown == true)
            {
                // Scroll position back to uL: 250 becomes 2.5.
                this.injectionVolume = (double)((ScrollBar)sender).Value / 100;
                this.UpdateVaporVolume();
                this.fromUpdown = false;
                return;
            }
            this.fromScrollbar = true;
            this.UpdateInjection((double)tbar_Injection.Value / 100);
            this.UpdateVaporVolume();
        }


        private void tbar_Temperature_Scroll(object sender, EventArgs e)
        {
            if (this.fromUpdown == true)
            {
                // Integer division drops the tenths: 2507 becomes 250.
                this.inletTemp = ((ScrollBar)sender).Value / 10;
                this.UpdateVaporVolume();
                this.fromUpdown = false;
                return;
            }
            this.fromScrollbar = true;
            this.UpdateInletTemp(tbar_Temperature.Value / 10);
            this.UpdateVaporVolume();

        }

        private void tbar_Pressure_Scroll(object sender, EventArgs e)
        {
            if (this.fromUpdown == true)
            {
                // The position is converted back with the current units' factor.
                this.inletPressure = (double)((ScrollBar)sender).Value / getFactor(this.radioCheck());
                this.UpdateVaporVolume();
                this.fromUpdown = false;
                return;
            }
            // The move came from a unit switch. The flag is consumed and nothing is recalculated.
            if (this.fromRadio == true)
            {
                this.fromRadio = false;
            }
            else
            {
                this.fromScrollbar = true;
                this.UpdateInletPressure(sender,
                    ((double)tbar_Pressure.Value / getFactor(this.radioCheck())));
                this.UpdateVaporVolume();
            }

        }

        private void ud_Volume_ValueChanged(object sender, EventArgs e)
        {
            if (this.fromScrollbar == true)
            {
                this.injectionVolume = (double)((NumericUpDown)sender).Value;
                this.UpdateVaporVolume();
                this.fromScrollbar = false;
                return;
            }
            this.fromUpdown = true;
            this.UpdateInjection((double)ud_Volume.Value);
            this.UpdateVaporVolume();
        }

        private void ud_Temperature_ValueChanged(object sender, EventArgs e)
        {
            if (this.fromScrollbar == true)
            {
                this.inletTemp = (double)((NumericUpDown)sender).Value;
                this.UpdateVaporVolume();
                this.fromScrollbar = false;
                return;
            }
            this.fromUpdown = true;
            this.UpdateInletTemp((int)ud_Temperature.Value);
            this.UpdateVaporVolume();
        }

        private void ud_Pressure_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown nud = sender as NumericUpDown;
            // This is the per-unit cap from getUDMax. ud_Pressure.Maximum stays 1035 in every
            // unit. Assigning Value here raises this handler again with the capped value.
            if (nud.Value > this.getUDMax(this.radioCheck()))
            {
                nud.Value = this.getUDMax(this.radioCheck());
            }
            //we do re-validation of maximum values here because it was possible to enter values above maximum
            //that way and cause scrollbar exceptions

            if (this.fromScrollbar == true && this.fromRadio == false)
            {
                this.inletPressure = (double)nud.Value;
                this.UpdateVaporVolume();
                this.fromScrollbar = false;
                return;
            }
            if (this.fromRadio == false)
            {
                this.fromUpdown = true;
                this.UpdateInletPressure(sender, (double)ud_Pressure.Value);
                this.UpdateVaporVolume();
                return;
            }
            if (nud.Value > this.tbar_Pressure.Maximum)
            {
                this.tbar_Pressure.Value = this.tbar_Pressure.Maximum;
                return;
            }
            // Converts the up-down value back to a scroll position: 1.5 bar * 10000 = 15000.
            int n = (int)(nud.Value * (decimal)getFactor(this.radioCheck()));
            this.tbar_Pressure.Value = n;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // add new solvent (run code to clear and reset validated fields/buttons
            // switches displays from comboboxes to the panel for adding new values.
            this.tbox_SolventName.ResetText();
            this.ud_SolventBP.Value = 0;
            this.ud_SolventMolWt.Value = 0;
            this.ud_SolventDensity.Value = 0;
            this.panel_AddButtons.Visible = false;
            this.panel_AddButtons.Update();
            this.panel_AddSolvent.Visible = true;
            this.panel_AddSolvent.Update();
            this.tbox_SolventName.Focus();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // add new liner (see comment for solvent)
            this.tbox_LinerName.ResetText();
            this.ud_LinerVolume.Value = 0;
            this.panel_AddButtons.Visible = false;
            this.panel_AddButtons.Update();
            this.panel_AddLiner.Visible = true;
            this.panel_AddLiner.Update();
            this.tbox_LinerName.Focus();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // when OK is clicked, validate the data and load if valid - display
            // the panel of comboboxes and buttons
            if (this.AddCustomElement("solvent"))
            {
                this.panel_AddSolvent.Visible = false;
                this.panel_AddButtons.Visible = true;
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // allow the user to cancel the data entry and display
            // the solvent/liner comboboxes and buttons panel
            this.err_AddFields.Clear();
            this.lbl_ErrLabel.ResetText();
            this.panel_AddSolvent.Visible = false;
            this.panel_AddButtons.Visible = true;
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // when OK is clicked, validate the data and load if valid - display
            // the panel of comboboxes and buttons
            if (this.AddCustomElement("liner"))
            {
                this.panel_AddLiner.Visible = false;
                this.panel_AddButtons.Visible = true;
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // allow the user to cancel the data entry and display
            // the solvent/liner comboboxes and buttons panel
            this.err_AddFields.Clear();
            this.lbl_ErrLabel.ResetText();
            this.panel_AddLiner.Visible = false;
            this.panel_AddButtons.Visible = true;
        }

        /// <summary>
        /// Redraws the stored width and color on every panel repaint. Before the first calculation
        /// the width is 0 and nothing shows.
        /// </summary>
        private void panel_CapacityBar_Paint(object sender, PaintEventArgs e)
        {
            //code to force a redraw of the capacity bar in the correct color.
            if (redrawColor != Color.White)
            {
                using (SolidBrush currentBrush = new SolidBrush(redrawColor))
                e.Graphics.FillRectangle(currentBrush, 0, 0,
                    redrawPaintPosition, panel_CapacityBar.Size.Height);
            }

        }

        private void btn_rmvSolv_Click(object sender, EventArgs e)
        {
            if (cb_solvent.SelectedIndex > -1)
            {
                DialogResult choice = MessageBox.Show(Properties.Resources.msg_delSolv,
                    Properties.Resources.msg_confirmDel, MessageBoxButtons.YesNo);
                if (choice == DialogResult.Yes)
                {
                    // The name is copied before Items.Remove changes SelectedItem. The same key is
                    // then removed from the list and the file.
                    string tempItem = String.Copy(cb_solvent.SelectedItem.ToString());
                    cb_solvent.Items.Remove(cb_solvent.SelectedItem);
                    solventArray.Remove(tempItem);
                    RemoveElement(tempItem);
                    if (cb_solvent.Items.Count > 0)
                    {
                        // Selecting the first entry recalculates through SelectedIndexChanged. An
                        // empty list leaves nothing selected.
                        cb_solvent.SelectedIndex = 0;
                    }
                }
            }
        }

        private void btn_rmvLiner_Click(object sender, EventArgs e)
        {
            if (cb_liner.SelectedIndex > -1)
            {
                DialogResult choice = MessageBox.Show(Properties.Resources.msg_delLin,
                    Properties.Resources.msg_confirmDel, MessageBoxButtons.YesNo);
                if (choice == DialogResult.Yes)
                {
                    string tempItem = String.Copy(cb_liner.SelectedItem.ToString());
                    cb_liner.Items.Remove(cb_liner.SelectedItem);
                    linerArray.Remove(tempItem);
                    RemoveElement(tempItem);
                    if (cb_liner.Items.Count > 0)
                    {
                        cb_liner.SelectedIndex = 0;
                    }
                }
            }
        }

        private void btn_defSolv_Click(object sender, EventArgs e)
        {
            DialogResult choice = MessageBox.Show(Properties.Resources.msg_restoreSolv,
                Properties.Resources.msg_confirmDef, MessageBoxButtons.YesNo);
            if (choice == DialogResult.Yes)
            {
                ReinstateRemovedElements("solvent");
                // Rebuilds from the embedded data, which drops custom entries added in this
                // session.
                this.PerformDataImport("solvent");
                this.PopulateSolventComboBox();
            }
        }


        private void btn_defLiner_Click(object sender, EventArgs e)
        {
            DialogResult choice = MessageBox.Show(Properties.Resources.msg_restoreLin, Properties.Resources.msg_confirmDef, MessageBoxButtons.YesNo);
            if (choice == DialogResult.Yes)
            {
                ReinstateRemovedElements("liner");
                this.PerformDataImport("liner");
                this.PopulateLinerComboBox();
            }
        }

        private void panel_AddButtons_Paint(object sender, PaintEventArgs e)
        {

        }


        #endregion
    }
}
