/*
 * Logs an analytics event on click. When any parameters exist, they are sent too, built in Awake
 * from the paired index and param lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryOnClick : MonoBehaviour {
	public Events NameEvent;
	public bool isTimed;
	public List<string> indexList = new List<string>();
	public List<string> paramList = new List<string>();
	Dictionary<string,string> dict=new Dictionary<string, string>();
	// Use this for initialization
	void Awake () {
		for(int i=0;i<indexList.Count;i++){
			// paramList must be at least as long as indexList, and a repeated key keeps the later
			// value.
			dict[indexList[i]]=paramList[i];
		}
	}
	
	void OnClick(){
		if(dict.Count>0){
			MyFlurryManager.instance.logEvent(NameEvent.ToString(),dict,isTimed);
		}else{
			MyFlurryManager.instance.logEvent(NameEvent.ToString(),isTimed);
		}
		
	}
}
