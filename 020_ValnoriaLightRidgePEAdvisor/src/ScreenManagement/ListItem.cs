using System;

namespace Valnoria.LightRidge.PEAdvisor.ScreenManagement
{
	/// <summary>
	/// An entry of the screen list: its kind ("Level", "Query", "Graphics", "ExcelView",
	/// "CompositeViews", "UnifiedView", "MultiTrend") and the record it stands for, kept in the bar item's Tag.
	/// </summary>
	public class ListItem
	{
		private string _listItemType;
		private object _listItemObject;
		private bool _prevState;

		public string ListItemType
		{
			get{return this._listItemType;}
			set{this._listItemType = value;}
		}

		public object ListItemObject
		{
			get{return this._listItemObject;}
			set{this._listItemObject = value;}
		}

		/// <summary>
		/// The record's IsSelected as it was before the first change in the screen list, so
		/// Cancel can put it back.
		/// </summary>
		public bool PrevState
		{
			get{return this._prevState;}
			set{this._prevState = value;}
		}
	}
}
