/*
 * Keeps this object just above the ground under FollowObject, copying its x and z at height 0.01,
 * and swaps its shared material by index into materials.
 */
using UnityEngine;

public class ProjectSeeker : MonoBehaviour {
	public Transform FollowObject;
	public Material[] materials;
	public int IdCurMar;
	// Update is called once per frame
	void Update () {
		if(FollowObject != null){
			transform.position = new Vector3(FollowObject.position.x, 0.01f, FollowObject.position.z);
		}
	}
	
	void Start () {
		ChangeMaterial(IdCurMar);
	}
	
	public void ChangeMaterial(int IdNewMat){
		IdCurMar = IdNewMat;
		renderer.sharedMaterial = materials[IdCurMar];
	}
}
