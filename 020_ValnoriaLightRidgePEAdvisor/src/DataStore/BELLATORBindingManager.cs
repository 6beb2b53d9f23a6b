using System;
using System.Collections;
using Valnoria.BusinessObjects;
using System.Threading;
using System.Reflection;
using System.Runtime.CompilerServices;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.BusinessObjects;
using PropertyChanged = Valnoria.LightRidge.BusinessObjects.PropertyChanged;

namespace Valnoria.LightRidge.PEAdvisor.DataStore
{
    /// <summary>
    /// Forwards property changes from source objects to target properties through reflection.
    /// Sources are keyed in _sourceObjectsList, each with a collection of property name to target
    /// list.
    /// </summary>
    public class BELLATORBindingManager
	{
		public delegate void BindingCallDel(object source, object target);

		public delegate void PropertyBindingDel(BELLATORBindingInfo bindingInfo, string sourceValue);

		private Delegate del;
		private BindingCallDel aa;
		private Mutex _mutex = new Mutex();
		private Hashtable _sourceObjectsList = new Hashtable();
		private bool _suspendCascading = false;
        private BELLATORApp _app;

		public BELLATORBindingManager()
		{
		    // The app object is read from the AppDomain slot "AppObject"; it is null if that slot
		    // holds nothing or another type.
		    _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// One shared handler delegate, so the same instance can later be removed from each
			// source event.
			del = Delegate.CreateDelegate(typeof(PropertyChanged),this,"PropertyChanged");
		}

		public bool SuspendCascading
		{
			set
			{
				_suspendCascading = value;
			}
		}

		/// <summary>
		/// Pushes each source's ActualPropertyValue to its ActualPropertyValue targets. With
		/// onlyForDerivedPropertyValues, only sources whose formula is flagged for the requested
		/// phase are pushed.
		/// </summary>
		public void CallCascadeBindings(bool onlyForDerivedPropertyValues, bool isPreCalc)
		{
			try
			{

				foreach(Object obj in _sourceObjectsList.Keys)
				{
					BELLATORBindingCollection bindingCollL2 = (BELLATORBindingCollection)_sourceObjectsList[obj];
					
					if(bindingCollL2 != null)
					{
						// obtain the binding Info associated with the property..
						ArrayList alListL2 = bindingCollL2["ActualPropertyValue"];
						
						// A source with no ActualPropertyValue bindings gives a null list and is
						// skipped.
						if(alListL2 == null) continue;
						for(int i = 0; i < alListL2.Count; i++)
						{
							BELLATORBindingInfo bindInfoL2 = (BELLATORBindingInfo)alListL2[i];

							// Now we will also insert the CASCADE
							// binding mechanism here...

							// That is, if there is another object that 
							// binds the value of the bindingSource 
							// we will try to get that object and set
							// the associated value there as well..						


							bool bUpdate = true;

							if(onlyForDerivedPropertyValues)
							{
								bUpdate = false;

								// Every source needs a public FormulaID property; without one this
								// throws and ends the whole pass.
								string formulaId = obj.GetType().GetProperty("FormulaID").GetValue(obj,null) as string;
								if(formulaId != null && formulaId != "")
								{
									BELLATORFormula formula  = BELLATORModel.FormulasObj.GetFormulaObjFromID(formulaId);

									if(formula != null)
									{
										if(isPreCalc)
										{
											if(formula.PreCalc)
											{
												bUpdate = true;
											}

										}
										else
										{
											if(formula.PostCalc)
											{
												bUpdate = true;
											}
										}
									}
								}
							}

							// DeclaredOnly means the property must be declared on the source's own
							// type, not inherited.
							object sourceValueL2 = obj.GetType().GetProperty("ActualPropertyValue",BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly).GetValue(obj,null);

							if(bUpdate)
							{
								bindInfoL2.Target.GetType().GetProperty(bindInfoL2.PropName).SetValue(bindInfoL2.Target,sourceValueL2,null);

								// Subscribers are told after each value is written to a target.
								if (aa != null) aa(sourceValueL2, bindInfoL2.Target);
							
							}
						
						} // end inner for loop
					} // end if
				} // end outer foreach loop
				
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(BELLATORBindingManager),ex.Message,Logger.Level.FATAL);
			}
		}

