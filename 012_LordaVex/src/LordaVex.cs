/*
 * Defines an empty exception type and a serializable holder pairing a type tag with text.
 */
using System;
using LordaVex.Enums;

namespace LordaVex
{
    public class BELLATORHistoianException : Exception
    {
    }

    [Serializable]
    public class HistValue
    {
        private HisDataType _dataType;

        private string _value;

        public HisDataType DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Leaves DataType at STRING, its zero value, and Value null.
        /// </summary>
        public HistValue()
        {
        }
    }
}
