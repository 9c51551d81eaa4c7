/*
 * Collects static helpers for WinForms controls, object comparison, parsing, app settings and XML.
 * Most of the file compares two objects by walking them recursively, with AreEqual, IsEmptyObject
 * and ShowObject calling one another. Values are checked as simple values, strings or collections;
 * any other object is compared through its public instance fields and properties found by
 * reflection, skipping members marked XmlIgnore and indexers. The explanation overload of AreEqual
 * turns every difference into a line prefixed with its member path, using ShowObject to print
 * values. The config helpers read appSettings from a .config file found from an assembly's
 * location. They fall back to a default value on any failure.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Agilent.Analytical.UIShared
{
    public static class Utility
    {
        /// <summary>
        /// Both AreEqual overloads call this for enum values. It starts as CompareEnums, which uses
        /// boxed Equals, and because it is a public field it can be reassigned.
        /// </summary>
        public static ObjComparer EnumComparer = new ObjComparer(CompareEnums);

        #region FixForControlParentHostedPanels
        //
        // From: http://social.msdn.microsoft.com/forums/en-us/wpf/thread/6fef218c-ff99-403f-8da0-617c25a158bc
        //
        private const uint GWL_EXSTYLE = 0xFFFFFFEC; //-20
        private const uint WS_EX_CONTROLPARENT = 0x00010000;
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        static extern uint GetWindowLong(IntPtr hWnd, uint nIndex);
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        static extern uint SetWindowLong(IntPtr hWnd, uint nIndex, uint nValue);

        public static void FixControlMessageHandling(Control ctrl)
        {
            // ORs the flag into the existing extended style so that other style bits are kept;
            // reading ctrl.Handle creates the window handle if it does not exist yet.
            SetWindowLong(ctrl.Handle, GWL_EXSTYLE, WS_EX_CONTROLPARENT | GetWindowLong(ctrl.Handle, GWL_EXSTYLE));
        }
        #endregion

        /// <summary>
        /// Sizes the grid so that it ends two pixels below its last row. Nothing changes when there
        /// are no rows, or when the last row is not displayed, since its rectangle bottom is then
        /// 0.
        /// </summary>
        public static void RollupDGV(DataGridView dgv)
        {
            if (dgv.RowCount <= 0)
            {
                return;
            }

            Rectangle rLastRow = dgv.GetRowDisplayRectangle(dgv.RowCount - 1, false);
            if (rLastRow.Bottom > 0)
            {
                // MinimumSize is lowered or raised first; otherwise a larger old minimum would
                // clamp the new Height.
                dgv.MinimumSize = new Size(dgv.MinimumSize.Width, rLastRow.Bottom + 2);
                dgv.Height = rLastRow.Bottom + 2;
            }
        }

        /// <summary>
        /// Looks only at rb's direct siblings under its parent and returns the checked one, which
        /// may be rb itself; it returns null for a null rb, a parentless rb or a group with nothing
        /// checked.
        /// </summary>
        public static RadioButton SelectedRadioButton(RadioButton rb)
        {
            if (rb == null)
            {
                return rb;
            }
            return SelectedRadioButton(rb.Parent);
        }

        public static RadioButton SelectedRadioButton(Control container)
        {
            if (container != null && container.Controls != null)
            {
                // Only direct children are searched, so radio buttons nested in an inner panel are
                // not found.
                foreach (Control ctl in container.Controls)
                {
                    RadioButton radioButton = ctl as RadioButton;
                    if (radioButton != null && radioButton.Checked)
                    {
                        return radioButton;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Public instance members, used both to find fields and properties and to read their
        /// values through InvokeMember.
        /// </summary>
        static BindingFlags m_look = BindingFlags.Public |
                            BindingFlags.Instance |
                            BindingFlags.GetField |
                            BindingFlags.GetProperty;

        public static bool AreEqual(object o1, object o2)
        {
            bool result = true;

            // Reference equality, which includes both being null, ends the check early.
            if (o1 == o2) return true;
            // A null side matches an empty value on the other side: null equals "", and null
            // equals a new instance whose members all compare equal, such as 0 for an int.
            if (o1 == null)
            {
                // null+empty == equal
                return IsEmptyObject(o2);
            }
            if (o2 == null)
            {
                // null+empty == equal
                return IsEmptyObject(o1);
            }

            if (o1.GetType() != o2.GetType()) return false;

            Type type1 = o1.GetType();
            ICollection iCollection1 = o1 as ICollection;

            // Collections are checked before every other case and need equal counts; the items are
            // then compared pairwise in enumeration order and the loop stops at the first
            // mismatch.
            if (iCollection1 != null)
            {
                ICollection iCollection2 = o2 as ICollection;
                int count = iCollection1.Count;
                result = count == iCollection2.Count;
                if (result)
                {
                    IEnumerator ie1 = iCollection1.GetEnumerator();
                    IEnumerator ie2 = iCollection2.GetEnumerator();
                    while (ie1.MoveNext() && ie2.MoveNext())
                    {
                        result = AreEqual(ie1.Current, ie2.Current);
                        if (!result)
                        {
                            break;
                        }
                    }
                }
            }
            else if (type1 == typeof(double))
            {
                // we were getting rounding errors
                float d1 = (float)((double)o1);
                // Both doubles are narrowed to float before comparing, so 0.1 and 0.1 + 1e-12
                // count as equal.
                result = d1.Equals((float)((double)o2));
            }
            else if (type1 == typeof(float))
            {
                result = ((float)o1).Equals((float)o2);
            }
            // not handled by above Value types
            else if (type1.IsEnum)
            {
                result = EnumComparer(o1, o2);
            }
            else if (type1.IsValueType)
            {
                result = o1.Equals(o2);
            }
            else if (type1 == typeof(string))
            {
                result = (string)o1 == (string)o2;
            }
            else if (type1 == typeof(object))
            {
                // Bare object instances have no members to compare and always match.
                result = true;
            }
            else
            {
                {
                    // Any other type is compared member by member through public instance fields
                    // and properties, skipping XmlIgnore members and indexers, and stops at the
                    // first member that differs.
                    MemberInfo[] amiMembers =
                        type1.FindMembers(MemberTypes.Field | MemberTypes.Property, m_look, null, null);
                    foreach (MemberInfo mi in amiMembers)
                    {
                        if (Attribute.IsDefined(mi, typeof(XmlIgnoreAttribute)))
                        {
                            continue;
                        }
                        PropertyInfo pi = mi as PropertyInfo;
                        if (pi != null && !IsNullOrEmpty(pi.GetIndexParameters()))
                        {
                            continue;
                        }
                        try
                        {
                            object value1 = type1.InvokeMember(mi.Name, m_look, null, o1, null);
                            object value2 = type1.InvokeMember(mi.Name, m_look, null, o2, null);
                            result = AreEqual(value1, value2);
                            if (!result)
                            {
                                break;
                            }
                        }
                        catch (MissingMemberException)
                        {
                            // A member that cannot be read propagates to the caller rather than
                            // counting as a difference.
                            throw;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Empty means null, "", or equal under AreEqual to a new instance of the same type; a type
        /// that Activator cannot construct gives false.
        /// </summary>
        static bool IsEmptyObject(object o)
        {
            if (o == null)
            {
                return true;
            }
            Type type = o.GetType();
            if (type == typeof(string))
            {
                return (string)o == string.Empty;
            }
            try
            {
                // Example: for a class whose public int field is 0 and whose string is null, a new
                // instance matches, so the object counts as empty.
                bool empty = AreEqual(o, Activator.CreateInstance(type));
                return empty;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same rules as AreEqual, except that every difference is gathered into explanation as
        /// lines prefixed with the member name or "Type[index]: ", and the walk goes on past the
        /// first difference. It returns true with an empty explanation when nothing differs.
        /// </summary>
        public static bool AreEqual(object o1, object o2, out string explanation)
        {
            bool result = true;
            explanation = string.Empty;
            string[] splitter = new string[] { "\r\n" };

            if (o1 == o2) return true;
            if (o1 == null)
            {
                result = IsEmptyObject(o2);
                if (!result)
                {
                    // Either side being null is reported as an addition or a deletion of the other
                    // side's type, followed by its ShowObject text.
                    explanation = string.Format("{1} has been added:{0}{2}", Environment.NewLine, o2.GetType().ToString(), ShowObject(o2));
                }
                return result;
            }
            if (o2 == null)
            {
                result = IsEmptyObject(o1);
                if (!result)
                {
                    explanation = string.Format("{1} has been deleted:{0}{2}", Environment.NewLine, o1.GetType().ToString(), ShowObject(o1));
                }
                return result;
            }

            if (o1.GetType() != o2.GetType())
            {
                explanation = string.Format("{2}Different types: {0} {1}", ShowObject(o1), ShowObject(o2), Environment.NewLine);
                return false;
            }

            StringBuilder sb = new StringBuilder();
            Type type1 = o1.GetType();
            ICollection iCollection1 = o1 as ICollection;
            // Primitives, enums, DateTime, decimal and Guid are checked before strings and
            // collections. A float lands here and is compared with Equals at full precision.
            if (IsSimpleValued(type1))
            {
                // treat enums and any primitive the same way
                if (type1 == typeof(double))
                {
                    // we were getting rounding errors
                    result = ((float)((double)o1)).Equals((float)((double)o2));
                }
                else if (type1.IsEnum)
                {
                    result = EnumComparer(o1, o2);
                }
                else
                {
                    result = o1.Equals(o2);
                }
                if (!result)
                {
                    sb.AppendFormat("changed from {0} to {1}", ShowObject(o1), ShowObject(o2));
                }
            }
            else if (type1 == typeof(string))
            {
                result = (string)o1 == (string)o2;
                if (!result)
                {
                    sb.AppendFormat("changed from \"{0}\" to \"{1}\"", ShowObject(o1), ShowObject(o2));
                }
            }
            else if (iCollection1 != null)
            {
                ICollection iCollection2 = o2 as ICollection;
                IEnumerator ie1 = iCollection1.GetEnumerator();
                IEnumerator ie2 = iCollection2.GetEnumerator();
                int iItem = 0;
                // The non-short-circuit & moves both enumerators each round, so when the shorter
                // one ends, the longer one already sits on its first extra item. Example: [1,2]
                // against [1,2,3] exits with ie2 on 3, and the block below writes "#[2] -
                // System.Int32 has been added:" followed by " 3".
                while (ie1.MoveNext() & ie2.MoveNext())
                {
                    string inner;
                    result &= AreEqual(ie1.Current, ie2.Current, out inner);
                    if (inner != string.Empty)
                    {
                        // The nested explanation is split into lines so that each line gets this
                        // item's index prefix; empty entries are dropped.
                        string[] lines = inner.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string line in lines)
                        {
                            string addit = string.Format("{0}[{1}]: {2}",
                                                type1.Name, iItem.ToString(), line);
                            sb.AppendLine(addit);
                        }
                    }
                    ++iItem;
                }
                if (iCollection1.Count != iCollection2.Count) // add what's missing
                {
                    result = false;
                    // Numbering of the extra items starts at the shorter count and goes up by one
                    // for each item left in the longer collection.
                    int i = Math.Min(iCollection1.Count, iCollection2.Count);
                    do
                    {
                        string ss;
                        if (iCollection1.Count < iCollection2.Count)
                        {
                            AreEqual(null, ie2.Current, out ss);
                        }
                        else
                        {
                            AreEqual(ie1.Current, null, out ss);
                        }
                        string line = string.Format("#[{0}] - {1}", i++, ss);
                        sb.AppendLine(line);
                    } while (iCollection1.Count < iCollection2.Count ? ie2.MoveNext() : ie1.MoveNext());
                }
            }
            else if (type1 == typeof(object))
            {
                result = true;
            }
            else
            {
                {
                    MemberInfo[] amiMembers =
                        type1.FindMembers(MemberTypes.Field | MemberTypes.Property, m_look, null, null);
                    foreach (MemberInfo mi in amiMembers)
                    {
                        if (Attribute.IsDefined(mi, typeof(XmlIgnoreAttribute)))
                        {
                            continue;
                        }
                        PropertyInfo pi = mi as PropertyInfo;
                        if (pi != null && !IsNullOrEmpty(pi.GetIndexParameters()))
                        {
                            continue;
                        }
                        try
                        {
                            object value1 = type1.InvokeMember(mi.Name,
                                m_look, null, o1, null);
                            object value2 = type1.InvokeMember(mi.Name,
                                m_look, null, o2, null);
                            string subExplanation;
                            // result is ANDed rather than assigned, so a later equal member cannot
                            // hide an earlier difference.
                            result &= AreEqual(value1, value2, out subExplanation);
                            if (subExplanation != string.Empty)
                            {
                                string memberName = mi.Name;
                                string[] lines = subExplanation.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string line in lines)
                                {
                                    // Each nested line gets the member name prefix, so deeper
                                    // differences read as a path such as "Outer: Inner: changed
                                    // from 1 to 2".
                                    sb.AppendLine(memberName + ": " + line);
                                }
                            }
                        }
                        catch (MissingMemberException)
                        {
                            throw;
                        }
                    }
                }
            }
            explanation = sb.ToString();
            return result;
        }

        /// <summary>
        /// Starting value of EnumComparer: boxed enum Equals, which needs the same enum type and
        /// the same underlying value.
        /// </summary>
        static bool CompareEnums(object o1, object o2)
        {
            return o1.Equals(o2);
        }

        /// <summary>
        /// Simple means primitive, enum, DateTime, decimal or Guid. String is not included, and
        /// each caller handles it separately. A null type gives false.
        /// </summary>
        static bool IsSimpleValued(Type t)
        {
            return (t != null) && (t.IsPrimitive || t.IsEnum || t == typeof(DateTime) || t == typeof(decimal) || t == typeof(Guid));
        }

        /// <summary>
        /// True for a closed generic type with exactly one simple type argument, such as
        /// List&lt;int&gt;, or an array of a simple element type. A non-generic non-array
        /// collection has no element type, so IsSimpleValued gets null and it returns false.
        /// </summary>
        static bool HasSimpleValuedMembers(Type t)
        {
            if (t.IsGenericType && !t.IsGenericTypeDefinition)
            {
                // ListOfT e.g.
                Type[] genericArguments = t.GetGenericArguments();
                return genericArguments.Length == 1 && IsSimpleValued(genericArguments[0]);
            }
            else
            {
                // Arrays are keeping GetElementType as well
                return IsSimpleValued(t.GetElementType());
            }
        }

        /// <summary>
        /// Builds readable text with the same dispatch as AreEqual: " &lt;EMPTY&gt;" for null, "
        /// value" for simple values and a quoted form for strings. A collection of simple values
        /// prints as "[count]: a b", so a List&lt;int&gt; of 1 and 2 gives "[2]: 1 2". Other
        /// collections list their items with an index, objects print one "Name: value" line for
        /// each member, and a bare object gives an empty string.
        /// </summary>
        public static string ShowObject(object o1)
        {
            if (o1 == null)
            {
                return " <EMPTY>";
            }
            StringBuilder sb = new StringBuilder();
            Type type1 = o1.GetType();
            ICollection iCollection1 = o1 as ICollection;
            if (IsSimpleValued(type1))
            {
                // treat enums and any primitive the same way
                sb.AppendFormat(" {0}", o1);
            }
            else if (type1 == typeof(string))
            {
                sb.AppendFormat(" \"{0}\"", o1);
            }
            else if (iCollection1 != null)
            {
                bool simpleValuedMembers = HasSimpleValuedMembers(type1);
                if (simpleValuedMembers)
                {
                    sb.AppendFormat("[{0}]:", iCollection1.Count);
                }
                IEnumerator ie1 = iCollection1.GetEnumerator();
                int i = 0;
                while (ie1.MoveNext())
                {
                    if (simpleValuedMembers)
                    {
                        sb.Append(" " + ie1.Current.ToString());
                    }
                    else
                    {
                        string s = ShowObject(ie1.Current);
                        // Items whose text is empty, such as bare object instances, are left out,
                        // but the index still advances, so gaps in the numbering show where they
                        // were.
                        if (s != string.Empty)
                        {
                            sb.AppendFormat(" [{0}] {1}", i.ToString(), s);
                        }
                    }
                    ++i;
                }
            }
            else if (type1 != typeof(object))
            {
                {
                    MemberInfo[] amiMembers =
                        type1.FindMembers(MemberTypes.Field | MemberTypes.Property, m_look, null, null);
                    foreach (MemberInfo mi in amiMembers)
                    {
                        if (Attribute.IsDefined(mi, typeof(XmlIgnoreAttribute)))
                        {
                            continue;
                        }
                        PropertyInfo pi = mi as PropertyInfo;
                        if (pi != null && !IsNullOrEmpty(pi.GetIndexParameters()))
                        {
                            continue;
                        }
                        // There is no try here, so a member that throws when read makes the whole
                        // call throw.
                        object value1 = type1.InvokeMember(mi.Name,
                            m_look, null, o1, null);
                        string s = ShowObject(value1);
                        if (s != string.Empty)
                        {
                            sb.AppendLine(mi.Name + ":" + s);
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses with the current culture and returns defaultValue for null, empty or unparsable
        /// text.
        /// </summary>
        public static double TryParseDefault(string s, double defaultValue)
        {
            double result;
            if (!double.TryParse(s, out result))
            {
                result = defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Uses invariant culture and NumberStyles.Float, so "1e3" gives 1000 on any machine, while
        /// a thousands separator such as "1,000" fails and returns defaultValue.
        /// </summary>
        public static double TryParseDefaultInvariant(string s, double defaultValue)
        {
            double result;
            if (!double.TryParse(s,
                    System.Globalization.NumberStyles.Float,
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    out result))
            {
                result = defaultValue;
            }
            return result;
        }

        public static int TryParseDefault(string s, int defaultValue)
        {
            int result;
            if (!int.TryParse(s, out result))
            {
                result = defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Treats null and a zero-length array alike; AreEqual and ShowObject use it to pass over
        /// properties that have no index parameters.
        /// </summary>
        public static bool IsNullOrEmpty(object[] a)
        {
            return (a == null || a.Length <= 0);
        }

        public static T[] NewArray<T>(int size) where T : new()
        {
            // Set the array to be empty rather than full of null.
            T[] result = new T[size];
            for (int i = 0; i < size; i++)
            {
                // For reference types default(T) is null, so each slot gets its own new T(); value
                // types keep their default. NewArray<List<int>>(3) gives three separate empty
                // lists.
                result[i] = default(T) == null ? new T() : default(T);
            }
            return result;
        }

        #region AppCongfig

        public static bool GetConfigSetting(string key, bool defaultValue)
        {
            return GetConfigSetting<bool>(key, defaultValue);
        }

        public static string GetConfigSetting(string key, string defaultValue)
        {
            return GetConfigSetting<string>(key, defaultValue);
        }

        public static bool GetMyConfigSetting(string key, bool defaultValue)
        {
            // GetCallingAssembly is evaluated here, so the settings come from the config file of
            // the assembly that called GetMyConfigSetting.
            return GetConfigSetting<bool>(key, defaultValue, Assembly.GetCallingAssembly());
        }

        public static string GetMyConfigSetting(string key, string defaultValue)
        {
            return GetConfigSetting<string>(key, defaultValue, Assembly.GetCallingAssembly());
        }

        public static bool GetConfigSetting(string key, bool defaultValue, Assembly asm)
        {
            return GetConfigSetting<bool>(key, defaultValue, asm);
        }

        public static string GetConfigSetting(string key, string defaultValue, Assembly asm)
        {
            return GetConfigSetting<string>(key, defaultValue, asm);
        }

        public static T GetConfigSetting<T>(string key, T defaultValue)
        {
            return GetConfigSetting<T>(key, defaultValue, null);
        }

        public static T GetMyConfigSetting<T>(string key, T defaultValue)
        {
            return GetConfigSetting<T>(key, defaultValue, Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// Returns defaultValue when the key is absent, when reading fails, or when the text cannot
        /// be converted to T with its TypeConverter under invariant culture. Example: "true" gives
        /// true for bool, while "abc" makes the conversion throw and the default is returned.
        /// </summary>
        public static T GetConfigSetting<T>(string key, T defaultValue, Assembly asm)
        {
            T value = defaultValue;
            try
            {
                string s = LoadSetting(asm, key);
                if (s != null)
                {
                    value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(s);
                }
            }
            catch (Exception)
            {
            }
            return value;
        }

        static System.Configuration.KeyValueConfigurationCollection LoadSettings(Assembly asm)
        {
            try
            {
                // A null assembly means this utility assembly itself; unlike LoadSetting, the path
                // is used as it is, with no version text removed.
                if (asm == null) asm = Assembly.GetExecutingAssembly();
                System.Configuration.Configuration config =
                    ConfigurationManager.OpenExeConfiguration(asm.Location);
                return config.AppSettings.Settings;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Matches a ".v" followed by digits, a dot and more digits, in any letter case, wherever
        /// it appears in a path.
        /// </summary>
        static System.Text.RegularExpressions.Regex regexVersion =
            new System.Text.RegularExpressions.Regex(@"\.v[0-9]+\.[0-9]+",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase |
                System.Text.RegularExpressions.RegexOptions.Compiled);
        static string LoadSetting(Assembly asm, string key)
        {
            try
            {
                if (asm == null) asm = Assembly.GetExecutingAssembly();

                // we need to notice the version number in the dll and load the correct version in a quicker way (yick)
                ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                // Every version segment is removed before ".config" is added, so "Foo.v2.1.dll"
                // maps to "Foo.dll.config".
                map.ExeConfigFilename = regexVersion.Replace(asm.Location, string.Empty) + ".config";
                System.Configuration.Configuration config =
                    ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                KeyValueConfigurationElement setting = config.AppSettings.Settings[key];
                return setting == null ? null : setting.Value;
            }
            catch (Exception ex)
            {
                // Failures are shown to the user and then treated as a missing key, so
                // GetConfigSetting returns its default.
                MessageBox.Show(ex.Message, "Recoverable Error in LoadSetting: " + key);
                return null;
            }
        }
        #endregion

        /// <summary>
        ///   Return the numbers of fullwidth characters and halfwidth characters
        ///   consider the string's character is a mixture of fullwidth characters and halfwidth characters
        /// </summary>
        ///   Return the width.
        /// <param name="Input">Check string</param>
        public static int GetWidthCount(string Input)
        {
            //Var define
            int CountWidth = 0;
            // Each char in the five listed ranges counts 2 and every other char counts 1, so "ab"
            // plus one char from the 4E00–9FC3 range gives 4. A null Input throws when enumerated.
            foreach (char C in Input)
            {
                if ((('\u1100' <= C && C <= '\u115F') ||
                        ('\u2F00' <= C && C <= '\u33FF') ||
                        ('\u4E00' <= C && C <= '\u9FC3') ||
                        ('\uA000' <= C && C <= '\uA466') ||
                        ('\uF900' <= C && C <= '\uFAD9')))
                {
                    CountWidth += 2;
                }
                else
                {
                    CountWidth += 1;
                }
            }
            return CountWidth;
        }

        /// <summary>
        ///   Get the same length of FinalWidth with spaces.
        ///   This is intended to get rid of the effect of Unicode Full Width Form.
        /// </summary>
        ///   If there is no enough spaces to fullfil the width, spaces would be added to the end of string.
        /// <param name="Input">Source string.</param>
        /// <param name="FinalWidth">The final width size.</param>
        public static string CompensateForUnicodeHalfWidth(string Input, int FinalWidth)
        {
            int ActualWidth = 0;

            string Result = Input;
            ActualWidth = GetWidthCount(Result);

            // Pads on the right up to FinalWidth in width units and never cuts the string: "ab"
            // plus one double-width char at FinalWidth 6 gets two spaces, and input already at or
            // over 6 is returned unchanged.
            if (ActualWidth < FinalWidth)
            {
                Result += new String(' ', FinalWidth - ActualWidth);
            }

            return Result;
        }


        #region XML

        public static string PutToXml(object obj)
        {
            // Null gives an empty string, which GetFromXml turns back into a default or new T.
            if (null == obj)
            {
                return string.Empty;
            }
            using (MemoryStream mem = new MemoryStream())
            {
                XmlSerializer xmlSerial = new XmlSerializer(obj.GetType());
                xmlSerial.Serialize(mem, obj);
                // Only mem.Length bytes are decoded, because GetBuffer can return a buffer with
                // unused space at its end.
                return System.Text.Encoding.UTF8.GetString(mem.GetBuffer(), 0, (int)mem.Length);
            }
        }


        public static T GetFromXml<T>(string xmlObject) where T : new()
        {
            if (string.IsNullOrEmpty(xmlObject))
            {
                // Empty input gives default(T) for value types and new T() for reference types, so
                // a reference type never comes back as null from this branch.
                return default(T) != null ? default(T) : new T();
            }
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            using (MemoryStream mem = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xmlObject)))
            using (XmlReader xreader = XmlReader.Create(mem))
            {
                return (T)xmlSerializer.Deserialize(xreader);
            }
        }
        #endregion
    }
}
