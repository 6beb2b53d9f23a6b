/*
 * Lets a property grid show and edit a list of made-up properties. Each PropertySpec in a bag's
 * Properties becomes a PropertySpecDescriptor whenever the grid asks the bag for its properties
 * through ICustomTypeDescriptor. The descriptors carry the spec's category, description, editor,
 * converter and extra attributes, but hold no value themselves. Every read raises the bag's
 * GetValue event and every write raises its SetValue event, so whoever handles those events owns
 * the real values.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag
{
	/// <summary>
	/// One entry of a property bag: the name, type, category and description the property grid
	/// shows, the value shown when none can be read, and the object whose property it stands for.
	/// </summary>
	[Serializable]
	public class PropertySpec
	{
		private string _name;
		private string _typeName;
		private string _category;
		private string _description;
		private object _defaultValue;
		private string _editorTypeName;
		private string _converterTypeName;
		private object _objectRef;
		// Attributes are not serializable; a saved drawing's bindings give them again when bound.
		[NonSerialized]
		private Attribute[] _attributesNew;

		/// <summary>
		/// Everything is stored as given, with no checks. The type, editor and converter names are
		/// only resolved when the grid reads PropertyType or the attributes built in Describe.
		/// </summary>
		public PropertySpec(string name, string typeName, string category, string description, object defaultValue, string editorTypeName, string converterTypeName, object objectRef)
		{
			_name = name;
			_typeName = typeName;
			_category = category;
			_description = description;
			_defaultValue = defaultValue;
			_editorTypeName = editorTypeName;
			_converterTypeName = converterTypeName;
			_objectRef = objectRef;
		}

		/// <summary>
		/// The Type overloads store AssemblyQualifiedName so that Type.GetType can find the type
		/// later, even outside its own assembly. Passing a null Type throws NullReferenceException
		/// before any field is set.
		/// </summary>
		public PropertySpec(string name, Type type, string category, string description, object defaultValue, string editorTypeName, string converterTypeName, object objectRef)
			: this(name, type.AssemblyQualifiedName, category, description, defaultValue, editorTypeName, converterTypeName, objectRef)
		{
		}

		public PropertySpec(string name, Type type, string category, string description, object defaultValue, string editorTypeName, Type converterType, object objectRef)
			: this(name, type.AssemblyQualifiedName, category, description, defaultValue, editorTypeName, converterType.AssemblyQualifiedName, objectRef)
		{
		}

		public PropertySpec(string name, Type type, string category, string description, object defaultValue, Type editorType, string converterTypeName, object objectRef)
			: this(name, type.AssemblyQualifiedName, category, description, defaultValue, editorType.AssemblyQualifiedName, converterTypeName, objectRef)
		{
		}

		public string Name { get { return _name; } set { _name = value; } }
		public string TypeName { get { return _typeName; } set { _typeName = value; } }
		public string Category { get { return _category; } set { _category = value; } }
		public string Description { get { return _description; } set { _description = value; } }
		public object DefaultValue { get { return _defaultValue; } set { _defaultValue = value; } }
		public string EditorTypeName { get { return _editorTypeName; } set { _editorTypeName = value; } }
		public string ConverterTypeName { get { return _converterTypeName; } set { _converterTypeName = value; } }
		public object ObjectRef { get { return _objectRef; } set { _objectRef = value; } }

		/// <summary>
		/// Extra attributes (for example Browsable(false)) given to the property in the grid.
		/// </summary>
		public Attribute[] AttributesNew { get { return _attributesNew; } set { _attributesNew = value; } }
	}

	/// <summary>
	/// The specs of a property bag, in the order they were added; names are looked up as given.
	/// </summary>
	[Serializable]
	public class PropertySpecCollection : CollectionBase
	{
		public PropertySpec this[int index]
		{
			get { return (PropertySpec)List[index]; }
			set { List[index] = value; }
		}

		public int Add(PropertySpec value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Compares names with == (ordinal, case-sensitive) and returns the first match in
		/// insertion order, or -1. Add does not reject duplicates, so a second spec with the same
		/// name is never found here, and Remove(string) removes only the first.
		/// </summary>
		public int IndexOf(string name)
		{
			for (int i = 0; i < List.Count; i++)
			{
				if (((PropertySpec)List[i]).Name == name)
					return i;
			}
			return -1;
		}

		public bool Contains(string name)
		{
			return IndexOf(name) >= 0;
		}

		/// <summary>
		/// Matches by Equals, which for PropertySpec is reference identity. CollectionBase throws
		/// ArgumentException when the item is not in the list, whereas Remove(string) silently
		/// ignores an unknown name.
		/// </summary>
		public void Remove(PropertySpec item)
		{
			List.Remove(item);
		}

		public void Remove(string name)
		{
			int index = IndexOf(name);
			if (index >= 0)
				List.RemoveAt(index);
		}
	}

	/// <summary>
	/// The spec being read or written and its value.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs
	{
		private PropertySpec _property;
		private object _value;

		public PropertySpecEventArgs(PropertySpec property, object value)
		{
			_property = property;
			_value = value;
		}

		public PropertySpec Property { get { return _property; } }
		public object Value { get { return _value; } set { _value = value; } }
	}

	/// <summary>
	/// An object whose properties are the specs in Properties, as the property grid sees it; each
	/// read and write of a property goes through OnGetValue and OnSetValue.
	/// </summary>
	[Serializable]
	public class PropertyBag : ICustomTypeDescriptor
	{
		private PropertySpecCollection _properties = new PropertySpecCollection();

		public PropertySpecCollection Properties { get { return _properties; } }

		/// <summary>
		/// The handlers are not serialized. After a bag is deserialized, both events are null until
		/// handlers are added again, so the grid reads null for every property and writes go
		/// nowhere.
		/// </summary>
		[field: NonSerialized]
		public event PropertySpecEventHandler GetValue;
		[field: NonSerialized]
		public event PropertySpecEventHandler SetValue;

		/// <summary>
		/// The handler answers by setting e.Value. With several handlers, each sees the value the
		/// earlier ones left, and the last one to set it wins.
		/// </summary>
		protected virtual void OnGetValue(PropertySpecEventArgs e)
		{
			if (GetValue != null) GetValue(this, e);
		}

		protected virtual void OnSetValue(PropertySpecEventArgs e)
		{
			if (SetValue != null) SetValue(this, e);
		}

		private class PropertySpecDescriptor : PropertyDescriptor
		{
			private readonly PropertyBag _bag;
			private readonly PropertySpec _spec;

			public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attributes)
				: base(spec.Name, attributes)
			{
				_bag = bag;
				_spec = spec;
			}

			public override Type ComponentType { get { return _bag.GetType(); } }
			/// <summary>
			/// True only when ReadOnlyAttribute.Yes is among the attributes, that is, when the
			/// spec's AttributesNew holds ReadOnly(true).
			/// </summary>
			public override bool IsReadOnly { get { return Attributes.Matches(ReadOnlyAttribute.Yes); } }
			/// <summary>
			/// Type.GetType returns null for a name it cannot resolve; such a spec is then shown as
			/// type object rather than failing.
			/// </summary>
			public override Type PropertyType { get { return Type.GetType(_spec.TypeName) ?? typeof(object); } }
			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }

			/// <summary>
			/// The component argument is ignored. The value is whatever the bag's GetValue handlers
			/// put into e.Value, and null when nothing handles the event.
			/// </summary>
			public override object GetValue(object component)
			{
				PropertySpecEventArgs e = new PropertySpecEventArgs(_spec, null);
				_bag.OnGetValue(e);
				return e.Value;
			}

			public override void SetValue(object component, object value)
			{
				_bag.OnSetValue(new PropertySpecEventArgs(_spec, value));
			}
		}

		/// <summary>
		/// Builds the attribute list from the spec on every call. A null category or description,
		/// or an empty editor or converter name, adds nothing, and AttributesNew are appended last.
		/// </summary>
		private PropertyDescriptor Describe(PropertySpec spec)
		{
			ArrayList attrs = new ArrayList();
			if (spec.Category != null) attrs.Add(new CategoryAttribute(spec.Category));
			if (spec.Description != null) attrs.Add(new DescriptionAttribute(spec.Description));
			if (!string.IsNullOrEmpty(spec.EditorTypeName)) attrs.Add(new EditorAttribute(spec.EditorTypeName, typeof(System.Drawing.Design.UITypeEditor)));
			if (!string.IsNullOrEmpty(spec.ConverterTypeName)) attrs.Add(new TypeConverterAttribute(spec.ConverterTypeName));
			if (spec.AttributesNew != null) attrs.AddRange(spec.AttributesNew);
			return new PropertySpecDescriptor(spec, this, (Attribute[])attrs.ToArray(typeof(Attribute)));
		}

		/// <summary>
		/// The grid passes filter attributes such as BrowsableAttribute.Yes, and Contains is true
		/// only when every filter attribute matches. A spec whose AttributesNew holds
		/// Browsable(false) is therefore left out, while a null filter keeps every spec.
		/// </summary>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			ArrayList props = new ArrayList();
			foreach (PropertySpec spec in _properties)
			{
				PropertyDescriptor pd = Describe(spec);
				if (attributes == null || pd.Attributes.Contains(attributes))
					props.Add(pd);
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])props.ToArray(typeof(PropertyDescriptor)));
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			// An empty filter array is matched by every attribute collection, so this returns a
			// descriptor for every spec.
			return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
		}

		/// <summary>
		/// These members ask TypeDescriptor about the bag's own type with noCustomTypeDesc set to
		/// true, which keeps the calls from coming back into this descriptor.
		/// </summary>
		AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		/// <summary>
		/// Returning the bag makes it the component handed to the descriptors' GetValue and
		/// SetValue.
		/// </summary>
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }
	}
}
