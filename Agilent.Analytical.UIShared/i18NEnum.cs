/*
 * Maps enum values to display strings held in a ResourceManager and wraps values so list controls
 * show those strings. i18NEnum<TEnum> does the lookup, with a redirect scheme for keys.
 * WrapEnum<TEnum> keeps one shared i18NEnum per enum type. ToString creates that localizer lazily
 * if SetLocalizer was never called. Its LoadList, GetItem and RemoveItem helpers fill and search
 * IList item collections with wrapper objects. Pneumatics is a plain value struct with one static
 * calculation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using System.Collections;

namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// TEnum has no constraint, so the enum requirement is checked at run time in the constructor,
    /// which throws TypeInitializationException for any other type.
    /// </summary>
    public class i18NEnum<TEnum>
    {
        ResourceManager rm;

        public i18NEnum(ResourceManager rm)
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new TypeInitializationException("i18NEnum<> only uses an enum type!", null);
            }
            this.rm = rm;
        }
        public i18NEnum()
            : this(i18N.ResourceManager)
        {
            
        }

        /// <summary>
        /// A non-empty lookup of the value's name is returned as is. A result of "_" redirects to a
        /// key prefixed with the enum type name. If that key is missing or empty, one more try uses
        /// "_" plus the name. For enum Color and value Red: "Red" gives "_", so "Color_Red" is
        /// tried, then "_Red", and if both are empty "&lt;_Red&gt;" is returned. A plainly missing
        /// key yields "&lt;Red&gt;". GetString without a culture uses the current UI culture, not
        /// i18N.Culture.
        /// </summary>
        public string Display(TEnum arg)
        {
            string argString = arg.ToString();
            string retVal = String.Empty;
            bool rejumper = false;
            while (true)
            {
                retVal = this.rm.GetString(argString);
                if (retVal == null || (retVal.Length <= 0))
                {
                    if (rejumper)
                    {
                        rejumper = false;
                        argString = "_" + arg.ToString();
                    }
                    else
                    {
                        retVal = "<" + argString + ">";
                        break;
                    }
                }
                else
                    if (retVal == "_")
                    {
                        argString = typeof(TEnum).Name + "_" + argString;
                        rejumper = true;
                    }
                    else
                        break;
            }
            return (retVal);
        }

        /// <summary>
        /// Compares arg case-insensitively with each value's localized text, in Enum.GetValues
        /// order, and returns the first hit. If none matches, the result is default(TEnum), which
        /// cannot be told apart from a real match on the zero value. A null arg throws
        /// NullReferenceException.
        /// </summary>
        public TEnum Match(string arg)
        {
            TEnum[] values = (TEnum[])(Enum.GetValues(typeof(TEnum)));
            foreach (TEnum val in values)
            {
                if (arg.Equals(this.Display(val), StringComparison.OrdinalIgnoreCase))
                {
                    return (val);
                }
            }
            return (default(TEnum));
        }
    }

    public class WrapEnum<TEnum>
    {
        /// <summary>
        /// Static in a generic class, so each enum type has its own localizer. It stays null until
        /// SetLocalizer or the first ToString; a null ResourceManager falls back to the i18N
        /// resources.
        /// </summary>
        private static i18NEnum<TEnum> TEnumLocal;
        public TEnum Value;

        public static void SetLocalizer(ResourceManager rm)
        {
            if (rm == null)
            {
                WrapEnum<TEnum>.SetLocalizer();
            }
            else
            {
                WrapEnum<TEnum>.TEnumLocal = new i18NEnum<TEnum>(rm);
            }
        }
        public static void SetLocalizer()
        {
            WrapEnum<TEnum>.TEnumLocal = new i18NEnum<TEnum>();
        }
        // Complements ToString as displayed in a DGV cell, and in a DGV combo drop-down.
        public string Display { get { return (this.ToString()); } }

        public WrapEnum(TEnum Value)
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new TypeInitializationException("WrapEnum<> only uses an enum type!", null);
            }
            this.Value = Value;
        }

        public WrapEnum()
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new TypeInitializationException("WrapEnum<> only uses an enum type!", null);
            }
            // Takes the first value Enum.GetValues returns, which is ordered by the unsigned
            // magnitude of the underlying value. An enum with no members throws
            // IndexOutOfRangeException here.
            this.Value = (TEnum)Enum.GetValues(typeof(TEnum)).GetValue(0);
        }

        public override string ToString()
        {
            if (WrapEnum<TEnum>.TEnumLocal == null) WrapEnum<TEnum>.SetLocalizer();
            return (WrapEnum<TEnum>.TEnumLocal.Display(this.Value));
        }

        public static void LoadList(DataGridViewComboBoxColumn dgvColumnCombo)
        {
            WrapEnum<TEnum>.SetupDGVComboBox(dgvColumnCombo);
            WrapEnum<TEnum>.LoadList(dgvColumnCombo.Items);
        }

        public static void LoadList(DataGridViewComboBoxColumn dgvColumnCombo, TEnum arg)
        {
            // Grid setup runs only while the list is empty, so repeated calls each append one item
            // without resetting the bindings.
            if (dgvColumnCombo.Items.Count <= 0) WrapEnum<TEnum>.SetupDGVComboBox(dgvColumnCombo);
            WrapEnum<TEnum>.LoadList(dgvColumnCombo.Items, arg);
        }

        private static void SetupDGVComboBox(DataGridViewComboBoxColumn dgvColumnCombo)
        {
            dgvColumnCombo.DisplayMember = "Display";
            dgvColumnCombo.ValueType = typeof(WrapEnum<TEnum>);
            dgvColumnCombo.ValueMember = "Value";
        }

        public static void LoadList(DataGridViewComboBoxCell dgvCellCombo)
        {
            WrapEnum<TEnum>.SetupDGVComboBox(dgvCellCombo);
            WrapEnum<TEnum>.LoadList(dgvCellCombo.Items);
        }

        public static void LoadList(DataGridViewComboBoxCell dgvCellCombo, TEnum arg)
        {
            if (dgvCellCombo.Items.Count <= 0) WrapEnum<TEnum>.SetupDGVComboBox(dgvCellCombo);
            WrapEnum<TEnum>.LoadList(dgvCellCombo.Items, arg);
        }

        private static void SetupDGVComboBox(DataGridViewComboBoxCell dgvCellCombo)
        {
            dgvCellCombo.DisplayMember = "Display";
            dgvCellCombo.ValueType = typeof(WrapEnum<TEnum>);
            dgvCellCombo.ValueMember = "Value";
        }


        public static void LoadList(ComboBox cbo)
        {
            WrapEnum<TEnum>.LoadList(cbo.Items);
        }
        public static void LoadList(ComboBox cbo, TEnum arg)
        {
            WrapEnum<TEnum>.LoadList(cbo.Items, arg);
        }

        public static void LoadList(IList ilist)
        {   
            // Clearing first leaves exactly one wrapper per enum value, in Enum.GetValues order.
            ilist.Clear();
            foreach (TEnum arg in Enum.GetValues(typeof(TEnum)))
            {
                WrapEnum<TEnum>.LoadList(ilist, arg);
            }
        }

        public static void LoadList(IList ilist, TEnum arg)
        {
            ilist.Add(new WrapEnum<TEnum>(arg));
        }

        public static WrapEnum<TEnum> GetItem(IList ilist, TEnum arg)
        {
            foreach (WrapEnum<TEnum> item in ilist)
            {
                if (item.Value.Equals(arg))
                {
                    return (item);
                }
            }
            return (null);
        }
        public static WrapEnum<TEnum> GetItem(IList ilist, string arg)
        {
            if (arg == null) return (null);
            foreach (WrapEnum<TEnum> item in ilist)
            {
                // Matches the localized text exactly and case-sensitively, unlike i18NEnum.Match,
                // and returns null when nothing matches.
                if (item.Display == arg)
                {
                    return (item);
                }
            }
            return (null);
        }

        public static void RemoveItem(IList ilist, TEnum arg)
        {
            foreach (WrapEnum<TEnum> item in ilist)
            {
                if (item.Value.Equals(arg))
                {
                    // Only the first match is removed, and the break ends the loop before the
                    // enumerator of the changed list is advanced.
                    ilist.Remove(item);
                    break;
                }
            }
        }

        public static void RemoveItem(IList ilist, string arg)
        {
            if (arg == null) return;
            foreach (WrapEnum<TEnum> item in ilist)
            {
                if (item.Display == arg)
                {
                    ilist.Remove(item);
                    break;
                }
            }
        }

    }

    public struct Pneumatics
    {
        public bool Valid;
        public GasType gas;
        public double Pin;
        public double Pout;
        public double Flow;
        public double Velocity;
        public double Temperature;
        public double time;
        public double Holdup;
        public static double HoldupVelocity(double value, double length)
        {
            // Example: value 50 and length 30 give 30 / (0.6 * 50) = 1. The sign of value is
            // dropped. Value 0 gives infinity (NaN if length is also 0), because this is double
            // division.
            return (length / Math.Abs(.6 * value));
        }
    }

}
