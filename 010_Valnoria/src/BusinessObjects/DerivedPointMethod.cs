/*
 * Records one method name on the element it is placed on, and several instances may sit on the
 * same element.
 */
using System;

namespace Valnoria.BusinessObjects
{
    /// <summary>
    /// OR-ing in All makes every target valid, not only the three named before it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Enum | AttributeTargets.All, AllowMultiple=true)]
    public class DerivedPointMethod : Attribute
    {
        string _methodName;
        public DerivedPointMethod(string methodName)
        {
            _methodName = methodName;
        }

        public string MethodName
        {
            get { return _methodName; }
        }
    }
}
