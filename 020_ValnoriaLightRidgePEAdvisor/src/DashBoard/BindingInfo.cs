/*
 * Holds a serializable description of one data binding: a source object (name, ID and property), a
 * target object and property, a site component with its property, and a mode name. Each string is
 * a plain field behind a property. The setters for the source, site-component and mode strings
 * raise their own PropertyChanged event after storing the value, so subscribers can react to each
 * edit. Those events fire on every assignment, even when the value is unchanged. The three
 * selection collections start as new, empty instances, so their getters return an object until a
 * caller assigns null.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    /// <summary>
    /// Summary description for BindingInfo.
    /// </summary>
    [Serializable()]
    public class BindingInfo
    {
        /// <summary>
        /// Every string starts as null until a caller sets it; no setter checks or trims its input.
        /// </summary>
        private string _sourceObjectName = null;
        private string _sourceObjectID = null;
        private string _sourceProperty = null;
        private string _targetObject = null;
        private string _targetProperty = null;
        private string _siteComponentName = null;
        private string _siteComponentProperty = null;
        private string _modeName = null;

        /// <summary>
        /// Created up front so that callers can read or fill the selections without a null check on
        /// a new BindingInfo.
        /// </summary>
        private BELLATORSiteComponentProperties _selectedSiteCompProp = new BELLATORSiteComponentProperties();
        private BELLATORSiteComponentGroupProperties _selectedGroupProps = new BELLATORSiteComponentGroupProperties();
        private BELLATORModes _selectedMode = new BELLATORModes();
		public string SourceObjectName
		{
			get
			{
                return _sourceObjectName;
			}
			set
			{
                _sourceObjectName = value;
                // The field is assigned before the event fires, so a handler that reads
                // SourceObjectName back gets the new value; the null test keeps the call from
                // throwing when nobody has subscribed.
                if (SourceObjectNameChanged != null)
                    SourceObjectNameChanged(this, "SourceObjectName");
			}
		}
		public string SourceObjectID
		{
			get
			{
                return _sourceObjectID;
			}
			set
			{
                _sourceObjectID = value;
                if (SourceObjectIDChanged != null)
                    SourceObjectIDChanged(this, "SourceObjectID");
			}
		}
		public string SourceProperty
		{
			get
			{
                return _sourceProperty;
			}
			set
			{
                _sourceProperty = value;
                if (SourcePropertyChanged != null)
                    SourcePropertyChanged(this, "SourceProperty");
			}
		}
		/// <summary>
		/// Unlike the source, site-component and mode setters, this setter and TargetProperty's
		/// raise no event, so changes to the target go unnoticed by subscribers.
		/// </summary>
		public string TargetObject
		{
			get
			{
                return _targetObject;
			}
			set
			{
                _targetObject = value;
			}
		}
		public string TargetProperty
		{
			get
			{
                return _targetProperty;
			}
			set
			{
                _targetProperty = value;
			}
		}
		public string SiteComponentName
		{
			get
			{
                return _siteComponentName;
			}
			set
			{
                _siteComponentName = value;
                if (SiteComponentNameChanged != null)
                    SiteComponentNameChanged(this, "SiteComponentName");

			}
		}
		public string SiteComponentProperty
		{
			get
			{
                return _siteComponentProperty;
			}
			set
			{
                _siteComponentProperty = value;
                if (SiteComponentPropertyChanged != null)
                    SiteComponentPropertyChanged(this, "SiteComponentProperty");
			}
		}
        public string ModeName
        {
            get
            {
                return _modeName;
            }
            set
            {
                _modeName = value;
                if (ModeNameChanged != null)
                    ModeNameChanged(this, "ModeName");
            }
        }
        /// <summary>
        /// Replaces the whole collection reference; assigning null here makes the getter return
        /// null from then on.
        /// </summary>
        public BELLATORSiteComponentProperties SelectedSiteComponentProperties
        {
            get
            {
                return _selectedSiteCompProp;
            }
            set
            {
                _selectedSiteCompProp = value;
            }
        }
        public BELLATORSiteComponentGroupProperties SelectedSiteCompGroups
        {
            get
            {
                return _selectedGroupProps;
            }
            set
            {
                _selectedGroupProps = value;
            }
        }
        public BELLATORModes SelectedModes
        {
            get
            {
                return _selectedMode;
            }
            set
            {
                _selectedMode = value;
            }
        }
        /// <summary>
        /// Each handler receives this BindingInfo and the property's name as a string, such as
        /// "ModeName".
        /// </summary>
        public event PropertyChanged SiteComponentNameChanged;
        public event PropertyChanged SiteComponentPropertyChanged;
        public event PropertyChanged ModeNameChanged;
        public event PropertyChanged SourceObjectNameChanged;
        public event PropertyChanged SourceObjectIDChanged;
        public event PropertyChanged SourcePropertyChanged;

    }
}
