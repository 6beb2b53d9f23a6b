/*
 * Serializable carrier for one string, InterfaceValue, stored unchanged and null until a caller
 * assigns it.
 */
using System;

namespace Valnoria.Elronor.ScriptRunner
{
	[Serializable]
	public class BELLATORHistDataTransferObject
	{
		// Public Properties

        private string _interfaceValue = null;
        public string InterfaceValue
        {
            get { return _interfaceValue; }
            set { _interfaceValue = value; }
        }
 

	}
}
