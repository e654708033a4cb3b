// Stand-in for the engine's RaycastHit: where a ray met an object, filled in by Physics.Raycast.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Transform transform;
	}
}
