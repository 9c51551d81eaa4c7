using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;

namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// Shows text formatted with Rtf.
    /// see http://support.microsoft.com/default.aspx?scid=kb;en-us;812425
    /// </summary>
    public class DisplayRtf : Form
    {
        #region Private Fields
        /// <summary>
        /// Shared instance behind the owner-based Start overloads. It is set to null when it closes
        /// or is disposed, so the next Start builds a new one.
        /// </summary>
        private static DisplayRtf s_instance = null;
        /// <summary>
        /// Bounds of the last closed shared window. While this is Empty, the designer size and
        /// manual start position apply.
        /// </summary>
        private static Rectangle s_bounds = System.Drawing.Rectangle.Empty;

        /// <summary>
        /// True only for the shared instance. Only then do closing and disposing reset s_instance
        /// and record the bounds.
        /// </summary>
        private bool m_bStatic;
        /// <summary>
        /// Control whose visibility decides when the window first shows. It is set back to null
        /// once the window has been shown.
        /// </summary>
        private System.Windows.Forms.Control m_owner;

        private System.ComponentModel.IContainer components;
        private RichTextBox txtDisplayRtf;
        private Timer tmrStartup;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem copyToolStripMenuItem;
        #endregion

        #region Start Instance

        /// <summary>
        /// Start a non-modal instance with default "DisplayLines" title.
        /// </summary>
        /// <param name="owner">The owning parent of this window.</param>
        /// <returns></returns>
        public static DisplayRtf Start(IWin32Window owner)
        {
            // Passes supressShow false, so a newly created window shows at once. If an instance
            // already exists, it is returned as is and the title is ignored.
            return DisplayRtf.Start(owner, string.Empty, false, false);
        }

        /// <summary>
        /// Start a non-modal instance with default title, and store width/placement.
        /// </summary>
        /// <param name="owner">Parent of this window, used to pop this form up on that screen.</param>
        /// <returns></returns>
        public static DisplayRtf Start(System.Windows.Forms.Control owner)
        {
            // Unlike the IWin32Window overloads, this one waits to show the window until the owner
            // is visible.
            return DisplayRtf.Start(owner, string.Empty, false);
        }

        /// <summary>
        /// Start a non-modal instance with specified title.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="title">Caption for the window.</param>
        /// <returns></returns>
        public static DisplayRtf Start(IWin32Window owner, string title)
        {
            return DisplayRtf.Start(owner, title, false, false);
        }

        /// <summary>
        /// Start a non-modal instance with specified title, and store width/placement.
        /// </summary>
        /// <param name="owner">Parent of this window, used to pop this form up on that screen.</param>
        /// <param name="title">Caption for the window.</param>
        /// <returns></returns>
        public static DisplayRtf Start(System.Windows.Forms.Control owner, string title)
        {
            return DisplayRtf.Start(owner, title, false);
        }

        /// <summary>
        /// Start a non-modal instance with specified title, shown once the owner is visible, and store width/placement.
        /// </summary>
        /// <param name="owner">Parent of this window, used to pop this form up on that screen.</param>
        /// <param name="title">Caption for the window</param>
        /// <param name="supressClear">Don't hook the double-click handler of the display.</param>
        /// <returns></returns>
        public static DisplayRtf Start(System.Windows.Forms.Control owner, string title, bool supressClear)
        {
            if (DisplayRtf.s_instance == null)
            {
                // Created hidden with no owner, because showing is left to tmrStartup_Tick.
                DisplayRtf.Start(null, title, supressClear, true);   // static window without size/position
            }
            // The handler detaches itself once it has shown the window.
            s_instance.tmrStartup.Tick += new EventHandler(s_instance.tmrStartup_Tick);
            s_instance.m_owner = owner;
            // Hidden first so the tick can call Show(m_owner) on a reused instance.
            s_instance.Visible = false;
            // Also wipes the double-click hint that creation may have just written.
            s_instance.ClearDisplay();
            // Checks right away, so an owner that is already visible gets the window without
            // waiting one 1000 ms interval.
            s_instance.tmrStartup_Tick(null, null);
            return s_instance;
        }

        /// <summary>
        /// Handle showing after owning windows is visible.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmrStartup_Tick(object sender, EventArgs e)
        {
            // Stop polling. The timer is turned back on below only while the owner is still
            // hidden.
            this.tmrStartup.Enabled = false;
            // With no owner there is nothing to wait for, and the timer stays off.
            if (m_owner == null)
            {
                return;
            }

            if (m_owner.Visible)
            {
                this.tmrStartup.Tick -= new EventHandler(tmrStartup_Tick);
                s_instance.Show(m_owner);
                s_instance.BringToFront();
                // After this, further ticks and ShowDisplay do nothing.
                this.m_owner = null;
            }
            else
            {
                // Check again after the 1000 ms interval set in InitializeComponent.
                this.tmrStartup.Enabled = true;
            }
        }

        /// <summary>
        /// Start a non-modal instance with specified title, and store width/placement.
        /// </summary>
        /// <param name="owner">Parent of this window, used to pop this form up on that screen.</param>
        /// <param name="title">Caption for the window</param>
        /// <param name="supressClear">Don't hook the double-click handler of the display.</param>
        /// <param name="supressShow">Don't show the window yet.</param>
        /// <returns></returns>
        public static DisplayRtf Start(IWin32Window owner, string title, bool supressClear, bool supressShow)
        {
            // An existing instance is returned unchanged, and the title and flags are ignored.
            if (DisplayRtf.s_instance == null)
            {
                DisplayRtf.s_instance = new DisplayRtf(String.Empty, title);

                if (s_bounds != Rectangle.Empty)
                {
                    s_instance.Bounds = DisplayRtf.s_bounds;
                }

                s_instance.m_bStatic = true;
                // Records the bounds and releases the shared instance when the window closes.
                s_instance.FormClosing += new FormClosingEventHandler(s_instance.OnFormClosing);
                s_instance.txtDisplayRtf.Font = new Font("Courier New", 9);

                if (!supressShow)
                {
                    DisplayRtf.s_instance.Show(owner);
                }

                // With supressClear false, a double-click replaces all text with the hint, and the
                // hint is written once now.
                if (!supressClear)
                {
                    s_instance.txtDisplayRtf.DoubleClick += new EventHandler(s_instance.txtDisplayRtf_DoubleClick);
                    s_instance.txtDisplayRtf_DoubleClick(s_instance.txtDisplayRtf, EventArgs.Empty); 
                }
            }
            return DisplayRtf.s_instance;
        }
        #endregion

        /// <summary>
        /// Store off the location and bounds to keep the same size/location.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Modal windows from Start(text) leave the statics untouched.
            if (m_bStatic)  // if this is the static instance
            {
                DisplayRtf.s_bounds = this.Bounds;      // save the bounds size
                DisplayRtf.s_instance = null;
            }
        }

        /// <summary>
        /// Show the double-click hint in the display.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void txtDisplayRtf_DoubleClick(object sender, EventArgs e)
        {
            ((TextBoxBase)sender).Text = "Double-Click to Clear";
        }

        #region Start Child
        /// <summary>
        /// Used by the console application to get the message pump back.
        /// </summary>
        /// <param name="text"></param>
        public static void Start(string text)
        {
            // Opens a modal window that is separate from the shared instance.
            Start(text, String.Empty);
        }

        /// <summary>
        /// Used by the console application to get the message pump back.
        /// </summary>
        /// <param name="text"></param>
        public static void Start(string text, string title)
        {
            // ShowDialog blocks until the window closes. A modal form is not disposed on close,
            // hence the using block.
            using (DisplayRtf d = new DisplayRtf(text, title))
            {
                d.ShowDialog();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Private, so instances come only from the Start overloads.
        /// </summary>
        private DisplayRtf()
        {
            InitializeComponent();

            // Replaces the designer placeholder labels with localized ones.
            this.selectAllToolStripMenuItem.Text = i18N.SELECT_ALL;
            this.copyToolStripMenuItem.Text = i18N.COPY;
        }

        private DisplayRtf(string text, string title)
            : this()
        {
            this.txtDisplayRtf.Rtf = @"{\rtf1 " + text + "}";
            // A null or empty title keeps the designer caption "DisplayLines".
            if (!String.IsNullOrEmpty(title))
            {
                this.Text = title;
            }
        }

        /// <summary>
        /// Add text to the edit control in non-modal mode.
        /// </summary>
        /// <param name="line">The text containing rtf commands.</param>
        public void AddLine(string line)
        {
            // A newline goes only between lines. Adding "a" then "b" gives "a" + NewLine + "b",
            // with no leading blank line.
            if (this.txtDisplayRtf.Text.Length > 0)
            {
                this.txtDisplayRtf.AppendText(System.Environment.NewLine);
            }
            // The line is read as rich text, so its formatting commands are applied.
            this.txtDisplayRtf.Select(this.txtDisplayRtf.TextLength, 0);
            this.txtDisplayRtf.SelectedRtf = @"{\rtf1 " + line + "}";
            // Keeps the newest line in view.
            this.txtDisplayRtf.ScrollToCaret();
        }

        public void SetFont(Font font)
        {
            txtDisplayRtf.Font = font;
        }

        /// <summary>
        /// Bring the form to the front for example when we are done.
        /// </summary>
        public void ShowDisplay()
        {
            // m_owner is null once the deferred show has happened, so this only acts while that
            // show is still pending. Clearing it here stops the tick from showing it again.
            if (this.m_owner != null)
            {
                DisplayRtf.s_instance.Show(this.m_owner);
                this.m_owner = null;
            }
        }

        /// <summary>
        /// Get the tabs on the window.
        /// </summary>
        /// <returns></returns>
        public int[] GetTabs()
        {
            // SelectionTabs applies to the current selection or insertion point, not to the whole
            // text.
            return this.txtDisplayRtf.SelectionTabs;
        }

        /// <summary>
        /// Set the tabs on the window.
        /// </summary>
        /// <param name="tabs"></param>
        public void SetTabs(int[] tabs)
        {
            this.txtDisplayRtf.SelectionTabs = tabs;
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.txtDisplayRtf.SelectAll();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.txtDisplayRtf.Copy();
        }

        /// <summary>
        /// Clears both the shared instance and this one. When called from Start they are the same
        /// object.
        /// </summary>
        private void ClearDisplay()
        {
            if (s_instance != null)
            {
                s_instance.txtDisplayRtf.Text = String.Empty;
            }
            this.txtDisplayRtf.Text = String.Empty;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Dropping the shared reference on dispose keeps Start from handing out a disposed
            // form.
            if (disposing && this.m_bStatic)
            {
                DisplayRtf.s_instance = null;
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtDisplayRtf = new System.Windows.Forms.RichTextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrStartup = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtDisplayRtf
            // 
            this.txtDisplayRtf.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplayRtf.ContextMenuStrip = this.contextMenuStrip1;
            this.txtDisplayRtf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDisplayRtf.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDisplayRtf.Location = new System.Drawing.Point(5, 5);
            this.txtDisplayRtf.Name = "txtDisplayRtf";
            this.txtDisplayRtf.ReadOnly = true;
            this.txtDisplayRtf.Size = new System.Drawing.Size(830, 426);
            this.txtDisplayRtf.TabIndex = 0;
            this.txtDisplayRtf.Text = "";
            this.txtDisplayRtf.WordWrap = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllToolStripMenuItem,
            this.toolStripSeparator1,
            this.copyToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(118, 54);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.selectAllToolStripMenuItem.Text = "SELECT ALL";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(114, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.copyToolStripMenuItem.Text = "COPY";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // tmrStartup
            // 
            this.tmrStartup.Interval = 1000;
            // 
            // DisplayRtf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 436);
            this.Controls.Add(this.txtDisplayRtf);
            this.Name = "DisplayRtf";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "DisplayLines";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
