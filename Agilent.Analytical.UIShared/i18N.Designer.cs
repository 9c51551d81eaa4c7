#pragma warning disable 1591

namespace Agilent.Analytical.UIShared {
    /// <summary>Internationalizes and localizes strings.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class i18N {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>Initializes a new instance of the i18N class.</summary>
        internal i18N() { }

        /// <summary> Returns the cached ResourceManager instance used by this class. </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.Analytical.UIShared.i18N", typeof(i18N).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary> Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class. </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AdditionalSegments {
            get {
                return ResourceManager.GetString("AdditionalSegments", resourceCulture);
            }
        }

        public static string AnalyticColumn {
            get {
                return ResourceManager.GetString("AnalyticColumn", resourceCulture);
            }
        }

        public static string BAR {
            get {
                return ResourceManager.GetString("BAR", resourceCulture);
            }
        }

        public static string CANCEL {
            get {
                return ResourceManager.GetString("CANCEL", resourceCulture);
            }
        }

        public static System.Drawing.Icon checkmark {
            get {
                object obj = ResourceManager.GetObject("checkmark", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        public static string cmPerSec {
            get {
                return ResourceManager.GetString("cmPerSec", resourceCulture);
            }
        }

        public static string COPY {
            get {
                return ResourceManager.GetString("COPY", resourceCulture);
            }
        }

        public static string degC {
            get {
                return ResourceManager.GetString("degC", resourceCulture);
            }
        }

        public static string degCpermin {
            get {
                return ResourceManager.GetString("degCpermin", resourceCulture);
            }
        }

        public static string EMPTY_PROMPT {
            get {
                return ResourceManager.GetString("EMPTY_PROMPT", resourceCulture);
            }
        }

        public static System.Drawing.Icon eventlogInfo {
            get {
                object obj = ResourceManager.GetObject("eventlogInfo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        public static string FMT_RAMPNUMBER {
            get {
                return ResourceManager.GetString("FMT_RAMPNUMBER", resourceCulture);
            }
        }

        public static string GuardColumn {
            get {
                return ResourceManager.GetString("GuardColumn", resourceCulture);
            }
        }

        public static string HeatedBy {
            get {
                return ResourceManager.GetString("HeatedBy", resourceCulture);
            }
        }

        public static string hour {
            get {
                return ResourceManager.GetString("hour", resourceCulture);
            }
        }

        public static string INITIAL {
            get {
                return ResourceManager.GetString("INITIAL", resourceCulture);
            }
        }

        public static string InSegment {
            get {
                return ResourceManager.GetString("InSegment", resourceCulture);
            }
        }

        public static string KPA {
            get {
                return ResourceManager.GetString("KPA", resourceCulture);
            }
        }

        public static string LESSorEQUAL {
            get {
                return ResourceManager.GetString("LESSorEQUAL", resourceCulture);
            }
        }

        public static string LicInvalidKey {
            get {
                return ResourceManager.GetString("LicInvalidKey", resourceCulture);
            }
        }

        public static string LicKeyRequired {
            get {
                return ResourceManager.GetString("LicKeyRequired", resourceCulture);
            }
        }

        public static string LicLicense {
            get {
                return ResourceManager.GetString("LicLicense", resourceCulture);
            }
        }

        public static string LicValidate {
            get {
                return ResourceManager.GetString("LicValidate", resourceCulture);
            }
        }

        public static string LicValidKey {
            get {
                return ResourceManager.GetString("LicValidKey", resourceCulture);
            }
        }

        public static string MainSegment {
            get {
                return ResourceManager.GetString("MainSegment", resourceCulture);
            }
        }

        public static string meter {
            get {
                return ResourceManager.GetString("meter", resourceCulture);
            }
        }

        public static string microLiters {
            get {
                return ResourceManager.GetString("microLiters", resourceCulture);
            }
        }

        public static string microns {
            get {
                return ResourceManager.GetString("microns", resourceCulture);
            }
        }

        public static string milliLiters {
            get {
                return ResourceManager.GetString("milliLiters", resourceCulture);
            }
        }

        public static string millimeter {
            get {
                return ResourceManager.GetString("millimeter", resourceCulture);
            }
        }

        public static string minute {
            get {
                return ResourceManager.GetString("minute", resourceCulture);
            }
        }

        public static string ML_PER_MIN {
            get {
                return ResourceManager.GetString("ML_PER_MIN", resourceCulture);
            }
        }

        public static string mLperminRate {
            get {
                return ResourceManager.GetString("mLperminRate", resourceCulture);
            }
        }

        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        public static string OutSegment {
            get {
                return ResourceManager.GetString("OutSegment", resourceCulture);
            }
        }

        public static string permin {
            get {
                return ResourceManager.GetString("permin", resourceCulture);
            }
        }

        public static string POST_RUN {
            get {
                return ResourceManager.GetString("POST_RUN", resourceCulture);
            }
        }

        public static string PSI {
            get {
                return ResourceManager.GetString("PSI", resourceCulture);
            }
        }

        public static string RampMsgExtendedToRunTime {
            get {
                return ResourceManager.GetString("RampMsgExtendedToRunTime", resourceCulture);
            }
        }

        public static string RampMsgLimitedToRunTimeMax {
            get {
                return ResourceManager.GetString("RampMsgLimitedToRunTimeMax", resourceCulture);
            }
        }

        public static string Run_Time_min {
            get {
                return ResourceManager.GetString("Run_Time_min", resourceCulture);
            }
        }

        public static string second {
            get {
                return ResourceManager.GetString("second", resourceCulture);
            }
        }

        public static string Segment {
            get {
                return ResourceManager.GetString("Segment", resourceCulture);
            }
        }

        public static string Segment2 {
            get {
                return ResourceManager.GetString("Segment2", resourceCulture);
            }
        }

        public static string SELECT_ALL {
            get {
                return ResourceManager.GetString("SELECT_ALL", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
