/*
 * Carries a grid cell position and an untyped value as event data. The parameterless constructor
 * leaves Row and Col at 0 and the value null, so whoever raises the event sets the properties
 * after creating it.
 */
using System;

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
    public class ColorEventArgs : EventArgs
    {
        #region private members
        private int _row;
        private int _col;
        /// <summary>
        /// The value is typed as object, so receivers must cast it themselves. The setters store
        /// values as given, with no range or type checks.
        /// </summary>
        private object _propValueObj;
        #endregion

        #region Constructors / Finalizers
        public ColorEventArgs()
        {
        }
        #endregion

        #region Public Properties
        public int Row
        {
            get
            {
                return _row;
            }
            set
            {
                _row = value;
            }
        }

        public int Col
        {
            get
            {
                return _col;
            }
            set
            {
                _col = value;
            }
        }

        public object PropValueObj
        {
            get
            {
                return _propValueObj;
            }
            set
            {
                _propValueObj = value;
            }
        }
        #endregion

        #region Public Methods
        #endregion

        #region Private Methods
        #endregion

    }
}
