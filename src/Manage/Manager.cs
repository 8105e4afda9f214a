/*
 * Declares a generic predicate delegate that takes one item and returns a bool.
 */
using UnityEngine;

namespace Manage {
	public delegate bool Filtering<T>(T t);
}
