// Stand-in for PoolManager: a pool that hands out despawned copies of a prefab again, else makes new ones.
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool {
	class Entry {
		public Transform prefab, copy;
		public bool spawned;
	}

	public readonly string poolName;
	readonly List<Entry> entries = new List<Entry>();

	public SpawnPool(string poolName) {
		this.poolName = poolName;
	}

	/// <summary>
	/// Sends no OnSpawned message and leaves copies unparented, whereas PoolManager parents them
	/// under the pool and broadcasts OnSpawned.
	/// </summary>
	public Transform Spawn(Transform prefab) {
		entries.RemoveAll(e => e.copy == null);
		foreach (Entry e in entries) {
			if (!e.spawned && (object)e.prefab == (object)prefab) {
				e.spawned = true;
				e.copy.gameObject.SetActive(true);
				return e.copy;
			}
		}
		GameObject go = Object.Instantiate(prefab.gameObject) as GameObject;
		Entry entry = new Entry { prefab = prefab, copy = go.transform, spawned = true };
		entries.Add(entry);
		return entry.copy;
	}

	public void Despawn(Transform instance) {
		if (instance == null) return;
		Entry e = Find(instance);
		if (e != null) e.spawned = false;
		instance.gameObject.SetActive(false);
	}

	public bool IsSpawned(Transform instance) {
		if (instance == null) return false;
		Entry e = Find(instance);
		return e != null && e.spawned;
	}

	Entry Find(Transform instance) {
		foreach (Entry e in entries) if ((object)e.copy == (object)instance) return e;
		return null;
	}
}
