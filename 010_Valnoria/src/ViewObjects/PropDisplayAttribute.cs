/*
 * Describes how one property is shown: a display name, the actual property name, a position, an
 * editor kind from DisplayTypes and an edit mode from DisplayEditTypes. CompareTo orders instances
 * by DisplayIndex, so Array.Sort or ArrayList.Sort on a list of them yields display order. A
 * default-constructed instance has null names, index 0, DisplayType TEXT and DisplayEdit READONLY,
 * because both enums start at 0.
 */
using System;
using Valnoria.Globals.Enums;

namespace Valnoria.ViewObjects
{
	/// <summary>
	/// Summary description for PropDisplayAttribute.
	/// </summary>
	public class PropDisplayAttribute:System.IComparable 
	{
		#region private members
		private string _displayName;
		private string _actualName; 
		private int _displayIndex;
		private DisplayTypes _displayType;
		private DisplayEditTypes _displayEdit;
		#endregion
		#region Constructors
		public PropDisplayAttribute()
		{}
		/// <summary>
		/// Copies every argument as given; null names and negative indexes are accepted.
		/// </summary>
		public PropDisplayAttribute(string displayName, string actualName, 
			int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit)
		{
			_displayName 	= displayName;
			_actualName		= actualName;
			_displayIndex	= displayIndex;
			_displayType	= displayType;
			_displayEdit	= displayEdit;
		}
		#endregion
		#region Properties
		public string DisplayName
		{
			get{return _displayName;}
			set{_displayName = value;}
		}
		public string ActualName
		{
			get{return _actualName;}
			set{_actualName = value;}
		}
		public int DisplayIndex
		{
			get{return _displayIndex;}
			set{_displayIndex = value;}
		}
		public DisplayTypes DisplayType
		{
			get{return _displayType;}
			set{_displayType =value;}
		}

		public DisplayEditTypes DisplayEdit
		{
			get{return _displayEdit;}
			set{_displayEdit =value;}
		}
		#endregion
		#region public methods
		public int CompareTo(object obj)
		{
			// Any argument that is not a PropDisplayAttribute, including null, throws
			// InvalidCastException instead of returning an ordering.
			if(!(obj is PropDisplayAttribute))
				throw new InvalidCastException("This object is not of type PropDisplayAttribute");
			
			PropDisplayAttribute propDisp = obj as PropDisplayAttribute;
			// Compares by index alone: index 3 against index 1 gives a positive result, so the
			// first instance sorts after. Equal indexes give 0, and because Array.Sort is not
			// stable, entries with equal indexes may come out in either order.
			return(this.DisplayIndex.CompareTo(propDisp.DisplayIndex));
			
		}
		#endregion
	}
}
