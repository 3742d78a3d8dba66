using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain object pool as extension methods. prefab.Spawn() hands out an active copy of the prefab:
/// one recycled earlier if there is one, else a new Instantiate. obj.Recycle() deactivates the
/// object and, if it was spawned, keeps it for the next Spawn of its prefab. Copies destroyed with
/// their scene are skipped.
/// </summary>
public static class ObjectPool
{
	static readonly Dictionary<Component, List<GameObject>> _recycled = new Dictionary<Component, List<GameObject>>();
	static readonly Dictionary<GameObject, Component> _prefabOf = new Dictionary<GameObject, Component>();

	public static T Spawn<T>(this T prefab) where T : Component
	{
		List<GameObject> recycled;
		if (_recycled.TryGetValue(prefab, out recycled))
		{
			recycled.RemoveAll(c => c == null);
			if (recycled.Count > 0)
			{
				GameObject copy = recycled[0];
				recycled.RemoveAt(0);
				copy.SetActive(true);
				return copy.GetComponent<T>();
			}
		}
		T spawned = Object.Instantiate(prefab);
		_prefabOf[spawned.gameObject] = prefab;
		return spawned;
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		GameObject copy = obj.gameObject;
		copy.SetActive(false);
		Component prefab;
		if (_prefabOf.TryGetValue(copy, out prefab))
		{
			List<GameObject> recycled;
			if (!_recycled.TryGetValue(prefab, out recycled))
			{
				recycled = new List<GameObject>();
				_recycled[prefab] = recycled;
			}
			if (!recycled.Contains(copy))
				recycled.Add(copy);
		}
	}
}
