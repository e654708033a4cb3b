/*
 * Defines serializable challenge data holding a list of text assets, and a tile record made of a
 * position and eight node types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ChallengeData{
	public List<TextAsset> Diff0 = new List<TextAsset>();

}

public class OneTile: LoadLevelController
{
	public TypeNode NT;
	public TypeNode ND;
	public TypeNode NL;
	public TypeNode NR;

	public TypeNode NTL;
	public TypeNode NTR;
	public TypeNode NDL;
	public TypeNode NDR;
	
	public Vector3 Coords=Vector3.zero;

	/// <summary>
	/// Stores the four edge and four corner node types and the position as given.
	/// </summary>
	public OneTile(Vector3 _Coords,TypeNode _NT,TypeNode _ND,TypeNode _NL,TypeNode _NR,TypeNode _NTL,TypeNode _NTR,TypeNode _NDL,TypeNode _NDR)
	{
		NT = _NT;
		 ND = _ND;
		 NL = _NL;
		 NR = _NR;
		
		 NTL = _NTL;
		 NTR = _NTR;
		 NDL = _NDL;
		 NDR = _NDR;
		
		 Coords = _Coords;
	}
}
