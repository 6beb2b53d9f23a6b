/*
 * Describes one on-site generation entry: a name, a value kept as text, a selection flag and an
 * owner reference. All are plain get/set properties that start as empty strings, false and null,
 * with no validation.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    [Serializable]
    public class OnSiteGeneration
    {
        #region constructors
        public OnSiteGeneration()
        { }
        #endregion

        #region private fields
        private string _name = "";
        private string _theValue = "";
        private bool _selected = false;
        /// <summary>
        /// Typed as object so any owner fits; a reader must cast it back to the owner's type.
        /// </summary>
        private object _parent = null;
        #endregion

        #region public properties
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        public string TheValue
        {
            set { _theValue = value; }
            get { return _theValue; }
        }

        public bool Selected
        {
            set { _selected = value; }
            get { return _selected; }
        }


        [XmlIgnoreAttribute, Browsable(false)] // <-- No XML serialize, no Object Explorer
        public object Parent
        {
            set { _parent = value; }
            get { return _parent; }
        }

        #endregion


    }


  
}
