/*
 * Holds a List<T> in a serialized field so it can be written as a field of a JSON object; ToList
 * returns that same list instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.Utility
{
	/// <summary>
	/// 序列化List到json
	/// </summary>
	public class SerializationList<T>
	{
		[SerializeField]
		private List<T> target;

		public List<T> ToList() { return target; }

		public SerializationList(List<T> target)
		{
			this.target = target;
		}
	}
}
