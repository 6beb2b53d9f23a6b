/*
 * Wraps one serializable string value, null until set; the setter stores whatever it receives.
 */
using System;

namespace Valnoria.Elronor.ScriptRunner
{
	[Serializable]
	public class BELLATORConstantTransferObject
	{

        private string _value = null;
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
	
	}
}
