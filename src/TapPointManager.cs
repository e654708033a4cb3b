/*
 * Places the clickable movement markers on the board. On the first ActiveTapPoints call, every
 * object tagged TapPoint is sorted by its backTurns value into four lists (0 to 3) or, for -1,
 * into IdeaTap. ActiveTapPoints then lays out list 0 around this object's position and lists 1 to
 * 3 around positions from earlier turns. Each list's entries go to the four neighbouring cells and
 * then to the cell itself. Any cell that is off the map, not walkable for MayGoTo, walled off, or
 * already taken earlier in the same call is pushed 100 units along x instead, and HideTapPoints
 * pushes every marker off the same way.
 */
using UnityEngine;
using System.Collections.Generic;

public class TapPointManager : MonoBehaviour
{
    private GameObject[] gos;
    public GameObject IdeaTap;
    public List<GameObject> TP0 = new List<GameObject>();
    private List<GameObject> TP1 = new List<GameObject>();
    private List<GameObject> TP2 = new List<GameObject>();
    private List<GameObject> TP3 = new List<GameObject>();
    /// <summary>
    /// Cells taken during the current ActiveTapPoints call; it is reset at the start of each call,
    /// so a cell reached from an older turn is dropped if a newer list already placed a marker
    /// there.
    /// </summary>
    public List<Vector3> CroosDots = new List<Vector3>();
    [HideInInspector]
    public TileType MayGoTo = TileType.Normal;
    public bool status = false;
    private bool isStart = false;

    void FirstStart()
    {
        Debug.Log("+++++++++++++tap point manager AWAKE");
        gos = GameObject.FindGameObjectsWithTag("TapPoint");
        

        foreach (GameObject tppoint in gos)
        {
            int back = tppoint.GetComponent<ClickOnTapPoint>().backTurns;
            switch (back)
            {
                case 0:
                    TP0.Add(tppoint);
                    break;
                case 1:
                    TP1.Add(tppoint);
                    break;
                case 2:
                    TP2.Add(tppoint);
                    break;
                case 3:
                    TP3.Add(tppoint);
                    break;
                case -1:
                    IdeaTap = tppoint;
                    // Values outside -1 to 3 leave the object in no list, and a second -1 object
                    // replaces the first.
                    break;
            }
        }
    }


    public void HideTapPoints()
    {
        ViewTapPoints(false, transform.position, TP0);
        ViewTapPoints(false, transform.position, TP1);
        ViewTapPoints(false, transform.position, TP2);
        ViewTapPoints(false, transform.position,  TP3);
    }

    public void ActiveTapPoints(Dictionary<int,Vector3> oldTurns, int WarpPoints)
    {
        // The lists are filled lazily here, so HideTapPoints before the first activation moves
        // nothing unless TP0 was filled in the Inspector.
        if (isStart == false)
        {
            isStart = true;
            FirstStart();
        }
        Debug.Log("-------Active tap points");
        CroosDots = new List<Vector3>();
        ViewTapPoints(true, transform.position, TP0);
        // Example: Turn 3 with WarpPoints 3 places TP1 around oldTurns[2] and TP2 around
        // oldTurns[1], and skips TP3 because 3 - 3 is not above 0; a skipped list keeps its
        // previous positions. A missing key in oldTurns throws KeyNotFoundException.
        if (WarpPoints > 0 && GameController.instance.Turn-1 > 0 ) ViewTapPoints(true, oldTurns[GameController.instance.Turn - 1], TP1);
        if (WarpPoints > 1 && GameController.instance.Turn - 2 > 0 ) ViewTapPoints(true, oldTurns[GameController.instance.Turn - 2], TP2);
        if (WarpPoints > 2 && GameController.instance.Turn - 3 > 0 ) ViewTapPoints(true,  oldTurns[GameController.instance.Turn - 3], TP3);
        if (GameController.instance.ideaActive)
        {
            Vector3 idea_coord = GameController.instance.GetIdeaCoords();
            IdeaTap.transform.position = new Vector3(idea_coord.x, 0.01f, idea_coord.z);
        }
    }

    private void ViewTapPoints(bool vis, Vector3 pos, List<GameObject> LTP)
    {
        float highY = 0.1f;
        for (int i = 0; i < LTP.Count; i++)
        {
            Vector3 newD = new Vector3(0, 0, 0);
            int x = 0; int z = 0;
            // Index picks the offset: 0 is +x, 1 is -x, 2 is +z, 3 is -z, and 4 or above leaves
            // the centre cell.
            switch (i)
            {
                case 0:
                    x = 1;
                    break;
                case 1:
                    x = -1;
                    break;
                case 2:
                    z = 1;
                    break;
                case 3:
                    z = -1;
                    break;
                case 4:
                    break;
            }

            newD.z = pos.z + z;
            newD.x = pos.x + x;
            newD.y = highY;
            if (vis == true)
            {
                // Blocked cells are moved 100 units along x, off the board, rather than
                // deactivated.
                if (checkCross(newD, x, z)) newD.x += 100;
            } else
            {
                newD.x += 100;

            }
            LTP[i].transform.position = newD;
        }
    }

    private bool checkCross(Vector3 newD, int x, int z)
    {
        for (int z1 = 0; z1 < CroosDots.Count; z1++)
        {
            // A squared distance under 0.01 means within 0.1 units, so float positions from
            // different lists count as the same cell.
            if ((newD - CroosDots[z1]).sqrMagnitude < 0.01f) return true;
        }
        if (newD.x >= GameController.instance.mapSizeX || newD.x < 0 || newD.z >= GameController.instance.mapSizeZ || newD.z < 0) return true;
        TileLogic tile = GameController.instance.TileByVec(newD);
        if ( (tile.TypeTile & MayGoTo) == 0) return true;
        // Walls are read from the destination tile: a +x step is blocked by its wall_down, -x by
        // wall_top, +z by wall_right, -z by wall_left.
        if (x == 1 && tile.wall_down) return true;
        if (x == -1 && tile.wall_top) return true;
        if (z == 1 && tile.wall_right) return true;
        if (z == -1 && tile.wall_left) return true;
        // Only accepted cells are recorded, so a cell rejected for a wall on one side can still be
        // taken by a later list reaching it from another direction.
        CroosDots.Add(newD);
        return false;
    }
}
