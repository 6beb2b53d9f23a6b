/*
 * Shows localized texts to the user, either in a Windows Forms message box or in a notifier window
 * with a logo. BELLATORMessages builds one file-based ResourceManager in its static constructor.
 * It takes the resource base name from the current culture and the directory from the
 * application's startup path, and every lookup goes through that manager. Each BELLATORMessagBox
 * overload asks BELLATORMessages for a message, or for a message and caption pair, optionally
 * formatted with caller values, and hands the result to MessageBox.Show. Results pass through
 * static fields shared by all calls, and ParentForm must be set before a splash call for the
 * notifier to receive an owner.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Text;
using Fenvevel.Utils;


namespace Valnoria.Utils.MessageDispatcher
{
    /// <summary>
    /// Static facade over MessageBox and BELLATORNotifier. Every overload looks up texts by resource id
    /// through BELLATORMessages and passes the Windows Forms button, icon, default-button and option
    /// values through unchanged.
    /// </summary>
    public class BELLATORMessagBox
    {
        /// <summary>
        /// One notifier instance is created when the class is first used and reused by every splash
        /// call, so each call reconfigures the same object before showing it.
        /// </summary>
        static BELLATORNotifier taskbarNotifier1 = new BELLATORNotifier();
        /// <summary>
        /// Holds the last single message looked up; every overload that fetches text without a
        /// caption overwrites it and reads it back right away.
        /// </summary>
        private static string _message;
        /// <summary>
        /// Holds the last message and caption pair, and every call replaces the array, so the field
        /// only reflects the most recent call.
        /// </summary>
        private static string[] _messageArray;
        /// <summary>
        /// Owner for the splash notifier, set through ParentForm; only the splash overload reads
        /// it, while the message box overloads take their owner as an IWin32Window argument. Until
        /// ParentForm is assigned, the notifier receives null as its Owner.
        /// </summary>
        private static Form _parent = null;
        /// <summary>
        /// Every member is static, so instances carry no state; the empty constructor only allows
        /// construction.
        /// </summary>
        public BELLATORMessagBox()
        {
        }

        /// <summary>
        /// Shows the looked-up text with an empty caption and only an OK button; no formatting is
        /// applied, so braces in the resource text appear as written.
        /// </summary>
        public static DialogResult ShowMessage(string MsgId)
        {
            _message = BELLATORMessages.GetMessageString(MsgId);
            return MessageBox.Show(_message, "", MessageBoxButtons.OK);
        }
        /// <summary>
        /// When IsSplash is false the method does nothing, not even a lookup. When true, it loads
        /// the embedded logo, configures the shared notifier and shows the message in it, returning
        /// no DialogResult.
        /// </summary>
        public static void ShowMessage(string MsgId, bool IsSplash)
        {
            if (IsSplash)
            {
                System.Drawing.Image myImage = null;
                // The logo is read from the manifest of the assembly that contains this class,
                // using the full name "Fenvevel.Utils.BELLATORLogo.JPG". If that name is not embedded,
                // the stream is null and Image.FromStream throws.
                Stream ImageStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Fenvevel.Utils.BELLATORLogo.JPG");
                // The logo is decoded again on every splash call rather than cached, so each call
                // hands the notifier a fresh Image.
                myImage = System.Drawing.Image.FromStream(ImageStream);
                // Owner is reassigned on each call from _parent, so a change to ParentForm takes
                // effect on the next splash.
                taskbarNotifier1.Owner = _parent;
                // The second argument is the colour with alpha 255, red 255, green 0 and blue 255;
                // how it is used is up to BELLATORNotifier.SetBackgroundBitmap.
                taskbarNotifier1.SetBackgroundBitmap(myImage, System.Drawing.Color.FromArgb(255, 0, 255));
                // Rectangle arguments are x, y, width and height, so the content area runs from
                // (8, 41) to (141, 109).
                taskbarNotifier1.ContentRectangle = new System.Drawing.Rectangle(8, 41, 133, 68);
                // The text is fetched after the bitmap setup and before Show, and it is the plain
                // resource string with no formatting.
                _message = BELLATORMessages.GetMessageString(MsgId);
                // These two settings are reapplied on every call along with the rest of the
                // configuration, so each splash is set up the same way.
                taskbarNotifier1.ContentClickable = false;
                taskbarNotifier1.EnableSelectionRectangle = false;
                // The three numbers are passed as the timing arguments of BELLATORNotifier.Show, here
                // 500, 1500 and 500.
                taskbarNotifier1.Show(_message, 500, 1500, 500);
            }
        }
        /// <summary>
        /// Shows the message and its caption with OK and Cancel buttons; the returned DialogResult
        /// tells which one closed the box.
        /// </summary>
        public static DialogResult ShowMessage(string MsgId, string LblId)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId);
            // Index 0 is the message text and index 1 is the caption, following the order built by
            // BELLATORMessages.GetMessageString.
            return MessageBox.Show(_messageArray[0], _messageArray[1], MessageBoxButtons.OKCancel);
        }
        /// <summary>
        /// Same pair lookup, but the caller chooses the buttons. The following overloads add icon,
        /// default button and options in that order, each mapping onto the MessageBox.Show overload
        /// with the same parameters.
        /// </summary>
        public static DialogResult ShowMessage(string MsgId, string LblId, MessageBoxButtons oButton)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId);
            return MessageBox.Show(_messageArray[0], _messageArray[1], oButton);
        }
        /// <summary>
        /// mIcon selects the symbol shown beside the text and is passed through as given.
        /// </summary>
        public static DialogResult ShowMessage(string MsgId, string LblId, MessageBoxButtons mButton, MessageBoxIcon mIcon)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId);
            return MessageBox.Show(_messageArray[0], _messageArray[1], mButton, mIcon);
        }
        /// <summary>
        /// mDefault chooses which button has focus when the box opens; for example, Button2 in an
        /// OKCancel box makes Cancel the default.
        /// </summary>
        public static DialogResult ShowMessage(string MsgId, string LblId, MessageBoxButtons mButton, MessageBoxIcon mIcon, MessageBoxDefaultButton mDefault)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId);
            return MessageBox.Show(_messageArray[0], _messageArray[1], mButton, mIcon, mDefault);
        }
        /// <summary>
        /// mOption passes MessageBoxOptions flags such as RightAlign or RtlReading straight
        /// through, and these flags can be combined with bitwise OR.
        /// </summary>
        public static DialogResult ShowMessage(string MsgId, string LblId, MessageBoxButtons mButton, MessageBoxIcon mIcon, MessageBoxDefaultButton mDefault, MessageBoxOptions mOption)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId);
            return MessageBox.Show(_messageArray[0], _messageArray[1], mButton, mIcon, mDefault, mOption);
        }
        //ShowMessage with Parent Form
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId)
        {
            // Parented form of the single-id call: mForm owns the box, which has an empty caption
            // and, unlike the unparented single-id overload, shows OK and Cancel.
            _message = BELLATORMessages.GetMessageString(MsgId);
            return MessageBox.Show(mForm, _message, "", MessageBoxButtons.OKCancel);
        }
        /// <summary>
        /// Each parented overload mirrors an unparented one, passing mForm as the first
        /// MessageBox.Show argument so the box is modal to that window.
        /// </summary>
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string LblId)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId);
            return MessageBox.Show(mForm, _messageArray[0], _messageArray[1], MessageBoxButtons.OKCancel);
        }
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string LblId, MessageBoxButtons oButton)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId);
            return MessageBox.Show(mForm, _messageArray[0], _messageArray[1], oButton);
        }
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string LblId, MessageBoxButtons mButton, MessageBoxIcon mIcon)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId);
            return MessageBox.Show(mForm, _messageArray[0], _messageArray[1], mButton, mIcon);
        }
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string LblId, MessageBoxButtons mButton, MessageBoxIcon mIcon, MessageBoxDefaultButton mDefault)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId);
            return MessageBox.Show(mForm, _messageArray[0], _messageArray[1], mButton, mIcon, mDefault);
        }
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string LblId, MessageBoxButtons mButton, MessageBoxIcon mIcon, MessageBoxDefaultButton mDefault, MessageBoxOptions mOption)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId);
            return MessageBox.Show(mForm, _messageArray[0], _messageArray[1], mButton, mIcon, mDefault, mOption);
        }


        //Messages with Format String Values
        public static DialogResult ShowMessage(string MsgId, string LblId, string[] strValues)
        {
            // strValues fill the numbered placeholders of the message text only, and the caption
            // is used as written. For example, the message "Delete {0} of {1} rows?" with values
            // ["3", "10"] is shown as "Delete 3 of 10 rows?".
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId, strValues);
            return MessageBox.Show(_messageArray[0], _messageArray[1], MessageBoxButtons.OKCancel);
        }
        /// <summary>
        /// Formatted message and caption with caller-chosen buttons.
        /// </summary>
        public static DialogResult ShowMessage(string MsgId, string LblId, string[] strValues, MessageBoxButtons oButton)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId, strValues);
            return MessageBox.Show(_messageArray[0], _messageArray[1], oButton);
        }
        /// <summary>
        /// Adds the icon to the formatted call and passes it unchanged to MessageBox.Show.
        /// </summary>
        public static DialogResult ShowMessage(string MsgId, string LblId, string[] strValues, MessageBoxButtons mButton, MessageBoxIcon mIcon)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId, strValues);
            return MessageBox.Show(_messageArray[0], _messageArray[1], mButton, mIcon);
        }
        /// <summary>
        /// Adds the default button, which picks the focused button among those chosen by mButton.
        /// </summary>
        public static DialogResult ShowMessage(string MsgId, string LblId, string[] strValues, MessageBoxButtons mButton, MessageBoxIcon mIcon, MessageBoxDefaultButton mDefault)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId, strValues);
            return MessageBox.Show(_messageArray[0], _messageArray[1], mButton, mIcon, mDefault);
        }
        /// <summary>
        /// Full unparented formatted form, where the caller supplies every MessageBox option.
        /// </summary>
        public static DialogResult ShowMessage(string MsgId, string LblId, string[] strValues, MessageBoxButtons mButton, MessageBoxIcon mIcon, MessageBoxDefaultButton mDefault, MessageBoxOptions mOption)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId, strValues);
            return MessageBox.Show(_messageArray[0], _messageArray[1], mButton, mIcon, mDefault, mOption);
        }
        //ShowMessage with Parent Form
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string[] strValues)
        {
            // Formats the single message through the two-argument GetMessageString and shows it,
            // owned by mForm, with an empty caption and OK and Cancel buttons.
            _message = BELLATORMessages.GetMessageString(MsgId, strValues);
            return MessageBox.Show(mForm, _message, "", MessageBoxButtons.OKCancel);
        }
        /// <summary>
        /// The parented counterparts of the formatted overloads follow, each adding mForm as the
        /// owner and otherwise matching the unparented version.
        /// </summary>
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string LblId, string[] strValues)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId, strValues);
            return MessageBox.Show(mForm, _messageArray[0], _messageArray[1], MessageBoxButtons.OKCancel);
        }
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string LblId, string[] strValues, MessageBoxButtons oButton)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId, strValues);
            return MessageBox.Show(mForm, _messageArray[0], _messageArray[1], oButton);
        }
        /// <summary>
        /// Same as the unparented icon variant, with the box owned by mForm.
        /// </summary>
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string LblId, string[] strValues, MessageBoxButtons mButton, MessageBoxIcon mIcon)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId, strValues);
            return MessageBox.Show(mForm, _messageArray[0], _messageArray[1], mButton, mIcon);
        }
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string LblId, string[] strValues, MessageBoxButtons mButton, MessageBoxIcon mIcon, MessageBoxDefaultButton mDefault)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId, strValues);
            return MessageBox.Show(mForm, _messageArray[0], _messageArray[1], mButton, mIcon, mDefault);
        }
        public static DialogResult ShowMessage(IWin32Window mForm, string MsgId, string LblId, string[] strValues, MessageBoxButtons mButton, MessageBoxIcon mIcon, MessageBoxDefaultButton mDefault, MessageBoxOptions mOption)
        {
            _messageArray = BELLATORMessages.GetMessageString(MsgId, LblId, strValues);
            return MessageBox.Show(mForm, _messageArray[0], _messageArray[1], mButton, mIcon, mDefault, mOption);
        }

        /// <summary>
        /// Any caller can set this shared value, and it only affects splash notifiers shown after
        /// it is set.
        /// </summary>
        public static Form ParentForm
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }
    }

    /// <summary>
    /// Turns resource ids into strings, optionally formatted with caller values, using the single
    /// ResourceManager it owns. Like BELLATORMessagBox, it keeps its last results in static fields.
    /// </summary>
    public class BELLATORMessages
    {
        /// <summary>
        /// _msgString and _lblString hold the most recent lookup results, and every call overwrites
        /// them; each method returns its own freshly built value.
        /// </summary>
        static string _msgString;
        static string _lblString;
        /// <summary>
        /// Created once by the static constructor and used by every GetMessageString overload.
        /// </summary>
        static ResourceManager resourceMenager;
        /// <summary>
        /// Directory searched for the resource files, taken as the folder the executable started
        /// from.
        /// </summary>
        static string sAppSettingsPath;

        /// <summary>
        /// Runs once, before the first member of BELLATORMessages is used, so the culture is read a
        /// single time and later changes to CurrentCulture do not switch the resource file. If it
        /// throws, every later access to the type raises TypeInitializationException.
        /// </summary>
        static BELLATORMessages()
        {
            string sCultureInfo;
            sAppSettingsPath = Application.StartupPath;
            sCultureInfo = getCultureInfo();
            
            // With a base name such as Valnoria.LightRidge.en-US, the manager looks for
            // Valnoria.LightRidge.en-US.resources in the startup folder. Passing null as the third
            // argument selects the default ResourceSet type.
            resourceMenager = ResourceManager.CreateFileBasedResourceManager(sCultureInfo, sAppSettingsPath, null);
        }

        public static string GetMessageString(string msgID)
        {
            // GetString reads with the current UI culture and returns null when the id has no
            // entry.
            _msgString = resourceMenager.GetString(msgID);
            return _msgString;
        }

        /// <summary>
        /// Formats the single message with strValues and returns only the text, with no caption
        /// lookup.
        /// </summary>
        public static string GetMessageString(string msgID, string[] strValues)
        {
            _msgString = resourceMenager.GetString(msgID);
            // A string[] converts to the params object[] of String.Format, so each element becomes
            // one argument: "{0} saved to {1}" with ["Report", "disk"] gives "Report saved to
            // disk". A null text from a missing id throws ArgumentNullException, and a placeholder
            // index past the array's end throws FormatException.
            _msgString = String.Format(_msgString, strValues);
            return _msgString;
        }

        /// <summary>
        /// Always returns a two-element array: the message at index 0 and the caption at index 1.
        /// Callers in BELLATORMessagBox rely on this order when they pass the items to MessageBox.Show
        /// as text and caption.
        /// </summary>
        public static string[] GetMessageString(string msgID, string lblID)
        {
            // The two ids are looked up independently, so either element of the result is null
            // when its own id is missing.
            _msgString = resourceMenager.GetString(msgID);
            _lblString = resourceMenager.GetString(lblID);
            string[] sReturnValues = new string[2];
            sReturnValues[0] = _msgString;
            sReturnValues[1] = _lblString;
            return sReturnValues;
        }

        /// <summary>
        /// Formatted variant of the pair lookup, returning the same two-element layout with the
        /// message formatted by strValues.
        /// </summary>
        public static string[] GetMessageString(string msgID, string lblID, string[] strValues)
        {
            _msgString = resourceMenager.GetString(msgID);
            // Only the message is formatted, before the caption lookup; the caption never receives
            // strValues, so any placeholders in it stay literal.
            _msgString = String.Format(_msgString, strValues);
            _lblString = resourceMenager.GetString(lblID);
            string[] sReturnValues = new string[2];
            sReturnValues[0] = _msgString;
            sReturnValues[1] = _lblString;
            return sReturnValues;
        }

        /// <summary>
        /// Maps the current culture name to a resource base name. Only the seven Chinese names
        /// listed return the zh-CHS base name, and every other listed name and the default branch
        /// return the en-US one. For example, fr-FR gives Valnoria.LightRidge.en-US and zh-TW gives
        /// Valnoria.LightRidge.zh-CHS.
        /// </summary>
        private static string getCultureInfo()
        {
            string sCultureInfo, mCultureInfo;
            // Base name returned by every branch except the Chinese ones.
            string sPath = "Valnoria.LightRidge.en-US";
            // CurrentCulture, not CurrentUICulture, decides the file, so the choice follows the
            // regional format setting; the name has a form such as en-GB or a bare language such
            // as en.
            mCultureInfo = System.Globalization.CultureInfo.CurrentCulture.Name;
            sCultureInfo = mCultureInfo;
            switch (sCultureInfo)
            {
                // The invariant culture has an empty name and gets the en-US base name.
                case "":
                    return sPath;
                case "af":
                    return sPath;
                case "af-ZA":
                    return sPath;
                case "sq":
                    return sPath;
                case "sq-AL":
                    return sPath;
                case "ar":
                    return sPath;
                case "ar-DZ":
                    return sPath;
                case "ar-BH":
                    return sPath;
                case "ar-EG":
                    return sPath;
                case "ar-IQ":
                    return sPath;
                case "ar-JO":
                    return sPath;
                case "ar-KW":
                    return sPath;
                case "ar-LB":
                    return sPath;
                case "ar-LY":
                    return sPath;
                case "ar-MA":
                    return sPath;
                case "ar-OM":
                    return sPath;
                case "ar-QA":
                    return sPath;
                case "ar-SA":
                    return sPath;
                case "ar-SY":
                    return sPath;
                case "ar-TN":
                    return sPath;
                case "ar-AE":
                    return sPath;
                case "ar-YE":
                    return sPath;
                case "hy":
                    return sPath;
                case "hy-AM":
                    return sPath;
                case "az":
                    return sPath;
                case "az-AZ-Cyrl":
                    return sPath;
                case "az-AZ-Latn":
                    return sPath;
                case "eu":
                    return sPath;
                case "eu-ES":
                    return sPath;
                case "be":
                    return sPath;
                case "be-BY":
                    return sPath;
                case "bg":
                    return sPath;
                case "bg-BG":
                    return sPath;
                case "ca":
                    return sPath;
                case "ca-ES":
                    return sPath;
                // Both the Traditional and Simplified Chinese names listed map to the same zh-CHS
                // base name; a name spelled another way, such as zh-Hans, is not listed and
                // reaches the default branch.
                case "zh-HK":
                    return "Valnoria.LightRidge.zh-CHS";
                case "zh-MO":
                    return "Valnoria.LightRidge.zh-CHS";
                case "zh-CN":
                    return "Valnoria.LightRidge.zh-CHS";
                case "zh-CHS":
                    return "Valnoria.LightRidge.zh-CHS";
                case "zh-SG":
                    return "Valnoria.LightRidge.zh-CHS";
                case "zh-TW":
                    return "Valnoria.LightRidge.zh-CHS";
                case "zh-CHT":
                    return "Valnoria.LightRidge.zh-CHS";
                case "hr":
                    return sPath;
                case "hr-HR":
                    return sPath;
                case "cs":
                    return sPath;
                case "cs-CZ":
                    return sPath;
                case "da":
                    return sPath;
                case "da-DK":
                    return sPath;
                case "div":
                    return sPath;
                case "div-MV":
                    return sPath;
                case "nl":
                    return sPath;
                case "nl-BE":
                    return sPath;
                case "nl-NL":
                    return sPath;
                case "en":
                    return sPath;
                case "en-AU":
                    return sPath;
                case "en-BZ":
                    return sPath;
                case "en-CA":
                    return sPath;
                case "en-CB":
                    return sPath;
                case "en-IE":
                    return sPath;
                case "en-JM":
                    return sPath;
                case "en-NZ":
                    return sPath;
                case "en-PH":
                    return sPath;
                case "en-ZA":
                    return sPath;
                case "en-TT":
                    return sPath;
                case "en-GB":
                    return sPath;
                case "en-US":
                    return sPath;
                case "en-ZW":
                    return sPath;
                case "et":
                    return sPath;
                case "et-EE":
                    return sPath;
                case "fo":
                    return sPath;                
                case "fo-FO":
                    return sPath;                
                case "fa":
                    return sPath;                
                case "fa-IR":
                    return sPath;                
                case "fi":
                    return sPath;                
                case "fi-FI":
                    return sPath;                
                case "fr":
                    return sPath;                
                case "fr-BE":
                    return sPath;                
                case "fr-CA":
                    return sPath; 
                case "fr-FR":
                    return sPath;
                case "fr-LU":
                    return sPath;
                case "fr-MC":
                    return sPath;
                case "gl":
                    return sPath; 
                case "gl-ES":
                    return sPath;
                case "ka":
                    return sPath;
                case "ka-GE":
                    return sPath;
                case "de":
                    return sPath;
                case "de-AT":
                    return sPath;
                case "de-DE":
                    return sPath;
                case "de-LI":
                    return sPath;
                case "de-LU":
                    return sPath;
                case "de-CH":
                    return sPath;
                case "el":
                    return sPath;
                case "el-GR":
                    return sPath;
                case "gu":
                    return sPath;
                case "gu-IN":
                    return sPath;
                case "he":
                    return sPath;
                case "he-IL":
                    return sPath;
                case "hi":
                    return sPath;
                case "hi-IN":
                    return sPath;
                case "hu":
                    return sPath; 
                case "hu-HU":
                    return sPath;
                case "is":
                    return sPath; 
                case "is-IS":
                    return sPath;
                case "id":
                    return sPath;
                case "id-ID":
                    return sPath;
                case "it":
                    return sPath;
                case "it-IT":
                    return sPath;
                case "it-CH":
                    return sPath;
                case "ja":
                    return sPath;
                case "ja-JP":
                    return sPath;
                case "kn":
                    return sPath;
                case "kn-IN":
                    return sPath;
                case "kk":
                    return sPath;
                case "kk-KZ":
                    return sPath;
                case "kok":
                    return sPath;
                case "kok-IN":
                    return sPath;
                case "ko":
                    return sPath;
                case "ko-KR":
                    return sPath;
                case "ky":
                    return sPath;
                case "ky-KZ":
                    return sPath;
                case "lv":
                    return sPath;
                case "lv-LV":
                    return sPath;
                case "lt":
                    return sPath;
                case "lt-LT":
                    return sPath;
                case "mk":
                    return sPath;
                case "mk-MK":
                    return sPath;
                case "ms":
                    return sPath;
                case "ms-BN":
                    return sPath;
                case "ms-MY":
                    return sPath;
                case "mr":
                    return sPath;
                case "mr-IN":
                    return sPath;
                case "mn":
                    return sPath;
                case "mn-MN":
                    return sPath;
                case "no":
                    return sPath;
                case "nb-NO":
                    return sPath;
                case "nn-NO":
                    return sPath;
                case "pl":
                    return sPath;
                case "pl-PL":
                    return sPath;
                case "pt":
                    return sPath;
                case "pt-BR":
                    return sPath;
                case "pt-PT":
                    return sPath;
                case "pa":
                    return sPath;
                case "pa-IN":
                    return sPath;
                case "ro":
                    return sPath;
                case "ro-RO":
                    return sPath;
                case "ru":
                    return sPath;
                case "ru-RU":
                    return sPath;
                case "sa":
                    return sPath;
                case "sa-IN":
                    return sPath;
                case "sr-SP-Cyrl":
                    return sPath;
                case "sr-SP-Latn":
                    return sPath;
                case "sk":
                    return sPath;
                case "sk-SK":
                    return sPath;
                case "sl":
                    return sPath;
                case "sl-SI":
                    return sPath;
                case "es":
                    return sPath;
                case "es-AR":
                    return sPath;
                case "es-BO":
                    return sPath;
                case "es-CL":
                    return sPath;
                case "es-CO":
                    return sPath;
                case "es-CR":
                    return sPath;
                case "es-DO":
                    return sPath;
                case "es-EC":
                    return sPath;
                case "es-SV":
                    return sPath;
                case "es-GT":
                    return sPath;
                case "es-HN":
                    return sPath;
                case "es-MX":
                    return sPath;
                case "es-NI":
                    return sPath;
                case "es-PA":
                    return sPath;
                case "es-PY":
                    return sPath;
                case "es-PE":
                    return sPath;
                case "es-PR":
                    return sPath;
                case "es-ES":
                    return sPath;
                case "es-UY":
                    return sPath;
                case "es-VE":
                    return sPath;
                case "sw":
                    return sPath;
                case "sw-KE":
                    return sPath;
                case "sv":
                    return sPath;
                case "sv-FI":
                    return sPath;
                case "sv-SE":
                    return sPath;
                case "syr":
                    return sPath;
                case "syr-SY":
                    return sPath;
                case "ta":
                    return sPath;
                case "ta-IN":
                    return sPath;
                case "tt":
                    return sPath;
                case "tt-RU":
                    return sPath;
                case "te":
                    return sPath;
                case "te-IN":
                    return sPath;
                case "th":
                    return sPath;
                case "th-TH":
                    return sPath;
                case "tr":
                    return sPath;
                case "tr-TR":
                    return sPath;
                case "uk":
                    return sPath;
                case "uk-UA":
                    return sPath;
                case "ur":
                    return sPath;
                case "ur-PK":
                    return sPath;
                case "uz":
                    return sPath;
                case "uz-UZ-Cyrl":
                    return sPath;
                case "uz-UZ-Latn":
                    return sPath;
                case "vi":
                    return sPath;
                case "vi-VN":
                    return sPath;
                // Any name not matched above uses the en-US base name, so every culture, listed or
                // not, yields a base name for the manager.
                default:
                    return sPath;
            }
        }
    }
}
