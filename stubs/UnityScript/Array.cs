// Stand-in for UnityScript's runtime: its untyped Array.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityScript.Lang
{
	/// <summary>
	/// Keeps its items in an untyped list; Sort keeps equal items in their old order, and
	/// enumerating walks a copy of the list.
	/// </summary>
	public class Array : IEnumerable
	{
		List<object> items = new List<object>();

		public Array() { }

		public Array(IEnumerable items)
		{
			foreach (object item in items)
				this.items.Add(item);
		}

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Add(object item) { items.Add(item); }
		public void Push(object item) { items.Add(item); }
		public void Unshift(object item) { items.Insert(0, item); }
		public void RemoveAt(int index) { items.RemoveAt(index); }
		public void Clear() { items.Clear(); }

		public object Shift()
		{
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		// A stable sort, as UnityScript's.
		public void Sort(Comparison<object> comparison)
		{
			items = items.Select((item, i) => (item, i)).OrderBy(p => p.item, Comparer<object>.Create(comparison)).ThenBy(p => p.i).Select(p => p.item).ToList();
		}

		public IEnumerator GetEnumerator() { return items.ToList().GetEnumerator(); }

		public override string ToString() { return string.Join(",", items); }
	}
}
