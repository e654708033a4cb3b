/*
 * Drives the main camera over the board. Start derives the largest orthographicSize from fixed
 * board constants and the camera aspect. ZoomFunc changes the size within that limit and
 * OffsetCamera2 pans, and both go through Apply, which clamps the camera's x and z to ranges that
 * narrow as the size grows. A second group of private methods follows this component's own
 * transform from behind at a set distance and height, easing the height and tilting to keep the
 * target in view, with centerOffset shifting the followed point inside map bounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThirdPersonCamera2 : MonoBehaviour
{	
		public float distance = 15f;
		public float height = 25.0f;
		/// <summary>
		/// Upper limit for orthographicSize; Start overwrites any Inspector value.
		/// </summary>
		public float max_zoom = 5.0f;
		public float angularSmoothLag = 0.3f;
		public float angularMaxSpeed = 15.0f;
		public float heightSmoothLag = 0.3f;
		public float snapSmoothLag = 0.2f;
		public float snapMaxSpeed = 720.0f;
		/// <summary>
		/// Viewport height, from 0 to 1, of the ray that SetUpRotation compares with the centre ray
		/// to decide when to tilt.
		/// </summary>
		public float clampHeadPositionScreenSpace = 0.75f;
		public float lockCameraTimeout = 0.2f;

		private Vector3 headOffset = Vector3.zero;
		private Vector3 centerOffset = Vector3.zero;
        private float targetHeight = 100000.0f;
		private bool CutFocus = true;

		private Transform _target;
		/// <summary>
		/// SmoothDamp velocity carried between spyPerson calls; resetting it would restart the
		/// height easing.
		/// </summary>
		private float heightVelocity;
		private Camera mainCamera;
		private GameObject gameController;
        /// <summary>
        /// Map bounds as [minX, maxX, minZ, maxZ], with -1 as the lower bound on both axes;
        /// OffsetCamera clamps against these.
        /// </summary>
        public List<int> mapSize;
        private float x_size;
        private float z_size;

		void Awake ()
		{
            mainCamera = Camera.main;
			if (!mainCamera) {
				Debug.Log("Please assign a camera to the PlayerController script.");
				// A component disabled in Awake does not get Start, so max_zoom is then not
				// recomputed.
				enabled = false;
			}

			_target = transform;
		}

        void Start()
        {
            mapSize = new List<int>();
            mapSize.Add(-1);
            mapSize.Add(GameController.instance.mapSizeX);
            mapSize.Add(-1);
            mapSize.Add(GameController.instance.mapSizeZ);
            // With lower bounds of -1, x_size is mapSizeX + 1 and z_size is mapSizeZ + 2.
            x_size = mapSize[1] - mapSize[0];
            z_size = mapSize[3] - mapSize[2] + 1;
            Apply(0f, 0f);

            Apply(0f, 0f);
            Debug.Log("mainCamera.aspect " + mainCamera.aspect);
            float max_z_zoom = z_size / 2 / mainCamera.aspect;
            Debug.Log("koef " + Mathf.Sin(Mathf.Deg2Rad * mainCamera.transform.eulerAngles.x));
            float max_x_zoom = x_size / 2 * Mathf.Sin(Mathf.Deg2Rad * mainCamera.transform.eulerAngles.x);
            float SizeBoardZ = 437;
            // Each limit is the size at which Apply's clamp range on that axis shrinks to one
            // point: z when size × aspect × 592/6 reaches 437, x when size × 592/6 reaches 546.
            // With aspect 1.5, min(4.43 / 1.5 ≈ 2.95, 5.53) gives max_zoom ≈ 2.95.
            max_z_zoom = (SizeBoardZ / 592 * 6) / mainCamera.aspect;
            float SizeBoardX = 546;
            max_x_zoom = SizeBoardX / 592 * 6;
            max_zoom = Mathf.Min(max_z_zoom, max_x_zoom);
            Debug.Log("max zooms z x " + max_z_zoom + " " + max_x_zoom);
        }
        private float AngleDistance(float a, float b)
		{
				// Both angles wrap to [0, 360) before the plain difference, so -10 and 10 give
				// 340.
				a = Mathf.Repeat(a, 360);
				b = Mathf.Repeat(b, 360);
			
				return Mathf.Abs(b - a);
		}

        private void Apply(float x_trans, float z_trans)
        {
            if (CutFocus == true) { print("SPYYYYYYY"); CutFocus = false; }

            Vector3 pos = mainCamera.transform.position;
            // dbY and dbX grow linearly with orthographicSize, while ScreenToPointScale always
            // works out to 592 / 12 ≈ 49.33, so only the half-extents move the bounds.
            float dbY = mainCamera.orthographicSize/6 * 592;
            float dbX = mainCamera.orthographicSize / 6 * 592 * mainCamera.aspect;
            float ScreenToPointScale = dbY / (2 * mainCamera.orthographicSize);
            Vector2 startPoint = new Vector2(318, 448);
            // The allowed z range is [(dbX/2 - 119) / 49.33, (318 - dbX/2) / 49.33]; a larger size
            // or a wider aspect narrows it from both ends.
            float old_start_Z = (dbX / 2 - (437 - startPoint.x)) / ScreenToPointScale;
            float old_end_Z = (startPoint.x - dbX / 2) / ScreenToPointScale;
            // The requested move is added to the current position before clamping, so a pan past
            // the edge stops at the edge; y is left untouched.
            pos.z = Mathf.Clamp(mainCamera.transform.position.z + z_trans, old_start_Z, old_end_Z);

            // Example for x at size 3: dbY = 296, giving [(148 - 98) / 49.33 ≈ 1.01, (448 - 148) /
            // 49.33 ≈ 6.08].
            float old_start_X = (dbY / 2 - (546 - startPoint.y)) / ScreenToPointScale;
            float old_end_X = (startPoint.y - dbY / 2) / ScreenToPointScale;
            pos.x = Mathf.Clamp(mainCamera.transform.position.x + x_trans, old_start_X, old_end_X);
            mainCamera.transform.position = pos;
        }


        private void spyPerson()
        {
            Vector3 centerPos = _target.position + centerOffset;
            Vector3 headPos = _target.position + headOffset;

            float currentAngle = mainCamera.transform.eulerAngles.y;

            targetHeight = centerPos.y + height;

            float currentHeight = mainCamera.transform.position.y;

			// Only the height is eased; the horizontal position is set directly on each call.
			currentHeight = Mathf.SmoothDamp(currentHeight, targetHeight, ref heightVelocity, heightSmoothLag);

			
			// Set the height of the camera
			Quaternion currentRotation = Quaternion.Euler(0f, currentAngle, 0f);

            mainCamera.transform.position = centerPos;
			// The camera sits distance units behind the centre along its current yaw, so the yaw
			// is kept and only the position changes.
			mainCamera.transform.position += currentRotation * Vector3.back * distance;
			
			Vector3 v = mainCamera.transform.position;
			v.y = currentHeight;
			mainCamera.transform.position = v;

			SetUpRotation(centerPos, headPos);
		}

        /// <summary>
        /// A positive delta zooms in. The size is held in [3, max_zoom], and because the upper
        /// check comes first and the lower one is capped by max_zoom, a max_zoom below 3 wins.
        /// Apply then re-clamps the position, since the pan limits depend on the size.
        /// </summary>
        public void ZoomFunc(float deltaZoom)
        {
            mainCamera.orthographicSize -= deltaZoom;
            if (mainCamera.orthographicSize > max_zoom) { mainCamera.orthographicSize = max_zoom; } else
            if (mainCamera.orthographicSize < 3) {mainCamera.orthographicSize = Mathf.Min(3, max_zoom);}
            Apply(0, 0);
        }
        
        private void OffsetCamera(float x_trans, float z_trans)
        {
            Debug.Log("x_trans " + x_trans + "z_trans " + z_trans);
            centerOffset = centerOffset + new Vector3(x_trans, 0, z_trans);
            // These clamps keep target position plus offset within [-1, mapSizeX] on x and [-1,
            // mapSizeZ] on z.
            centerOffset.x = Mathf.Clamp(centerOffset.x, mapSize[0] - _target.position.x, mapSize[1] - _target.position.x);
            centerOffset.z = Mathf.Clamp(centerOffset.z, mapSize[2] - _target.position.z, mapSize[3] - _target.position.z);
        }

        public void OffsetCamera2(float x_trans, float z_trans)
        {
            // Public pan entry; it goes through Apply rather than centerOffset, so it moves the
            // camera directly under the zoom-dependent limits.
            Apply(x_trans, z_trans);
        }
        private void SetUpRotation (Vector3 centerPos, Vector3 headPos)
		{
			Vector3 focus = mainCamera.transform.position;
			Vector3 relative = centerPos  - focus;
			// Yaw faces the centre horizontally, then LookRotation of distVec adds a downward
			// pitch of atan(height / distance), about 59° for 25 and 15.
			Quaternion camRot = Quaternion.LookRotation(new Vector3(relative.x, 0f, relative.z));
			Vector3 distVec = Vector3.forward * distance + Vector3.down*height;
			mainCamera.transform.rotation = camRot * Quaternion.LookRotation(distVec);
			
			// Ensure the character is in view vertically -- tricky to do properly in general.
			
			Ray centerRay = mainCamera.transform.camera.ViewportPointToRay( new Vector3(.5f,.5f,1) );
			Ray topRay = mainCamera.transform.camera.ViewportPointToRay( new Vector3( .5f, clampHeadPositionScreenSpace,1) );
			
			Vector3 centerRayPos = centerRay.GetPoint(distance);
			Vector3 topRayPos = topRay.GetPoint(distance);
			
			float centerToTopAngle = Vector3.Angle(centerRay.direction, topRay.direction);
			
			// Degrees per unit of world height at the given distance, used to turn the centre
			// ray's height above the target into an angle.
			float heightToAngle = centerToTopAngle / (centerRayPos.y - topRayPos.y);			
			
			float extraLookAngle = heightToAngle *  (centerRayPos.y - centerPos.y);
			// No tilt while the needed angle stays within the centre-to-top span; beyond it the
			// camera is rotated about its local x axis by the excess.
			if (extraLookAngle < centerToTopAngle)
			{
				extraLookAngle = 0;
			}
			else
			{
				extraLookAngle = extraLookAngle - centerToTopAngle;
				mainCamera.transform.rotation *= Quaternion.Euler(-extraLookAngle, 0, 0);
			}
		}
		
		private Vector3 GetCenterOffset ()
		{
			return centerOffset;
        }

}