		/// <summary>
		/// Synchronized locks on this instance, so change notifications from different threads are
		/// handled one at a time.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void PropertyChanged(object sender, string propertyName)
		{
			try
			{
				// find this guy in our dictionary..
				if(_sourceObjectsList.ContainsKey(sender))
				{
					BELLATORBindingCollection bindingCollL2 = (BELLATORBindingCollection)_sourceObjectsList[sender];
					
					if(bindingCollL2 != null)
					{
						// obtain the binding Info associated with the property..
						ArrayList alListL2 = bindingCollL2[propertyName];
						
						// A change to a property with no bindings gives a null list; the exception
						// is only logged.
						for(int i = 0; i < alListL2.Count; i++)
						{
							BELLATORBindingInfo bindInfoL2 = (BELLATORBindingInfo)alListL2[i];

							// Now we will also insert the CASCADE
							// binding mechanism here...

							// That is, if there is another object that 
							// binds the value of the bindingSource 
							// we will try to get that object and set
							// the associated value there as well..						

					
							if(_suspendCascading)
							{
								// While cascading is suspended, targets whose Direction is "3" are
								// skipped and keep their old value.
								string direction = bindInfoL2.Target.GetType().GetProperty("Direction").GetValue(bindInfoL2.Target,null) as string;
								if(direction == "3") // OUT Direction property
									continue;
							}

							// The value is read at the time of the event, so the target gets the
							// source's current value, not a value carried by the event.
							object sourceValueL2 = sender.GetType().GetProperty(propertyName,BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly).GetValue(sender,null);

							bindInfoL2.Target.GetType().GetProperty(bindInfoL2.PropName).SetValue(bindInfoL2.Target,sourceValueL2,null);

							if (aa != null) aa(sourceValueL2, bindInfoL2.Target);
						
						} // end inner for loop
					} // end if
				} // end outer if statement

			}
			catch(Exception ex)
			{		
				Logger.LogMessage(typeof(BELLATORBindingManager),ex.Message,Logger.Level.FATAL);
			}
		}

		/// <summary>
		/// Binds sourceProperty to targetProperty. The source must expose a public event named
		/// sourceProperty + "Changed" declared on its own type; if it does not, this throws before
		/// the binding is stored.
		/// </summary>
		public bool AddBinding(object sourceObject, string sourceProperty, object targetObject, string targetProperty)
		{
			BELLATORBindingCollection bindingCollection = null;

			// if sourceObject is not in _objectsHashTable
			// add it..
			// else get the bindingcollection associated with
			// it...

			if(!(this._sourceObjectsList.ContainsKey(sourceObject)))
			{
				bindingCollection = new BELLATORBindingCollection();

				this._sourceObjectsList.Add(sourceObject,bindingCollection);

				// Adding an event to a WinForms object
				sourceObject.GetType().GetEvent(sourceProperty+"Changed",BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly).AddEventHandler(sourceObject,del);

				bindingCollection.Add(sourceProperty, new BELLATORBindingInfo(targetObject, targetProperty));
			}
			else
			{
				bindingCollection = (BELLATORBindingCollection) this._sourceObjectsList[sourceObject];
				
				// Adding an event to a WinForms object, once per bound source property
				if(bindingCollection[sourceProperty] == null)
					sourceObject.GetType().GetEvent(sourceProperty+"Changed",BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly).AddEventHandler(sourceObject,del);

				bindingCollection.Add(sourceProperty, new BELLATORBindingInfo(targetObject, targetProperty));
			}
    
			// Now set the targetObject's initial 
			// value....
			
			try
			{
				// The initial copy is attempted once; a failure is logged and the binding stays
				// registered.
				targetObject.GetType().GetProperty(targetProperty).SetValue(targetObject,sourceObject.GetType().GetProperty(sourceProperty).GetValue(sourceObject,null),null);
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(BELLATORBindingManager),ex.Message,Logger.Level.FATAL);
			}

