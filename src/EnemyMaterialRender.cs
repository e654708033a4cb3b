/*
 * Swaps this renderer's shared material by index into materials, and applies IdCurMar at start.
 */
using UnityEngine;

public class EnemyMaterialRender : MonoBehaviour {
	public Material[] materials;
	public int IdCurMar;
	// Use this for initialization
	void Start () {
		ChangeMaterial(IdCurMar);
	}
	
	public void ChangeMaterial(int IdNewMat){
		IdCurMar=IdNewMat;
		renderer.sharedMaterial=materials[IdCurMar];
	}
}
