/*
 * Hosts the VaporCalc control in a plain form that is sized to the control and run as the
 * application's main window. The calculator is marked as not stand-alone and is given the method's
 * injection volume, inlet temperature and inlet pressure, with psi set as the pressure unit. It is
 * also given a list of three liners. The selected GCLiner repeats the part number and volume of
 * the first entry in that list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.Analytical.AgGCDB;
using Agilent.Analytical.UIShared;
using GC_Calculator_Tools;

namespace VaporCalcHost
{
    /// <summary>
    /// A host application's part: VaporCalc with its add/remove/restore panel, given the
    /// method's values and the liners of the GC database.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            VaporCalc calc = new VaporCalc();
            calc.IsStandAlone = false;
            calc.PressureUnits = Units.EPressureUnits.PSI;
            calc.InjectionVolume = 1.0;
            calc.InletTemperature = 250;
            calc.InletPressure = 15;
            calc.LinerList = new List<Liner> {
                new Liner { PartNumber = "L-1001", Description = "Splitless, single taper", Volume = 900 },
                new Liner { PartNumber = "L-1002", Description = "Split, straight", Volume = 990 },
                new Liner { PartNumber = "L-1003", Description = "Direct, 2 mm ID", Volume = 250 } };
            calc.GCLiner = new VaporCalc.Liner("L-1001", 900);

            Form form = new Form();
            form.Text = "Vapor Volume Calculator (hosted)";
            form.ClientSize = calc.Size;
            form.Controls.Add(calc);
            Application.Run(form);
        }
    }
}
