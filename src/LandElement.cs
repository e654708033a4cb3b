/*
 * Rotates a land tile a quarter turn about its vertical axis and moves its eight edge and corner
 * node types to match, in the editor as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LandElement : MonoBehaviour 
{
	public TypeNode NodeT;
	public TypeNode NodeL;
	public TypeNode NodeR;
	public TypeNode NodeD;
	
	public TypeNode NodeTL;
	public TypeNode NodeTR;
	public TypeNode NodeDL;
	public TypeNode NodeDR;

	public bool Rotate;

	void Update()
	{
		// Ticking Rotate in the inspector triggers one rotation; it is cleared first so the next
		// Update does not rotate again.
		if (Rotate)
		{
			Rotate = false;
			RotationParams();
		}
	}

	public void RotationParams() 
	{
		Debug.Log("Rotate Land element");

		TypeNode buf0,buf1,buf2,buf3,buf4,buf5,buf6,buf7;

		buf0=NodeL;
		buf1=NodeD;
		buf2=NodeT;
		buf3=NodeR;

		buf4=NodeDL;
		buf5=NodeTL;
		buf6=NodeDR;
		buf7=NodeTR;


		// X stays at 90 and y advances 90 degrees, so old left becomes top, bottom becomes left,
		// top becomes right and right becomes bottom, with the corners shifted the same way.
		this.transform.rotation = Quaternion.Euler(90, this.transform.localEulerAngles.y+90, 0);

		NodeT = buf0;
		NodeL = buf1;
		NodeR = buf2;
		NodeD = buf3;

		NodeTL = buf4;
		NodeTR = buf5;
		NodeDL = buf6;
		NodeDR = buf7;

	}
}
