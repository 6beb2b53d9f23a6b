/*
 * Looks up localized header text from .resources files in the application's startup folder. The
 * static constructor picks a resource base name once from the current culture and builds a
 * file-based ResourceManager from it. GetHeaderString then reads each string through that manager.
 * The culture switch returns only two base names: Chinese regions get the simplified-Chinese set,
 * and every other culture gets the English set.
 */
using System.Resources;
using System.Windows.Forms;

namespace Valnoria.Utils.HeaderDispatcher
{
    /// <summary>
    /// Summary description for BELLATORHeaderText
    /// </summary>
    public class BELLATORHeaderText
    {
        /// <summary>
        /// Holds the result of the most recent lookup. It is a shared static field that each call
        /// to GetHeaderString overwrites.
        /// </summary>
        private static string _headerString;
        /// <summary>
        /// Created once in the static constructor; every lookup in this class goes through it.
        /// </summary>
        private static ResourceManager resourceMenager;
        /// <summary>
        /// The folder that is searched for the .resources files.
        /// </summary>
        private static string sAppSettingsPath;

        /// <summary>
        /// Runs once, before the first use of GetHeaderString, so the base name is fixed from the
        /// culture in effect at that moment. Changing CurrentCulture afterwards does not change
        /// which resource set is used. If this constructor throws, every later access to the type
        /// fails with a TypeInitializationException.
        /// </summary>
        static BELLATORHeaderText()
        {

            sAppSettingsPath = Application.StartupPath;
            // The base name comes from CurrentCulture, the formatting culture, not from
            // CurrentUICulture.
            string strCulture = getCultureInfo();
            // A file-based manager looks in the folder for a file named after the base name plus
            // ".resources", for example Valnoria.LightRidge.zh-CHS.resources. Passing null as the
            // third argument keeps the default ResourceSet type.
            resourceMenager = System.Resources.ResourceManager.CreateFileBasedResourceManager(strCulture, sAppSettingsPath, null);
        }


