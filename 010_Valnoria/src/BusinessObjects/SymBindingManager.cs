/*
 * Keeps one-way property bindings from source objects to target objects through reflection.
 * AddBinding records a target under a source property and hooks the source's matching Changed
 * event to PropertyChanged, which copies the source's current value into every recorded target.
 * All bindings live in one private Hashtable of BELLATORBindingCollection lists of
 * BELLATORBindingInfo pairs, and RemoveBinding unhooks the events and empties the lists.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;

namespace Valnoria.BusinessObjects
{
    //Contains a Hashtable of source and targer objects
    public class SymBindingManager
    {
        /// <summary>
        /// Maps each source object to an BELLATORBindingCollection of its bound properties; keys are
        /// compared by object identity unless the source overrides Equals.
        /// </summary>
        private Hashtable _sourceObjectsList = new Hashtable();

        public SymBindingManager()
        {
        }

        //Handles the PropertyChanged Event
        public void PropertyChanged(object sender, string propertyName)
        {
            try
            {
                if (_sourceObjectsList.ContainsKey(sender))
                {
                    BELLATORBindingCollection llrrbindingcollection = (BELLATORBindingCollection)_sourceObjectsList[sender];
                    if (llrrbindingcollection != null)
                    {
                        ArrayList coll = llrrbindingcollection[propertyName];
                        // One source property can drive several targets, and each receives the
                        // value in list order.
                        for (int i = 0; i < coll.Count; i++)
                        {
                            BELLATORBindingInfo llrrbindingInfo = (BELLATORBindingInfo)coll[i];
                            // The value is re-read for each target and must come from a public
                            // instance property declared on the sender's own type, not an
                            // inherited one.
                            object val = sender.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance).GetValue(sender, null);
                            llrrbindingInfo.Target.GetType().GetProperty(llrrbindingInfo.PropName).SetValue(llrrbindingInfo.Target, val, BindingFlags.SetProperty, null, null, null);

                            //implimentation of the ChangePropertyValue();
                            #region Implementation of ChangePropertyValue()
                            try
                            {
                                // Targets that expose a ChangePropertyValue method get an extra
                                // step: walk Target.Parent.Parent.View, call Update on that view,
                                // then pass Text and the value to ChangePropertyValue. Any failure
                                // here is swallowed, so the property copy above still stands.
                                MethodInfo method_cpv = llrrbindingInfo.Target.GetType().GetMethod("ChangePropertyValue");
                                if (method_cpv != null)
                                {
                                    object sprd = llrrbindingInfo.Target.GetType().GetProperty("Parent").GetValue(llrrbindingInfo.Target, null);
                                    object slabel = sprd.GetType().GetProperty("Parent").GetValue(sprd, null);
                                    object svw = slabel.GetType().GetProperty("View").GetValue(slabel, null);
                                    svw.GetType().GetMethod("Update").Invoke(svw, null);
                                    object[] arg = { "Text", val };
                                    method_cpv.Invoke(llrrbindingInfo.Target, arg);
                                }
                            }
                            catch { }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Other failures surface only as a failed Debug.Assert, which shows in debug
                // builds and is omitted from release builds; the event raiser never sees the
                // exception.
                System.Diagnostics.Debug.Assert(false, e.Message, e.StackTrace);
            }
        }

        //Adds a Binding
        public bool AddBinding(object sourceObject, string sourceProperty, object targetObject, string targetProperty)
        {            
            // The source must expose a public event named after the property plus "Changed",
            // declared on its own type. The handler is attached only once per bound source
            // property.
            BELLATORBindingCollection bound = (BELLATORBindingCollection)_sourceObjectsList[sourceObject];
            // The handler is attached before anything is recorded and nothing here catches, so a
            // missing event throws to the caller with no binding stored. Checking the property's
            // entry stops a second target on the same property from attaching the handler twice.
            if (bound == null || bound[sourceProperty] == null)
                sourceObject.GetType().GetEvent(sourceProperty + "Changed", BindingFlags.Public |  BindingFlags.DeclaredOnly | BindingFlags.Instance).AddEventHandler(sourceObject, Delegate.CreateDelegate(typeof(PropertyChanged), this, "PropertyChanged"));

            BELLATORBindingCollection collection = null;

            // The first binding for a source creates its collection and later ones append to it;
            // an identical binding is stored again rather than skipped.
            if (!_sourceObjectsList.ContainsKey(sourceObject))
            {
                collection = new BELLATORBindingCollection();
                _sourceObjectsList.Add(sourceObject, collection);
                collection.Add(sourceProperty, new BELLATORBindingInfo(targetObject, targetProperty));
            }
            else
            {
                collection = (BELLATORBindingCollection)_sourceObjectsList[sourceObject];
                collection.Add(sourceProperty, new BELLATORBindingInfo(targetObject, targetProperty));
            }
            return true;
        }

        //Removes any Bindings
        public void RemoveBinding()
        {
            try
            {
                // Source keys stay in the table with emptied collections, so a later AddBinding on
                // the same source and property finds no entry and attaches the handler again. One
                // try wraps the whole loop, so the first exception stops the remaining sources.
                foreach (object obj in _sourceObjectsList.Keys)
                {
                    BELLATORBindingCollection collection = null;
                    //Get the collection
                    collection = (BELLATORBindingCollection)_sourceObjectsList[obj];

                    //Get the keys for the collection
                    foreach (DictionaryEntry entry in collection)
                    {
                        string key = (string)entry.Key;
                        // A new delegate on the same manager and method equals the one attached in
                        // AddBinding, so RemoveEventHandler can detach it.
                        obj.GetType().GetEvent(key + "Changed", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance).RemoveEventHandler(obj, Delegate.CreateDelegate(typeof(PropertyChanged), this, "PropertyChanged"));
                    }
                    collection.Clear();
                }
            }

            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.Message, e.StackTrace);
            }
        }
    }

    #region BELLATORBindingCollection
    public class BELLATORBindingCollection : DictionaryBase
    {
        public BELLATORBindingCollection()
        {
        }

        /// <summary>
        /// Creates the property's ArrayList on the first add and appends to it on later adds.
        /// </summary>
        public void Add(string PropName, BELLATORBindingInfo bindInfo)
        {
            ArrayList targets = null;
            if (Dictionary[PropName] == null)
            {
                targets = new ArrayList();
                Dictionary.Add(PropName, targets);
                targets.Add(bindInfo);
            }
            else
            {
                targets = (ArrayList)Dictionary[PropName];
                if (targets != null)
                    targets.Add(bindInfo);
            }

        }
        /// <summary>
        /// Returns null for a name with no entry, which AddBinding checks to decide whether to
        /// attach its handler.
        /// </summary>
        public ArrayList this[string PropName]
        {
            get
            {
                return Dictionary[PropName] as ArrayList;
            }
            set { Dictionary[PropName] = value; }

        }
    }
    #endregion

    #region BindingInfo
    //Stores Target Object, Target Property
    public class BELLATORBindingInfo
    {
        private object _obj;
        public object Target
        {
            get
            { return _obj; }
            set
            { _obj = value; }
        }

        private string _propName;
        public string PropName
        {
            get
            { return _propName; }
            set
            { _propName = value; }
        }

        public BELLATORBindingInfo(object targetObject, string targetProperty)
        {
            _obj = targetObject;
            _propName = targetProperty;
        }
    }
    #endregion
}
