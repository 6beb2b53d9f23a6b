using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Plant equipment property with no table mapping; CopyRecord and SetData do nothing, so
    /// loading or saving through the base persistence fills no fields and no parameters.
    /// </summary>
    public class BELLATORPlantItemProperty : BaseObject
    {
        private string _id;

        private string _propertyId;

        private string _propertyName;

        private string _propertyDescription;

        private string _groupPropertyId;

        private string _siteGroupPropertyQualifierValueID;

        private string _lookupQualifierID;

        private string _lookupPropertiesID;

        private bool _isExposed;

        private string _serializedID;

        private ConditionalFormats _conditionalFormats;

        private string _equipmentTag;

        public BELLATORPlantItemProperty()
        {

        }

        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        [Browsable(true)]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the PropertyID
        /// </summary>
        [Browsable(true)]
        public string PropertyID
        {
            get { return _propertyId; }
            set { _propertyId = value; }
        }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        [Browsable(true)]
        public string Name
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }


        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        [Browsable(true)]
        public string Description
        {
            get { return _propertyDescription; }
            set { _propertyDescription = value; }
        }


        /// <summary>
        /// Gets or sets the GroupProperty
        /// </summary>
        [Browsable(true)]
        public string GroupPropertyID
        {
            get { return _groupPropertyId; }
            set { _groupPropertyId = value; }
        }

        /// <summary>
        /// Gets or sets the Group Instance
        /// </summary>
        [Browsable(true)]
        public string SiteGroupPropertyQualifierValueID
        {
            get { return _siteGroupPropertyQualifierValueID; }
            // The dirty flag is keyed by the new value instead of a column name, unlike the other
            // objects here; only this setter marks the object dirty.
            set { _siteGroupPropertyQualifierValueID = value; SetDirtyFlag(_siteGroupPropertyQualifierValueID); }
        }

        /// <summary>
        /// Gets or sets the LookupQualifier
        /// </summary>
        [Browsable(true)]
        public string LookupQualifierID
        {
            get { return _lookupQualifierID; }
            set { _lookupQualifierID = value; }
        }

        /// <summary>
        /// Gets or sets the LookupProperty
        /// </summary>
        [Browsable(false)]
        public string LookupPropertiesID
        {
            get { return _lookupPropertiesID; }
            set { _lookupPropertiesID = value; }
        }

        /// <summary>
        /// Gets or sets the ExposedStatus
        /// </summary>
        [Browsable(false)]
        [DefaultValue(true)]
        public bool IsExposed
        {
            get { return _isExposed; }
            set { _isExposed = value; }
        }

        /// <summary>
        /// Gets or sets the SerializedID
        /// </summary>
        [Browsable(false)]
        public string SerializedID
        {
            get { return _serializedID; }
            set { _serializedID = value; }
            
        }

        /// <summary>
        /// Gets or Sets Conditional Formats Object
        /// </summary>
        [Browsable(false)]
        public ConditionalFormats CondFormatsObj
        {
            get { return _conditionalFormats; }
            set { _conditionalFormats = value; }
        }

        /// <summary>
        /// Gets or sets the Plant Item Tag
        /// </summary>
        [Browsable(true)]
        public string EquipmentTag
        {
            get { return _equipmentTag; }
            set { _equipmentTag = value; }
        }
        public override void CopyRecord(System.Data.IDataRecord drec)
        {

        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {

        }
    }
}
