using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Collection of BELLATORConnectorType, used as the lookup for ConnectorType foreign keys that show
    /// Name and match on ID.
    /// </summary>
    [SymDataTable("ConnectorTypes")]
    public class BELLATORConnectorTypes : CustomCollection
    {
        #region Public Method

        public BELLATORConnectorTypes() : base()
        {
            base.ItemType = typeof(BELLATORConnectorType);
        }

        #endregion Public Method

        #region Public Properties
        /// <summary>
        /// Get/set the object barsed on the passed index
        /// </summary>
        public BELLATORConnectorType this[int index]
        {
            set { base[index] = value; }
            // The cast fails if the stored item is not an BELLATORConnectorType.
            get { return (BELLATORConnectorType)base[index]; }
        }

        public BELLATORConnectorTypes GetChanges()
        {
            // The cast depends on the base cloning this concrete collection type.
            return (BELLATORConnectorTypes)base.GetChanges();
        }
        #endregion Public Properties
  
    }
}
