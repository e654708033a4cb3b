/*
 * Builds a grid puzzle level in the scene from a text asset, and writes the current level back to
 * text in the same format. ImportLevelFromTxt splits the asset into lines and passes each one to
 * CreateObjFromString. That method instantiates prefabs under the parent objects and fills
 * GameController.instance.TilesMap with tiles and wall flags; afterwards the level totals are
 * pushed to the GameController and tagged objects are lifted by SetHighTo2d. In edit mode,
 * inspector booleans act as one-shot triggers polled in Update, while Awake builds a challenge
 * level at play time from stored preferences. ClearLevel destroys everything under the parent
 * objects so a new import starts empty.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;

/// <summary>
/// Lets Update run in the editor, so the trigger booleans below work from the inspector without
/// entering play mode.
/// </summary>
[ExecuteInEditMode]
public class LoadLevelController : MonoBehaviour {

	/// <summary>
	/// One-shot trigger: when ticked, Update resets it and sorts ListLvlFile by name.
	/// </summary>
	public bool mytest = false;
	

	public bool isChallange = false;
	
	public bool isSorted = true;
	
	/// <summary>
	/// One-shot trigger: when ticked, Update resets it and writes the current scene level to a text
	/// file.
	/// </summary>
	public bool levelToTxt = false;

	public List<TextAsset> ListLvlFile;

	/// <summary>
	/// Indexed by the challenge score tier computed in Awake (0 to 10), so it needs an entry for
	/// every tier that can be reached.
	/// </summary>
	public List<ChallengeData> ChallangeLevels;

	/// <summary>
	/// Text asset read by ImportLevelFromTxt; in challenge mode Awake overwrites it with the chosen
	/// level.
	/// </summary>
	public TextAsset LvlFile;

	public bool ClearLevelNow = false;
	public bool LevelFromFileNow = false;
	public bool SaveSceneNow = false;
	
	public bool SaveScenePost = false;
	
	public GameObject Mainus;
	public GameObject Player;
	public GameObject Exit;
	
	public GameObject ClearTile;
	public GameObject TapPointIdea;
	public GameObject ColorPit;
	public GameObject Star;
	
	public GameObject Pit;
	
	public GameObject Enemy1;
	public GameObject Enemy2;
	public GameObject MonsterPit;
	
	/// <summary>
	/// Index into TeleportIn and TeleportOut for the next Bot line; it wraps to 0 after the last
	/// TeleportIn entry.
	/// </summary>
	private int NumBotinok = 0;
	
	
	public List<GameObject> TeleportIn;
	public List<GameObject> TeleportOut;
	
	
	public List<GameObject> ListTutorsPref;
	
	public List<GameObject> TapPoints;
	
	public List<GameObject> LandNodes;
	
	public List<GameObject> FloorsBG;
	/// <summary>
	/// Prefab slots used by the wall parser: 0 for walls offset along z, 1 for walls offset along
	/// x, 2 for corner posts.
	/// </summary>
	public List<GameObject> Floors = new List<GameObject>();
	
	public GameObject parentMainus;
	public GameObject parentWalls;
	public GameObject parentStatic;
	public GameObject parentEnimes;
	public GameObject parentGems;
	public GameObject parentPits;
	public GameObject parentPlayer;
	public GameObject parentTeleports;

	
	private int LvlTurns = 6;
	private int WarpCount = 1;
	
	private int MaxScore = 0;
	
	
	/// <summary>
	/// Set to 1 by the mytest trigger.
	/// </summary>
	private int stageLvl = 1; 
	
	public int Chapter = 1; 
	public int Lvl = 1;
	
	/// <summary>
	/// Grid size taken from the Size line; V3ToId and the wall border checks depend on these
	/// values.
	/// </summary>
	private int mapSizeX;
	private int mapSizeZ;
	
    public List<Vector3> TurnByTurn;
    
    private string lvlData;
    private string[] allStringData;
    private string[] StringData;

    private string typeObj;
    private float xObj, yObj, zObj;
    private int opcionalInt;
    
    GameObject TempObject;
    GameObject TempObject2;
    
    ProjectSeeker PS;
    string UnicName;

    int i = 0;
    int j = 0;

    /// <summary>
    /// Positions already holding a wall or corner post during the current import, checked so the
    /// shared edge of two neighbouring cells is drawn once.
    /// </summary>
    private List<Vector3> CoordsTemp = new List<Vector3>();
    GameController GC;

    //Wake - prepare CHallange
    void Awake()
    {
        // Runs only at play time with the challenge flag set, so edit-mode loading goes through
        // the Update triggers instead.
        if (isChallange && Application.isPlaying)
        {
            int NumLevelTemp = OptionController.instance.getPref(GlobalInts.NumChallangeLevel, -1);

            // This call runs before CountRestarts is read, so the value read below already
            // includes it.
            OptionController.instance.addPref(GlobalInts.CountRestarts, -1);

            int CountRestarts = OptionController.instance.getPref(GlobalInts.CountRestarts, 0);
            float ChScore = OptionController.instance.getPref(GlobalInts.ChallangeScore, 0);
            if (ChScore < 0)
            {
                OptionController.instance.setPref(GlobalInts.ChallangeScore, 0);
                ChScore = 0;
            }

            // The cast applies to ChScore before the division, so a score of 3500.7 becomes 3500
            // and then tier 3; tiers above 10 are capped at 10.
            int LngLvl = (int)ChScore/1000;
            if (LngLvl>10)  LngLvl = 10;

            // A stored index of -1 means no challenge level has been chosen yet: a random level is
            // picked from the tier's Diff0 list and the restart count is set to 3.
            if (NumLevelTemp == -1) //first start
            {
                NumLevelTemp = UnityEngine.Random.Range(0, ChallangeLevels[LngLvl].Diff0.Count);
                CountRestarts = 3;
                OptionController.instance.setPref(GlobalInts.CountRestarts, 3);

            }

            Debug.Log("-------START AWAKE CHALLANGE--------");

            // The scene is emptied before the import so the new level's objects and TilesMap
            // entries don't mix with leftovers.
            ClearLevel();
            OptionController.instance.setPref(GlobalInts.NumChallangeLevel, NumLevelTemp);
            LvlFile = ChallangeLevels[LngLvl].Diff0[NumLevelTemp];
            
            // CreateObjFromString adds one per gem, so the total has to start from zero before
            // each import.
            MaxScore = 0;
            ImportLevelFromTxt();

            Debug.Log("------- AWAKE CHALLANGE--------");


            // Init runs after the import, so the GameController sees the freshly filled fields.
            GameController.instance.Init();
            GameController.instance.isChallange = true;

            // With no restarts left, the level is still built, but the game is put straight into
            // the challenge-lose status.
            if (CountRestarts <= 0)
            {
                GameController.instance.SetStatusGame(GameStatuses.ChallangeLose);
            }
            

        }

    }


	/// <summary>
	/// Each trigger flag is cleared before its action runs, so one tick in the inspector causes
	/// exactly one run even though Update keeps polling.
	/// </summary>
	void Update () {
        if (mytest)
        {
            stageLvl = 1;
            mytest = false;
            sortD();
        }

        if (LevelFromFileNow)
        {
            Debug.Log("add data");
            LevelFromFileNow = false;

            MaxScore = 0;
            ImportLevelFromTxt();
        }

        if (ClearLevelNow)
        {
            Debug.Log("clear data");
            ClearLevelNow = false;
            ClearLevel();
        }

        if (levelToTxt)
        {
            levelToTxt = false;
            ExportLevelToTxt();
        }
	}

    //logic processing
    public static int SortByName(TextAsset a, TextAsset b)
    {

        // Culture-aware string comparison, so List.Sort puts the assets in ascending name order.
        return String.Compare(a.name, b.name);
    }

    void sortD()
    {
        if (isSorted)
        {
            ListLvlFile.Sort(SortByName);
        }
    }

    
    
    /// <summary>
    /// Callers reset MaxScore first; LvlTurns and WarpCount keep their previous values if the file
    /// has no line for them.
    /// </summary>
    void ImportLevelFromTxt()
    {
        GC = UnityEngine.Object.FindObjectOfType(typeof(GameController)) as GameController;
        
        
        CoordsTemp = new List<Vector3>();
        
        
        // One Mainus instance per import at the origin, placed under parentMainus.
        TempObject = (GameObject)Instantiate(Mainus, new Vector3(0f,0f,0f), Quaternion.identity);
        
        TempObject.transform.parent = parentMainus.transform;
        
        
        
        
        // A new list is created, so the GC.TBT assignment below hands GameController the same list
        // object this component keeps for export.
        TurnByTurn = new List<Vector3>();
        
        lvlData = LvlFile.text;
        // Split on '\n' only; each piece is parsed independently, and lines shorter than three
        // characters are skipped in CreateObjFromString.
        allStringData = lvlData.Split(new char[] {'\n'});

        UnicName = LvlFile.name;

        Debug.Log("_____________________"+UnicName);

        // Lines are processed in file order, so the Size line must come before any Exit or
        // WallSide line, because those write into TilesMap entries that addTiles creates.
        for (i = 0; i < allStringData.Length; i += 1)
        {
            CreateObjFromString(allStringData[i]);
        }


        // Five copies of each tap-point prefab are created, parked at x=100 away from the grid,
        // under parentPlayer.
        for (i = 0; i < TapPoints.Count; i += 1)
        {
            for (int j = 0; j < 5; j += 1)
            {
                TempObject = (GameObject)Instantiate(TapPoints[i], new Vector3(100f ,0.001f, 1f), Quaternion.identity);
                TempObject.transform.parent = parentPlayer.transform;
                TempObject.transform.rotation = Quaternion.Euler(90f,0f,0f);
                
            }
        }
        
        // Chapter is 1-based here (FloorsBG[Chapter-1]), so Chapter 1 uses the first background.
        TempObject = (GameObject)Instantiate(FloorsBG[Chapter-1], Vector3.zero, Quaternion.identity);
        TempObject.transform.parent = parentWalls.transform;
        
        TempObject = (GameObject)Instantiate(TapPointIdea, new Vector3(100f ,0.001f, 1f), Quaternion.identity);
        TempObject.transform.parent = parentPlayer.transform;
        

        Debug.Log("mapSizeX2 "+mapSizeX+" mapSizeZ "+mapSizeZ);

        GC.TurnsMin = LvlTurns;
        GC.MaxScore = MaxScore;
        GC.mapSizeX = mapSizeX;
        GC.mapSizeZ = mapSizeZ;
        GC.WarpCount = WarpCount;
        GC.TBT = TurnByTurn;
        GC.Chapter = Chapter;
        GC.Level = Lvl;
        GC.UnicNameLevel = UnicName;

        // Runs after every object exists, because it finds them by tag.
        SetHighTo2d();

        // Any UISprite whose name matches one of the base background names is switched to the
        // entry at index Chapter; unlike FloorsBG above, this index is not shifted by one.
        UISprite[] sprites = FindObjectsOfType(typeof(UISprite)) as UISprite[];
        foreach ( UISprite sprite in sprites)
        {
            foreach (string BaseName in Constants.BGBaseNames)
            {
                if(sprite.spriteName == BaseName)
                {
                    sprite.spriteName = Constants.BGBaseNames[Chapter];
                }
            }
            
        }

    }
    
    /// <summary>
    /// Called from the Size line; creates one tile per cell at integer position (i,0,j) and
    /// registers it in TilesMap under V3ToId, so an 8 by 5 grid gives ids 0 to 39.
    /// </summary>
    void addTiles()
    {
        Debug.Log(" mapSizeX "+mapSizeX+" mapSizeZ "+mapSizeZ);
        
        TileLogic TileCmp;
        
        for (int i = 0; i < mapSizeX; i += 1)
        {
            for (int j = 0; j < mapSizeZ; j += 1)
            {

                Vector3 TempPos = new Vector3(i,0,j);
                TempObject = (GameObject)Instantiate(ClearTile, TempPos, Quaternion.identity);

                Debug.Log(" add tile to "+TempPos);
                
                TempObject.transform.parent = parentWalls.transform;
                
                TileCmp = TempObject.GetComponent<TileLogic>();
                TileCmp.idTile = V3ToId(TempPos);
                TempObject.name = "tile_"+V3ToId(TempPos);
                
                GameController.instance.TilesMap[V3ToId(TempPos)] = TileCmp;

                
            }
        }
        
        // Extra tile at (-1,-1,-1) registered under id -1, outside the range of grid ids.
        TempObject = (GameObject)Instantiate(ClearTile, new Vector3(-1,-1,-1), Quaternion.identity);
        TempObject.transform.parent = parentWalls.transform;
        
        TileCmp = TempObject.GetComponent<TileLogic>();
        TileCmp.idTile = -1;
        
        GameController.instance.TilesMap[-1] = TileCmp;

        TempObject.name = "tile_-1";
        
    }
    
    /// <summary>
    /// Row-major id using mapSizeZ as the row length, with y ignored; with mapSizeZ 5, position
    /// (2,0,3) gives 2*5+3 = 13. The result is only meaningful after the Size line has set
    /// mapSizeZ.
    /// </summary>
    public int V3ToId(Vector3 Coords)
    {
        int ReturnId = 0;
        
        int XCoordIntTemp = Mathf.RoundToInt(Coords.x);
        int ZCoordIntTemp = Mathf.RoundToInt(Coords.z);
        
        
        ReturnId = XCoordIntTemp * mapSizeZ + ZCoordIntTemp;
        
        return ReturnId;
    }

    void ClearLevel()
    {
        Debug.Log("clear data from Mainus");
        // Empties each container in turn; only objects under these parents are removed, so the
        // parent objects themselves stay for the next import.
        DestroyChildAndSiblings(parentMainus);

        Debug.Log("clear data from parentWalls");
        DestroyChildAndSiblings(parentWalls);
        
        Debug.Log("clear data from parentEnimes");
        DestroyChildAndSiblings(parentEnimes);
        
        Debug.Log("clear data from parentGems");
        DestroyChildAndSiblings(parentGems);
        
        Debug.Log("clear data from parentPits");
        DestroyChildAndSiblings(parentPits);
        
        Debug.Log("clear data from parentDynamic");
        DestroyChildAndSiblings(parentPlayer);
        
        
        Debug.Log("clear data from parentDynamic");
        DestroyChildAndSiblings(parentTeleports);
        
    }

    /// <summary>
    /// DestroyImmediate removes the child at once, so the next child moves to index 0; the count is
    /// taken before the loop because childCount shrinks as it runs.
    /// </summary>
    void DestroyChildAndSiblings(GameObject Child)
    {
        int loopCnt=Child.transform.childCount;
        for(int i=0;i<loopCnt;i++)
        {
            DestroyImmediate(Child.transform.GetChild(0).gameObject);
        }

    }


    /// <summary>
    /// Line formats handled: "LvlTurns n", "Size x z", "WarpCount n", "turn index x z" (the index
    /// is not read), "Bot x z outX outZ", "WallSide x z side", and "Type x z" for every other
    /// object type.
    /// </summary>
    void CreateObjFromString(string FullString)
    {
        StringData = FullString.Split(new char[] {' '});
        
        if (FullString.Length<3) return;
        typeObj = StringData[0];

        Debug.Log("typeObj "+typeObj);
        
        // Coordinates are reset for each line, so the header lines leave them at zero and no
        // object type matches those names.
        xObj = 0f; zObj = 0f;
        if (typeObj == "LvlTurns") 
            LvlTurns = int.Parse(StringData[1]);
        else if (typeObj == "Size")
        {
            mapSizeX = int.Parse(StringData[1]);
            mapSizeZ = int.Parse(StringData[2]);
            addTiles();
        }
        else if (typeObj == "WarpCount")
            WarpCount = int.Parse(StringData[1]);
        else if (typeObj == "turn")
        {
            xObj = float.Parse(StringData[2]);
            zObj = float.Parse(StringData[3]);
            TurnByTurn.Add(new Vector3(xObj,0,zObj));
        }
        else
        {
            xObj = float.Parse(StringData[1]);
            zObj = float.Parse(StringData[2]);
        }
        
        // Object types are matched against the ObjectType enum names, the same text that
        // ObjectsByTagToStr writes on export.
        if (typeObj == ObjectType.Player.ToString())
        {
            TempObject = (GameObject)Instantiate(Player, new Vector3(xObj,0,zObj), Quaternion.identity);
            TempObject.transform.parent = parentPlayer.transform;
        }
        
        if (typeObj == ObjectType.Exit.ToString())
        {
            TempObject = (GameObject)Instantiate(Exit, new Vector3(xObj,0,zObj), Quaternion.identity);
            TempObject.transform.parent = parentTeleports.transform;
            
            // Besides the exit prefab, the tile under it is marked Finish, which needs the Size
            // line to have created that tile already.
            GameController.instance.TilesMap[V3ToId(new Vector3(xObj,yObj,zObj))].TypeTile = TileType.Finish;
        }
        
        
        if (typeObj == ObjectType.Enemy1.ToString())
        {
            TempObject = (GameObject)Instantiate(Enemy1, new Vector3(xObj,0,zObj), Quaternion.identity);
            TempObject.transform.parent = parentEnimes.transform;
        }
        
        if (typeObj == ObjectType.Enemy2.ToString())
        {
            TempObject = (GameObject)Instantiate(Enemy2, new Vector3(xObj,0,zObj), Quaternion.identity);
            TempObject.transform.parent = parentEnimes.transform;
        }
        
        if (typeObj == ObjectType.EnemySwatter.ToString())
        {
            TempObject = (GameObject)Instantiate(MonsterPit, new Vector3(xObj,0,zObj), Quaternion.identity);
            TempObject.transform.parent = parentEnimes.transform;
        }


        
        if (typeObj == ObjectType.Pit1.ToString() || typeObj == ObjectType.Pit2.ToString())
        {
            TempObject = (GameObject)Instantiate(Pit, new Vector3(xObj,0,zObj), Quaternion.identity);
            TempObject.transform.parent = parentPits.transform;
        }
        
        
        if (typeObj == ObjectType.Bot.ToString())
        {
            // TeleportIn and TeleportOut are used as pairs with the same index, so TeleportOut
            // needs at least as many entries as TeleportIn.
            TempObject = (GameObject)Instantiate(TeleportIn[NumBotinok], new Vector3(xObj,0,zObj), Quaternion.identity);
            TempObject.transform.parent = parentTeleports.transform;

            xObj = float.Parse(StringData[3]);
            zObj = float.Parse(StringData[4]);
            TempObject2 = (GameObject)Instantiate(TeleportOut[NumBotinok], new Vector3(xObj,0,zObj), Quaternion.identity);
            TempObject2.transform.parent = parentTeleports.transform;
            
            NumBotinok++;
            if (NumBotinok == TeleportIn.Count)
                NumBotinok = 0;
            
            // The entry teleport's DynObjBotinok gets the exit transform, which links the pair and
            // is read back when exporting.
            DynObjBotinok DynBot = TempObject.GetComponent<DynObjBotinok>();
            DynBot.TPOut = TempObject2.transform;
            
            TempObject2.transform.rotation = Quaternion.Euler(90f,0f,0f);
            
        }
        
        
        if (typeObj == ObjectType.Gem.ToString())
        {
            TempObject = (GameObject)Instantiate(Star, new Vector3(xObj,0,zObj), Quaternion.identity);
            TempObject.transform.parent = parentGems.transform;

            // Each gem adds one to the score total passed to GC.MaxScore.
            MaxScore++;
        }
        
        if (typeObj == ObjectType.Brush.ToString())
        {
            TempObject = (GameObject)Instantiate(ColorPit, new Vector3(xObj,0,zObj), Quaternion.identity);
            TempObject.transform.parent = parentPits.transform;
            
            TempObject.transform.rotation = Quaternion.Euler(0f,90f,0f);

        }



        // Side 1 means x-0.5 and sets wall_down, 2 means x+0.5 and sets wall_top, 3 means z-0.5
        // and sets wall_right, and 4 means z+0.5 and sets wall_left. The tile flag is always set,
        // but the wall model is only placed when that position is still free and the cell is not
        // in the outer row or column.
        if (typeObj == "WallSide")
        {
            opcionalInt = int.Parse(StringData[3]);
            if (opcionalInt == 1)
            {
                Vector3 TempCoords = new Vector3(xObj-0.5f,0,zObj);
                if (!VectorInVectors(TempCoords,CoordsTemp))
                {   
                   // Example: with mapSizeX 8, "WallSide 3 2 1" places a wall at (2.5,0,2),
                   // because 3 lies between 0 and 7; a later "WallSide 2 2 2" reaches the same
                   // position, so no second model is drawn, but tile (2,2) still gets wall_top.
                   if(xObj>0 && xObj<mapSizeX - 1)
                   {
                        TempObject = (GameObject)Instantiate(Floors[1], TempCoords, Quaternion.identity);
                        TempObject.name = "Wall vert "+(xObj-0.5f).ToString()+" "+(zObj).ToString();
                        
                        CoordsTemp.Add(TempCoords);
                        

                       // Corner posts go at both ends of the new wall segment; CreateKnopka skips
                       // a post if a neighbouring wall already placed one there.
                       CreateKnopka(xObj,zObj,-0.5f,-0.5f);
                       CreateKnopka(xObj,zObj,-0.5f, 0.5f);
                       
                        
                        TempObject.transform.parent = parentWalls.transform;
                        
                        TempObject.transform.rotation = Quaternion.Euler(90f,90f,0f);

                   }
                }
                
                
                GameController.instance.TilesMap[V3ToId(new Vector3(xObj,yObj,zObj))].wall_down = true;
                
            }
            else if (opcionalInt == 2)
            {
                Vector3 TempCoords = new Vector3(xObj+0.5f,0,zObj);
                if (!VectorInVectors(TempCoords,CoordsTemp))
                {
                    if(xObj>0 && xObj<mapSizeX - 1)
                    {
                        TempObject = (GameObject)Instantiate(Floors[1], TempCoords, Quaternion.identity);
                        TempObject.name = "Wall vert "+(xObj+0.5f).ToString()+" "+(zObj).ToString();
                        
                        CoordsTemp.Add(TempCoords);
                        
                        CreateKnopka(xObj,zObj, 0.5f,-0.5f);
                        CreateKnopka(xObj,zObj, 0.5f, 0.5f);
                        
                        TempObject.transform.parent = parentWalls.transform;
                        
                        TempObject.transform.rotation = Quaternion.Euler(90f,90f,0f);

                    }
                }
                
                GameController.instance.TilesMap[V3ToId(new Vector3(xObj,yObj,zObj))].wall_top = true;
                
            }
            else if (opcionalInt == 3)
            {
                Vector3 TempCoords = new Vector3(xObj,0,zObj-0.5f);
                if (!VectorInVectors(TempCoords,CoordsTemp))
                {
                    if(zObj>0 && zObj<mapSizeZ - 1)
                    {
                        TempObject = (GameObject)Instantiate(Floors[0], TempCoords, Quaternion.identity);
                        TempObject.name = "Wall gorizont "+(xObj).ToString()+" "+(zObj-0.5f).ToString();
                        
                        CoordsTemp.Add(TempCoords);
                        

                       CreateKnopka(xObj,zObj,-0.5f,-0.5f);
                       CreateKnopka(xObj,zObj, 0.5f,-0.5f);
                       
                        
                        TempObject.transform.parent = parentWalls.transform;
                        
                        TempObject.transform.rotation = Quaternion.Euler(90f,90f,0f);
                    }
                    
                }
                
                GameController.instance.TilesMap[V3ToId(new Vector3(xObj,yObj,zObj))].wall_right = true;
                
            }
            else if (opcionalInt == 4)
            {
                Vector3 TempCoords = new Vector3(xObj,0,zObj+0.5f);
                if (!VectorInVectors(TempCoords,CoordsTemp))
                {
                    if(zObj>0 && zObj<mapSizeZ - 1)
                    {
                        TempObject = (GameObject)Instantiate(Floors[0], TempCoords, Quaternion.identity);
                        TempObject.name = "Wall gorizont "+(xObj).ToString()+" "+(zObj+0.5f).ToString();
                        
                        CoordsTemp.Add(TempCoords);
                        

                       CreateKnopka(xObj,zObj,-0.5f, 0.5f);
                       CreateKnopka(xObj,zObj, 0.5f, 0.5f);
                       
                       
                        TempObject.transform.parent = parentWalls.transform;
                        
                        TempObject.transform.rotation = Quaternion.Euler(90f,90f,0f);
                    }
                }

                // Same flag step as the other sides, with the id and position also logged.
                int TempInt = V3ToId(new Vector3(xObj,yObj,zObj));
                Debug.Log(TempInt);
                Debug.Log(new Vector3(xObj,yObj,zObj));
                GameController.instance.TilesMap[TempInt].wall_left = true;


            }
        }
    }

    void SetHighTo2d()
    {
        highToTag(MyTags.Player.ToString());
        highToTag(MyTags.Pit.ToString());
        highToTag(MyTags.Gem.ToString());
        highToTag(MyTags.Enemy.ToString());
        highToTag(MyTags.Finish.ToString());
        highToTag(MyTags.Wall.ToString());
        highToTag(MyTags.visualObj.ToString());
        
        
    }

    void highToTag(String TagName)
    {
        GameObject[] PlayerGms = GameObject.FindGameObjectsWithTag(TagName);
        foreach(GameObject gm in PlayerGms) 
        {
            // Raises objects more the smaller their x is: with mapSizeX 8, an object at x 3 goes
            // up by (8-3)/10+0.2 = 0.7. Export reads only x and z, so the lift does not change the
            // saved file.
            gm.transform.position = gm.transform.position + new Vector3(0,((mapSizeX - gm.transform.position.x)/10+0.2f),0);
        }
    }

    bool VectorInVectors(Vector3 vec, List<Vector3> VecList)
    {
        foreach (Vector3 item in VecList)
        {
            // Exact Vector3 equality; the positions compared are built from parsed coordinates
            // plus or minus 0.5, so repeated walls and posts produce matching values.
            if (item == vec) return true;
        }

        return false;
    }

    void CreateKnopka(float xObj,float zObj, float modX, float modZ)
    {
        Vector3 TempCoords = new Vector3(xObj+modX,0,zObj+modZ);
        if (!VectorInVectors(TempCoords,CoordsTemp))
        {
           // Posts share CoordsTemp with walls; posts sit half a step off on both axes and walls
           // on only one, so the two kinds never block each other.
           TempObject2 = (GameObject)Instantiate(Floors[2], TempCoords, Quaternion.identity);
           TempObject2.name = "Knopk vert "+(xObj+modX).ToString()+" "+(zObj+modZ).ToString();
           TempObject2.transform.parent = parentWalls.transform;
           TempObject2.transform.rotation = Quaternion.Euler(90f,90f,0f);
           
           CoordsTemp.Add(TempCoords);

        }
    }

    /// <summary>
    /// Writes the same text format that CreateObjFromString reads. Header values come from
    /// GameController.instance, and the turn list comes from this component's TurnByTurn.
    /// </summary>
    void ExportLevelToTxt()
    {
        string ExportFullString = "LvlTurns "+GameController.instance.TurnsMin.ToString()+"\n";
        ExportFullString += "Size "+GameController.instance.mapSizeX+" "+GameController.instance.mapSizeZ+"\n";
        ExportFullString += "WarpCount "+GameController.instance.WarpCount+"\n";

        
        i=0;
        foreach (Vector3 item in TurnByTurn)
        {
            ExportFullString += "turn "+i.ToString()+" "+item.x+" "+item.z+"\n";
            i+=1;
        }
        
        // Each tile-tagged object writes one WallSide line per wall flag it has set, using the
        // same side numbers that the import maps back to those flags.
        GameObject[] WallsPieces = GameObject.FindGameObjectsWithTag("tile");
        TileLogic TempTile;
        float xObj, zObj;
        foreach (GameObject item in WallsPieces)
        {
            TempTile = item.GetComponent<TileLogic>();

            xObj = TempTile.transform.position.x;
            zObj = TempTile.transform.position.z;
            
            if (TempTile.wall_top)
            {
                ExportFullString += "WallSide "+xObj+" "+zObj+" "+2+"\n";
            }
            if (TempTile.wall_left)
            {
                ExportFullString += "WallSide "+xObj+" "+zObj+" "+4+"\n";
            }
            if (TempTile.wall_down)
            {
                ExportFullString += "WallSide "+xObj+" "+zObj+" "+1+"\n";
            }
            if (TempTile.wall_right)
            {
                ExportFullString += "WallSide "+xObj+" "+zObj+" "+3+"\n";
            }
        }


        // Objects are written tag by tag in this order; on import, order only matters for the Size
        // line, which the header already puts first.
        ExportFullString += ObjectsByTagToStr(MyTags.Enemy.ToString());
        ExportFullString += ObjectsByTagToStr(MyTags.Player.ToString());
        ExportFullString += ObjectsByTagToStr(MyTags.Pit.ToString());
        ExportFullString += ObjectsByTagToStr(MyTags.Gem.ToString());
        ExportFullString += ObjectsByTagToStr(MyTags.Finish.ToString());

        // The file is named after the level's UnicNameLevel and saved in the LevelDataFrom folder
        // under the project's Assets path, replacing any file with that name.
        File.WriteAllText(Application.dataPath + "/LevelDataFrom/"+GameController.instance.UnicNameLevel+".txt",ExportFullString);

    }

    /// <summary>
    /// Every object found under the tag is expected to carry DynObjBasic; its TypeObject name
    /// becomes the first word of the line.
    /// </summary>
    string ObjectsByTagToStr(string tag_name)
    {
        string ExportFullString = string.Empty;
        GameObject[] ArrObject = GameObject.FindGameObjectsWithTag(tag_name);
        foreach (GameObject item in ArrObject)
        {
            DynObjBasic BasicObj = item.GetComponent<DynObjBasic>();
            // Teleport entries add their exit position as two more fields, matching the five-field
            // Bot line the import expects.
            if (BasicObj.TypeObject == ObjectType.Bot)
            {
                Transform TPOut = item.GetComponent<DynObjBotinok>().TPOut;
                ExportFullString +=  BasicObj.TypeObject.ToString() +" "+BasicObj.transform.position.x+" "+BasicObj.transform.position.z+" "
                    +TPOut.position.x+" "+TPOut.position.z+"\n";
            }
            else
            {
                ExportFullString +=  BasicObj.TypeObject.ToString() +" "+BasicObj.transform.position.x+" "+BasicObj.transform.position.z+"\n";
            }


        }

        return ExportFullString;
    }
}
