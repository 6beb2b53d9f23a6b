/*
 * Sorts the column headers of a common view. Comparer orders CellHeader objects by name or by unit
 * display name, and CellHeader carries each column's search criteria, unit IDs, name, ID and
 * visibility. Set SortColumn and SortingOrder before passing the comparer to a sort.
 */
using System;
using System.Collections;
using Valnoria.LightRidge.BusinessObjects ;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
	public class Comparer : IComparer
	{
		public string SortColumn 
		{
			get 
			{
				return this.sortcolumn ;
			}
			set 
			{
				this.sortcolumn = value ;
			}
		}
		public int SortingOrder
		{
			get 
			{
				return this.sortingOrder ;
			}
			set 
			{
				this.sortingOrder = value ;
			}	
		}
		/// <summary>
		/// Always sorts at level 0. Both arguments must be CellHeader objects, or the casts throw.
		/// </summary>
		public int Compare (object x, object y) 
		{
			return CheckSort(x,y,0) ;
		}

		public int CheckSort(object x, object y, int sortLevel)
		{
			CellHeader m_rowA = (CellHeader)x ;
			CellHeader m_rowB = (CellHeader)y ;

			// -2 comes back unchanged when sortLevel is not 0, the order is neither 0 nor 1, or
			// the column is neither "Name" nor "UOMName".
			int nResult = -2 ;
			if(sortLevel == 0)
			{
				if(this.sortingOrder == 0)
				{
					switch(this.sortcolumn)
					{
						case "Name" :
							// Swapping the operands below is what gives the descending order.
							nResult = string.Compare(m_rowA.Name, m_rowB.Name) ;
							break ;

						case "UOMName" :
							nResult = string.Compare(m_rowA.UOMDisplayName, m_rowB.UOMDisplayName) ;
							break ;
					}
				}

				// Order 1 swaps the operands: for "Flow" and "Power", order 0 gives a negative
				// result and order 1 a positive one. string.Compare ranks null before any string.
				if(this.sortingOrder == 1)
				{
					switch(this.sortcolumn)
					{
						case "Name" :
							nResult = string.Compare(m_rowB.Name, m_rowA.Name) ;
							break ;

						case "UOMName" :
							nResult = string.Compare(m_rowB.UOMDisplayName, m_rowA.UOMDisplayName) ;
							break ;
					}
				}
			}

			return nResult ;
		}

		/// <summary>
		/// These public fields back SortColumn and SortingOrder, so either route sets the same
		/// state. The defaults are an empty column, which matches no case, and order 0.
		/// </summary>
		public string sortcolumn = "" ;
		public int sortingOrder = 0 ;
	}

	public class CellHeader
	{
		private SearchCriteria  _searchCriteria = null ;
		private	string			_modeID = null;
		private	string			_uiUOMID = null ;
		private	string			_UOMID = null ;
		private	string			_uomDisplayName = null ;
		private	string			_name = null ;
		private	string			_id = null ;
		private	string			_uomTypeID = null;
		/// <summary>
		/// Headers start visible; every other field is null until set.
		/// </summary>
		private bool			_isVisible = true;

		public SearchCriteria SearchCriteriaObj
		{
			get
			{
				return _searchCriteria;
			}
			set
			{
				_searchCriteria = value;
			}
		}
		public string ModeID
		{
			get
			{
				return _modeID;
			}
			set
			{
				_modeID = value;
			}
		}
		public string UIUOMId
		{
			get
			{
				return _uiUOMID ;
			}
			set
			{
				_uiUOMID = value;
			}
		}
		public string UOMId
		{
			get
			{
				return _UOMID;
			}
			set
			{
				_UOMID = value;
			}
		}
		public string UOMDisplayName
		{
			get
			{
				return _uomDisplayName;
			}
			set
			{
				_uomDisplayName = value ;
			}
		}
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value ;
			}
		}
		public string ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		public string UOMTypeID
		{
			get
			{
				return _uomTypeID ;
			}
			set
			{
				_uomTypeID = value;
			}
		}
		public bool IsVisible
		{
			get
			{
				return _isVisible ;
			}
			set
			{
				_isVisible = value;
			}
		}
	}
}
