/*
 * Lets a collection keep a sort column, order and object type, then sort itself through Sort.
 */
using System;

namespace Valnoria.BusinessObjects
{
	public interface ISortable
	{
		string SortColumn
		{
			get;
			set;
		}
		GenericComparer.SortOrder SortingOrder
		{
			get;
			set;
		}
		Type SortObjectType
		{
			get;
			set;
		}
		void Sort();
	}
}
