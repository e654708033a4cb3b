// Stand-in for PoolManager: the named spawn pools, each made on first use.
using System.Collections.Generic;

public static class PoolManager {
	public static readonly SpawnPoolTable Pools = new SpawnPoolTable();
}

public class SpawnPoolTable {
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string name] {
		get {
			SpawnPool pool;
			if (!pools.TryGetValue(name, out pool)) {
				pool = new SpawnPool(name);
				pools[name] = pool;
			}
			return pool;
		}
	}
}
