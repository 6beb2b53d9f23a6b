/*
 * Keeps the shared state and change tracking for objects that fill themselves from an IDataRecord
 * through CopyRecord and write back to an IDataParameterCollection through SetData. SetDirtyFlag
 * moves ObjectState to INSERT or UPDATE and records each changed column name. MarkForUpdation
 * pushes UpdatedObject entries onto UpdatedRecordStack as an undo history. RollBackChanges replays
 * those entries through the property setters by reflection, with IsRollBack raised so that setters
 * calling MarkForUpdation do not record the replayed values again. No tracking happens until
 * CustomCollection.IsInitialized is true and the matching TrackingController switch is on.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Drawing;
using Valnoria.Globals.Enums;

namespace Valnoria.BusinessObjects
{
    /// <summary>
    /// Base class for the DB-based editable objects.
    /// 
    /// All the DB-Based editable classes must include SetData and CopyRecord method. 
    /// 
    /// CopyRecord is to be used to create an Object from IDataRecord
    /// SetData is to be used to copy the data from Object to IDataParameterCollection
    ///  
    /// </summary>
    public abstract class BaseObject : ICloneable,IEditableObject
    {
        /// <summary>
        /// Backs IsNewFlag and starts true, so every instance counts as new until SetSelectedState
        /// or a caller clears it.
        /// </summary>
        bool IsNew = true;

        /// <summary>
        /// Overide this method to copy the data of the BaseObject into the IDataParameterCollection
        /// </summary>
        /// <param name="IParams"></param>
        public abstract void SetData(IDataParameterCollection IParams);

        /// <summary>
        /// Overide this method to fill the instance of the BaseObject from IDataRecord
        /// </summary>
        /// <param name="drec"></param>
        public abstract void CopyRecord(IDataRecord drec);

        /// <summary>
        /// Each instance gets its own binding manager here, and DataBindings has no setter, so this
        /// is the only place it is assigned.
        /// </summary>
        public BaseObject()
        {
            _bindingManager = new SymBindingManager();
        }

        #region Implementation of IBaseObject


        /// <summary>
        /// Names of the columns changed since the last ResetObjectState. SetDirtyFlag adds a name
        /// only for a persistent object that is not in INSERT state, and never adds the same name
        /// twice.
        /// </summary>
        private ArrayList _arrColumnNames = new ArrayList();

        /// <summary>
        /// The member represent .NET type of the implmenting class
        /// </summary>
        [Browsable(false)]
        public Type TypeOfObject
        {
            // Returns the runtime type, so on a derived object this is the derived class, not
            // BaseObject.
            get { return this.GetType(); }
        }
        /// <summary>
        /// Starts as UNCHANGED. SetDirtyFlag, MarkForDeletion, ResetObjectState and
        /// SetSelectedState move it between states.
        /// </summary>
        private DBOperation _objectState = DBOperation.UNCHANGED;
        /// <summary>
        /// Represents the operation state for object
        /// </summary>
        [Browsable(false)]
        public DBOperation ObjectState
        {
            get { return _objectState; }
            set { _objectState = value; }
        }

        /// <summary>
        /// Decides in SetDirtyFlag whether an edit counts as UPDATE (persistent) or INSERT (not
        /// persistent). SetSelectedState sets it to true.
        /// </summary>
        private bool _ispersistent = false;
        /// <summary>
        /// Represents the state of the Object is persistent or not.
        /// </summary>
        [Browsable(false)]
        public bool IsPersistent
        {
            get { return _ispersistent; }

            set { _ispersistent = value; }
        }

        /// <summary>
        /// While true, value entries from MarkForUpdation are not pushed; both RollBackChanges
        /// overloads raise it around their reflective property sets.
        /// </summary>
        private bool _isRollBack = false;
        /// <summary>
        /// For rollback
        /// </summary>
        [Browsable(false)]
        public bool IsRollBack
        {
            get { return _isRollBack; }
            set { _isRollBack = value; }
        }

        /// <summary>
        /// Represents the state of the Ojbect is Dirty or not.
        /// </summary>
        private bool _isDirty = false;

        [Browsable(false)]
        public bool IsDirty
        {
            get { return _isDirty; }

            set { _isDirty = value; }
        }

        /// <summary>
        /// Collection told about changes by SetDirtyFlag when no BeginEdit is active. It may be
        /// null, and the call is then skipped.
        /// </summary>
        private CustomCollection _parent = null;

        [Browsable(false)]
        public CustomCollection Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        private bool _isSelected = false;
        [SymDataField("", "IsSelected", " ", true, -1, DisplayTypes.BOOL, DisplayEditTypes.ALLOWEDIT)]

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        /// <summary>
        /// Starts true, so ReadOnlyAccess reports true until a caller sets it.
        /// </summary>
        private bool _isACLReadOnly = true;

        [SymDataField("", "ReadOnlyAccess", " ", true, -1, DisplayTypes.BOOL, DisplayEditTypes.ALLOWEDIT)]
        public bool ReadOnlyAccess
        {
            get { return _isACLReadOnly; }
            set { _isACLReadOnly = value; }
        }

        /// <summary>
        /// Nothing in this class sets the error pair; it starts as false and an empty message, and
        /// callers set both.
        /// </summary>
        private bool _hasError = false;
        private string _errMsg = "";

        [Browsable(false)]
        public bool HasError
        {
            get { return _hasError; }
            set { _hasError = value; }
        }

        [Browsable(false)]
        public string ErrMsg
        {
            get { return _errMsg; }
            set { _errMsg = value; }
        }


        #endregion

        #region Public Properties

        //represents the bindingmanager instance for the data binding
        SymBindingManager _bindingManager;
        [Browsable(false)]
        public SymBindingManager DataBindings
        {
            get { return _bindingManager; }
        }

        /// <summary>
        /// Set or gets whether the instace is new or was retreived from database.
        /// </summary>
        public bool IsNewFlag
        {
            get { return IsNew; }
            set { IsNew = value; }
        }

        #endregion

        #region IEditableObject Members

        /// <summary>
        /// Receives the BeginEdit, CancelEdit and EndEdit calls of this object when set. It is null
        /// by default, and forwarding is then skipped.
        /// </summary>
        IEditableObject _forwardEditableObject = null;

        [Browsable(false)]
        public IEditableObject ForwardEditableObject
        {
            get { return _forwardEditableObject; }
            set { _forwardEditableObject = value; }
        }
        #endregion

        #region Update Insert DataObject Members

        /// <summary>
        /// The setter replaces the whole list, and that list is the one SetDirtyFlag and
        /// RollBackChanges work with from then on.
        /// </summary>
        [Browsable(false)]
        public ArrayList ArrListUpdatedColNames
        {
            get { return _arrColumnNames; }
            set { _arrColumnNames = value; }
        }

        /// <summary>
        /// Undo history of UpdatedObject entries with the newest on top. ResetObjectState does not
        /// clear it; only RollBackChanges(bool) clears it.
        /// </summary>
        Stack _updatedRecoredStack = new Stack();

        [Browsable(false)]
        public Stack UpdatedRecordStack
        {
            get { return _updatedRecoredStack; }
            set { _updatedRecoredStack = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only changes the state flag. The undo stack, the column list and Parent are left alone.
        /// </summary>
        public void MarkForDeletion()
        {
            ObjectState = DBOperation.DELETE;
        }

        /// <summary>
        /// Gives 0 when both are null, the same reference or Equals is true; -1 when only obj1 is
        /// null; and 1 in every other case, including any two unequal non-null values.
        /// </summary>
        public int Compare(Object obj1, Object obj2)
        {
            try
            {
                int nRet=0;
                if(obj1==null && obj2==null) 
                    nRet = 0;
                else if(obj1==null && obj2!=null) 
                    nRet = -1;
                else if(obj1!=null && obj2==null) 
                    nRet = 1;
                else if(obj1==obj2) 
                    nRet = 0;
                else if(obj1.Equals(obj2))
                    nRet = 0;
                else 
                    nRet = 1;

                return nRet;
            }
            catch( Exception e)
            {
                throw e;
            }
        }

        public object Clone()
        {
            // MemberwiseClone copies reference fields as references, so the clone shares its undo
            // stack, column list, binding manager and Parent with the original.
            return MemberwiseClone();
        }
        /// <summary>
        /// Records a string value change. It returns early unless both tracking switches are on,
        /// finds the first public instance property declared on the concrete type that carries
        /// SymKeyFieldAttribute, and passes that property's value as text with the UPDATE state.
        /// </summary>
        public void MarkForUpdation(string ColName, string PropName, Int64 Tick, string Value)
        {
            if (!CustomCollection.IsInitialized)
                return;
            if (!TrackingController.TrackUIUpdate)
                return;

            string strKeyProp = "";

            // DeclaredOnly limits the search to properties declared on the runtime class itself,
            // so a key property inherited from an intermediate base class is not found.
            System.Reflection.PropertyInfo[] infoArr = this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
            for (int i = 0; i < infoArr.Length; i++)
            {
                System.Reflection.PropertyInfo info = infoArr[i];
                object[] keyAttributeArr = info.GetCustomAttributes(typeof(SymKeyFieldAttribute), false);
                if (keyAttributeArr.Length > 0)
                {
                    strKeyProp = info.Name; break;
                }

            }

            // Without a key property nothing is recorded at all, so such a type gets no undo
            // entries from any overload.
            if (strKeyProp != null && strKeyProp != "")
            {
                string strKeyValue = Convert.ToString(this.GetType().GetProperty(strKeyProp).GetValue(this, null));


                internalMarkForUpdation(ColName, PropName, Tick, Value, false, DBOperation.UPDATE, null, strKeyValue);
            }
        }
        /// <summary>
        /// Same key lookup as the string overload, but the Color goes to the Color-only recorder
        /// together with the object's own current ObjectState, and ColName is not passed on.
        /// </summary>
        public void MarkForUpdation(string ColName, string PropName, Int64 Tick, Color Value)
        {

            if (!CustomCollection.IsInitialized)
                return;
            if (!TrackingController.TrackUIUpdate)
                return;
            string strKeyProp = "";

            System.Reflection.PropertyInfo[] infoArr = this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
            for (int i = 0; i < infoArr.Length; i++)
            {
                System.Reflection.PropertyInfo info = infoArr[i];
                object[] keyAttributeArr = info.GetCustomAttributes(typeof(SymKeyFieldAttribute), false);
                if (keyAttributeArr.Length > 0)
                {
                    strKeyProp = info.Name; break;
                }

            }

            if (strKeyProp != null && strKeyProp != "")
            {
                
                string strKeyValue = Convert.ToString(this.GetType().GetProperty(strKeyProp).GetValue(this, null));
                internalMarkForUpdation(PropName, Tick, Value, ObjectState, strKeyValue);
            }
        }

        /// <summary>
        /// Same as the string overload but for a bool value. It passes a null string so the
        /// recorder stores the bool instead.
        /// </summary>
        public void MarkForUpdation(string ColName, string PropName, Int64 Tick, bool Value)
        {
            if (!CustomCollection.IsInitialized)
                return;
            if (!TrackingController.TrackUIUpdate)
                return;

            string strKeyProp = "";

            System.Reflection.PropertyInfo[] infoArr = this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
            for (int i = 0; i < infoArr.Length; i++)
            {
                System.Reflection.PropertyInfo info = infoArr[i];
                object[] keyAttributeArr = info.GetCustomAttributes(typeof(SymKeyFieldAttribute), false);
                if (keyAttributeArr.Length > 0)
                {
                    strKeyProp = info.Name; break;
                }

            }

            if (strKeyProp != null && strKeyProp != "")
            {
                string strKeyValue = Convert.ToString(this.GetType().GetProperty(strKeyProp).GetValue(this, null));
                internalMarkForUpdation(ColName, PropName, Tick, null, Value, DBOperation.UPDATE, null, strKeyValue);
            }
        }

        /// <summary>
        /// Records an object-level operation such as an insert or delete, together with the
        /// collection involved, rather than a single property value.
        /// </summary>
        public void MarkForUpdation(DBOperation ObjectState, Int64 Tick,CustomCollection Collection)
        {
            if (!CustomCollection.IsInitialized)
                return;
            if (!TrackingController.TrackUIUpdate)
                return;

            string strKeyProp = "";

            System.Reflection.PropertyInfo[] infoArr = this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
            for (int i = 0; i < infoArr.Length; i++)
            {
                System.Reflection.PropertyInfo info = infoArr[i];
                object[] keyAttributeArr = info.GetCustomAttributes(typeof(SymKeyFieldAttribute), false);
                if (keyAttributeArr.Length > 0)
                {
                    strKeyProp = info.Name; break;
                }

            }

            if (strKeyProp != null && strKeyProp != "")
            {
                string strKeyValue = Convert.ToString(this.GetType().GetProperty(strKeyProp).GetValue(this, null));
                internalMarkForUpdation(null, null, Tick, null, false, ObjectState, Collection, strKeyValue);
            }
                

         }

        /// <summary>
        /// Inside this method the ObjectState parameter hides the property, so plain ObjectState
        /// means the requested operation, while this.ObjectState means the object's current state.
        /// </summary>
        private void internalMarkForUpdation(string ColName, string PropName, Int64 Tick, string stringValue,bool boolValue,DBOperation ObjectState, CustomCollection Collection, string keyValue)
        {
            if (!CustomCollection.IsInitialized)
                return;
            if (!TrackingController.TrackUIUpdate)
                return;

            bool found = false;

            string strKeyProp = "";
            string KeyValue = "";
            System.Reflection.PropertyInfo[] infoArr = this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
            for (int i = 0; i < infoArr.Length; i++)
            {
                System.Reflection.PropertyInfo info = infoArr[i];
                object[] keyAttributeArr = info.GetCustomAttributes(typeof(SymKeyFieldAttribute), false);
                if (keyAttributeArr.Length > 0)
                {
                    strKeyProp = info.Name; break;
                }

            }
            // The key property is looked up again here; if none exists, GetProperty gets an empty
            // name and the call does not return a usable property.
            KeyValue = Convert.ToString(this.GetType().GetProperty(strKeyProp).GetValue(this, null));

            UpdatedObject input = new UpdatedObject();

            // For an object still in INSERT state, any entry already on the stack with the same
            // key value means it is already recorded, and nothing more is pushed.
            if (this.ObjectState == DBOperation.INSERT)
            {
                foreach (UpdatedObject updString in UpdatedRecordStack)
                {
                    if (updString.KeyValue == KeyValue)
                    {
                        found = true;
                    }
                }
            }
            if (!found)
            {

                // Operations other than UNCHANGED and UPDATE, for example INSERT or DELETE, push a
                // whole-object entry carrying the collection and the key value; the IsRollBack
                // flag is not checked on this path.
                if (ObjectState != DBOperation.UNCHANGED && ObjectState != DBOperation.UPDATE)
                {
                    input.ObjectState = ObjectState;
                    input.BsObject = this;
                    input.Tick = Tick;
                    input.Collection = Collection;
                    input.KeyValue = KeyValue;
                    _updatedRecoredStack.Push(input);
                }
                else
                {
                    // A non-null string wins over the bool, so a call from the string overload
                    // with "abc" stores "abc", and the bool overload, which passes null, stores
                    // its bool.
                    if (stringValue != null)
                        input.Value = stringValue;
                    else
                        input.Value = boolValue;
                    input.ObjectState = ObjectState;
                    input.ColomnName = ColName;
                    input.PropertyName = PropName;
                    input.BsObject = this;
                    input.Tick = Tick;

                    // Value changes are not recorded while the object is in INSERT state or while
                    // a rollback is replaying values.
                    if (this.ObjectState != DBOperation.INSERT)
                    {
                        if (!IsRollBack)
                            _updatedRecoredStack.Push(input);
                    }
                }
            }
        }


        /// <summary>
        /// Color counterpart of the value path above. It checks only
        /// CustomCollection.IsInitialized, and leaves the column name and the key value of the
        /// entry unset.
        /// </summary>
        private void internalMarkForUpdation(string PropName, Int64 Tick, Color colorObj, DBOperation ObjectState, string keyValue)
        {
            if (!CustomCollection.IsInitialized)
                return;

            bool found = false;

            string strKeyProp = "";
            string KeyValue = "";
            System.Reflection.PropertyInfo[] infoArr = this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
            for (int i = 0; i < infoArr.Length; i++)
            {
                System.Reflection.PropertyInfo info = infoArr[i];
                object[] keyAttributeArr = info.GetCustomAttributes(typeof(SymKeyFieldAttribute), false);
                if (keyAttributeArr.Length > 0)
                {
                    strKeyProp = info.Name; break;
                }

            }
            KeyValue = Convert.ToString(this.GetType().GetProperty(strKeyProp).GetValue(this, null));

            UpdatedObject input = new UpdatedObject();

            
            if (!found)
            {
                input.Value = colorObj;
                input.ObjectState = ObjectState;
                input.PropertyName = PropName;
                input.BsObject = this;
                input.Tick = Tick;

                // As for string and bool values, nothing is pushed for an object in INSERT state
                // or during a rollback.
                if (this.ObjectState != DBOperation.INSERT)
                {
                    if (!IsRollBack)
                        _updatedRecoredStack.Push(input);
                }

            }
        }
        /// <summary>
        /// Marks the object changed for the named column. If either CustomCollection.IsInitialized
        /// or TrackingController.Tracking is off, it returns without changing any state.
        /// </summary>
        public void SetDirtyFlag(string columnName)
        {
            if (!CustomCollection.IsInitialized)
                return;
            if (!TrackingController.Tracking)
                return;

            // Outside BeginEdit and EndEdit, the Parent collection is notified on each call.
            // Inside an edit, only the private _modified flag is set.
            if (!_beginEditCalled)
            {

                if (Parent != null)
                {
                    Parent.CollectionChanged(this);
                }
            }
            else
                _modified = true;

            
            IsDirty = true;


            // Example: a persistent UNCHANGED object edited on "Name" twice ends in UPDATE with
            // the list ["Name"]. A non-persistent object goes to INSERT and its list stays as it
            // was. A persistent object in DELETE state also becomes UPDATE.
            if (this.IsPersistent && this.ObjectState != DBOperation.INSERT)
            {
                this.ObjectState = DBOperation.UPDATE;
                if (!_arrColumnNames.Contains(columnName))
                    _arrColumnNames.Add(columnName);
            }
            else
            {
                this.ObjectState = DBOperation.INSERT;
            }
       }

        /// <summary>
        /// Clears the state and the changed-column list but keeps UpdatedRecordStack, so older undo
        /// entries stay available.
        /// </summary>
        public void ResetObjectState()
        {
            ObjectState = DBOperation.UNCHANGED;
            _arrColumnNames.Clear();
        }

        /// <summary>
        /// Marks the object as freshly read from the database: unchanged, persistent, clean and not
        /// new. The column list and undo stack are not touched.
        /// </summary>
        public void SetSelectedState()
        {
            ObjectState = DBOperation.UNCHANGED;
            IsPersistent = true;
            IsDirty = false;
            IsNewFlag = false;
        }

        /// <summary>
        /// Undoes at most one recorded change, and only when the object is in UPDATE state.
        /// </summary>
        public void RollBackChanges()
        {

            bool found = false;
            bool resetFlag = false;
            if (this.ObjectState == DBOperation.UPDATE)
            {
                if (UpdatedRecordStack.Count > 0)
                {
                    for (int i = 0; i <= UpdatedRecordStack.Count; i++)
                    {
                        // Entries are popped from the top. One whose column name is not in
                        // ArrListUpdatedColNames is dropped from the stack without being applied.
                        UpdatedObject upd = UpdatedRecordStack.Pop() as UpdatedObject;
                        for (int k = 0; k < ArrListUpdatedColNames.Count; k++)
                        {

                            string strColName = ArrListUpdatedColNames[k].ToString();
                            string strPropName = upd.PropertyName;
                            if ((upd.ColomnName) == (strColName))
                            {
                                object val = upd.Value;
                                // IsRollBack is raised before the reflective set so that a setter
                                // calling MarkForUpdation does not push the old value back onto
                                // the stack.
                                IsRollBack = true;
                                Type type = GetType();
                                type.GetProperty(strPropName).SetValue(this, val, null);
                                //If other members have some value old then the member remove from ArrayList
                                if (UpdatedRecordStack.Count > 0)
                                {
                                    object[] updRecStackArr = UpdatedRecordStack.ToArray();
                                    for (int j = 0; j < updRecStackArr.Length; j++)
                                    {
                                        UpdatedObject upd1 = updRecStackArr[j] as UpdatedObject;
                                        if (ArrListUpdatedColNames.Contains((upd1.ColomnName)))
                                        {
                                            if ((upd1.ColomnName) == (strColName) && UpdatedRecordStack.Count > 0)
                                            {
                                                found = false;
                                            }
                                            else
                                            {
                                                found = true;
                                            }
                                        }
                                    }
                                    if (found)
                                        ArrListUpdatedColNames.Remove(strColName);
                                }
                                else
                                {
                                    // When the stack is empty after the pop, the column is taken
                                    // off the changed list.
                                    ArrListUpdatedColNames.Remove(strColName);
                                }
                                IsRollBack = false;
                                resetFlag = true;
                            }
                        }
                        // After the first entry that matched and was applied, the loop stops, so
                        // each call undoes one change.
                        if (resetFlag)
                            break;

                    }

                }
                // Once no changed columns remain, the object returns to UNCHANGED through
                // ResetObjectState.
                if (ArrListUpdatedColNames.Count == 0)
                {
                    ResetObjectState();
                }

            }

        }

        /// <summary>
        /// Replays every entry on the stack and then resets the object to UNCHANGED with an empty
        /// stack. The isRollBackAll argument is not read.
        /// </summary>
        public void RollBackChanges(bool isRollBackAll)
        {
            if (this.ObjectState == DBOperation.UPDATE)
            {
                if (UpdatedRecordStack.Count > 0)
                {

                    ArrayList UpdatedRecordArray = new ArrayList();
                    TimeComparer comparer = new TimeComparer();

                    // ToArray lists the stack newest first, and the copy is then sorted with
                    // TimeComparer. Entries are applied in that sorted order, so for a property
                    // recorded several times the last entry applied decides its final value.
                    object[] updRecStackArr = UpdatedRecordStack.ToArray();
                    for (int i = 0; i < updRecStackArr.Length; i++)
                    {
                        UpdatedRecordArray.Add(updRecStackArr[i]);
                    }

                    UpdatedRecordArray.Sort(comparer);

                    for (int i = 0; i < UpdatedRecordArray.Count; i++)
                    {
                        UpdatedObject upd = UpdatedRecordArray[i] as UpdatedObject;

                        string strPropName = upd.PropertyName;
                        object val = upd.Value;
                        IsRollBack = true;
                        Type type = GetType();
                        // The value is restored by property name only; an entry whose PropertyName
                        // does not match a public property fails at this call.
                        type.GetProperty(strPropName).SetValue(this, val, null);
                        UpdatedRecordStack.Pop();

                    }
                    // The state, the column list and the whole stack are cleared together, so
                    // nothing that was rolled back can be replayed again.
                    ResetObjectState();
                    UpdatedRecordStack.Clear();
                    IsRollBack = false;
                }
            }
        }

        #endregion

        #region IEditableObject Members
        [Browsable(false)]
        public bool IsBeginEditCalled
        {
            get { return _beginEditCalled; }
        }

        /// <summary>
        /// A repeated BeginEdit while an edit is already active does nothing, so the forwarded
        /// object gets only the first call.
        /// </summary>
        public void BeginEdit()
        {
            if (!_beginEditCalled)
            {
                _beginEditCalled = true;
                if (ForwardEditableObject != null)
                    ForwardEditableObject.BeginEdit();

                _modified = false;
            }
        }

        /// <summary>
        /// Only the edit flags change and the call is forwarded; no property values are restored
        /// here.
        /// </summary>
        public void CancelEdit()
        {
            if (_beginEditCalled)
            {
                _beginEditCalled = false;

                if (ForwardEditableObject != null)
                    ForwardEditableObject.CancelEdit();




                _modified = false;
            }
        }

        /// <summary>
        /// Like CancelEdit, this only has an effect while an edit is active, and it also clears
        /// _modified.
        /// </summary>
        public void EndEdit()
        {
            if (_beginEditCalled)
            {
                _beginEditCalled = false;

                if (ForwardEditableObject != null)
                    ForwardEditableObject.EndEdit();

                _modified = false;
            }
        }

        /// <summary>
        /// While true, SetDirtyFlag sets _modified instead of notifying Parent.
        /// </summary>
        private bool _beginEditCalled = false;
        private bool _modified = false;
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Nothing in this class raises the event; derived classes raise it through
        /// OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Helper method for raising the event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion
    }


}