        /// <summary>
        /// Maps the current culture name to a resource base name. Only two values can come back:
        /// the English default, or the simplified-Chinese name used by the Chinese cases.
        /// </summary>
        private static string getCultureInfo()
        {
            // Returned by every case except the Chinese ones, and by the default branch.
            string defaultCulture = "Valnoria.LightRidge.en-US";

            // Name is the empty string for the invariant culture; otherwise it is a tag such as
            // "fr-FR".
            string curCulture = System.Globalization.CultureInfo.CurrentCulture.Name;

            // String cases compare exactly and are case-sensitive. Example: "fr-FR" matches the
            // French case and returns the English base name, and "FR-fr" misses every case but
            // reaches the same result through default.
            switch (curCulture)
            {

                //English
                case "":
                    // The empty name is the invariant culture; it gets the English set.
                    return defaultCulture;
                // "af" and "af-ZA" sit under the English label above but are separate names. Both
                // still return the default.
                case "af":
                    return defaultCulture;
                case "af-ZA":
                    return defaultCulture;

                // Albanian 
                case "sq":
                    return defaultCulture;

                case "sq-AL":
                    return defaultCulture;

                // Arabic 
                case "ar":
                    // The Arabic neutral name and each listed region all return the default.
                    // Removing any of these cases would give the same result through default.
                    return defaultCulture;

                case "ar-DZ":
                    return defaultCulture;

                case "ar-BH":
                    return defaultCulture;

                case "ar-EG":
                    return defaultCulture;

                case "ar-IQ":
                    return defaultCulture;

                case "ar-JO":
                    return defaultCulture;

                case "ar-KW":
                    return defaultCulture;

                case "ar-LB":
                    return defaultCulture;

                case "ar-LY":
                    return defaultCulture;

                case "ar-MA":
                    return defaultCulture;

                case "ar-OM":
                    return defaultCulture;

                case "ar-QA":
                    return defaultCulture;

                case "ar-SA":
                    return defaultCulture;

                case "ar-SY":
                    return defaultCulture;

                case "ar-TN":
                    return defaultCulture;

                case "ar-AE":
                    return defaultCulture;

                case "ar-YE":
                    return defaultCulture;

                // Armenian 
                case "hy":
                    return defaultCulture;

                case "hy-AM":
                    return defaultCulture;

                // Azeri 
                case "az":
                    return defaultCulture;

                // These Azeri names put the script after the region. A culture reporting a name in
                // another order matches no case here, but default gives it the same English set.
                case "az-AZ-Cyrl":
                    return defaultCulture;

                case "az-AZ-Latn":
                    return defaultCulture;

                // Basque 
                case "eu":
                    return defaultCulture;

                case "eu-ES":
                    return defaultCulture;

                // Belarusian 
                case "be":
                    return defaultCulture;

                case "be-BY":
                    return defaultCulture;

                // Bulgarian 
                case "bg":
                    return defaultCulture;

                case "bg-BG":
                    return defaultCulture;

                // Catalan 
                case "ca":
                    return defaultCulture;

                case "ca-ES":
                    return defaultCulture;

                // Chinese

                case "zh-HK":
                    // Hong Kong and Macao, like Taiwan and zh-CHT below, map to the same
                    // simplified-Chinese base name as mainland China. No separate
                    // traditional-script set is chosen here.
                    return "Valnoria.LightRidge.zh-CHS";

                case "zh-MO":
                    return "Valnoria.LightRidge.zh-CHS";

                case "zh-CN":
                    return "Valnoria.LightRidge.zh-CHS";

                // zh-CHS is listed explicitly, and its name matches the suffix of the base name it
                // returns.
                case "zh-CHS":
                    return "Valnoria.LightRidge.zh-CHS";

                case "zh-SG":
                    return "Valnoria.LightRidge.zh-CHS";

                case "zh-TW":
                    return "Valnoria.LightRidge.zh-CHS";

                // zh-CHT also returns the zh-CHS base name, so both Chinese neutral names share
                // one resource file.
                case "zh-CHT":
                    return "Valnoria.LightRidge.zh-CHS";

                // Croatian 
                case "hr":
                    return defaultCulture;

                case "hr-HR":
                    return defaultCulture;

                // Czech 
                case "cs":
                    return defaultCulture;

                case "cs-CZ":
                    return defaultCulture;

                // Danish 
                case "da":
                    return defaultCulture;

                case "da-DK":
                    return defaultCulture;

                // Divehi 
                case "div":
                    return defaultCulture;

                case "div-MV":
                    return defaultCulture;

                // Dutch 
                case "nl":
                    return defaultCulture;

                case "nl-BE":
                    return defaultCulture;

                case "nl-NL":
                    return defaultCulture;

                // English 
                case "en":
                    return defaultCulture;

                case "en-AU":
                    return defaultCulture;

                case "en-BZ":
                    return defaultCulture;

                case "en-CA":
                    return defaultCulture;

                case "en-CB":
                    return defaultCulture;

                case "en-IE":
                    return defaultCulture;

                case "en-JM":
                    return defaultCulture;

                case "en-NZ":
                    return defaultCulture;

                case "en-PH":
                    return defaultCulture;

                case "en-ZA":
                    return defaultCulture;

                case "en-TT":
                    return defaultCulture;

                case "en-GB":
                    return defaultCulture;

                // en-US is the culture named in the default itself; listing it explicitly changes
                // nothing.
                case "en-US":
                    return defaultCulture;

                case "en-ZW":
                    return defaultCulture;

                // Estonian 
                case "et":
                    return defaultCulture;

                case "et-EE":
                    return defaultCulture;

                // Faroese 
                case "fo":
                    return defaultCulture;

                case "fo-FO":
                    return defaultCulture;

                // Farsi 
                case "fa":
                    return defaultCulture;

                case "fa-IR":
                    return defaultCulture;

                // Finnish 
                case "fi":
                    return defaultCulture;

                case "fi-FI":
                    return defaultCulture;

                // French 
                case "fr":
                    return defaultCulture;

                case "fr-BE":
                    return defaultCulture;

                case "fr-CA":
                    return defaultCulture;

                case "fr-FR":
                    return defaultCulture;

                case "fr-LU":
                    return defaultCulture;

                case "fr-MC":
                    return defaultCulture;

                // Galician 
                case "gl":
                    return defaultCulture;

                case "gl-ES":
                    return defaultCulture;

                // Georgian 
                case "ka":
                    return defaultCulture;

                case "ka-GE":
                    return defaultCulture;

                // German 
                case "de":
                    return defaultCulture;

                case "de-AT":
                    return defaultCulture;

                case "de-DE":
                    return defaultCulture;

                case "de-LI":
                    return defaultCulture;

                case "de-LU":
                    return defaultCulture;

                case "de-CH":
                    return defaultCulture;

                // Greek 
                case "el":
                    return defaultCulture;

                case "el-GR":
                    return defaultCulture;

                // Gujarati 
                case "gu":
                    return defaultCulture;

                case "gu-IN":
                    return defaultCulture;

                // Hebrew 
                case "he":
                    return defaultCulture;

                case "he-IL":
                    return defaultCulture;

                // Hindi 
                case "hi":
                    return defaultCulture;

                case "hi-IN":
                    return defaultCulture;

                // Hungarian 
                case "hu":
                    return defaultCulture;

                case "hu-HU":
                    return defaultCulture;

                // Icelandic 
                case "is":
                    return defaultCulture;

                case "is-IS":
                    return defaultCulture;

                // Indonesian 
                case "id":
                    return defaultCulture;

                case "id-ID":
                    return defaultCulture;

                // Italian 
                case "it":
                    return defaultCulture;

                case "it-IT":
                    return defaultCulture;

                case "it-CH":
                    return defaultCulture;

                // Japanese 
                case "ja":
                    // Japanese returns the English set. Only the Chinese cases have a set of their
                    // own.
                    return defaultCulture;

                case "ja-JP":
                    return defaultCulture;

                // Kannada 
                case "kn":
                    return defaultCulture;

                case "kn-IN":
                    return defaultCulture;

                // Kazakh 
                case "kk":
                    return defaultCulture;

                case "kk-KZ":
                    return defaultCulture;

                // Konkani 
                case "kok":
                    return defaultCulture;

                case "kok-IN":
                    return defaultCulture;

                // Korean 
                case "ko":
                    // Korean returns the English set as well.
                    return defaultCulture;

                case "ko-KR":
                    return defaultCulture;

                // Kyrgyz
                case "ky":
                    return defaultCulture;

                case "ky-KZ":
                    return defaultCulture;

                // Latvian 
                case "lv":
                    return defaultCulture;

                case "lv-LV":
                    return defaultCulture;

                // Lithuanian 
                case "lt":
                    return defaultCulture;

                case "lt-LT":
                    return defaultCulture;

                // FYRO Macedonian 
                case "mk":
                    return defaultCulture;

                case "mk-MK":
                    return defaultCulture;

                // Malay 
                case "ms":
                    return defaultCulture;

                case "ms-BN":
                    return defaultCulture;

                case "ms-MY":
                    return defaultCulture;

                // Marathi 
                case "mr":
                    return defaultCulture;

                case "mr-IN":
                    return defaultCulture;

                // Mongolian 
                case "mn":
                    return defaultCulture;

                case "mn-MN":
                    return defaultCulture;

                // Norwegian 
                case "no":
                    // The Norwegian neutral "no" and the two regional forms nb-NO and nn-NO are
                    // listed; all return the default.
                    return defaultCulture;

                case "nb-NO":
                    return defaultCulture;

                case "nn-NO":
                    return defaultCulture;

                // Polish 
                case "pl":
                    return defaultCulture;

                case "pl-PL":
                    return defaultCulture;

                // Portuguese 
                case "pt":
                    return defaultCulture;

                case "pt-BR":
                    return defaultCulture;

                case "pt-PT":
                    return defaultCulture;

                // Punjabi 
                case "pa":
                    return defaultCulture;

                case "pa-IN":
                    return defaultCulture;

                // Romanian 
                case "ro":
                    return defaultCulture;

                case "ro-RO":
                    return defaultCulture;

                // Russian 
                case "ru":
                    return defaultCulture;

                case "ru-RU":
                    return defaultCulture;

                // Sanskrit 
                case "sa":
                    return defaultCulture;

                case "sa-IN":
                    return defaultCulture;

                // Serbian 
                case "sr-SP-Cyrl":
                    // Serbian has only the two script-specific names listed and no neutral "sr"
                    // case. A plain "sr" reaches default, which gives the same result.
                    return defaultCulture;

                case "sr-SP-Latn":
                    return defaultCulture;

                // Slovak 
                case "sk":
                    return defaultCulture;

                case "sk-SK":
                    return defaultCulture;

                // Slovenian 
                case "sl":
                    return defaultCulture;

                case "sl-SI":
                    return defaultCulture;

                // Spanish 
                case "es":
                    // Every Spanish region listed here returns the default, just as an unlisted
                    // Spanish region would through default.
                    return defaultCulture;

                case "es-AR":
                    return defaultCulture;

                case "es-BO":
                    return defaultCulture;

                case "es-CL":
                    return defaultCulture;

                case "es-CO":
                    return defaultCulture;

                case "es-CR":
                    return defaultCulture;

                case "es-DO":
                    return defaultCulture;

                case "es-EC":
                    return defaultCulture;

                case "es-SV":
                    return defaultCulture;

                case "es-GT":
                    return defaultCulture;

                case "es-HN":
                    return defaultCulture;

                case "es-MX":
                    return defaultCulture;

                case "es-NI":
                    return defaultCulture;

                case "es-PA":
                    return defaultCulture;

                case "es-PY":
                    return defaultCulture;

                case "es-PE":
                    return defaultCulture;

                case "es-PR":
                    return defaultCulture;

                case "es-ES":
                    return defaultCulture;

                case "es-UY":
                    return defaultCulture;

                case "es-VE":
                    return defaultCulture;

                // Swahili 
                case "sw":
                    return defaultCulture;

                case "sw-KE":
                    return defaultCulture;

                // Swedish 
                case "sv":
                    return defaultCulture;

                case "sv-FI":
                    return defaultCulture;

                case "sv-SE":
                    return defaultCulture;

                // Syriac 
                case "syr":
                    return defaultCulture;

                case "syr-SY":
                    return defaultCulture;

                // Tamil 
                case "ta":
                    return defaultCulture;

                case "ta-IN":
                    return defaultCulture;

                // Tatar 
                case "tt":
                    return defaultCulture;

                case "tt-RU":
                    return defaultCulture;

                // Telugu 
                case "te":
                    return defaultCulture;

                case "te-IN":
                    return defaultCulture;

                // Thai 
                case "th":
                    return defaultCulture;

                case "th-TH":
                    return defaultCulture;

                // Turkish 
                case "tr":
                    return defaultCulture;

                case "tr-TR":
                    return defaultCulture;

                // Ukrainian 
                case "uk":
                    return defaultCulture;

                case "uk-UA":
                    return defaultCulture;

                // Urdu 
                case "ur":
                    return defaultCulture;

                case "ur-PK":
                    return defaultCulture;

                // Uzbek 
                case "uz":
                    return defaultCulture;

                case "uz-UZ-Cyrl":
                    return defaultCulture;

                case "uz-UZ-Latn":
                    return defaultCulture;

                // Vietnamese 
                case "vi":
                    return defaultCulture;

                case "vi-VN":
                    return defaultCulture;

                // Catches every unlisted name, including a bare "zh", "zh-Hans" and "zh-Hant".
                // Those three get the English set because only the exact Chinese names above
                // return the Chinese one.
                default:
                    return defaultCulture;
            }
        }

        /// <summary>
        /// Returns the text stored under msgID in the chosen resource set, or an empty string when
        /// the key is not found. Callers therefore never receive null for a missing key.
        /// </summary>
        public static string GetHeaderString(string msgID)
        {
            // ResourceManager.GetString looks up the key for CurrentUICulture and falls back to
            // the neutral file of the base name. It returns null when no set holds the key.
            _headerString = resourceMenager.GetString(msgID);
            string headString = "";
            // Null means the key is missing; any non-null text, even an empty one, is returned as
            // is.
            if (_headerString != null)
            {
                return _headerString;
            }
            // Reached only when the lookup returned null.
            return headString;
        }

    }
}
