namespace Agilent.Analytical.UIShared 
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class RampTable : UserControl, IQuantityProvidee
	{

public class RampChangeEventArgs : EventArgs
{
    static public readonly RampChangeEventArgs Empty = new RampChangeEventArgs();
    private int m_rampNumber;
    private double m_time;
    private double m_value;

    public int RampNumber { get { return m_rampNumber; } }
    public double Time { get { return m_time; } }
    public double Value { get { return m_value; } }

    public RampChangeEventArgs(int rampNumber, double time, double value)
    {
        m_rampNumber = rampNumber;
        m_time = time;
        m_value = value;
    }
    private RampChangeEventArgs() : this(-1, 0, 0) { }
}

bool m_postRunExists = true;
        public RampTable()
{
    InitializeComponent();
    m_defaultBkg = rampGrid.DefaultCellStyle.BackColor;
    rampGrid.Columns[RunTimeColumn.Index].DefaultCellStyle.BackColor = rampGrid.BackgroundColor;

    txtPRValue.Validated += new EventHandler(txtPRValue_Validated);
    foreach (DataGridViewColumn c in rampGrid.Columns)
        c.ValueType = typeof(double);

    rampGrid.Resize += delegate(object sender, EventArgs e){OnResize(e);};
}

#region setup

public void HideTable(bool hideTable)
{
    if (m_noTable == hideTable)
        return;

    m_noTable = hideTable;

    if (hideTable)
    {
        // The full height is remembered only when the control is taller than the post-run label,
        // so hiding twice cannot save the collapsed height.
        if (Height > lblPostRun.Height)
            m_height = Height;
        rampGrid.Visible = rampGrid.Enabled = false;
        lblRampMessage.Visible = false;
        Height = txtPRValue.Height + 2;
    }
    else
    {
        rampGrid.Visible = rampGrid.Enabled = true;
        lblRampMessage.Visible = !m_bIsOvenRamp;
        // When no height was ever remembered, it is rebuilt from the text box, the grid and a
        // fixed margin of 22.
        if (m_height <= 0)
            m_height = txtPRValue.Height + rampGrid.Height + 22;

        Height = m_height;
    }
}

public bool ReadOnly
{
    get { return rampGrid.ReadOnly; }
    set
    {
        txtPRValue.ReadOnly = value;

        rampGrid.ReadOnly = value;
        if (value)
        {
            txtPRValue.BackColor = SystemColors.Control;
            rampGrid.DefaultCellStyle.BackColor = SystemColors.Control;
        }
        else
        {
            txtPRValue.BackColor = m_defaultBkg;
            rampGrid.DefaultCellStyle.BackColor = m_defaultBkg;
        }
    }
}

public override string Text
{
    get { return rampGrid.TopLeftHeaderCell.Value as string ?? string.Empty; }
    set { rampGrid.TopLeftHeaderCell.Value = value; }
}

public double RunTime
{
    get { return m_gcRunTime; }
    set
    {
        // Ignored until Specialize has supplied a provider, and for oven ramps, whose limit is
        // fixed.
        if (m_qtyProvider == null)
            return;

        if (m_bIsOvenRamp)
            return;

        m_gcRunTime = value;
        m_qtyProvider.SetDGMaximumValue(RunTimeColumn, m_gcRunTime);
        UpdateGrid();
    }
}

public bool PostRunExists
{
    get { return m_postRunExists; }
    set
    {
        if (value == m_postRunExists)
            return;

        m_postRunExists = value;
        txtPRValue.Visible = value;
        lblPostRun.Visible = value;

        if (!this.DesignMode)
            OnResize(null);
    }
}

public void Specialize(Agilent.Analytical.UIShared.QuantityProvider qtyProvider, QPInfo info)
{
    m_qtyProvider = qtyProvider;

    if (qtyProvider == null)
        return;

    if (info == null)
        return;

    // The provider is added to components, so it is disposed together with this control.
    if (components == null)
        components = new System.ComponentModel.Container();
    components.Add(m_qtyProvider);

    switch (info.UnitsType)
        {
        case UnitsTypes.Temperature:    // oven
            qtyProvider.SetDGUnitsType(RateColumn, UnitsTypes.RateOfTemperature);
            qtyProvider.SetDGUnitsType(ValueColumn, UnitsTypes.Temperature);
            if (PostRunExists)
                qtyProvider.SetUnitsType(txtPRValue, UnitsTypes.Temperature);
            break;
        case UnitsTypes.Pressure:
            qtyProvider.SetDGUnitsType(RateColumn, UnitsTypes.RateOfPressure);
            qtyProvider.SetDGUnitsType(ValueColumn, UnitsTypes.Pressure);
            if (PostRunExists)
                qtyProvider.SetUnitsType(txtPRValue, UnitsTypes.Pressure);
            break;
        case UnitsTypes.Flow:
            qtyProvider.SetDGUnitsType(RateColumn, UnitsTypes.RateOfFlow);
            qtyProvider.SetDGUnitsType(ValueColumn, UnitsTypes.Flow);
            if (PostRunExists)
                qtyProvider.SetUnitsType(txtPRValue, UnitsTypes.Flow);
            break;
        // Lengths and unknown types leave every column without units and headers unchanged.
        case UnitsTypes.LongLengths:
        default:
            return;
        }

    qtyProvider.SetDGUnitsType(HoldTimeColumn, UnitsTypes.Time);
    qtyProvider.SetDGUnitsType(RunTimeColumn, UnitsTypes.Time);

    string s;
    int index;
    foreach (DataGridViewColumn c in rampGrid.Columns)
        {
        s = c.HeaderText;

        // Header text is cut at its last line break so repeated calls replace the units line
        // instead of stacking it.
        index = s.LastIndexOf("\r\n");
        if (index > 0)  // Previously the bracketed units were duplicated, now we convert to single.
            s = s.Substring(0, index);
        c.HeaderText = s + "\r\n" + qtyProvider.DisplayUnits(c);
        }
}

public string NumericFormat
{
    set
    {
        // Needs Specialize to have set a provider first; otherwise this throws.
        m_qtyProvider.SetDGNumericFormat(Rates, value);
        m_qtyProvider.SetDGNumericFormat(Values, value);
        m_qtyProvider.SetDGNumericFormat(HoldTimes, value);
        m_qtyProvider.SetDGNumericFormat(RunTimes, value);
        if (m_postRunExists)
            m_qtyProvider.SetNumericFormat(txtPRValue, value);
    }
}

public DataGridViewColumn Rates { get { return RateColumn; } }
public DataGridViewColumn Values { get { return ValueColumn; } }
public DataGridViewColumn HoldTimes { get { return HoldTimeColumn; } }
public DataGridViewColumn RunTimes { get { return RunTimeColumn; } }

[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public TextBox PostRunEntry
{
    get { return m_postRunExists ? txtPRValue : null; }
}

public double ValueMax
{
    set
    {
        m_qtyProvider.SetDGMaximumValue(ValueColumn, value);
        if (m_postRunExists)
            m_qtyProvider.SetMaximumValue(txtPRValue, value);
        if (m_linkedField != null)
            m_qtyProvider.SetMaximumValue(m_linkedField, value);
    }
}

public double ValueMin
{
    set
    {
        m_qtyProvider.SetDGMinimumValue(ValueColumn, value);
        if (m_postRunExists)
            m_qtyProvider.SetMinimumValue(txtPRValue, value);
        if (m_linkedField != null)
            m_qtyProvider.SetMinimumValue(m_linkedField, value);
    }
}

public void SetValueRange(double lowLimit, double highLimit)
{
    m_qtyProvider.SetRange(ValueColumn, lowLimit, highLimit);
    if (m_postRunExists)
        m_qtyProvider.SetRange(txtPRValue, lowLimit, highLimit);
    if (m_linkedField != null)
        m_qtyProvider.SetRange(m_linkedField, lowLimit, highLimit);
}
#endregion

#region internal

void SetRow(int gridRow, double rate, double next, double hold)
{
    // Lines with a non-positive rate are skipped, so row indexes after a skipped line no longer
    // match gridRow.
    if (rate <= 0)
        return;

    rampGrid.Rows.Add();
    DataGridViewRow row = rampGrid.Rows[gridRow];
    if (gridRow == 0)   // The first row has a fixed 0 value for the rate column
    {
        row.Cells[RateColumn.Index].ReadOnly = true;
        row.Cells[RateColumn.Index].Style.BackColor = rampGrid.BackgroundColor;

        // Initial temperature (row == 0) runTime equal to hold time
        m_qtyProvider.SetDGRawValue(RunTimeColumn, gridRow, hold);

        // If ReadOnly initial hold cell
        if (m_maxRamps == 0)
        {
            row.Cells[HoldTimeColumn.Index].ReadOnly = true;
            row.Cells[HoldTimeColumn.Index].Style.BackColor = rampGrid.BackgroundColor;
            row.Cells[HoldTimeColumn.Index].Style.ForeColor = rampGrid.BackgroundColor;
            row.Cells[HoldTimeColumn.Index].Style.SelectionForeColor = rampGrid.DefaultCellStyle.SelectionBackColor;
        }
    }
    else
        m_qtyProvider.SetDGRawValue(RateColumn, gridRow, rate);
    
    m_qtyProvider.SetDGRawValue(ValueColumn, gridRow, next);
    m_qtyProvider.SetDGRawValue(HoldTimeColumn, gridRow, hold);
    LabelGridRow(row);
}

void LabelGridRow(DataGridViewRow row)
{
    if (row.Index == 0)
        row.HeaderCell.Value = i18N.INITIAL;
    else
        row.HeaderCell.Value = string.Format(i18N.FMT_RAMPNUMBER, row.Index);
}

void UpdateGrid()
{
    // New rows are allowed while the row count, including the initial row, is at most m_maxRamps.
    rampGrid.AllowUserToAddRows = (rampGrid.RowCount <= m_maxRamps);

    if (LastRampRow() < 0)   // results in -1 when empty
        return;

    AlwaysUpdateGrid();
}

void AlwaysUpdateGrid()
{
    // Oven ramps always measure against RampProgram.MaxRunTime, and the limit is narrowed again
    // after the pass.
    if (m_bIsOvenRamp)
        m_gcRunTime = RampProgram.MaxRunTime;

    double rate, value;
    double runTime = 0;
    double lastTemp = 0;
    int j;

    foreach (DataGridViewRow row in rampGrid.Rows)
    {
        if (row.Index == 0)
        {
            lastTemp = (double)row.Cells[ValueColumn.Index].Value;
            runTime = (double)row.Cells[HoldTimeColumn.Index].Value;
            if(m_linkedField != null)
                m_qtyProvider.SetRawValue(m_linkedField, lastTemp); 
            // Displayed run times are capped at the maximum run time, while runTime itself keeps
            // the uncapped total so ShowRampMessage can tell an overrun from a shortfall.
            m_qtyProvider.SetDGRawValue(RunTimeColumn, row.Index, Math.Min(m_gcRunTime, runTime));
            continue;
        }

        if (row.IsNewRow)
        {
            row.ReadOnly = false; // so they can enter rates and temperatures
            break;
        }

	// A row with any empty cell stops the pass and blocks new rows until it is filled, because the
	// casts below would throw on null.
	if (row.Cells[RateColumn.Index].Value == null ||
	    row.Cells[ValueColumn.Index].Value == null ||
	    row.Cells[HoldTimeColumn.Index].Value == null)
	{
		rampGrid.AllowUserToAddRows = false;
		break;
	}

        rate = (double)row.Cells[RateColumn.Index].Value;

        // The rate has been deleted. We now start deleting all the rows
        // that make up the remainder of the program. 
        if (rate <= 0)
        {
            for (j = row.Index; j < rampGrid.RowCount; j++)
            {
                rampGrid[RunTimeColumn.Index, j].Value = null;
                rampGrid.Rows[j].HeaderCell.Value = null;
                try
                {
                    rampGrid.Rows[j].ReadOnly = j > row.Index;
                }
                catch (InvalidOperationException)
                {
                    // Not sure why, but some undetermined scenario leads here once in a while.
                }
            }
            rampGrid.AllowUserToAddRows = false;
            break;
        }

        //If we made it here, we are not deleting anything. Now make sure we can edit the rows. 
        row.ReadOnly = false;
        
        value = (double)row.Cells[ValueColumn.Index].Value;

        // Each step adds the time to ramp from the previous value at this rate plus its hold, so
        // direction does not matter. Example: previous 50, value 200, rate 10 and hold 2 add
        // 150/10 + 2 = 17.
        runTime += Math.Abs(value - lastTemp) / rate +
                    (double)row.Cells[HoldTimeColumn.Index].Value;

        LabelGridRow(row);
        lastTemp = value;
        m_qtyProvider.SetDGRawValue(RunTimeColumn, row.Index, Math.Min(m_gcRunTime, runTime));
        }

    ShowRampMessage(runTime);

    // A non-oven program that ends early has its last row's run time raised to the maximum, so the
    // final step appears to fill the whole run.
    if ((LastRampRow() == 0 && runTime == 0)    // no ramps so update initial runtime
    ||  (runTime < m_gcRunTime && !m_bIsOvenRamp))     // runTime limited to maximum
    {
        runTime = m_gcRunTime;
        m_qtyProvider.SetDGRawValue(RunTimeColumn, LastRampRow(), m_gcRunTime);
    }
    
    // For an oven ramp the maximum becomes the program's own length, capped at
    // RampProgram.MaxRunTime, so later GetValueTime calls clamp against the real end.
    if (m_bIsOvenRamp)
        m_gcRunTime = Math.Min(RampProgram.MaxRunTime, runTime);

    // This is needed because the quantityProvider.SetRawValue() can cause
    // the grid containing this ramp to assume control of editing the 
    // current cell leaving it uninitialized when the user clicks on the
    // initial row.
    if (rampGrid.CurrentCell == null)
        rampGrid.CurrentCell = rampGrid[HoldTimeColumn.Index, 0];

    // Every recalculation reports the current cell to RampChanged subscribers unless m_noEvents is
    // set.
    OnRampChanged(new DataGridViewCellEventArgs(rampGrid.CurrentCell.ColumnIndex, rampGrid.CurrentCell.RowIndex));
}

public event EventHandler RHClicked;
void OnRHClicked(System.Windows.Forms.DataGridViewCellEventArgs e)
{
    EventHandler h = RHClicked;
    if (h == null)
        return;
    h(this, EventArgs.Empty);
}

// This is required by the Sequence ramp extender editor, so we must
// make it public so DialogHelpers can find it
public event EventHandler<RampChangeEventArgs> RampChanged;
void OnRampChanged(System.Windows.Forms.DataGridViewCellEventArgs e)
{
    if(m_noEvents)
        return;

    int row = e.RowIndex;
    EventHandler<RampChangeEventArgs> rampChanged = RampChanged;
    if (rampChanged == null)
        return;

    try
    {
        if (e.ColumnIndex >= 0 && row >= 0)
        {
            object o = rampGrid[ValueColumn.Index, row].Value;
            if (o == null)
            {
                MessageBox.Show("null value in grid", "OnRampChanged");
                return;
            }
            else
            {
                double v = (double)o;
                rampChanged(this, new RampChangeEventArgs(row, GetValueTime(row, v), v));
            }
        }
        else
            rampChanged(this, RampChangeEventArgs.Empty);
    }
    catch (Exception ex)
    {
        MessageBox.Show(ex.ToString(), "OnRampChanged");
    }
}

void txtPRValue_Validated(object sender, EventArgs e)
{
    OnRampChanged(new System.Windows.Forms.DataGridViewCellEventArgs(-1, 0));
}

double GetValueTime(int row, double v)
{
    if (row == 0)
        return 0;

    // Row 1 starts after the initial hold, and later rows start at the previous row's cumulative
    // run time. Example: previous run time 10, values 50 to 80, rate 10 gives 10 + 30/10 = 13.
    object o = (row == 1) ? rampGrid[HoldTimeColumn.Index, 0].Value : rampGrid[RunTimeColumn.Index, row - 1].Value;
    if (o == null)
        return 0;
    double time = (double)o;

    // Once the program has reached the maximum run time, every later value is reported at that
    // limit.
    if (time >= m_gcRunTime)
        return m_gcRunTime;

    double temperatureDifference = Math.Abs(v - (double)rampGrid[ValueColumn.Index, row - 1].Value);
    if (temperatureDifference == 0)
        return time;

    double rate = (double)rampGrid[RateColumn.Index, row].Value;
    // A deleted rate means the step never runs, so its value is placed at the end of the run.
    if (rate <= 0)
        return m_gcRunTime;

    time += temperatureDifference / rate;
    return Math.Min(time, m_gcRunTime);
}

void ShowRampMessage(double finalTime)
{
    // Both times are compared as float so tiny double rounding differences do not show a message.
    // Oven ramps shorter than the limit are not flagged.
    float runTime = (float)m_gcRunTime;
    float runTimeLimit = (float)finalTime;

    // No message when the program exactly fills the run, or when an oven ramp ends before the
    // limit.
    if (runTimeLimit == runTime || (m_bIsOvenRamp && runTimeLimit < runTime))
    {
        lblRampMessage.Visible = false;
        lblRampMessage.Text = string.Empty;
        return;
    }

    lblRampMessage.Visible = !m_noTable;
    lblRampMessage.Text = (runTimeLimit > runTime)
	? i18N.RampMsgLimitedToRunTimeMax
	: i18N.RampMsgExtendedToRunTime;
    PositionRampMessage();
}

void PositionRampMessage()
{
    lblRampMessage.Location = new Point(rampGrid.Width - lblRampMessage.Width, rampGrid.Height);
    lblRampMessage.BringToFront();
}

int LastRampRow()
{
    // Returns -1 for an empty grid, otherwise the index of the last row with a positive rate,
    // stopping at the first blank or non-positive rate. Row 0 has no rate and always counts.
    if (rampGrid.Rows.Count <= 0)
        return -1;

    int last = 0;
    for (int i = 1; i < rampGrid.RowCount; i++)
    {
        object oval = rampGrid.Rows[i].Cells[RateColumn.Index].Value;
        if ( oval == null || (double)oval <= 0.0 )
            break;
        last++;
    }
    // The uncommitted new row at the bottom is not part of the program.
    if (rampGrid.Rows[last].IsNewRow)
        last--;
    return last;
}

RampLine GetRow(int gridRow)
{
    RampLine x = new RampLine();
    // Rows past the end give an empty RampLine. Row 0 keeps the default rate because its rate cell
    // holds no value.
    if (gridRow < rampGrid.Rows.Count)
    {
        if (gridRow > 0)    // first rate is 0 (inital temperature)
            x.Rate = (double)rampGrid.Rows[gridRow].Cells[RateColumn.Index].Value;
        
        x.Next = (double)rampGrid.Rows[gridRow].Cells[ValueColumn.Index].Value;
        x.HoldTime = (double)rampGrid.Rows[gridRow].Cells[HoldTimeColumn.Index].Value;
    }
    return x;
}
#endregion

#region public interface
//
// NEVER call SetRamps unless your program is rampNone, or you previously
// called Specialize with non-null parameters that define the units on
// the displayed values, otherwise nothing gets displayed.
//
public void SetRamps(RampProgram program, int maxRamps)
{
    m_bIsOvenRamp = true;
    m_gcRunTime = RampProgram.MaxRunTime;
    m_qtyProvider.SetDGMaximumValue(RunTimeColumn, m_gcRunTime);
    ResetRamps(program, maxRamps);
}

// Only non-Oven programs use SetRamps(program, maxRamps, runTimeMax)
public void SetRamps(RampProgram program, int maxRamps, double gcRunTime)
{
    m_bIsOvenRamp = false;
    m_gcRunTime = gcRunTime;
    m_qtyProvider.SetDGMaximumValue(RunTimeColumn, m_gcRunTime);
    ResetRamps(program, maxRamps);
}

void ResetRamps(RampProgram program, int maxRamps)
{
    // When the program is null, the grid stays empty and m_emptyGrid makes GetRamps return null
    // and blocks cell validation.
    rampGrid.Rows.Clear();
    m_emptyGrid = (program == null);
    if (m_emptyGrid)
        return;

    m_maxRamps = maxRamps;

    // Row 0 is passed a rate of 1 only to get past SetRow's rate check; its rate cell stays empty.
    SetRow(0, 1, program.InitialValue, program.InitialHoldTime);
    if (m_qtyProvider != null && PostRunExists)
        m_qtyProvider.SetRawValue(txtPRValue, program.PostRunValue);

    if (program.Ramp != null)
    {
        int row = 0;
        foreach (RampLine line in program.Ramp)
        {
            // At most maxRamps ramp lines are loaded after the initial row, and later lines are
            // dropped.
            if (row++ >= maxRamps)
                break;
            SetRow(row, line.Rate, line.Next, line.HoldTime);
        }
    }

    UpdateGrid();
    // Focus goes to the initial value so CurrentCell is never null after loading.
    rampGrid.CurrentCell = rampGrid[ValueColumn.Index, 0];
}

public RampProgram GetRamps()
{
    if (m_emptyGrid)
        return null;

    try
    {
        // A pending edit is committed first so ReadRamps sees it. If the commit throws, the edit
        // is discarded.
        if (rampGrid.IsCurrentCellInEditMode)
            rampGrid.EndEdit();
    }
    catch (Exception)
    {
        rampGrid.CancelEdit();
    }

    RampProgram program = ReadRamps();

    try
    {
        // The grid is reloaded from the program just read, which trims trailing rows. Events are
        // muted during the reload so subscribers do not see the rebuild as user edits.
        m_noEvents = true;
        ResetRamps(program, m_maxRamps);
    }
    catch (Exception x)
    {
        MessageBox.Show(x.ToString(), "GetRamps()");
    }
    finally
    {
        m_noEvents = false;
    }

    return program;
}

public RampProgram ReadRamps()
{   // Used to read Ramps without modifying the UI
    RampProgram p = new RampProgram();

    RampLine h = GetRow(0);
    p.InitialHoldTime = h.HoldTime;
    p.InitialValue = h.Next;

    if (m_qtyProvider != null && PostRunExists)
         p.PostRunValue = m_qtyProvider.GetRawValue(txtPRValue);

    // Only rows up to the first missing or non-positive rate become ramp lines.
    int n = LastRampRow();
    if (n > 0)
        {
        p.Ramp = new RampLine[n];
        for (int row = 0; row < n; row++)
            p.Ramp[row] = GetRow(row + 1);
        }

    return p;
}
#endregion

#region event handlers
    void rampGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
{
    e.Cancel = false;
    if (rampGrid.CurrentCell.ReadOnly)
        return;
    if (rampGrid.Rows[e.RowIndex].IsNewRow)
        return;
    e.Cancel = m_emptyGrid;
    if (e.Cancel)
        return;

    if ((e.RowIndex > 0) && (rampGrid[RunTimeColumn.Index, e.RowIndex - 1].Value == null))
    {
        // Must have triggered cell validation processing via a cell click, due to adding a row
        // to the grid. I did not see this in the help docs, but the experiments I did showed this
        // to be the case. We have to ignore the requested cell validation.
        rampGrid.CancelEdit();
        return;
    }

    if (m_qtyProvider == null)
        e.Cancel = ! double.TryParse(e.FormattedValue.ToString(), out double dummy);
}

void rampGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
{
    try
    {
    object rate = rampGrid[RateColumn.Index, e.RowIndex].Value;
    // A rate cleared to exactly zero still forces a full recalculation, so UpdateGrid's early
    // return for an empty program cannot skip clearing the rows below.
    if (rate == null || (double)rate != 0)
        UpdateGrid();
    else
        AlwaysUpdateGrid();
    }
    catch (InvalidOperationException)
    {
        // We just did something (forgot what) that caused
        // this handler to fire without a grid row.
    }
}

void rampGrid_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
{
    UpdateGrid();
}


void rampGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
{
    // Check this before doing anything else when deleting rows
    e.Cancel = (e.Row.Index <= 0); // Not allowed to delete initial row
}

    void rampGrid_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
{
    int prevRow = e.Row.Index - 1;
    // A new row starts at the previous step's value with zero rate and hold, so it contributes no
    // time until a rate is entered.
    e.Row.Cells[ValueColumn.Index].Value = rampGrid.Rows[prevRow].Cells[ValueColumn.Index].Value;
    e.Row.Cells[HoldTimeColumn.Index].Value = 0.00;
    e.Row.Cells[RateColumn.Index].Value = 0.00;
}

protected override void OnLoad(EventArgs e)
{
    base.OnLoad(e);
    rampGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

    // This needs to be done when the row count is greater than zero
    // However, if set in the big InitializeComponent() method it doesn't take in 3.3
    rampGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
    rampGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

    OnResize(e);
}

protected override void OnResize(EventArgs e)
{
    base.OnResize(e);
    int h = Height;

    if (PostRunExists)
    {
        int diff = txtPRValue.Top - lblPostRun.Top;
        txtPRValue.Top = h - txtPRValue.Height;
        lblPostRun.Top = txtPRValue.Top - diff;
        // The grid takes all space above the post-run entry, leaving room for the message label
        // except on oven ramps.
        rampGrid.Height = txtPRValue.Top - 4 -
            (m_bIsOvenRamp ? 2 : lblRampMessage.Height);
    }
    else
        rampGrid.Height = h - 4 - lblRampMessage.Height;

    PositionRampMessage();
}

void rampGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
{
   rampGrid.AllowUserToAddRows = (rampGrid.RowCount <= m_maxRamps);
}

void rampGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
{
   if (rampGrid.CurrentRow == null)
      return;     // there are no ramps yet

OnRampChanged(e);
}

void rampGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
{
    if(e.ColumnIndex == -1 && e.RowIndex == -1)
        OnRHClicked(e);
}

public void SetLinkedField(System.Windows.Forms.Control control)
{
    // The handler is detached from the old field first so a field that is linked again is not
    // handled twice.
    if (m_linkedField != null)
        m_linkedField.Validated -= new EventHandler(LinkedField_Validated);

    SetpointAndActual sa = control as SetpointAndActual;
    if (sa != null)
        m_linkedField = sa.SetpointTextBox;
    else
        m_linkedField = control as TextBox;

    if (m_linkedField == null)
        return;

    m_linkedField.Validated += new EventHandler(LinkedField_Validated);
}

void LinkedField_Validated(object sender, EventArgs e)
{
    // The linked field's value replaces the initial value, and then the program is recalculated.
    rampGrid.Rows[0].Cells[ValueColumn.Index].Value = m_qtyProvider.GetRawValue(m_linkedField);
    AlwaysUpdateGrid();
}
#endregion

}
}
