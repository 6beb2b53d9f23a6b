/*
 * Holds the inputs of one unit conversion in static fields: the from and to units, an interface
 * value, a source object ID and a user constants set. Every caller in the process reads and writes
 * this same single set of values, so one piece of code must set them before another reads them,
 * and a later assignment replaces the earlier one.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORConversionFormulaDataStore
    {
        private static string _toUOM;
        private static string _fromUOM;
        private static string _interfaceValue;
        private static string _sourceObjectID;
        private static BELLATORConstants _bellatorConstModel;
        private static BELLATORConstants _bellatorConstUser;
        private static bool _isDynamic = false;
        /// <summary>
        /// Instances carry no state of their own; creating one gives no separate copy of these
        /// values.
        /// </summary>
        public BELLATORConversionFormulaDataStore() { }

        #region Properties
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
        public static string InterfaceValue
        {
            get
            {
                return _interfaceValue;
            }
            set
            {
                _interfaceValue = value;
            }
        }
        
        /// <summary>
        /// It may be either SiteComponentID , SiteComponentingPropertyID, MasterPropertyID or MasterAggregateID
        /// </summary>
        public static string SourceObjectID
        {
            get
            {
                return _sourceObjectID;
            }
            set
            {
                _sourceObjectID = value;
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

        #endregion 
    }
}
