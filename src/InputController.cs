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
	
	int zn=0;
	int zn2=0;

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
			// A press starts a possible tap. The raycast decides whether it landed on something in
			// the mask.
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
			// Two fingers cancel any tap or swipe in progress.
			clickEvent = false;
			tempClickPosition = Vector2.zero;
			tempClickPosition2 = Vector2.zero;
			tempClickPosition3 = Vector2.zero;	
			Vector2 X = Input.GetTouch(0).position;
			Vector2 Y = Input.GetTouch(1).position;
			
			
			float DistNow = Vector2.Distance(X, Y);
			
			// Zero marks the start of a pinch. The midpoint's world hit and screen-half signs are
			// fixed for the whole gesture.
			if (DistanseFindger == 0)
			{
				DistanseFindger = DistNow;
				Ray ray = RayCamera.ScreenPointToRay(new Vector3((X.x+Y.x)/2,(X.y+Y.y)/2,0));
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask.value))
				{
					ZoomDot = hit.point;
					WWWDebug.instance.DebugToUrl("ZoomDot find "+ ZoomDot);
				}
				zn = -1;
				if ((X.y+Y.y)/2 > Screen.height/2)
					zn = 1;
				zn2 = 1;
				if ((X.x+Y.x)/2 > Screen.width/2)
					zn2 = -1;
			}
			else
			{
				// Positive when the fingers spread. Zoom follows the change since the last frame,
				// not since the pinch began.
				float Df = (DistNow - DistanseFindger);
				
				
				camScript.ZoomFunc (ZoomFingerSpeed*Df);
				
				
				DistanseFindger = DistNow; 
				
				
				// While zooming in, the camera drifts toward ZoomDot by Df/100 per axis, only
				// while still short of it.
				if (Df>0)
				{
					Ray ray = RayCamera.ScreenPointToRay(MCamera.WorldToScreenPoint(MCamera.transform.position));
					
					if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask.value))
					{
						CamDot = hit.point;
						WWWDebug.instance.DebugToUrl("CamDot find "+ CamDot);

						float __x=0.0f;
						float __y=0.0f;
						
						
						if ((CamDot.x>ZoomDot.x && zn==-1) || (CamDot.x<ZoomDot.x && zn==1))
							__x = Df/100*zn;
						if ((CamDot.z>ZoomDot.z && zn2==-1) || (CamDot.z<ZoomDot.z && zn2==1))
							__y = Df/100*zn2;
						
						camScript.OffsetCamera2(__x,__y);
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
				// Counts as a tap only if the pointer moved under 50 pixels since the press.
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
				if (tempClickPosition3 == Vector2.zero)
					tempClickPosition3 = tempClickPosition;
				
				// Pans by the per-frame pointer delta: a 30 px vertical move shifts the camera by
				// 0.3.
				DistanceSwipeX = tempClickPosition2.x - tempClickPosition3.x;
				DistanceSwipeZ = tempClickPosition2.y - tempClickPosition3.y;
				tempClickPosition3 = tempClickPosition2;
				
				camScript.OffsetCamera2(-DistanceSwipeZ/100,DistanceSwipeX/100);
			}
		}
		
		//Mouse zoom
		float dw = Input.GetAxis("Mouse ScrollWheel");
		camScript.ZoomFunc(dw);
	}
}
