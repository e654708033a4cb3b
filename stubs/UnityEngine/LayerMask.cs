// Stand-in for the engine's LayerMask: a bit set of layers, one bit per layer number.
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator LayerMask(int mask) { LayerMask m; m.value = mask; return m; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
	}
}
