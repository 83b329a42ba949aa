// Stand-in for the Parse SDK's ParseQuery<T>: filters and sorts the copies of the objects saved in memory for the run
// (ParseStore). Like the real one it is immutable: each Where/OrderBy gives a new query. Two Parse objects are equal when
// they have the same ObjectId; numbers compare by value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		private readonly string m_sClassName;
		private readonly List<Func<ParseObject, bool>> m_oFilters;
		private readonly string m_sOrderKey;
		private readonly bool m_bDescending;

		public ParseQuery(string className) : this(className, new List<Func<ParseObject, bool>>(), null, false) { }

		private ParseQuery(string className, List<Func<ParseObject, bool>> filters, string orderKey, bool descending)
		{
			m_sClassName = className;
			m_oFilters = filters;
			m_sOrderKey = orderKey;
			m_bDescending = descending;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			return With(obj => Same(obj.ValueFor(key), value));
		}

		public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
		{
			List<TIn> oValues = new List<TIn>(values);
			return With(obj => oValues.Exists(value => Same(obj.ValueFor(key), value)));
		}

		public ParseQuery<T> OrderByDescending(string key)
		{
			return new ParseQuery<T>(m_sClassName, m_oFilters, key, true);
		}

		public ParseTask<IEnumerable<T>> FindAsync()
		{
			return ParseTask<IEnumerable<T>>.Done(Run());
		}

		/// <summary>The first match; fails with ParseException ObjectNotFound when nothing matches.</summary>
		public ParseTask<T> FirstAsync()
		{
			List<T> oFound = Run();
			if (oFound.Count == 0)
				return ParseTask<T>.Failed(new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query."));
			return ParseTask<T>.Done(oFound[0]);
		}

		private ParseQuery<T> With(Func<ParseObject, bool> filter)
		{
			List<Func<ParseObject, bool>> oFilters = new List<Func<ParseObject, bool>>(m_oFilters);
			oFilters.Add(filter);
			return new ParseQuery<T>(m_sClassName, oFilters, m_sOrderKey, m_bDescending);
		}

		private List<T> Run()
		{
			List<T> oFound = new List<T>();
			foreach (ParseObject oRow in ParseStore.All(m_sClassName))
				if (oRow is T && m_oFilters.TrueForAll(filter => filter(oRow)))
					oFound.Add((T)oRow);
			if (m_sOrderKey != null)
			{
				// LINQ's sorts are stable: equal keys keep the order of the saves.
				IComparer<object> oComparer = Comparer<object>.Create(CompareValues);
				oFound = m_bDescending
					? oFound.OrderByDescending(row => row.ValueFor(m_sOrderKey), oComparer).ToList()
					: oFound.OrderBy(row => row.ValueFor(m_sOrderKey), oComparer).ToList();
			}
			return oFound;
		}

		private static bool Same(object a, object b)
		{
			if (a == null || b == null)
				return a == null && b == null;
			ParseObject oA = a as ParseObject, oB = b as ParseObject;
			if (oA != null || oB != null)
				return oA != null && oB != null && (ReferenceEquals(oA, oB) || (oA.ObjectId != null && oA.ObjectId == oB.ObjectId));
			if (IsNumber(a) && IsNumber(b))
				return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		private static int CompareValues(object a, object b)
		{
			if (a == null || b == null)
				return a == null ? (b == null ? 0 : -1) : 1;
			if (IsNumber(a) && IsNumber(b))
				return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			return Comparer.Default.Compare(a, b);
		}

		private static bool IsNumber(object value)
		{
			return value is int || value is long || value is short || value is byte || value is float || value is double
				|| value is decimal || value is uint || value is ulong || value is ushort || value is sbyte;
		}
	}
}
