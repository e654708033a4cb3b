/*
 * Turns mouse and touch input into taps, camera drags and zoom each frame while the game is not
 * paused. A press records its screen point and whether a ray against the mask hit anything. A
 * release within 50 pixels on a hit object tagged TapPoint activates it, and movement in between
 * pans the camera by the per-frame delta. With two or more touches the tap is cancelled and the
 * change in finger spread zooms the camera; while the fingers spread, the camera also shifts
 * toward the point first pinched.
 */
using UnityEngine;
public class InputController : MonoBehaviour {	
	public float ZoomFingerSpeed = 0.005f;//How quickly the camera zooms in and out.
 	public LayerMask mask = -1;
	public Camera RayCamera;
	public float DistanseFindger;

	private Vector2 tempClickPosition = Vector2.zero;
	private Vector2 tempClickPosition2 = Vector2.zero;
	private Vector2 tempClickPosition3 = Vector2.zero;
	
	GameObject Player;
	ThirdPersonCamera2 camScript;
	
	private float DistanceSwipeX=0.0f;
	private float DistanceSwipeZ=0.0f;
	
	private bool clickOnTap = false;
	private bool clickEvent=false;
	RaycastHit hit;

	private Vector2 oldTouch0;
	private Vector2 oldTouch1;
	
	int signX=0;
	int signZ=0;

	float firstD = 0.0f;
	
	Vector3 ZoomDot = new Vector3();
	Vector3 CamDot =  new Vector3();
	
	public Camera MCamera;

	
	//-----------------------------
	void Start () 
	{
	    Player = GameObject.FindWithTag("Player");
		camScript = Player.GetComponent<ThirdPersonCamera2>();
	}
	
	//--------------------------------------
	void Update () 
	{
		if (GameController.instance.isPaused)
			return;
		
		if (Input.GetMouseButtonDown(0))
		{	
			clickEvent = true;
			Ray ray = RayCamera.ScreenPointToRay(Input.mousePosition);
			tempClickPosition = Input.mousePosition;
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask.value))
			{
				clickOnTap = true;
			}
			else
			{
				clickOnTap = false;
			}

		}
		if (Input.touchCount >= 2) {	
			clickEvent = false;
			tempClickPosition = Vector2.zero;
			tempClickPosition2 = Vector2.zero;
			tempClickPosition3 = Vector2.zero;	
			Vector2 finger0 = Input.GetTouch(0).position;
			Vector2 finger1 = Input.GetTouch(1).position;
			
			
			float DistNow = Vector2.Distance(finger0, finger1);
			
			// A DistanseFindger of 0 marks the first frame of a pinch; it is reset to 0 whenever
			// fewer than two fingers touch.
			if (DistanseFindger == 0)
			{
				DistanseFindger = DistNow;
				Ray ray = RayCamera.ScreenPointToRay(new Vector3((finger0.x+finger1.x)/2,(finger0.y+finger1.y)/2,0));
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask.value))
				{
					ZoomDot = hit.point;
					WWWDebug.instance.DebugToUrl("ZoomDot find "+ ZoomDot);
				}
				// The signs depend on which half of the screen the pinch centre is in: the upper
				// half gives signX 1, and the right half gives signZ -1.
				signX = -1;
				if ((finger0.y+finger1.y)/2 > Screen.height/2)
					signX = 1;
				signZ = 1;
				if ((finger0.x+finger1.x)/2 > Screen.width/2)
					signZ = -1;
			}
			else
			{
				// Zoom uses the change since the last frame: fingers 200 apart then 220 apart give
				// Df 20 and ZoomFunc(0.005*20 = 0.1) at the default speed.
				float Df = (DistNow - DistanseFindger);
				
				
				camScript.ZoomFunc (ZoomFingerSpeed*Df);
				
				
				DistanseFindger = DistNow; 
				
				
				if (Df>0)
				{
					Ray ray = RayCamera.ScreenPointToRay(MCamera.WorldToScreenPoint(MCamera.transform.position));
					
					if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask.value))
					{
						CamDot = hit.point;
						WWWDebug.instance.DebugToUrl("CamDot find "+ CamDot);

						float x_trans=0.0f;
						float z_trans=0.0f;
						
						
						// The camera moves Df/100 along an axis only while its ray point lies on
						// the opposite side of ZoomDot from that axis's sign.
						if ((CamDot.x>ZoomDot.x && signX==-1) || (CamDot.x<ZoomDot.x && signX==1))
							x_trans = Df/100*signX;
						if ((CamDot.z>ZoomDot.z && signZ==-1) || (CamDot.z<ZoomDot.z && signZ==1))
							z_trans = Df/100*signZ;
						
						camScript.OffsetCamera2(x_trans,z_trans);
					}
				}
				
				
			}	  
		} 
		else
			DistanseFindger = 0;
		

		if (clickEvent) 
		{
			tempClickPosition2 = Input.mousePosition;
			float distance = Vector2.Distance(tempClickPosition2,tempClickPosition);
			if (Input.GetMouseButtonUp(0))//finger up
			{
				if ((distance<50) && clickOnTap){
					Debug.Log("tag object popali"+hit.transform.gameObject.tag);
					if (hit.transform.gameObject.tag == "TapPoint")
						hit.transform.GetComponent<ClickOnTapPoint>().PushActivate();//tag object popali TapPoint
					clickOnTap = false;
				}
				clickEvent = false;
				DistanceSwipeX=0.0f;
				DistanceSwipeZ=0.0f;
				tempClickPosition3 = Vector2.zero;
		    }
			else //finger movement skin
			{
				// The first drag frame measures from the press point and later frames from the
				// previous frame, so each pan is incremental.
				if (tempClickPosition3 == Vector2.zero)
					tempClickPosition3 = tempClickPosition;
				
				DistanceSwipeX = tempClickPosition2.x - tempClickPosition3.x;
				DistanceSwipeZ = tempClickPosition2.y - tempClickPosition3.y;
				tempClickPosition3 = tempClickPosition2;
				
				// Screen y drives the first offset, negated, and screen x the second, each divided
				// by 100.
				camScript.OffsetCamera2(-DistanceSwipeZ/100,DistanceSwipeX/100);
			}
		}
		
		//Mouse zoom
		float dw = Input.GetAxis("Mouse ScrollWheel");
		// Applied every unpaused frame, even when the wheel has not moved.
		camScript.ZoomFunc(dw);
	}
}
