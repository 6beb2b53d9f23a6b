/*
 * Holds one object value that callers can read and replace through ObjParam.
 */
namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    public class Param
    {
        /// <summary>
        /// Starts as a new object, so reads return non-null until null is assigned.
        /// </summary>
        private object _objParam = new object();
        public Param()
        {

        }
        public object ObjParam
        {
            get { return _objParam; }
            set { _objParam = value; }
        }
    }
}
