using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;

namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// A MessageBox with variable buttons, supports standard button-behavior like Enter and Esc.
    /// </summary>
    public class DialogBox : Form
    {
        private PictureBox picIcon;
        private Panel btnpanel;
        private RichTextBox rtbMessage;

        /// <summary>
        /// Stays -1 unless a button is clicked.
        /// </summary>
        private int m_return = -1;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Private default DialogBox constructor: private.
        /// </summary>
        private DialogBox()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Focuses the default button on every activation so Enter presses it.
            Activated += new EventHandler(DialogBox_Activated);
        }

        private void DialogBox_Activated(object sender, EventArgs e)
        {
            Button b = AcceptButton as Button;
            if (b != null)
            {
                b.Focus();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogBox));
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.btnpanel = new System.Windows.Forms.Panel();
            this.rtbMessage = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.Image = ((System.Drawing.Image)(resources.GetObject("picIcon.Image")));
            this.picIcon.Location = new System.Drawing.Point(12, 12);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(36, 36);
            this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picIcon.TabIndex = 1;
            this.picIcon.TabStop = false;
            // 
            // btnpanel
            // 
            this.btnpanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnpanel.Location = new System.Drawing.Point(0, 124);
            this.btnpanel.Name = "btnpanel";
            this.btnpanel.Size = new System.Drawing.Size(292, 40);
            this.btnpanel.TabIndex = 1;
            // 
            // rtbMessage
            // 
            this.rtbMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbMessage.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtbMessage.Location = new System.Drawing.Point(62, 12);
            this.rtbMessage.Name = "rtbMessage";
            this.rtbMessage.ReadOnly = true;
            this.rtbMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtbMessage.ShortcutsEnabled = false;
            this.rtbMessage.Size = new System.Drawing.Size(209, 96);
            this.rtbMessage.TabIndex = 0;
            this.rtbMessage.TabStop = false;
            this.rtbMessage.Text = "";
            // 
            // DialogBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 164);
            this.ControlBox = false;
            this.Controls.Add(this.rtbMessage);
            this.Controls.Add(this.btnpanel);
            this.Controls.Add(this.picIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DialogBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DialogBox";
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region public static Method Show

        /// <summary>
        /// Displays a variable message to the user, with variable captions of buttons, and a default behavior.
        /// This will return the index of the button the user clicks, which is the same tab index as it appears on the form.
        /// </summary>
        /// <param name="text">A string containing the text of interest.</param>
        /// <param name="caption">The caption around the window.</param>
        /// <param name="buttonText">An array of strings containing labels for the buttons.</param>
        /// <param name="defaultButton">An index indicating the button pressed by default with Enter.</param>
        /// <returns>An integer indicating the user response. -1 indicates failure to answer properly.</returns>
        public static int Show(string text, string caption, string[] buttonText, int defaultButton)
        {
            int retVal = -1;
            using (DialogBox m = new DialogBox())
            {
                m.Text = caption;

                // A null or empty list becomes a single "OK" button.
                if (buttonText == null || buttonText.Length == 0)
                {
                    buttonText = new string[] { "OK" };
                }
                Button b = null;
                Button[] buttons = new Button[buttonText.Length];
                int iWidth = 0;
                for (int i = 0; i < buttonText.Length; i++)
                {
                    b = new Button();
                    buttons[i] = b;


                    // The unsized default width is the minimum, so no button ends up narrower than
                    // that.
                    if (i == 0)
                    {
                        iWidth = b.Width;
                    }


                    b.Text = buttonText[i];
                    // AutoSize fits the width to the text once the button is added to the panel.
                    b.AutoSize = true;
                    m.btnpanel.Controls.Add(b);
                    b.Top = 0;

                    iWidth = Math.Max(iWidth, b.Width);
                    // TabIndex doubles as the return value, so it must equal the index in
                    // buttonText.
                    b.TabIndex = i;
                    b.Click += new EventHandler(m.btn_Click);
                    // A defaultButton outside 0 to Length-1 leaves no AcceptButton.
                    if (i == defaultButton)
                    {
                        m.AcceptButton = b;
                    }
                }

                for (int i = 0; i < buttonText.Length; i++)
                {
                    b = buttons[i];
                    b.AutoSize = false;
                    b.Width = iWidth;

                    // With 75-pixel buttons, button 2 sits at 20 + 2 * 85 = 190.
                    b.Left = 20 + i * (10 + iWidth);
                }

                // Keeps the original right margin when the form widens.
                int iOff = m.Width - m.rtbMessage.Right;
                // The form only grows. Three 75-pixel buttons need 3 * 85 + 30 = 285.
                m.Width = Math.Max(
                    m.Width,
                    buttonText.Length * (10 + iWidth) + 30
                );

                m.rtbMessage.Width = m.Width - m.rtbMessage.Left - iOff;
                m.rtbMessage.Text = text;

                // The position of the last character gives the wrapped text height. Two extra
                // lines of room are added.
                Point p = m.rtbMessage.GetPositionFromCharIndex(text.Length - 1);
                m.rtbMessage.Height = p.Y + 2 * m.rtbMessage.PreferredHeight;

                Size newSize = m.ClientSize;


                // The taller of the icon and the message, plus one line of spacing, plus the
                // button panel.
                newSize.Height = Math.Max(
                    m.picIcon.Bottom,
                    m.rtbMessage.Bottom) + m.rtbMessage.PreferredHeight
                    + m.btnpanel.Height;
                m.ClientSize = newSize;

                m.ShowDialog();
                // Read before the using block disposes the form.
                retVal = m.m_return;
            }
            return (retVal);
        }

        #endregion

        private void btn_Click(object sender, EventArgs e)
        {
            m_return = ((Control)sender).TabIndex;
            Close();
        }
    }

}
