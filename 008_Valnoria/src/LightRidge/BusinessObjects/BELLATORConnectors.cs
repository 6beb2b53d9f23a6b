using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Collection of BELLATORConnector. It is also the lookup target named by the ConnectorGroupID
    /// foreign key.
    /// </summary>
    public class BELLATORConnectors : CustomCollection
    {
        #region Public Methods

        public BELLATORConnectors()
            : base()
        {
            base.ItemType = typeof(BELLATORConnector);
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Get/set the object barsed on the passed index
        /// </summary>
        public BELLATORConnector this[int index]
        {
            set { base[index] = value; }
            // A direct cast, so an item of another type at this index throws.
            get { return (BELLATORConnector)base[index]; }
        }

        public BELLATORConnectors GetChanges()
        {
            // The result is cast to BELLATORConnectors, so the base must create the same concrete type.
            return (BELLATORConnectors)base.GetChanges();
        }

        #endregion Public Properties
    }
}
