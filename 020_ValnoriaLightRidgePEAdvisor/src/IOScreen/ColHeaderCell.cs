/*
 * Holds the settings of one column header as plain read/write properties: an object type,
 * identifier strings, unit-of-measure identifiers and two flags. It only stores values, with no
 * validation or logic.
 */
using System;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
    public class ColHeaderCell
    {
        private Type _objectType;
        private string _id;
        private string _modeID;
        private string _uiUOMID;
        private string _uomID;
        private string _uomTypeId;
        /// <summary>
        /// New headers start not recorded and visible. The parameterless constructor keeps these
        /// defaults and leaves the other fields null.
        /// </summary>
        private bool _isRecorded = false;
        private bool _isVisible = true;
        public ColHeaderCell()
        { 
        }
        public Type ObjectType { 
            get { return _objectType; } 
            set { _objectType = value; }
        }
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public string ModeID
        {
            get { return _modeID; }
            set { _modeID = value; }
        }
        /// <summary>
        /// UOMID and UIUOMId use separate fields, so setting one leaves the other unchanged.
        /// </summary>
        public string UOMID
        {
            get { return _uomID; }
            set { _uomID = value; }
        }
        public string UIUOMId
        {
            get { return _uiUOMID; }
            set { _uiUOMID = value; }
        }
        public string UOMTypeId
        {
            get { return _uomTypeId; }
            set { _uomTypeId = value; }
        }
        public bool IsRecorded
        {
            get { return _isRecorded; }
            set { _isRecorded = value; }
        }
        public bool IsVisible
        {
            get { return this._isVisible; }
            set { this._isVisible = value; }
        }
    }
}
