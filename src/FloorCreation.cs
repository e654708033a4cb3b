/*
 * Edit-mode tool: ticking CreateFloor builds a sizeX by sizeZ grid of floor tiles once and then
 * clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class FloorCreation : MonoBehaviour {
	public bool CreateFloor;
	public int sizeX;
	public int sizeZ;
	public List<GameObject> Floors = new List<GameObject>();
	void Update(){
		if(CreateFloor){
			CreateFloor = false;
			CreateFloorF();
		}
	}
	void CreateFloorF(){

		for(int i=0;i<sizeX;i++){
			for(int j=0;j<sizeZ;j++){
				int curID;
				// The same as (i+j)%2: even cells pick Floors 0 to 2 and odd cells pick 3 to 5, so
				// Floors needs six entries; cell (1,0), for example, is odd.
				if((i%2+j)%2==0){
					curID = Random.Range(0,3);
				}else{
					curID = Random.Range(3,6);
				}
				Instantiate(Floors[curID],new Vector3(i,0,j),Quaternion.identity);
			}
		}
	}

	
}
