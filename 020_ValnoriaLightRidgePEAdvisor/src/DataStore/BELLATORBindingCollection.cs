using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Valnoria.LightRidge.PEAdvisor.DataStore
{
	/// <summary>
	/// This is to store the property name vs Target Object/Prop mapping..
	/// </summary>
	public class BELLATORBindingCollection : DictionaryBase
	{
        public BELLATORBindingCollection(): base()
		{
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Add(string PropName, BELLATORBindingInfo bindInfo)
		{
			// get me the list associated with propName..
			ArrayList arl = null;

			if(Dictionary[PropName] == null)
			{
				arl = new ArrayList();

				Dictionary.Add(PropName,arl);
				arl.Add(bindInfo);
			}
			else
			{
				arl = (ArrayList)Dictionary[PropName]; 
				if(arl != null) arl.Add(bindInfo);
			}
		}

		/// <summary>
		/// Returns null for a property name that has no bindings; callers that go straight to Count
		/// will throw.
		/// </summary>
		public ArrayList this[string PropName]
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				return Dictionary[PropName] as ArrayList;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				Dictionary[PropName] = value;
			}
		}
	}
}
