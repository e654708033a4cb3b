// Stand-in for the engine's Camera: an orthographic projection from its transform, with the screen and viewport rays.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return cam;
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Always projects orthographically, even when orthographic is false, whereas Unity then
		/// casts a perspective ray from the camera.
		/// </summary>
		public Ray ViewportPointToRay(Vector3 point)
		{
			Vector3 right = transform.rotation * Vector3.right;
			Vector3 up = transform.rotation * Vector3.up;
			Vector3 origin = transform.position + right * ((point.x - 0.5f) * 2f * orthographicSize * aspect) + up * ((point.y - 0.5f) * 2f * orthographicSize);
			return new Ray(origin, transform.rotation * Vector3.forward);
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			return ViewportPointToRay(new Vector3(point.x / Screen.width, point.y / Screen.height, point.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 d = point - transform.position;
			float x = Vector3.Dot(d, transform.rotation * Vector3.right) / (2f * orthographicSize * aspect) + 0.5f;
			float y = Vector3.Dot(d, transform.rotation * Vector3.up) / (2f * orthographicSize) + 0.5f;
			return new Vector3(x * Screen.width, y * Screen.height, Vector3.Dot(d, transform.rotation * Vector3.forward));
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Treats every active object on the mask as a unit cube at its position, with or without a
		/// collider and ignoring rotation and scale, whereas Unity tests only colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (((1 << go.layer) & layerMask) == 0 || !go.activeInHierarchy) continue;
				float t;
				if (!HitsUnitBox(ray, go.transform.position, out t) || t > best) continue;
				best = t;
				found = true;
				hit.point = ray.GetPoint(t);
				hit.distance = t;
				hit.transform = go.transform;
			}
			return found;
		}

		static bool HitsUnitBox(Ray ray, Vector3 center, out float hitAt)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x - center.x, ray.origin.y - center.y, ray.origin.z - center.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			hitAt = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < -0.5f || o[i] > 0.5f) return false;
					continue;
				}
				float a = (-0.5f - o[i]) / d[i], b = (0.5f - o[i]) / d[i];
				near = System.Math.Max(near, System.Math.Min(a, b));
				far = System.Math.Min(far, System.Math.Max(a, b));
			}
			if (near > far || far < 0f) return false;
			hitAt = System.Math.Max(near, 0f);
			return true;
		}
	}
}
