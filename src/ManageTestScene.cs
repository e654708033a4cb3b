/*
 * Drives a scene for trying out prefabs: an IMGUI button panel picks one entry of LGameO, spawns
 * copies of it as children of this transform, deletes or rescales those children, and changes time
 * scale and spawn rotation. UpdateGUi keeps GameO, the label text and ObjectExist in step with
 * CurId and CountOfObj, and must run after every change to either. Spawned animated sprites and
 * particle effects keep replaying through coroutines until the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ManageTestScene : MonoBehaviour {
	
	public List<GameObject> LGameO;
	public Transform GutText;
	
	
	private GameObject GameO;
	private int CurId;
	private GridChildrensInLevel GC;
	private GameObject TempObject;
	/// <summary>
	/// Read only when spawning, so toggling it affects later copies only; existing copies keep or
	/// lack their RotateObject component.
	/// </summary>
	private bool RotateObj = false;
	private bool Rotate90 = true;
	
	private int CountOfObj;
	
	public string SceneName;
	public string SceneName2;
	
	private UILabel NameObjLabel;
	private bool ObjectExist;
	
	void Awake()
	{
		GC = GetComponent<GridChildrensInLevel>();
		NameObjLabel = GutText.GetComponent<UILabel> ();
		UpdateGUi();
	}
	
	void OnGUI()
	{
		// A null entry in LGameO hides the add and delete buttons, leaving only Next, Prev and the
		// global controls.
		if(ObjectExist){
			if (GUI.Button (new Rect (10, 10, 100, 100), "Add"))
			{
				AddO();
			}
			
			if (GUI.Button (new Rect (110, 10, 100, 100), "Add 5"))
			{
				for(int i=0; i<5;i++)
					AddO();
			}
			
			if (GUI.Button (new Rect (210, 10, 100, 100), "Add 20"))
			{
				for(int i=0; i<20;i++)
					AddO();
			}
				
			if (GUI.Button (new Rect (10, 110, 100, 100), "Del"))
			{
				DelO();
			}	
		
			if (GUI.Button (new Rect (110, 110, 100, 100), "DelAll"))
			{
				DelAll();
			}	
			
		}
		
		if (GUI.Button (new Rect (10, 210, 100, 100), "Next"))
		{
			NextO(1);
		}
				
		if (GUI.Button (new Rect (110, 210, 100, 100), "Prev"))
		{
			NextO(-1);
		}
		
		if (GUI.Button (new Rect (10, 310, 100, 100), "TimeScale /2"))
		{
			// Repeated presses compound: 1 becomes 0.5, then 0.25.
			Time.timeScale /= 2f;
		}
		
		if (GUI.Button (new Rect (110, 310, 100, 100), "TimeScale *2"))
		{
			Time.timeScale *= 2f;
		}	
		
		if (GUI.Button (new Rect (10, 410, 100, 100), "Rotation On/Off"))
		{
			RotateObj = !RotateObj;
		}
		
		if (GUI.Button (new Rect (110, 410, 100, 100), "Rotation 90"))
		{
			Rotate90 = !Rotate90;
		}
		
		if (GUI.Button (new Rect (10, 510, 100, 100), "Scale/2"))
		{
			ManageScale(0.5f);
		}
		
		if (GUI.Button (new Rect (110, 510, 100, 100), "Scale*2"))
		{
			ManageScale(2f);
		}
		
		
	}
	
	void AddO()
	{
		TempObject = (GameObject)Instantiate(GameO, new Vector3(0,0,0), Quaternion.identity);
		TempObject.name = CountOfObj.ToString();
		TempObject.transform.parent = transform;
		if(RotateObj){
			TempObject.AddComponent<RotateObject>();	
		}

		tk2dAnimatedSprite AnimatedSprite = TempObject.GetComponent<tk2dAnimatedSprite>();


		if(AnimatedSprite){
			SelectRandomIdleAnimation(AnimatedSprite);
			if(Rotate90){
				TempObject.transform.rotation = Quaternion.Euler(90,90,0);
			}
		}
	
		ParticleSystem PS = TempObject.GetComponent<ParticleSystem>();
		
		if(PS){
			// Runs after the sprite branch, so a prefab with both components ends up at (90,0,0)
			// whatever Rotate90 says.
			TempObject.transform.rotation = Quaternion.Euler(90,0,0);
			StartCoroutine(WaitEndOfPS(TempObject));
		}

		// Set after each add and single delete so the GridChildrensInLevel component is told the
		// child list changed.
		GC.gridNow = true;
		CountOfObj++;
		UpdateGUi();
	}
	
	void DelO()
	{
		
		if(transform.childCount >= 1)
		{
			// Removes the first child in hierarchy order; Destroy only takes effect at the end of
			// the frame.
			Destroy(transform.GetChild(0).gameObject);
			GC.gridNow = true;
			CountOfObj--;
			UpdateGUi();
		}
	}
	
	void DelAll()
	{
		
		int childCount = transform.childCount;
		
		Debug.Log("child count " + childCount);
		
		// Indexing by i works because Destroy is deferred, so children do not shift until the
		// frame ends.
		for(int i=0; i<childCount;i++)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
		CountOfObj=0;
		UpdateGUi();
	}
	
	void ManageScale(float scaleModif)
	{
		int childCount = transform.childCount;
		
		Debug.Log("child count " + childCount);
		
		for(int i=0; i<childCount;i++)
		{
			// Scales direct children only, relative to their current size, so /2 followed by *2
			// restores them.
			transform.GetChild(i).localScale *= scaleModif;
		}
	}
	
	
	
	void NextO(int Modif)
	{
		CurId += Modif;
		// Wraps both ways: with three entries, Next from 2 gives 0 and Prev from 0 gives 2.
		if(CurId >= LGameO.Count)
			CurId = 0;
		if(CurId < 0)
			CurId = LGameO.Count-1;
		UpdateGUi();		
	}
	
	void UpdateGUi(){
		GameO = LGameO[CurId];
		if(GameO){
			
			NameObjLabel.text = CurId.ToString() + " " + GameO.ToString() + " Obj Count " + CountOfObj;
			ObjectExist = true;
		}
		else{
			NameObjLabel.text = "No Object Press NEXT or PREV";
			ObjectExist = false;
		}
	}
	
	
	public void SelectRandomIdleAnimation(tk2dAnimatedSprite AR ) {
		AR.Play();
		StartCoroutine(RepeatRandomAnim(AR));
	}
	
	/// <summary>
	/// Polls each frame until the sprite stops or is destroyed, then calls Play again through
	/// SelectRandomIdleAnimation, so the clip repeats for the object's lifetime.
	/// </summary>
	public IEnumerator RepeatRandomAnim(tk2dAnimatedSprite AR){
		while(AR && AR.Playing){
			yield return 0;
		}
		if(AR) SelectRandomIdleAnimation(AR);
	}
	
	IEnumerator WaitEndOfPS(GameObject GO){
		// Collected once; every 0.5 seconds the loop checks them, and once all have died it
		// restarts them and hands off to a fresh coroutine, ending this one.
		ParticleSystem[] PSys = GO.GetComponentsInChildren<ParticleSystem>();
		
		while(true){
			yield return new WaitForSeconds(0.5f);
			// Stops polling once the spawned object has been destroyed by Del or DelAll.
			if(!GO) break;
			bool AllDie = true;
			foreach(ParticleSystem pS in PSys){
				if(pS.IsAlive(true)){
					AllDie = false;
				}
			}
			if(AllDie){
				foreach(ParticleSystem pS in PSys){
					pS.Play();
				}
				StartCoroutine(WaitEndOfPS(GO));
				break;
			}
		}
	}
}
