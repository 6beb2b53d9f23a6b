/*
 * Holds the details of one update as plain settable properties: column and property names, a key
 * value, a value, a Tick, the related BaseObject and CustomCollection, and a DBOperation state. It
 * stores whatever callers assign, with no checks or defaults beyond the language's own.
 */
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;


namespace Valnoria.BusinessObjects
{
    public class UpdatedObject
    {
        public UpdatedObject()
        {
        }

        private string _colName;
        public string ColomnName
        {
            get
            { return _colName; }
            set
            { _colName = value; }
        }

        private string keyValue;
        public string KeyValue
        {
            get { return keyValue; }
            set { keyValue = value; }
        }

        private string _propName;
        public string PropertyName
        {
            get
            { return _propName; }
            set
            { _propName = value; }
        }

        private object _value;
        public object Value
        {
            get
            { return _value; }
            set
            { _value = value; }
        }

        /// <summary>
        /// TimeComparer sorts larger ticks first, so callers must assign ticks from one consistent
        /// counter for that order to mean anything.
        /// </summary>
        private long _tick;
        public long Tick
        {
            get
            { return _tick; }
            set
            { _tick = value; }
        }

        private BaseObject _baseObject;
        public BaseObject BsObject
        {
            get
            { return _baseObject; }
            set
            { _baseObject = value; }
        }

        private DBOperation _objectState;
        public DBOperation ObjectState
        {
            get
            { return _objectState; }
            set
            { _objectState = value; }
        }

        private CustomCollection _ccCollection;
        public CustomCollection Collection
        {
            get { return _ccCollection; }
            set { _ccCollection = value; }
        }
    }
}
