// Stand-in for DevExpress.XtraEditors.PanelControl, a commercial control library that no
// registry here serves. A plain Panel with only the members VaporCalc.Designer.cs calls:
// Appearance colours (applied when their Use* option is set) and LookAndFeel flags.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            Appearance = new AppearanceObject();
            LookAndFeel = new LookAndFeelSettings();
        }

        public AppearanceObject Appearance { get; private set; }

        public LookAndFeelSettings LookAndFeel { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ApplyAppearance();
        }

        private void ApplyAppearance()
        {
            if (Appearance.Options.UseBackColor)
                BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor)
                ForeColor = Appearance.ForeColor;
        }
    }

    public class AppearanceObject
    {
        public AppearanceObject()
        {
            Options = new AppearanceOptions();
        }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public AppearanceOptions Options { get; private set; }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }

        public bool UseForeColor { get; set; }
    }

    public class LookAndFeelSettings
    {
        public bool UseDefaultLookAndFeel { get; set; }

        public bool UseWindowsXPTheme { get; set; }
    }
}
