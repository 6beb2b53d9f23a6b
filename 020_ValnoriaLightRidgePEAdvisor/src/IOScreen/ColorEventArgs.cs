/*
 * Carries event data for one grid cell: its row and column, the property value shown there, and
 * flags marking that value as recorded or trended. Each member is a plain field behind a get/set
 * property.
 */
using System;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Summary description for ColorEventArgs.
	/// </summary>
	public class ColorEventArgs : EventArgs
	{
		private int _row; 
		private int _col; 
		private object _propValueObj; 
		private bool _isRecordedValue; 
		private bool _isTrendedValue; 
		/// <summary>
		/// Leaves Row and Col at 0, PropValueObj null and both flags false until the caller sets
		/// them.
		/// </summary>
		public ColorEventArgs()
		{
		}

		public int Row
		{
			get { return _row;}
			set { _row = value; }
		}

		public int Col
		{
			get { return _col;}
			set { _col = value;}
		}
		public object PropValueObj
		{
			get { return this._propValueObj; }
			set { this._propValueObj = value;}
		}

		public bool IsRecordedValue
		{
			get{return this._isRecordedValue;}
			set{this._isRecordedValue = value;}
		}
		public bool IsTrendedValue
		{
			get {return this._isTrendedValue;}
			set {this._isTrendedValue = value;}
		}
	}
}
