// Stand-in for the script runtimes that came with the game engine (see README.md): the two
// helpers the converted scripts still call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>A new array of that element type holding both, in order.</summary>
		public static Array AddArrays(Type elementType, Array first, Array second)
		{
			Array both = Array.CreateInstance(elementType, first.Length + second.Length);
			first.CopyTo(both, 0);
			second.CopyTo(both, first.Length);
			return both;
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>A growable list of any values.</summary>
	public class Array
	{
		readonly System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } }
		public void Add(object value) { items.Add(value); }
		public void Clear() { items.Clear(); }
	}
}
