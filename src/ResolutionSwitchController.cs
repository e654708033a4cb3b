/*
 * Chooses an asset-size prefix from the screen width on Awake, points every listed NGUI atlas at a
 * replacement loaded from Resources, and swaps each UITexture's texture for one of the same name.
 * Disabling or destroying the component reloads the 2x set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ResolutionSwitchController : MonoBehaviour {
	private Texture RepTex;
	private UIAtlas ReplacementAtlas;
	private int HDResolutionCutOff = 470;
	private int SHDResolutionCutOff = 1000;
	
	public List<UIAtlas> ReferenceAtlases = new List<UIAtlas>();
	public string x2Prefix = "@2x";
	public string x4Prefix = "@4x";
	
	public string PathToTex = "Textures/";
	public string PathToAtlases = "Atlases/";
	 
	void Awake () {
		int width = Screen.width;
		// Widths below 470 still get the 2x assets but leave tk2dSystem.CurrentPlatform unchanged;
		// 800 gives "@2x" and 1080 gives "@4x".
		string prefix = x2Prefix;
		if (width >= SHDResolutionCutOff){
			Debug.Log("Setting texture to SHD");
			prefix = x4Prefix;
			tk2dSystem.CurrentPlatform = "4x";
		} else if (width >= HDResolutionCutOff) {
			Debug.Log("Setting texture to HD");
			prefix = x2Prefix;
			tk2dSystem.CurrentPlatform = "2x";
		}
		LoadResByPrefix(prefix);
	}
	
	void OnDisable(){
		runBackChanges();
	}
	
	void OnDestroy(){
		runBackChanges();
	}
	
	private void LoadResByPrefix(string curPrefix){
		foreach (UIAtlas atlas in ReferenceAtlases) {
			// Looks up e.g. "Atlases/@4x/" plus the atlas name, so each replacement asset must
			// share its reference atlas's name.
			ReplacementAtlas = Resources.Load(PathToAtlases + curPrefix + "/" + atlas.name, typeof(UIAtlas)) as UIAtlas;
			if (ReplacementAtlas != null) {
				atlas.replacement = ReplacementAtlas.GetComponent<UIAtlas>();
			}else
				Debug.LogError("Not found resource");
		}
		var singles = UnityEngine.Object.FindObjectsOfType (typeof(UITexture)) as UITexture[];
		foreach (UITexture single in singles) {
			// Uses the texture's current name, so a replacement must keep that name for later
			// swaps to find it.
			RepTex = Resources.Load(PathToTex + curPrefix + "/" + single.mainTexture.name, typeof(Texture)) as Texture;
			if (RepTex != null) {
				single.mainTexture = RepTex;
			}else
				Debug.LogError("Not found resource");
		}
	
	}
	
	private void runBackChanges(){
		LoadResByPrefix(x2Prefix);
	}
}
