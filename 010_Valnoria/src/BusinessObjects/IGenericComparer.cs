/*
 * Extends IComparer with settable object type, sort column and integer sort order, so one comparer
 * can be configured per sort.
 */
using System;
using System.Collections;

namespace Valnoria.BusinessObjects
{
	public interface IGenericComparer : IComparer
	{
		Type ObjectType
		{
			get;
			set;
		}
		string SortColumn
		{
			get;
			set;
		}
		int SortingOrder
		{
			get;
			set;
		}
	}
}
