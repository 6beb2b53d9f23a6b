using System;
using System.Collections;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	/// <summary>
	/// Summary description for TimeComparer.
	/// </summary>
	public class TimeComparer:IComparer
	{
		public string sortcolumn="";
		public int sortingOrder=0;
		
		public TimeComparer()
		{
			
		}
		
		public string SortColumn
		{
			get
			{
				return sortcolumn;
			}
			set
			{
				sortcolumn=value;
			}
		}
		
		public int SortingOrder
		{
			get
			{
				return sortingOrder;
			}
			set
			{
				sortingOrder=value;
			}
		}

		#region IComparer Members

		public int Compare(object x, object y)
		{
			return CheckSort(x,y,0);
		}

		#endregion

		/// <summary>
		/// Only level 0 gets compared, by Tick; sortingOrder 0 puts y first so later ticks sort
		/// ahead, any other order puts earlier ticks ahead. Any other level returns -2, which callers will read as "x before y".
		/// </summary>
		public int CheckSort(object x, object y, int sortLevel)
		{
			int result = -2;
			// Both arguments must be UpdatedObject; any other type throws InvalidCastException
			// here.
			UpdatedObject updatedx=(UpdatedObject)x ;
			UpdatedObject updatedy=(UpdatedObject)y;

			if(sortLevel == 0)
			{
				if(this.sortingOrder == 0)
				{
					result = updatedy.Tick.CompareTo(updatedx.Tick);
				}
				else
				{
					result = updatedx.Tick.CompareTo(updatedy.Tick);
				}
			}
			return result;
		}

	}
}
