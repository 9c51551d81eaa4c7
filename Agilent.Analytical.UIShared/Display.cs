/*
 * Shows text in a read-only, non-wrapping text box window, in one of two modes. In the shared
 * mode, a single window is kept in s_instance by the Start overloads that take an owner, and lines
 * are added to it with AddLine. When it closes, the reference is cleared and its bounds are saved
 * in s_bounds so the next Start reopens it in the same place. The Start(Control, ...) path creates
 * the window hidden and polls with a 1000 ms timer until the owner is visible, or until
 * ShowDisplay is called. The Start(string, ...) overloads instead show a separate modal window
 * each time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// Summary description for DisplayLines.
    /// </summary>
    public class Display : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtDisplay;
        private System.Windows.Forms.Timer tmrStartup;
        /// <summary>
        /// The single shared window returned by every owner-taking Start overload; Dispose and
        /// FormClosing set it back to null, so the next Start builds a fresh one.
        /// </summary>
        private static Display s_instance = null;
        /// <summary>
        /// Bounds of the last shared window at close; stays Rectangle.Empty until the first close,
        /// after which each new shared window takes this size and position.
        /// </summary>
        private static Rectangle s_bounds = Rectangle.Empty;
        /// <summary>
        /// True only for the shared window, so that closing or disposing a modal window from
        /// Start(string, ...) never clears s_instance.
        /// </summary>
        private bool m_bStatic = false;   // we live and die on our own
        /// <summary>
        /// Owner waiting for the deferred show; it is set to null once the window is shown, so the
        /// timer and ShowDisplay cannot show it a second time.
        /// </summary>
        private Control m_owner;

        protected override void Dispose(bool disposing)
        {
            // Only the shared window clears the static reference; modal instances leave it
            // untouched.
            if (disposing && m_bStatic)
            {
                s_instance = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtDisplay = new System.Windows.Forms.TextBox();
            this.tmrStartup = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // txtDisplay
            // 
            this.txtDisplay.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDisplay.Location = new System.Drawing.Point(5, 5);
            this.txtDisplay.Multiline = true;
            this.txtDisplay.Name = "txtDisplay";
            this.txtDisplay.ReadOnly = true;
            this.txtDisplay.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDisplay.Size = new System.Drawing.Size(735, 426);
            this.txtDisplay.TabIndex = 0;
            this.txtDisplay.WordWrap = false;
            // 
            // tmrStartup
            // 
            this.tmrStartup.Interval = 1000;
            // 
            // Display
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(745, 436);
            this.Controls.Add(this.txtDisplay);
            this.Name = "Display";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "DisplayLines";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public static Display Start(IWin32Window owner)
        {
            return Start(owner, string.Empty, false, false);
        }

        public static Display Start(Control owner)
        {
            return Start(owner, string.Empty, false);
        }

        public static Display Start(IWin32Window owner, string title)
        {
            return Start(owner, title, false, false);
        }

        public static Display Start(Control owner, string title)
        {
            return Start(owner, title, false);
        }

        /// <summary>
        /// Creates the window hidden and shows it owned by the owner once that owner is visible,
        /// either at once or on a later 1000 ms tick. If a shared window already exists, it is
        /// returned as it is and title, supressClear and owner are all ignored.
        /// </summary>
        public static Display Start(Control owner, string title, bool supressClear)
        {
            if (s_instance == null)
            {
                // supressShow is passed as true so the window is not shown before its owner is on
                // screen.
                Start(null, title, supressClear, true);
                // do the first paint on the app TIL so it doesn't chase us
                s_instance.tmrStartup.Tick += s_instance.tmrStartup_Tick;
                s_instance.m_owner = owner;
                // Runs the first check at once; if the owner is already visible the window appears
                // now and the timer is never started.
                s_instance.tmrStartup_Tick(null, null);
            }
            return s_instance;
        }

        private void tmrStartup_Tick(object sender, EventArgs e)
        {
            // Disabled on entry so each tick makes one check; the else branch re-arms it only
            // while the owner is still hidden.
            tmrStartup.Enabled = false;

            // we get more than one tick if our owner is invisible, so keep futzing
            if (s_instance.Visible)
            {
                return;
            }
            if (m_owner == null)
            {
                return;
            }
            if (m_owner.Visible)
            {
                // Unhooked before showing so that no later timer start repeats the check.
                tmrStartup.Tick -= tmrStartup_Tick;
                s_instance.Show(m_owner);
                m_owner = null;
            }
            else
            {
                // get next event
                tmrStartup.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the shared window once, restoring saved bounds and a fixed-pitch font, and shows
        /// it unless supressShow is set; later calls return the existing window and ignore all
        /// arguments.
        /// </summary>
        public static Display Start(IWin32Window owner, string title, bool supressClear, bool supressShow)
        {
            if (s_instance == null)
            {
                s_instance = new Display(string.Empty, title);
                if (s_bounds != Rectangle.Empty)
                {
                    s_instance.Bounds = s_bounds;
                }
                s_instance.m_bStatic = true;
                s_instance.FormClosing += s_instance.OnFormClosing;
                s_instance.txtDisplay.Font = new Font("Courier New", 9F);
                if (!supressShow)
                {
                    s_instance.Show(owner);
                }
                // Unless suppressed, the box starts with the clear prompt, and each double-click
                // replaces the whole text with that prompt again.
                if (!supressClear)
                {
                    s_instance.txtDisplay_DoubleClick(s_instance.txtDisplay, EventArgs.Empty);
                    s_instance.txtDisplay.DoubleClick += s_instance.txtDisplay_DoubleClick;
                }
            }
            return s_instance;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bStatic)
            {
                // Saved so the next shared window opens where this one closed.
                s_bounds = Bounds;
                s_instance = null;
            }
        }

        private void txtDisplay_DoubleClick(object sender, EventArgs e)
        {
            ((TextBox)sender).Text = "Double-Click to Clear";
        }

        public static void Start(string text)
        {
            Start(text, string.Empty);
        }

        /// <summary>
        /// Each call shows its own modal window and disposes it after closing; the shared instance
        /// is not involved.
        /// </summary>
        public static void Start(string text, string title)
        {
            using (Display dl = new Display(text, title))
            {
                dl.ShowDialog();
            }
        }

        private Display()
        {
            InitializeComponent();
        }

        private Display(string text, string title)
            : this()
        {
            txtDisplay.Text = text;
            if (!string.IsNullOrEmpty(title))
            {
                Text = title;
            }
        }

        /// <summary>
        /// Adds a newline only when text already exists, so the first line has no blank line above
        /// it; ScrollToCaret then keeps the newest line in view.
        /// </summary>
        public void AddLine(string line)
        {
            if (txtDisplay.Text.Length > 0)
            {
                txtDisplay.AppendText(Environment.NewLine);
            }
            txtDisplay.AppendText(line);
            txtDisplay.ScrollToCaret();
        }

        public void SetFont(Font font)
        {
            txtDisplay.Font = font;
        }

        public void ShowDisplay()
        {
            // This only has an effect between Start(Control, ...) and the first time the timer
            // or this call shows the window.
            if (m_owner != null)
            {
                s_instance.Show(m_owner);
                m_owner = null;
            }
        }
    }
}
