/*
 * Keeps shared values in static properties: ToUOM, FromUOM, a source object, the IsDynamic and
 * IsUCF flags, two BELLATORConstants references and a BELLATORFormulas object. Every member is
 * static, so a value set by any code is what every other reader in the process sees. Creating an
 * instance gives no separate copy, and nothing here locks, so callers on several threads must
 * coordinate themselves.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    public class LRRUCFDataStore
    {
        private static string _toUOM;
        private static string _fromUOM;
        private static object _sourceObject;
        private static bool _isDynamic = false;
        private static bool _UCF = false;
        private static BELLATORConstants _bellatorConstModel;
        private static BELLATORConstants _bellatorConstUser;
        /// <summary>
        /// Created once when the type is first used, so ObjForms stays non-null until a caller
        /// assigns null. The other references start null and both flags start false.
        /// </summary>
        private static BELLATORFormulas _objForms = new BELLATORFormulas();
        
        /// <summary>
        /// The constructor sets nothing. Every property is static, so an instance carries no state
        /// of its own.
        /// </summary>
        public LRRUCFDataStore()
        {
        }

        public static string ToUOM
        {
            get
            {
                return _toUOM;
            }
            set
            {
                _toUOM = value;
            }
        }

        public static string FromUOM
        {
            get
            {
                return _fromUOM;
            }
            set
            {
                _fromUOM = value;
            }
        }

        public static object SourceObject
        {
            get
            {
                return _sourceObject;
            }
            set
            {
                _sourceObject = value;
            }
        }

        public static bool IsDynamic
        {
            get
            {
                return _isDynamic;
            }
            set
            {
                _isDynamic = value;
            }
        }

        public static bool IsUCF
        {
            get
            {
                return _UCF;
            }
            set
            {
                _UCF = value;
            }
        }

        public static BELLATORConstants BELLATORConstModel
        {
            get
            {
                return _bellatorConstModel;
            }
            set
            {
                _bellatorConstModel = value;
            }
        }

        public static BELLATORConstants BELLATORConstUser
        {
            get
            {
                return _bellatorConstUser;
            }
            set
            {
                _bellatorConstUser = value;
            }
        }

        public static BELLATORFormulas ObjForms
        {
            get
            {
                return _objForms;
            }
            set
            {
                _objForms = value;
            }
        }
    }
}
