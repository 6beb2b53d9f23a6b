using System;
using System.Collections.Generic;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
namespace Valnoria.LightRidge.BusinessObjects
{
    ///<summary>
    ///Contains a collection of BELLATORDataType BO objects.
    ///</summary>
    public class BELLATORDataTypes : CustomCollection
    {
        /// <summary>
        /// ID index filled through ItemAdded; it gives constant-time lookup in place of a scan of
        /// the list.
        /// </summary>
        Dictionary<string, BELLATORDataType> _htDataTypes = new Dictionary<string, BELLATORDataType>();
        #region Constructors/Destructors

        /// <summary>
        /// Constructor of BELLATORDataTypes class
        /// </summary>
        public BELLATORDataTypes()
            : base()
        {
            this.ItemType = typeof(BELLATORDataType);
            this.ItemAdded += new EventHandler(BELLATORDataTypes_ItemAdded);
        }

        #endregion

        #region Properties

        public new BELLATORDataType this[int index]
        {
            get { return (BELLATORDataType)base[index]; }
            set { base[index] = value; }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Function override to gurantee that only type of the BO
        /// are retrieved from the collection.
        /// </summary>
        /// <returns></returns>
        public new BELLATORDataTypes GetChanges()
        {
            return (BELLATORDataTypes)base.GetChanges();
        }
        /// <summary>
        /// Gets a BELLATORDataType object based on the ID.
        /// </summary>
        /// <param name="dataTypeID">ID of the data type</param>
        /// <returns>Returns a BELLATORDataType object if the ID is in the list, otherwise null</returns>
        public BELLATORDataType GetDataTypeObjByID(string dataTypeID)
        {
            // Returns null for a null ID or one that is not indexed.
            if ((dataTypeID != null) && _htDataTypes.ContainsKey(dataTypeID))
            {
                return _htDataTypes[dataTypeID];
            }

            return null;
        }

        #endregion

        #region Private Methods

        
        private void BELLATORDataTypes_ItemAdded(Object sender, EventArgs e)
        {
            BELLATORDataType dataTypeObj = sender as BELLATORDataType;

            // The handler assumes the sender is an BELLATORDataType; any other sender makes the cast
            // yield null and the ID access throw.
            if ((dataTypeObj.ID != null) && (!_htDataTypes.ContainsKey(dataTypeObj.ID)))
            {
                _htDataTypes.Add(dataTypeObj.ID, dataTypeObj);
            }
        }

        /// <summary>
        /// Only the ID index is cleared here; base.ClearCache is not called.
        /// </summary>
        public override void ClearCache()
        {
            if (_htDataTypes != null)
                _htDataTypes.Clear();
        }
        #endregion


    }

}
