// Stand-in for UnityScript's Array (not the library): a list of objects that grows by Push.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public void Push(object value) { items.Add(value); }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
	}
}
