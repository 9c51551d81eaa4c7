using System;
using System.Windows.Forms;

namespace GC_Calculator_Tools
{
    static class Program
    {
        /// <summary>
        /// Starts the vapor volume calculator in its stand-alone format.
        /// </summary>
        [STAThread]
        static void Main()
        {
            VaporCalc calc = new VaporCalc();
            calc.IsStandAlone = true;
            Form form = new Form();
            form.Text = "Vapor Volume Calculator";
            form.ClientSize = calc.Size;
            form.Controls.Add(calc);
            Application.Run(form);
        }
    }
}