			return true;
		}


		/// <summary>
		/// Same as above, but a source that is already registered gets an extra event handler only
		/// for a property it has not bound before, and the initial copy runs only when
		/// setInitalState is true.
		/// </summary>
		public bool AddBinding(object sourceObject, string sourceProperty, object targetObject, string targetProperty, bool setInitalState)
		{
			BELLATORBindingCollection bindingCollection = null;

			// if sourceObject is not in _objectsHashTable
			// add it..
			// else get the bindingcollection associated with
			// it...

			if(!(this._sourceObjectsList.ContainsKey(sourceObject)))
			{
				bindingCollection = new BELLATORBindingCollection();

				this._sourceObjectsList.Add(sourceObject,bindingCollection);

				// Adding an event to a WinForms object
				sourceObject.GetType().GetEvent(sourceProperty+"Changed",BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly).AddEventHandler(sourceObject,del);

				bindingCollection.Add(sourceProperty, new BELLATORBindingInfo(targetObject, targetProperty));
			}
			else
			{
				bindingCollection = (BELLATORBindingCollection) this._sourceObjectsList[sourceObject];
				
				EventInfo eInfo = sourceObject.GetType().GetEvent(sourceProperty+"Changed",BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
				if(eInfo != null && bindingCollection[sourceProperty] == null)
					eInfo.AddEventHandler(sourceObject,del);

				bindingCollection.Add(sourceProperty, new BELLATORBindingInfo(targetObject, targetProperty));
			}
    
			// Now set the targetObject's initial 
			// value....
			
			try
			{
				if(setInitalState)
					targetObject.GetType().GetProperty(targetProperty).SetValue(targetObject,sourceObject.GetType().GetProperty(sourceProperty).GetValue(sourceObject,null),null);
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(BELLATORBindingManager),ex.Message,Logger.Level.FATAL);
			}
			return true;
		}

		/// <summary>
		/// Synchronized accessors, matching the lock taken by PropertyChanged, so add and remove do
		/// not run while a change is being delivered.
		/// </summary>
		public event BindingCallDel BindingCalled
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				aa += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				aa -= value;
			}
		}

		#region Removing bindings

		/// <summary>
		/// Removes the shared handler once for each bound property name and then clears every
		/// binding. Any failure is logged and can leave the table partly cleared.
		/// </summary>
		public void RemoveBinding()
		{
			try
			{
				foreach(Object obj in this._sourceObjectsList.Keys)
				{
					BELLATORBindingCollection coll = null;
					coll = (BELLATORBindingCollection) this._sourceObjectsList[obj];

					// Look up the event firing property..
					IDictionaryEnumerator enumerator = coll.GetEnumerator();
					while(enumerator.MoveNext())
					{
						String key = (String)enumerator.Key;
						EventInfo eInfo = obj.GetType().GetEvent(key+"Changed",BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
						// Removes the one subscription of del that AddBinding attached for this property.
						eInfo.RemoveEventHandler(obj,del);
					}

					coll.Clear();
				}
				this._sourceObjectsList.Clear();
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(BELLATORBindingManager),ex.Message,Logger.Level.FATAL);
			}
		}

		// This is an important function.. as this is the only way for the
		// Binding Manager to find out which mapping is to be removed..
		// To decide this the manager has to compare the "keys" in the target
		// instance - This is IUCK prone as you need to specify some attribute
		// for the key...
		public void RemoveBinding(object source, string sourceProperty, object target)
		{
			try
			{
				string targetKey = "";

				PropertyInfo[] pis = target.GetType().GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
				
				foreach(PropertyInfo pi in pis)
				{
					SymKeyFieldAttribute[] keys = (SymKeyFieldAttribute[])pi.GetCustomAttributes(typeof(SymKeyFieldAttribute), true) ;

					if(keys.Length > 0)
					{
						targetKey = pi.GetValue(target,null).ToString();
						break;
					}
				}

				BELLATORBindingCollection coll = null;
				if(source != null)
				{
					coll = (BELLATORBindingCollection) this._sourceObjectsList[source];
					// A source that is not registered is ignored.
					if(coll == null) return;

					ArrayList alist = coll[sourceProperty];
					int indexToRemove = -1;
					
					for(int i =0;i < alist.Count; i++)
					{
						bool bFlag = false;
						BELLATORBindingInfo info = (BELLATORBindingInfo) alist[i];
						PropertyInfo[] pis1 = info.Target.GetType().GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
						foreach(PropertyInfo pi in pis1)
						{
							SymKeyFieldAttribute[] keys = (SymKeyFieldAttribute[])pi.GetCustomAttributes(typeof(SymKeyFieldAttribute), true) ;

							if(keys.Length > 0)
							{
								string key1 = pi.GetValue(info.Target,null).ToString();
								if(targetKey == key1)
								{
									indexToRemove = i;
									bFlag = true;
									break;
								}
							}
						}
						if(bFlag)
						{
							break;
						}
					}
					// Only the first matching target is removed, and its event handler stays
					// attached.
					if(indexToRemove != -1) alist.RemoveAt(indexToRemove);
				}
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(BELLATORBindingManager),ex.Message,Logger.Level.FATAL);
			}
		}

		/// <summary>
		/// Matches the target by Equals instead of by key; the flag argument is never read.
		/// </summary>
		public void RemoveBinding(object source, string sourceProperty, object target, bool flag)
		{
			try
			{
                BELLATORBindingCollection bindingCollL2 = null;
                
                bindingCollL2 = (BELLATORBindingCollection) this._sourceObjectsList[source];

                ArrayList alListL2 = bindingCollL2[sourceProperty];
						
                for(int i = 0; i < alListL2.Count; i++)
                {
                    BELLATORBindingInfo bindInfoL2 = (BELLATORBindingInfo)alListL2[i];
                    if(bindInfoL2.Target.Equals(target))
                    {
                        alListL2.Remove(bindInfoL2);
                        break;
                    }
                }
			}
			catch(Exception ex)
			{		
				Logger.LogMessage(typeof(BELLATORBindingManager),ex.Message,Logger.Level.FATAL);
			}

		}

		#endregion

	}
}
