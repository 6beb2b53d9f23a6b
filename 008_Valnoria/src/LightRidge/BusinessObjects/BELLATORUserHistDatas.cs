/*
 * Keeps a list of BELLATORUserHistData items and two lookup dictionaries beside it, one keyed by
 * HistTag and one by HistTagUID. The ItemAdded handler fills both dictionaries as items arrive,
 * and the clear paths empty them. The string indexer and the two GetHistDataFrom methods read the
 * dictionaries directly instead of scanning the list. Sorting reorders only the list, so these
 * lookups keep working after it.
 */
using System;
using System.Collections.Generic;


namespace Valnoria.LightRidge.BusinessObjects
{	
	public class BELLATORUserHistDatas : Valnoria.BusinessObjects.CustomCollection
	{
		private Dictionary<string,BELLATORUserHistData> _pointHash;
		private Dictionary<string,BELLATORUserHistData> _pointHiatTagUIDHash;
		
		public BELLATORUserHistDatas() : base()
		{
			this.ItemType = typeof(BELLATORUserHistData);	
			_pointHash = new Dictionary<string, BELLATORUserHistData>();
			_pointHiatTagUIDHash = new Dictionary<string, BELLATORUserHistData>();
			this.ItemAdded += new EventHandler(BELLATORUserHistData_ItemAdded);
		}

		public new BELLATORUserHistData this[int index]  
		{
			// Synchronized makes each call lock on this collection instance, so concurrent callers
			// of this indexer run one at a time.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get 
			{
				return ((BELLATORUserHistData)(base[index]));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set 
			{
				base[index] = value;
			}
		}

		public BELLATORUserHistData this[string histTag]  
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get 
			{
				// A null tag returns null here rather than reaching the dictionary, whose lookup
				// would throw on a null key.
				if(histTag!=null)
				{
					if(_pointHash.ContainsKey(histTag))
						return _pointHash[histTag];
				}
				return null;
			}

		}





		public new BELLATORUserHistDatas GetChanges() 
		{
			return (BELLATORUserHistDatas)base.GetChanges();
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete ();
			_pointHash.Clear();
			_pointHiatTagUIDHash.Clear();
		}

		public BELLATORUserHistData GetHistDataFromHistTagUID(string histTagUID)
		{
			if(histTagUID!=null)
			{
				if(_pointHiatTagUIDHash.ContainsKey(histTagUID))
					return _pointHiatTagUIDHash[histTagUID];
			}
			return null;
		}


		public BELLATORUserHistData GetHistDataFromHistTag(string histTag)
		{
			if(histTag!=null)
			{
				if(_pointHash.ContainsKey(histTag))
					return _pointHash[histTag];
			}
			return null;
		}

		public void SortByFormulaExpression(int sortingOrder, string sortColumn)
		{
			HistDataComparer comparer = new HistDataComparer();
			comparer.SortingOrder = sortingOrder;
			comparer.SortColumn = sortColumn;
			// Only the order of the list changes; the dictionaries still hold the same item
			// objects under their tags, so lookups are unaffected.
			this.InnerList.Sort(comparer);
		}

		public override void ClearCache ()
		{
			base.ClearCache ();
			if(_pointHash!=null)
				_pointHash.Clear();
			if(_pointHiatTagUIDHash!=null)
			   _pointHiatTagUIDHash.Clear();
		}

		private void BELLATORUserHistData_ItemAdded(object sender, EventArgs e)
		{
			try
			{
				BELLATORUserHistData curBELLATORUserHistData = sender as BELLATORUserHistData;
				// The handler treats sender as the added item. The first item added with a given
				// tag keeps the slot: a later item with the same HistTag or HistTagUID is not
				// indexed, and lookups keep returning the earlier one. Any exception here is
				// swallowed, and that item is simply left out of the index.
				if(curBELLATORUserHistData.HistTag!=null)
				{
					if(!_pointHash.ContainsKey(curBELLATORUserHistData.HistTag))
						_pointHash.Add(curBELLATORUserHistData.HistTag,curBELLATORUserHistData);
				}

				if(curBELLATORUserHistData.HistTagUID!=null)
				{
					if(!_pointHiatTagUIDHash.ContainsKey(curBELLATORUserHistData.HistTagUID))
						_pointHiatTagUIDHash.Add(curBELLATORUserHistData.HistTagUID,curBELLATORUserHistData);
				}
			}
			catch{}
		}



	}
}
