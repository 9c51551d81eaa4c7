/*
 * A Windows Forms control that edits a ramp program in a grid. Row 0 holds the initial value and
 * hold time, and each later row holds a rate, a target value and a hold time. A read-only column
 * shows cumulative run time, and an optional post-run text box sits below the grid. Callers first
 * pass a QuantityProvider to Specialize, then load a RampProgram with SetRamps, and read it back
 * with GetRamps or ReadRamps. Every cell write goes through that provider. Cell edits run through
 * UpdateGrid and AlwaysUpdateGrid, which recompute run times, clip them to m_gcRunTime, show or
 * hide a message label and raise RampChanged unless m_noEvents is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// Implements IQuantityProvidee. All numeric cell values are stored as doubles and converted
    /// through m_qtyProvider, which stays null until Specialize is called.
    /// </summary>
    public class RampTable : UserControl, IQuantityProvidee
    {
        #region designer maintained

        public RampTable() {
            InitializeComponent();

            // Captured before ReadOnly can change the default style, so that setting ReadOnly to
            // false can restore the original editable background.
            m_defaultBkg = rampGrid.DefaultCellStyle.BackColor;

            // Gives the run-time column the grid's background color, so its computed values look
            // non-editable.
            rampGrid.Columns[RunTimeColumn.Index].DefaultCellStyle.BackColor = rampGrid.BackgroundColor;
            txtPRValue.Validated+=new EventHandler(txtPRValue_Validated);
            // For Mono, whose grid never raises DefaultValuesNeeded: it raises UserAddedRow for the
            // new row as the user enters it.
            if(Type.GetType("Mono.Runtime")!=null) {
                rampGrid.UserAddedRow+=rampGrid_DefaultValuesNeeded;
            }

			// Typing every column as double is what makes the (double) casts on cell values
			// throughout this class valid.
			foreach( DataGridViewColumn col in rampGrid.Columns)
			{
				col.ValueType = typeof(double);
			}
		}
        #endregion

        #region duplicated from Program

        /// <summary>
        /// True while the grid is hidden by HideTable. ShowRampMessage reads it to keep the message
        /// label hidden as well.
        /// </summary>
        private bool m_noTable;
        /// <summary>
        /// Expanded height saved by HideTable so that showing the table again can restore it; zero
        /// until first saved.
        /// </summary>
        private int m_height;

        /// <summary>
        /// Collapses the control to the post-run text box plus 2 pixels, or restores the saved
        /// height. The early return on an unchanged state keeps m_height from being overwritten
        /// with a collapsed height.
        /// </summary>
        public void HideTable(bool hideTable) {
            if(m_noTable==hideTable) {
                return;
            }

            m_noTable=hideTable;

            if(hideTable) {
                // Only a height taller than the post-run label is saved, so an already small
                // height is not remembered as the expanded one.
                if(Height>lblPostRun.Height) {
                    m_height=Height;
                }

                rampGrid.Visible=rampGrid.Enabled=false;
                Height=txtPRValue.Height+2;
            }
            else {
                rampGrid.Visible=rampGrid.Enabled=true;

                if(m_height<=0) {
                    // With no saved height, the expanded height is estimated from the text box and
                    // grid heights plus 22; for example, a 20-pixel box and a 100-pixel grid give
                    // 142.
                    m_height=txtPRValue.Height+rampGrid.Height+22;
                }
                Height=m_height;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether users can edit the <see cref="TextBox"/> values.
        /// </summary>
        public bool ReadOnly {
            // Reports only the grid's state, although the setter changes the post-run box too.
            get {
                return rampGrid.ReadOnly;
            }
            set {
                txtPRValue.ReadOnly=value;
                rampGrid.ReadOnly=value;

                if(value) {
                    txtPRValue.BackColor=SystemColors.Control;
                    rampGrid.DefaultCellStyle.BackColor=SystemColors.Control;
                }
                else {
                    txtPRValue.BackColor=m_defaultBkg;
                    rampGrid.DefaultCellStyle.BackColor=m_defaultBkg;
                }
            }
        }

        /// <summary>
        /// Stored in the grid's top-left header cell; a null or non-string value reads back as an
        /// empty string.
        /// </summary>
        public override string Text {
            get {
				return rampGrid.TopLeftHeaderCell.Value as string ?? string.Empty;
            }
            set {
                rampGrid.TopLeftHeaderCell.Value=value;
            }
        }

        public double RunTime {
            get {
                return m_gcRunTime;
            }
            set {
                // Ignored until Specialize has supplied a provider. For oven ramps it is also
                // ignored, because their bound is fixed by SetRamps.
                if(m_qtyProvider==null) {
                    return;
                }

                if(m_bIsOvenRamp) {
                    return;     // ramp length control = MaxRunTime
                }

                m_gcRunTime=value;
                // The new bound becomes the run-time column's maximum, and UpdateGrid then
                // re-clips every row's run time to it.
                m_qtyProvider.SetDGMaximumValue(RunTimeColumn, m_gcRunTime);
                UpdateGrid();
            }
        }

        private bool m_postRunExists=true;

        /// <summary>
        /// Shows or hides the post-run box and label and re-lays them out at run time. Specialize,
        /// NumericFormat and the range setters only configure the post-run box if this is true when
        /// they run.
        /// </summary>
        public bool PostRunExists {
            get {
                return m_postRunExists;
            }
            set {
                if(value==m_postRunExists) {
                    return;
                }

                m_postRunExists=value;

                txtPRValue.Visible=value;
                lblPostRun.Visible=value;
                if(!DesignMode) {
                    // The null sender tells Ramp_Resize not to switch the grid's column sizing
                    // mode.
                    Ramp_Resize(null, null);
                }
            }
        }

        /// <summary>
        /// A provider that no container owns is added to components so it is disposed with this
        /// control. Unit types other than temperature, pressure and flow leave the columns and
        /// headers unchanged.
        /// </summary>
        public void Specialize(QuantityProvider qtyProvider, QPInfo info) {
            // The provider is stored before the null checks, so passing null clears it, and
            // RunTime's setter then does nothing.
            m_qtyProvider=qtyProvider;
            if(qtyProvider==null || info==null) {
				return;
			}
			
			if(components==null)
			{
				// InitializeComponent creates no container, so one is made here on first use.
				components=new System.ComponentModel.Container();
            }

            // A provider that the form owns stays with the form, for its other controls.
            if(m_qtyProvider.Container==null) {
                components.Add(m_qtyProvider);
            }
                
            switch(info.UnitsType) {
                case UnitsTypes.Temperature:
                    qtyProvider.SetDGUnitsType(RateColumn, UnitsTypes.RateOfTemperature);
                    qtyProvider.SetDGUnitsType(ValueColumn, UnitsTypes.Temperature);
                    if(PostRunExists) {
                        qtyProvider.SetUnitsType(txtPRValue, UnitsTypes.Temperature);
                    }
                    break;

                case UnitsTypes.Pressure:
                    qtyProvider.SetDGUnitsType(RateColumn, UnitsTypes.RateOfPressure);
                    qtyProvider.SetDGUnitsType(ValueColumn, UnitsTypes.Pressure);
                    if(PostRunExists) {
                        qtyProvider.SetUnitsType(txtPRValue, UnitsTypes.Pressure);
                    }
                    break;

                case UnitsTypes.Flow:
                    qtyProvider.SetDGUnitsType(RateColumn, UnitsTypes.RateOfFlow);
                    qtyProvider.SetDGUnitsType(ValueColumn, UnitsTypes.Flow);
                    if(PostRunExists) {
                        qtyProvider.SetUnitsType(txtPRValue, UnitsTypes.Flow);
                    }
                    break;

                default:
                    // Unsupported unit types return here, before the time columns and headers are
                    // touched.
                    return;
            }

            qtyProvider.SetDGUnitsType(HoldTimeColumn, UnitsTypes.Time);
            qtyProvider.SetDGUnitsType(RunTimeColumn, UnitsTypes.Time);

            // Each header keeps only the text before its last CRLF and gets the current units
            // appended. For example, "Rate\r\nold" becomes "Rate\r\n" plus the new units, so
            // repeated calls do not stack unit lines. A CRLF at position 0 is not treated as a
            // break.
            foreach(DataGridViewColumn col in rampGrid.Columns) {
                string headerText=col.HeaderText;
                int lineBreak=headerText.LastIndexOf("\r\n");
                if(lineBreak>0) {
                    headerText=headerText.Substring(0, lineBreak);
                }

                col.HeaderText=headerText+"\r\n"+qtyProvider.DisplayUnits(col);
            }
        }

        /// <summary>
        /// Needs a provider from Specialize, because m_qtyProvider is dereferenced without a check.
        /// The same format is applied to all four columns and, if present, to the post-run box.
        /// </summary>
        public string NumericFormat {
            set {
                m_qtyProvider.SetDGNumericFormat(Rates, value);
                m_qtyProvider.SetDGNumericFormat(Values, value);
                m_qtyProvider.SetDGNumericFormat(HoldTimes, value);
                m_qtyProvider.SetDGNumericFormat(RunTimes, value);
                if(m_postRunExists) {
                    m_qtyProvider.SetNumericFormat(txtPRValue, value);
                }
            }
        }

        public DataGridViewColumn Rates {
            get {
                return RateColumn;
            }
        }

        public DataGridViewColumn Values {
            get {
                return ValueColumn;
            }
        }

        public DataGridViewColumn HoldTimes {
            get {
                return HoldTimeColumn;
            }
        }

        public DataGridViewColumn RunTimes {
            get {
                return RunTimeColumn;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TextBox PostRunEntry {
            get {
                // Null when no post-run box exists, so callers must check for null.
                return m_postRunExists ? txtPRValue : null;
            }
        }

        /// <summary>
        /// The value column, the post-run box and the linked field share one upper limit. A field
        /// linked later via SetLinkedField does not get limits that were set earlier.
        /// </summary>
        public double ValueMax {
            set {
                m_qtyProvider.SetDGMaximumValue(ValueColumn, value);
                if(m_postRunExists) {
                    m_qtyProvider.SetMaximumValue(txtPRValue, value);
                }
                if(m_linkedField!=null) {
                    m_qtyProvider.SetMaximumValue(m_linkedField, value);
                }
            }
        }

        public double ValueMin {
            set {
                m_qtyProvider.SetDGMinimumValue(ValueColumn, value);
                if(m_postRunExists) {
                    m_qtyProvider.SetMinimumValue(txtPRValue, value);
                }
                if(m_linkedField!=null) {
                    m_qtyProvider.SetMinimumValue(m_linkedField, value);
                }
            }
        }

        /// <summary>
        /// Sets both limits at once on the same three targets as ValueMax and ValueMin.
        /// </summary>
        public void SetValueRange(double lowLimit, double highLimit) {
            m_qtyProvider.SetRange(ValueColumn, lowLimit, highLimit);
            if(m_postRunExists) {
                m_qtyProvider.SetRange(txtPRValue, lowLimit, highLimit);
            }
            if(m_linkedField!=null) {
                m_qtyProvider.SetRange(m_linkedField, lowLimit, highLimit);
            }
        }
        #endregion

        #region local
        #region ghosts
        /// <summary>The component designer.</summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.DataGridView rampGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn RateColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn HoldTimeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn RunTimeColumn;
        private System.Windows.Forms.TextBox txtPRValue;
        private System.Windows.Forms.Label lblPostRun;
        private System.Windows.Forms.Label lblRampMessage;

        /// <summary>
        /// Unhooks the linked field's Validated handler before disposing the container, which holds
        /// the provider if no other container owned it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components!=null)
            {
                SetLinkedField(null);
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code. lblRampMessage is added to the grid's Controls, so its Location is in
        /// grid coordinates. Load and Resize both call Ramp_Resize.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RampTable));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.rampGrid = new System.Windows.Forms.DataGridView();
            this.RateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HoldTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RunTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblPostRun = new System.Windows.Forms.Label();
            this.txtPRValue = new System.Windows.Forms.TextBox();
            this.lblRampMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.rampGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // rampGrid
            // 
            this.rampGrid.AllowUserToResizeColumns = false;
            this.rampGrid.AllowUserToResizeRows = false;
            resources.ApplyResources(this.rampGrid, "rampGrid");
            this.rampGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.rampGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.rampGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.rampGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RateColumn,
            this.ValueColumn,
            this.HoldTimeColumn,
            this.RunTimeColumn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.Format = "N2";
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.rampGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.rampGrid.Name = "rampGrid";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.rampGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.rampGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.rampGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.rampGrid_CellContentClick);
            this.rampGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.rampGrid_CellEndEdit);
            this.rampGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.rampGrid_CellValidating);
            this.rampGrid.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.rampGrid_DefaultValuesNeeded);
            this.rampGrid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.rampGrid_RowEnter);
            this.rampGrid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.rampGrid_RowsRemoved);
            this.rampGrid.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.rampGrid_UserDeletedRow);
            this.rampGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.rampGrid_UserDeletingRow);
            this.rampGrid.Controls.Add(this.lblRampMessage);
            // 
            // RateColumn
            // 
            dataGridViewCellStyle4.NullValue = null;
            this.RateColumn.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.RateColumn, "RateColumn");
            this.RateColumn.MaxInputLength = 25;
            this.RateColumn.Name = "RateColumn";
            this.RateColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.RateColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ValueColumn
            // 
            resources.ApplyResources(this.ValueColumn, "ValueColumn");
            this.ValueColumn.MaxInputLength = 25;
            this.ValueColumn.Name = "ValueColumn";
            this.ValueColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // HoldTimeColumn
            // 
            this.HoldTimeColumn.DividerWidth = 5;
            resources.ApplyResources(this.HoldTimeColumn, "HoldTimeColumn");
            this.HoldTimeColumn.MaxInputLength = 25;
            this.HoldTimeColumn.Name = "HoldTimeColumn";
            this.HoldTimeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.HoldTimeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // RunTimeColumn
            // 
            resources.ApplyResources(this.RunTimeColumn, "RunTimeColumn");
            this.RunTimeColumn.Name = "RunTimeColumn";
            this.RunTimeColumn.ReadOnly = true;
            this.RunTimeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.RunTimeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblPostRun
            // 
            resources.ApplyResources(this.lblPostRun, "lblPostRun");
            this.lblPostRun.Name = "lblPostRun";
            // 
            // txtPRValue
            // 
            resources.ApplyResources(this.txtPRValue, "txtPRValue");
            this.txtPRValue.Name = "txtPRValue";
            // 
            // lblRampMessage
            // 
            resources.ApplyResources(this.lblRampMessage, "lblRampMessage");
            this.lblRampMessage.BackColor = System.Drawing.Color.LightYellow;
            this.lblRampMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblRampMessage.Name = "lblRampMessage";
            // 
            // RampTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rampGrid);
            this.Controls.Add(this.lblPostRun);
            this.Controls.Add(this.txtPRValue);
            this.Name = "RampTable";
            this.Load += new System.EventHandler(this.Ramp_Resize);
            this.Resize += new System.EventHandler(this.Ramp_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.rampGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Color m_defaultBkg;

        /// <summary>
        /// Maximum number of ramp rows after the initial row, as passed to SetRamps. UpdateGrid and
        /// RowsRemoved compare it with RowCount to decide whether a new row may be added.
        /// </summary>
        private int m_maxRamps;

        #region events
        /// <summary>
        /// Data for RampChanged. RampNumber is the grid row index, with 0 meaning the initial row.
        /// Time is when that row reaches Value, as computed by GetValueTime.
        /// </summary>
        public class RampChangeEventArgs : EventArgs
        {
            public static readonly RampChangeEventArgs Empty=new RampChangeEventArgs();

            private int    m_rampNumber;
            private double m_time;
            private double m_value;

            public int RampNumber {
                get {
                    return m_rampNumber;
                }
            }

            public double Time {
                get {
                    return m_time;
                }
            }

            public double Value {
                get {
                    return m_value;
                }
            }

            /// <summary>Initializes a new instance of the RampChangedEventArgs class.</summary>
            /// <param name="rampNumber"></param>
            /// <param name="time"></param>
            /// <param name="value"></param>
            public RampChangeEventArgs(int rampNumber, double time, double value)
            {
                m_rampNumber = rampNumber;
                m_time       = time;
				m_value      = value;
            }

			/// <summary>
			/// Used only for Empty; the ramp number -1 marks a change that is tied to no grid row,
			/// such as a post-run value edit.
			/// </summary>
			private RampChangeEventArgs() : this(-1, 0, 0) {}
		}

		public event EventHandler<RampChangeEventArgs> RampChanged;
        #endregion

        /// <summary>
        /// Set when SetRamps receives a null program. GetRamps then returns null, and
        /// CellValidating rejects edits to existing rows.
        /// </summary>
        private bool m_emptyGrid;
        #region customize columns
        /// <summary>
        /// True for the oven overload of SetRamps. That fixes the run-time bound at
        /// RampProgram.MaxRunTime and lets AlwaysUpdateGrid shrink it to the program's actual
        /// length.
        /// </summary>
        private bool m_bIsOvenRamp;
        /// <summary>
        /// Upper bound for displayed run times and for GetValueTime results.
        /// </summary>
        private double m_gcRunTime;

        /// <summary>
        /// Oven overload: the bound starts at RampProgram.MaxRunTime. Like the other overload, it
        /// needs a provider, because the column maximum is set through it.
        /// </summary>
        public void SetRamps(RampProgram program, int maxRamps) {
            m_bIsOvenRamp=true;
            m_gcRunTime=RampProgram.MaxRunTime;
            m_qtyProvider.SetDGMaximumValue(RunTimeColumn, m_gcRunTime);
            ResetRamps(program, maxRamps);
        }

        /// <summary>
        /// Non-oven overload: the caller's run time becomes a fixed bound, and the last ramp is
        /// extended to reach it.
        /// </summary>
        public void SetRamps(RampProgram program, int maxRamps, double gcRunTime) {
            m_bIsOvenRamp=false;
            m_gcRunTime=gcRunTime;
            m_qtyProvider.SetDGMaximumValue(RunTimeColumn, m_gcRunTime);
            ResetRamps(program, maxRamps);
        }
        #endregion

        /// <summary>
        /// Rebuilds the grid from a program. Row 0 comes from the initial fields, and grid row k
        /// from ramp k-1, up to maxRamps ramps. m_maxRamps is set before any SetRow call, because
        /// SetRow(0) reads it.
        /// </summary>
        private void ResetRamps(RampProgram program, int maxRamps) {
            // A grid holding only its placeholder row has nothing to clear; Mono's Rows.Clear
            // throws on it.
            if(rampGrid.RowCount!=1 || !rampGrid.Rows[0].IsNewRow) {
                rampGrid.Rows.Clear();
            }

            m_emptyGrid=program==null;
            if(m_emptyGrid) {
                return;
            }

            m_maxRamps=maxRamps;

            // A rate of 1 is passed only so that SetRow does not skip the row; SetRow never writes
            // row 0's rate cell.
            SetRow(0, 1, program.InitialValue, program.InitialHoldTime);

            if(m_qtyProvider!=null && PostRunExists) {
                m_qtyProvider.SetRawValue(txtPRValue, program.PostRunValue);
            }

            if(program.Ramp!=null) {
                int i=0;
                foreach(RampLine row in program.Ramp) {
                    // i is incremented before SetRow is called, so the first ramp lands in grid
                    // row 1. Ramps beyond maxRamps are dropped.
                    if(i++>=maxRamps) {
                        break;
                    }
                    SetRow(i, row.Rate, row.Next, row.HoldTime);
                }
            }

            // Recomputes run times and raises RampChanged, unless GetRamps has set m_noEvents.
            UpdateGrid();

            // whatever was being edited is already gone
            // this avoids certain "DataError Victim" situations
            rampGrid.CurrentCell=rampGrid[ValueColumn.Index, 0];
        }

        /// <summary>
        /// Commits any pending cell edit, discarding it if the commit throws, and then reads the
        /// program. It reloads the grid from that program with events suppressed, so the display
        /// shows the normalized program. The program is returned even if the reload fails.
        /// </summary>
        public RampProgram GetRamps() {
            if(m_emptyGrid) {
                return null;
            }

			try
			{
                if(rampGrid.IsCurrentCellInEditMode) {
                    rampGrid.EndEdit();
                }
			}
			catch(Exception)
			{
				rampGrid.CancelEdit();
			}

            RampProgram program=ReadRamps();

            // this updates the display for default ramps
            try {
                m_noEvents=true;
                ResetRamps(program, m_maxRamps);
            }
            catch(Exception ex) {
                MessageBox.Show(ex.ToString(), "GetRamps()");
            }
            finally {
                m_noEvents=false;
            }

            return program;
        }

        /// <summary>
        /// Reads the program without changing the grid. Ramps are taken up to LastRampRow. For
        /// example, rows for the initial value, a rate of 10, a rate of 0 and the new row give one
        /// ramp. When no ramp row is valid, Ramp is not assigned.
        /// </summary>
        public RampProgram ReadRamps() {
            RampProgram program=new RampProgram();
            RampLine row=GetRow(0);
            program.InitialHoldTime=row.HoldTime;
            program.InitialValue=row.Next;

            if(m_qtyProvider!=null && PostRunExists) {
                program.PostRunValue=m_qtyProvider.GetRawValue(txtPRValue);
            }

            int lastRow=LastRampRow();
            if(lastRow>0) {
                program.Ramp=new RampLine[lastRow];
                for(int i=0; i<lastRow; i++) {
                    program.Ramp[i]=GetRow(i+1);
                }
            }

            return program;
        }

        /// <summary>
        /// Set only while GetRamps reloads the grid, so that rebuilding rows raises no RampChanged
        /// events.
        /// </summary>
        private bool m_noEvents;

		/// <summary>
		/// The checks run in order: a read-only current cell or the new row is accepted, and an
		/// empty grid rejects. If the previous row has no run time, the edit is cancelled. With no
		/// provider, the text must parse as a double. Otherwise the result depends only on whether
		/// the grid's edit mode is EditProgrammatically.
		/// </summary>
		private void rampGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			e.Cancel=false;
            if(rampGrid.CurrentCell.ReadOnly) {
                return;
            }

			if(rampGrid.Rows[e.RowIndex].IsNewRow) {
				return;
			}
			
			if(m_emptyGrid) {
				e.Cancel=true;
				return;
			}

			// AlwaysUpdateGrid clears run times from a zero-rate row onward. The zero-rate row
			// itself stays editable, so a rate can be entered again, but edits to any row after it
			// are reverted.
			if(e.RowIndex>0 && rampGrid[RunTimeColumn.Index, e.RowIndex-1].Value==null) {
				rampGrid.CancelEdit();
				return;
			}

			if(m_qtyProvider==null) {
				double test;
				e.Cancel=!double.TryParse(e.FormattedValue.ToString(), out test);
				if(e.Cancel) {
					return;
				}
			}

			e.Cancel=rampGrid.EditMode==DataGridViewEditMode.EditProgrammatically;
			return;
		}

		/// <summary>
		/// Recomputes after every cell edit. Row 0's rate cell is never set, so it reads as null
		/// and leads to UpdateGrid.
		/// </summary>
		private void rampGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			try {
                object value=rampGrid[RateColumn.Index, e.RowIndex].Value;
                // An exact zero rate goes straight to AlwaysUpdateGrid, which skips UpdateGrid's
                // row-count reset of AllowUserToAddRows; the zero-rate branch turns adding off
                // itself.
                if(value==null || (double)value!=0) {
					UpdateGrid();
				} else {
					AlwaysUpdateGrid();
				}
			} catch(InvalidOperationException) {
				/* and don't call UpdateGrid -- this can occur when one grid is visible
				 * and another is trying to end edit; but both grids have subscribed
				 * this same handler.
				 */	
			}
		}

		private void rampGrid_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
		{
            UpdateGrid();
		}

		private void rampGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
            // The initial row cannot be deleted.
            e.Cancel=e.Row.Index<=0;
		}

		/// <summary>
		/// A new row starts at the previous row's target value with zero rate and hold. Once
		/// committed with a zero rate, AlwaysUpdateGrid treats it as the end of the program until a
		/// positive rate is entered.
		/// </summary>
		private void rampGrid_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
		{
			int ix=e.Row.Index-1;
			// The first row of an empty grid has no previous row to copy (Mono also raises
			// UserAddedRow for the placeholder of an empty grid).
			if(ix<0) {
				return;
			}
			e.Row.Cells[ValueColumn.Index].Value=rampGrid.Rows[ix].Cells[ValueColumn.Index].Value;
			e.Row.Cells[HoldTimeColumn.Index].Value=0.0;
			e.Row.Cells[RateColumn.Index].Value=0.0;
		}

        /// <summary>
        /// Docks the post-run box 2 pixels above the bottom and keeps the label's original offset
        /// above the box. The grid ends 20 pixels above the box. For example, a height of 150 and a
        /// box 20 pixels high give a box top of 128 and a grid height of 108.
        /// </summary>
        private void Ramp_Resize(object sender, EventArgs e) {
            if(sender!=null) {
                // Fill forces grid scroll bar to resize
                rampGrid.AutoSizeColumnsMode=DataGridViewAutoSizeColumnsMode.Fill;
            }

            if(PostRunExists) {
                int h=txtPRValue.Top-lblPostRun.Top;

                int ht=Height;
                txtPRValue.Top=ht-txtPRValue.Height-2;
                lblPostRun.Top=txtPRValue.Top-h;
                rampGrid.Height=txtPRValue.Top-20;
            }
            else {
                rampGrid.Height=Height;
            }

            // Called last because the label's position depends on the grid size just set.
            PositionRampMessage();
        }

        private void rampGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e) {
            // Adding stays allowed while RowCount is at most m_maxRamps. For example, with
            // m_maxRamps 2, a grid holding the initial row and one ramp (2 rows) still accepts a
            // new row.
            rampGrid.AllowUserToAddRows=rampGrid.RowCount<=m_maxRamps;
        }

        /// <summary>
        /// Raises RampChanged for the entered row, so listeners follow the current row.
        /// </summary>
        private void rampGrid_RowEnter(object sender, DataGridViewCellEventArgs e) {
            // row enter happens when user moves to any other grid/control
            // while additionally forming a new row (yet invalid) in the grid
            if(rampGrid.CurrentRow==null) {
                return;
            }

            OnRampChanged(e);
        }

        private void rampGrid_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            // The row and column indices -1, -1 identify the top-left header cell, which holds
            // Text.
            if(e.ColumnIndex==-1 && e.RowIndex==-1) {
                OnRHClicked(e);
            }
        }

        public event EventHandler RHClicked;

        private void OnRHClicked(DataGridViewCellEventArgs e) {
            if(RHClicked==null) {
				return;
			}
            
            RHClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Does nothing while m_noEvents is set or no handler is attached. A real cell sends its
        /// row and that row's reach time; anything else sends Empty. Exceptions are shown in a
        /// message box instead of propagating into grid event handling.
        /// </summary>
        private void OnRampChanged(DataGridViewCellEventArgs e) {
            if(m_noEvents) {
                return;
            }

            int rampNumber=e.RowIndex;

            if(RampChanged==null) {
                return;
            }
			
            try {
                if(e.ColumnIndex>=0 && rampNumber>=0) {
                    // update plot -- redundant at the moment
                    object ov=rampGrid[ValueColumn.Index, rampNumber].Value;
                    if(ov==null) {
                        MessageBox.Show("null value in grid", "OnRampChanged");
                        return;
                    }
					
					double v=(double)ov;
					RampChanged(this, new RampChangeEventArgs(rampNumber, GetValueTime(rampNumber, v), v));
				} else {
					RampChanged(this, RampChangeEventArgs.Empty);
				}
			} catch(Exception ex) {
				MessageBox.Show(ex.ToString(), "OnRampChanged");
			}
		}

		private void txtPRValue_Validated(object sender, EventArgs e)
		{
            // A column index of -1 makes OnRampChanged send RampChangeEventArgs.Empty.
            OnRampChanged(new DataGridViewCellEventArgs(-1, 0));
		}

		/// <summary>
		/// Returns when a row reaches value v, capped at m_gcRunTime. Row 1 starts after row 0's
		/// hold, and later rows start at the previous row's run time. The climb |v - previous
		/// value| / rate is added to that start. For example, a start of 5, a previous value of
		/// 100, v = 150 and a rate of 10 give 10.
		/// </summary>
		private double GetValueTime(int row, double v)
		{
            if(row==0) {
                return 0;
            }

			object ot = row==1
					  ? rampGrid[HoldTimeColumn.Index, 0].Value
					  : rampGrid[RunTimeColumn.Index, row-1].Value;

            if(ot==null) {
                return 0;
            }

            double t=(double)ot;
            if(t>=m_gcRunTime) {
                return m_gcRunTime;
            }

			double dv = Math.Abs(v-(double)rampGrid[ValueColumn.Index, row-1].Value);
			if(dv==0) {
				return t;
			}

			double rate = (double)rampGrid[RateColumn.Index, row].Value;
			// A zero or negative rate never reaches the target, so the bound is returned.
			if(rate<=0) {
				return m_gcRunTime;
			}

			t += dv/rate;
            return Math.Min(t, m_gcRunTime);
        }

        /// <summary>
        /// Displays a message if the ramp program exceeds run time
        /// </summary>
        /// <param name="finalTime">RunTime of the last row of the ramp grid</param>
        private void ShowRampMessage(double finalTime) {
            float gcRunTime=(float)m_gcRunTime;
            float fRunTime=(float)finalTime;

            // false to avoid unnecessary painting
            if(fRunTime==gcRunTime || (m_bIsOvenRamp && fRunTime<gcRunTime)) {
                lblRampMessage.Visible=false;
                lblRampMessage.Text=string.Empty;
            }
            else {
                // The label stays hidden while HideTable has hidden the grid.
                lblRampMessage.Visible=!m_noTable;
                lblRampMessage.Text=(fRunTime>gcRunTime) ? i18N.RampMsgLimitedToRunTimeMax : i18N.RampMsgExtendedToRunTime;
                PositionRampMessage();
            }
        }

        private void PositionRampMessage() {
            // Places the label at the grid's bottom-right corner. For example, a 300×100 grid and
            // a 120×20 label put it at (180, 80).
            lblRampMessage.Location=new Point(rampGrid.Size-lblRampMessage.Size);
            lblRampMessage.BringToFront();
        }

        #region getter/setter
        /// <summary>
        /// Returns the index of the last of the consecutive rows from row 1 that have a positive
        /// rate. That is 0 if no ramp is valid and -1 only when the grid has no rows. For example,
        /// rates 5 and 3 followed by a new row with a null rate give 2.
        /// </summary>
        private int LastRampRow() {
            // reads by ramp rate, the value that is constrained to be
            // the last non-void row of the ramp grid (always second-to-last,
            // since a new row exists at default values)

            if(rampGrid.Rows.Count<=0) {
                return -1;
            }

            int row=0;
            for(int i=1; i<rampGrid.RowCount; i++) {
                object rate=rampGrid.Rows[i].Cells[RateColumn.Index].Value;
                if(rate==null || (double)rate<=0) {
                    break;
                }
                row++;
            }

            // possible to move to _next_ row and not enter rate values
            if(rampGrid.Rows[row].IsNewRow) {
                row--;
            }

            return row;
        }

        /// <summary>
        /// Appends a row and writes its cells through the provider, so both m_qtyProvider and
        /// m_maxRamps must be set first. Rows with a non-positive rate are skipped, which leaves
        /// the grid's default values in place.
        /// </summary>
        private void SetRow(int gridRow, double rate, double next, double hold) {
            // new row rate of 0 uses grid defaulted values (no data added)
            if(rate<=0) {
                return;
            }

            rampGrid.Rows.Add();
            DataGridViewRow dgRow=rampGrid.Rows[gridRow];

            if(gridRow==0) {
                dgRow.Cells[RateColumn.Index].ReadOnly=true;
                dgRow.Cells[RateColumn.Index].Style.BackColor=rampGrid.BackgroundColor;

                // Row 0's run time is simply its hold time, before AlwaysUpdateGrid recomputes it.
                m_qtyProvider.SetDGRawValue(RunTimeColumn, gridRow, hold);

                // With no ramps allowed, the hold cell is made read-only, and its text is painted
                // in the background color. Its selection text uses the selection background, so
                // the text stays invisible even when selected.
                if(m_maxRamps==0) {
                    dgRow.Cells[HoldTimeColumn.Index].ReadOnly=true;
                    dgRow.Cells[HoldTimeColumn.Index].Style.BackColor=rampGrid.BackgroundColor;
                    dgRow.Cells[HoldTimeColumn.Index].Style.ForeColor=rampGrid.BackgroundColor;
                    dgRow.Cells[HoldTimeColumn.Index].Style.SelectionForeColor=rampGrid.DefaultCellStyle.SelectionBackColor;
                }
            }
            else {
                m_qtyProvider.SetDGRawValue(RateColumn, gridRow, rate);
            }

            m_qtyProvider.SetDGRawValue(ValueColumn, gridRow, next);
            m_qtyProvider.SetDGRawValue(HoldTimeColumn, gridRow, hold);

            LabelGridRow(dgRow);
        }

        private void LabelGridRow(DataGridViewRow row) {
            if(row.Index==0) {
                row.HeaderCell.Value=i18N.INITIAL;
                return;
            }

            // Ramp rows are labelled from the format string with their grid index, so row k is
            // ramp k.
            row.HeaderCell.Value=string.Format(i18N.FMT_RAMPNUMBER, row.Index);
        }

        /// <summary>
        /// Resets add permission from the row count, then recomputes unless the grid has no rows at
        /// all.
        /// </summary>
        private void UpdateGrid() {
            rampGrid.AllowUserToAddRows=rampGrid.RowCount <= m_maxRamps;

            // "last ramp row" is the last valid rate to target value
            // and the grid may not have any valid data yet
            if(LastRampRow()<0) {
                return;
            }

            AlwaysUpdateGrid();
        }

        /// <summary>
        /// Walks the rows and accumulates run time. Row 0 contributes its hold, and each ramp adds
        /// |value - previous| / rate + hold. For example, an initial hold of 2, then rate 10 from
        /// 50 to 100 with hold 3, then rate 20 to 60, gives run times of 2, 10 and 12, each shown
        /// capped at m_gcRunTime.
        /// </summary>
        private void AlwaysUpdateGrid() {
            // Total elution time is initialized to total run time.
            // As long as user keeps all ramps enabled by entering
            // nonzero ramp rates, this value will persist as the
            // programmed value. Otherwise, calculates ramp time
            // within the method bounds.
            
            if(m_bIsOvenRamp) {
                // Resets the oven bound first, so that a previous shorter total does not clip this
                // recomputation.
                m_gcRunTime=RampProgram.MaxRunTime;
            }

            double runTime=0;
            double prevValue=0, value;
            double prevTime=0;
            foreach(DataGridViewRow row in rampGrid.Rows) {
                int irow=row.Index;
                if(irow==0) {
                    // Row 0's value is also pushed to the linked field, keeping that field in step
                    // with the grid.
                    prevValue= (double)row.Cells[ValueColumn.Index].Value;
                    prevTime = (double)row.Cells[HoldTimeColumn.Index].Value;
                    runTime=prevTime;

                    if(m_linkedField!=null) {
                        m_qtyProvider.SetRawValue(m_linkedField, prevValue);
                    }

                    m_qtyProvider.SetDGRawValue(RunTimeColumn, irow, Math.Min(m_gcRunTime, runTime));
                    continue;
                }

                if(row.IsNewRow) {
                    // defaults must be legal inputs
                    row.ReadOnly=false;
                    break;
                }

                // A row with an empty cell ends the walk and blocks new rows until it is filled.
                if(row.Cells[RateColumn.Index].Value==null
                || row.Cells[ValueColumn.Index].Value==null
                || row.Cells[HoldTimeColumn.Index].Value==null
                ) {
                    rampGrid.AllowUserToAddRows=false;
                    break;
                }

                double rate=(double)row.Cells[RateColumn.Index].Value;
                if(rate<=0) {
                    // From the zero-rate row onward, run times and headers are cleared. The
                    // zero-rate row stays editable, and the rows after it become read-only, which
                    // CellValidating relies on.
                    for(int i=irow; i<rampGrid.RowCount; i++) {
                        rampGrid[RunTimeColumn.Index, i].Value=null;
                        rampGrid.Rows[i].HeaderCell.Value=null;
                        try {
                            rampGrid.Rows[i].ReadOnly=i>irow;
                        } catch(System.InvalidOperationException ) {}
                    }

                    rampGrid.AllowUserToAddRows=false;
                    break;
                }
                row.ReadOnly=false;

                value=(double)row.Cells[ValueColumn.Index].Value;
                runTime+=Math.Abs(value-prevValue)/rate + (double)row.Cells[HoldTimeColumn.Index].Value;

                // row number could have just been edited
                LabelGridRow(row);

                prevValue=value;

                m_qtyProvider.SetDGRawValue(RunTimeColumn, irow, Math.Min(m_gcRunTime, runTime));
            }

            ShowRampMessage(runTime);

            // && binds tighter than ||. The last ramp row shows the bound when only the initial
            // row exists with zero total, or when a non-oven program ends early.
            if(LastRampRow()==0 && runTime==0 || (runTime<m_gcRunTime && !m_bIsOvenRamp)) {
                runTime=m_gcRunTime;
                m_qtyProvider.SetDGRawValue(RunTimeColumn, LastRampRow(), m_gcRunTime);
            }
            if(m_bIsOvenRamp) {
                // oven program is bounded in --
                m_gcRunTime=Math.Min(RampProgram.MaxRunTime, runTime);
            }

            // A current cell is ensured so the event below has indices to report.
            if(rampGrid.CurrentCell==null) {
                rampGrid.CurrentCell=rampGrid[HoldTimeColumn.Index, 0];
            }
            OnRampChanged(new DataGridViewCellEventArgs(rampGrid.CurrentCell.ColumnIndex, rampGrid.CurrentCell.RowIndex));
        }

        private RampLine GetRow(int gridRow) {
            // programmatic: doesn't trigger "BeginEdit" or "EndEdit" or OnCellValueChanged,
            // so it is safe to call from OnRampChanging or OnRampChanged

            RampLine row=new RampLine();

            // Rows past the end give an empty RampLine.
            if(gridRow>=rampGrid.Rows.Count) {
                return row;
            }

            // first row has null ramp rate
            if(gridRow>0) {
                // Row 0's Rate is left as the RampLine constructor sets it. The casts assume
                // non-null double cells.
                row.Rate=(double)rampGrid.Rows[gridRow].Cells[RateColumn.Index].Value;
            }
            row.Next=(double)rampGrid.Rows[gridRow].Cells[ValueColumn.Index].Value;
            row.HoldTime=(double)rampGrid.Rows[gridRow].Cells[HoldTimeColumn.Index].Value;

            return row;
        }
		#endregion

		#region linked validated events
		/// <summary>
		/// Set by SetLinkedField and mirrored with row 0's value in both directions: validation
		/// copies it into the grid, and AlwaysUpdateGrid writes it back.
		/// </summary>
		private TextBox m_linkedField;

		/// <summary>Recognizes SetpointAndActual controls.</summary>
		public void SetLinkedField(Control control) {
			// The handler is removed from the previous field first, so re-linking, or passing null
			// from Dispose, leaves no handler on a stale field.
			if(m_linkedField!=null) {
				m_linkedField.Validated-=new EventHandler(LinkedField_Validated);
			}

			// Entry can't be base - member of widget not base
			SetpointAndActual sActEntry=control as SetpointAndActual;
			if(sActEntry!=null) {
				m_linkedField=sActEntry.SetpointTextBox;
			}
			else {
				// Any other control, or null, leaves no linked field.
				m_linkedField=control as TextBox;
			}

			if(m_linkedField==null) {
				return;
			}

			// open grid value
			m_linkedField.Validated+=new EventHandler(LinkedField_Validated);
		}

		/// <summary>
		/// Copies the linked field's raw value into row 0 and recomputes. This requires a provider
		/// and an existing row 0.
		/// </summary>
		private void LinkedField_Validated(object sender, EventArgs e) {
			// update grid value
			rampGrid.Rows[0].Cells[ValueColumn.Index].Value=m_qtyProvider.GetRawValue(m_linkedField);
			AlwaysUpdateGrid();
		}
		#endregion

        /// <summary>
        /// Assigned by Specialize. Most members that write cells dereference it without checking,
        /// so Specialize must come before SetRamps.
        /// </summary>
        private QuantityProvider m_qtyProvider=null;
		#endregion
	}
}
