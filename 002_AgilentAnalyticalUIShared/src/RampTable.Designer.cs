namespace Agilent.Analytical.UIShared 
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Runtime.Serialization.Formatters;
    using System.Windows.Forms;

    public partial class RampTable
    {
        IContainer components;
        DataGridView rampGrid;

        DataGridViewTextBoxColumn RateColumn;
        DataGridViewTextBoxColumn ValueColumn;
        DataGridViewTextBoxColumn HoldTimeColumn;
        DataGridViewTextBoxColumn RunTimeColumn;

        TextBox txtPRValue;
        Label lblPostRun;
        Label lblRampMessage;
        Color m_defaultBkg;
        int m_maxRamps;

        QuantityProvider m_qtyProvider;
        bool m_emptyGrid;
        bool m_bIsOvenRamp;
        double m_gcRunTime;
        bool m_noEvents;
        bool m_noTable;
        int m_height;

        TextBox m_linkedField;


         protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                SetLinkedField(null);
                components.Dispose();
            }
            base.Dispose(disposing);
        }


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
            this.lblRampMessage = new System.Windows.Forms.Label();
            this.lblPostRun = new System.Windows.Forms.Label();
            this.txtPRValue = new System.Windows.Forms.TextBox();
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
            this.rampGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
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
            this.rampGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.rampGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.rampGrid_CellContentClick);
            this.rampGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.rampGrid_CellEndEdit);
            this.rampGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.rampGrid_CellValidating);
            this.rampGrid.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.rampGrid_DefaultValuesNeeded);
            this.rampGrid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.rampGrid_RowEnter);
            this.rampGrid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.rampGrid_RowsRemoved);
            this.rampGrid.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.rampGrid_UserDeletedRow);
            this.rampGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.rampGrid_UserDeletingRow);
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
            // lblRampMessage
            // 
            resources.ApplyResources(this.lblRampMessage, "lblRampMessage");
            this.lblRampMessage.BackColor = System.Drawing.Color.LightYellow;
            this.lblRampMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblRampMessage.Name = "lblRampMessage";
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
            // RampTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblRampMessage);
            this.Controls.Add(this.lblPostRun);
            this.Controls.Add(this.txtPRValue);
            this.Controls.Add(this.rampGrid);
            this.Name = "RampTable";
            ((System.ComponentModel.ISupportInitialize)(this.rampGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
