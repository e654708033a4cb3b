/*
 * Runs a turn-based level through a single shared controller that indexes tiles by grid id, lists
 * the moving objects, and drives each side's turn through a chain of phases. StarTurn counts and
 * starts the objects of the side to move. Each completion reported through CallBackToEndPhase is
 * checked by CheckEndPhase, which moves Start to Move to Animation to ExecAnimation and back to
 * Move. When no object of that side has turn points left, EndOfTurn hands play to the other side.
 * At the start of every player turn the objects, stars and outcome are saved under the turn
 * number, and undo and hint replay load those snapshots.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour
	{
		#region Singelton realisation
			private static GameController s_Instance = null;
	
			/// <summary>
			/// Returns the stored controller, searching the scene first and creating a new
			/// GameObject with the component if none is found, then calls Init on it.
			/// </summary>
			public static GameController instance
			{
				get
				{
					if (s_Instance == null) {
						Debug.Log("GameController null");
						s_Instance = FindObjectOfType(typeof(GameController)) as GameController;
				
						if (s_Instance == null)
						{
							Debug.Log("GameController null2"); 

							GameObject obj = new GameObject("GameController");
   							s_Instance = obj.AddComponent(typeof(GameController)) as GameController;

							Debug.Log("Could not locate an GameController object. GameController was Generated Automaticly.");
						}
						if (s_Instance == null)
						{
							Debug.LogError("Problem during the creation of " + typeof(GameController).ToString());
						}
						s_Instance.Init();
					}
					return s_Instance;
				}
			}
		
			/// <summary>
			/// A scene instance that wakes before the getter is used registers itself and
			/// initialises; if one is already stored, nothing changes.
			/// </summary>
			void Awake()
			{
				if (s_Instance == null)
				{
					s_Instance = this;
					s_Instance.Init();
				}

			}
	
			/// <summary>
			/// After quit the stored reference is empty, so the getter searches again.
			/// </summary>
			void OnApplicationQuit()
			{
				s_Instance = null;
			}
		#endregion

		
		/// <summary>
		/// Raised by SetStars with the new total whenever there are subscribers.
		/// </summary>
		public delegate void onStarsHandler(int StarsCollect);
		public static event onStarsHandler onStars;


		/// <summary>
		/// Raised by SetUndoCount with the remaining undo count whenever there are subscribers.
		/// </summary>
		public delegate void onUndoHandler(int UndoCount);
		public static event onUndoHandler onUndo;

		//=========================================================
		public int Chapter;
		public int Level; 
		/// <summary>
		/// Counts player turns only; it is the key for every saved snapshot and the index into the
		/// hint list TBT.
		/// </summary>
		public int Turn=0; 
		public int Stars=0;

		public int TurnsMin;
		public int MaxScore=0;

		public int UndoCount=0;
		public int WarpCount=0;
		public int IdeaCount=0;


		/// <summary>
		/// Set once a paid hint replay has begun; Init clears it.
		/// </summary>
		public bool ideaActive=false;
	

		/// <summary>
		/// Star total saved at the start of each player turn, keyed by Turn and restored by
		/// LoadState.
		/// </summary>
		Dictionary<int, int> SaveScore = new Dictionary<int, int>();
		
		

		public string UnicNameLevel;
	
		public int mapSizeX;
		public int mapSizeZ;
		/// <summary>
		/// Any value other than None stops the phase cycle in CheckEndPhase.
		/// </summary>
		public GameStatuses WinStatus=GameStatuses.None;


		public bool isChallange=false;//для отслеживания что режим испытание					

		GameObject Player=null;//ссылка на игрока
		DynObjPlayer PlayerC=null;//ссылка на скрипт игрока
		public bool AdsBool=true;
		public bool isPaused;
	
	
		/// <summary>
		/// Latch read by SetStatusGame; LoadState sets it again from the restored outcome.
		/// </summary>
		bool uses=false;//использовались ли вживую модификаторы

		WinHudController winScript=null;//ссылка на скрипт окна победы
		DieHudController dieScript=null;//ссылка на скрипт окна окончания игры
		
		public GameObject[] AllEnemys;
		public GameObject[] GemObjs;
		public GameObject[] PitsObjs;

		public Dictionary<int, TileType> MapDict = new Dictionary<int, TileType>(); 
		/// <summary>
		/// Keyed by each tile's idTile, which has to equal Vector3ToId of the tile's position for
		/// lookups by position to find it.
		/// </summary>
		public Dictionary<int, TileLogic> TilesMap = new Dictionary<int, TileLogic>();//всё состояние поля

			//Record all
		Dictionary<int, GameStatuses> GameStateHistory = new Dictionary<int,GameStatuses>();
		
		//=========================================================
		//=========================================================

		public List<DynObjBasic> DOBList = new List<DynObjBasic>();
		/// <summary>
		/// Hint positions indexed by Turn and read by GetIdeaCoords.
		/// </summary>
		public List<Vector3> TBT;

		private int i;
		private int j;
		
		/// <summary>
		/// Resets turn, outcome and hint state, reads the stored hint count and rebuilds TilesMap
		/// from the scene; it does not touch the uses latch or the snapshot dictionaries.
		/// </summary>
		public virtual void Init()
		{
			Turn=0;
			WinStatus=GameStatuses.None;
						
			ideaActive=false;
			IdeaCount = OptionController.instance.getPref(GlobalInts.IdeaCount,0);

			LoadMap();
			Debug.Log("count elements in map"+TilesMap.Count);
		}
		
		void Start()
		{
			MyAdsManager.instance.Init();
			SetStars(0);
			// The pro version gets 10 undos and others get 5; the set methods raise their events
			// so listeners receive the starting values.
			if (OptionController.instance.getPref(GlobalInts.ItsProVersion,0)==1)
				SetUndoCount(10);
			else
				SetUndoCount(5);

			Player = GameObject.FindWithTag("Player");
			PlayerC = Player.GetComponent<DynObjPlayer>();
			
			AllEnemys = GameObject.FindGameObjectsWithTag("Enemy");			
			GemObjs = GameObject.FindGameObjectsWithTag("Gem");
			PitsObjs = GameObject.FindGameObjectsWithTag("Pit");
			
			// The player comes first in DOBList, followed by enemies, gems and pits; each tagged
			// object needs a DynObjBasic component for the saves and turn counts.
			DOBList.Add(Player.GetComponent<DynObjBasic>());
			foreach(GameObject GO in AllEnemys)
				DOBList.Add(GO.GetComponent<DynObjBasic>());
			foreach(GameObject GO in GemObjs)
				DOBList.Add(GO.GetComponent<DynObjBasic>());
			foreach(GameObject GO in PitsObjs)
				DOBList.Add(GO.GetComponent<DynObjBasic>());
			
		
			
			// With Turn at 0 and the player side to move, StarTurn raises Turn to 1 and saves the
			// level start as snapshot 1, which hint replay later returns to.
			StarTurn();



			//win-tutor для теста
			if (OptionController.instance.getPref(GlobalInts.TutorStage)==0 && Level==1 && Chapter==1)
				PanelManager.instance.ActivatePanel(PanelsList.TutorPanel1);

		}
		
		void LoadMap()
		{
			// Tiles are found by tag, so when two tiles share an idTile only the later one stays
			// in the map.
			GameObject[] Tiles = GameObject.FindGameObjectsWithTag("tile");
			foreach (GameObject oneTile in Tiles) 
			{
				TileLogic tile = oneTile.GetComponent<TileLogic>();
				TilesMap[tile.idTile] = tile;
			}
		}
	
		void  SetUndoCount(int var) 
		{
			UndoCount = var;

			if (onUndo != null){
				onUndo(UndoCount);
			}
		}
		
		void  SetStars(int CountStars) 
		{
			Stars= CountStars;
			
			if (onStars != null){
				onStars(Stars);
			}
		}
		
		

		
		
		//--------------------------------------------------
		
		public void PauseGame(bool state) 
		{//функция установки паузы
			// A timeScale of 0 stops scaled time, so WaitForSeconds and time-driven motion stall
			// until the game is unpaused.
			isPaused=state;
			if (isPaused)
				Time.timeScale=0;
			else	
				Time.timeScale=1;
		}

		
		
		
		//--------------------------------------------------
		////Add tiles handler
		
		
		
		public int Vector3ToId(Vector3 Coords)
		{
			int res=0;
			int NowX, NowZ;
			// Rounds to the nearest cell and numbers cells row by row: with mapSizeZ 8, position
			// (2.4, 0, 5.6) gives x 2, z 6 and id 2*8+6 = 22. Cells outside 0..mapSizeX-1 or
			// 0..mapSizeZ-1 give -1.
			NowX = Mathf.RoundToInt(Coords.x);
			NowZ = Mathf.RoundToInt(Coords.z);
			if (NowX<0 || NowZ<0 || NowX>=mapSizeX || NowZ>=mapSizeZ)
				return -1;	
			res = NowX * mapSizeZ + NowZ;
			return res;
		}

		public TileType PropById(Vector3 Vec)
		{
			int NeedId =Vector3ToId(Vec);
			// Dictionary indexing throws KeyNotFoundException when the id, -1 included, has no
			// tile.
			return TilesMap[NeedId].TypeTile;
		}

		public TileLogic TileByVec(Vector3 Vec)
		{
			int NeedId =Vector3ToId(Vec);
			return TilesMap[NeedId];
		}



//User Interactive part-------------------------------
		IEnumerator WaitScreen(float TimeW, GameStatuses newState)
		{
			yield return new WaitForSeconds(TimeW);
			 Dictionary<string,string> dop_param = new Dictionary<string, string>();

			// The outcome shown comes from WinStatus, not from the newState argument.
			switch (WinStatus)
			{
			case GameStatuses.Win: 
				AudioController.Play(SoundList.Win.ToString());
				if (isChallange){
						PanelManager.instance.ActivatePanel(PanelsList.ChallangeWin);
				
				}
				else{
						PanelManager.instance.ActivatePanel(PanelsList.GameWinP);
				}
			
					dop_param["time_in_level"] = Time.timeSinceLevelLoad.ToString();
					dop_param["stars"] = Stars.ToString();
					LevelEventLog(Events.Win, dop_param);
				

				break;
			case GameStatuses.Die: 
				AudioController.Play(SoundList.Lose.ToString());
				if (isChallange){
					PanelManager.instance.ActivatePanel(PanelsList.ChallangeDie);	
				// Only the challenge branch of a loss adds the level name as name_challange.
				dop_param["name_challange"] = UnicNameLevel;
				}
				else{
						PanelManager.instance.ActivatePanel(PanelsList.GameDieP);
				}
					dop_param["time_in_level"] = Time.timeSinceLevelLoad.ToString();

					LevelEventLog(Events.Die, dop_param);
				break;

			case GameStatuses.ChallangeLose: 
				AudioController.Play(SoundList.Lose.ToString());
				PanelManager.instance.ActivatePanel(PanelsList.ChallangeLose);
					dop_param["time_in_level"] = Time.timeSinceLevelLoad.ToString();
					dop_param["name_challange"] = UnicNameLevel;

					LevelEventLog(Events.LoseChallange, dop_param);
				break;
			}
		}
		
		
		public void  SetStatusGame(GameStatuses newState) 
		{
			// Latches on the first outcome. Every later win or lose call is ignored until the
			// controller is recreated or LoadState brings back a turn with no outcome.
			if (!uses){
				uses = true;
				WinStatus = newState;
				if (WinStatus==GameStatuses.Win){
					MyEtceteraManager.instance.rateWindow();
				}

				// The sound, result panel and analytics come from WaitScreen after its wait, which
				// is zero seconds here.
				StartCoroutine(WaitScreen(0f,newState));				
			}
		}
		
		
		
		public void TryUndo()
		{
			// Turn must exceed 1 because LoadState reads the snapshot for Turn-1 and the first
			// snapshot is turn 1; undo is accepted only during the player's own turn.
			if (UndoCount>0 && Turn>1 && PlayerMove==PlayerType.Player)
			{
				SetUndoCount(UndoCount-1);				
				// Worked case: Turn 3 becomes 2, snapshot 2 is restored, Turn drops to 1, and
				// StarTurn raises it back to 2 and saves snapshot 2 again, so exactly one player
				// turn is undone.
				LoadState();

				this.LevelEventLog(Events.Undo);
			}
		}
		public bool TryIdea()
		{
			
			// The hint costs 350 coins. With fewer coins the BuyPro popup opens and nothing
			// changes. While the enemy side is still moving it does nothing; after an outcome
			// the replay starts on the player's side.
			if (PlayerMove!=PlayerType.Player && WinStatus==GameStatuses.None) return false;
			if (OptionController.instance.getPref(GlobalInts.Coins,0)<350){
				PanelManager.instance.ManagePOPUPPanel(PanelsListPOPUP.BuyPro,true);
				return false;
			}else{
			
				AchievementController.instance.RegisterAch(GlobalInts.HelpMe);
			OptionController.instance.addPref(GlobalInts.Coins,-350); 

				ideaActive = true;
				// Forcing the player side and Turn 2 makes LoadState restore snapshot 1, the level
				// start. StarTurn then resumes at turn 1, so hints are read from TBT[1] onward.
				PlayerMove=PlayerType.Player;
				Turn=2;
				LoadState();
				Debug.Log("ReDrawDots by TryIdea");
				PlayerC.ReDrawDots();
				this.LevelEventLog(Events.Idea);
				return true;
			}
		}
		
		public Vector3 GetIdeaCoords()
		{
			// Returns the hint for the current turn; past the end of TBT the fixed vector (100,
			// -1, 0) comes back instead.
			if (Turn<TBT.Count)
				return TBT[Turn];
			return new Vector3(100,-1,0);
		}


		//--------------------------------------------------------------
		//Save and Load game state part-------------------------------
		private void SaveState()
		{
			// Each object stores its own state under Turn, and stars and outcome use the same key,
			// overwriting any earlier save for that turn.
			foreach(DynObjBasic DOB in DOBList)
				DOB.SaveState(Turn);	
			
			
			SaveScore[Turn] = Stars;
			GameStateHistory[Turn] = WinStatus;
		}
		
		private void LoadState()
		{
			// Steps back twice around the restore because StarTurn adds one again for the player
			// side.
			Turn--;
			WinStatus = GameStateHistory[Turn];
			// Re-arms SetStatusGame when the restored turn had no outcome.
			uses = WinStatus != GameStatuses.None;
			
			SetStars(SaveScore[Turn]);
									
			foreach(DynObjBasic DOB in DOBList)
				DOB.LoadState(Turn);	

			Turn--;		
			StarTurn();
					
		}
		
		
		//--------------------------------------------------------------
		// Game Logic-------------------------------------
		
		enum PhaseTurn {Start, Move, Animation, ExecAnimation};
		
		/// <summary>
		/// ObjectCountInPhase is how many completions the current phase waits for;
		/// ObjectCountEndPhase counts the completions received through CallBackToEndPhase.
		/// </summary>
		private int ObjectCountInPhase;
		private int ObjectCountEndPhase;
		private PhaseTurn CurPhaseTurn; 
	
		
		public PlayerType PlayerMove=PlayerType.Player;

		public int DebugId=0;

		void StarTurn()
		{
			// Only player turns advance Turn and save state, so one Turn number covers a player
			// move and the enemy move after it.
			if (PlayerMove==PlayerType.Player)
			{
				Turn++;
				SaveState();
			}
			

			Debug.Log("=====Start new turn for===== " + PlayerMove);

			ObjectCountInPhase = 0;
			ObjectCountEndPhase = 0;
			CurPhaseTurn = PhaseTurn.Start;
			
			
			
			foreach(DynObjBasic DOB in DOBList)
			{
				if (DOB.PlayerType == PlayerMove)
					ObjectCountInPhase ++;
			}

			// With no objects on this side, both counts are 0 and CheckEndPhase goes straight to
			// the move phase.
			if (ObjectCountInPhase == 0)
				CheckEndPhase();
			else
			{
				foreach(DynObjBasic DOB in DOBList)
				{
					if (DOB.PlayerType == PlayerMove)
						DOB.StartTurn();
				}
			}
			
		}
		
		void EndOfTurn()
		{	
			Debug.Log("End turn for "+PlayerMove);
			if (PlayerMove==PlayerType.Player)
				PlayerMove = PlayerType.Enemy;
			else
				PlayerMove = PlayerType.Player;
			
			StarTurn();
		}

				
		
		//--------------------------------------------------------------
		void StartMovePhase()
		{
			Debug.Log("===== StartMovePhase for " +PlayerMove);
			ObjectCountInPhase = 0;
			CurPhaseTurn = PhaseTurn.Move;			
			foreach(DynObjBasic DOB in DOBList)
			{			
				// Objects with no turn points left are skipped; when none remain, the side's turn
				// ends.
				if (DOB.PlayerType == PlayerMove && DOB.TurnPointLeft >0)
					ObjectCountInPhase ++;
			}


			if (ObjectCountInPhase == 0)
				EndOfTurn();
			else
			{
				foreach(DynObjBasic DOB in DOBList)
				{
					if (DOB.PlayerType == PlayerMove  && DOB.TurnPointLeft >0)
						DOB.StartMove();
				}
			}
			
		}
		
				
		void StartAnimationPhase()
		{
			
			ObjectCountInPhase = 0;
			CurPhaseTurn = PhaseTurn.Animation;	
		
			// Tiles are cleared before LogicToDo is asked, and LogicToDo is asked again in the
			// starting loop, so both answers have to agree for the counts to match.
			foreach(KeyValuePair<int, TileLogic> pair in TilesMap)
				pair.Value.clearFromDel();

			foreach(KeyValuePair<int, TileLogic> pair in TilesMap)
				if (pair.Value.LogicToDo())
					ObjectCountInPhase ++;

			if (ObjectCountInPhase == 0)
				CheckEndPhase();
			else{
				foreach(KeyValuePair<int, TileLogic> pair in TilesMap)
					if (pair.Value.LogicToDo()){
						pair.Value.RunAnimation();
					}
			}
			



		}

		void StartExecPhase()
		{
			
			ObjectCountInPhase = 0;
			CurPhaseTurn = PhaseTurn.ExecAnimation;			
			
			foreach(KeyValuePair<int, TileLogic> pair in TilesMap)
				pair.Value.clearFromDel();
			
			foreach(KeyValuePair<int, TileLogic> pair in TilesMap)
				if (pair.Value.LogicToDo())
					ObjectCountInPhase +=pair.Value.countObj;

			if (ObjectCountInPhase == 0)
				CheckEndPhase();
			else
			{
				foreach(KeyValuePair<int, TileLogic> pair in TilesMap)
					if (pair.Value.LogicToDo())
						pair.Value.ExecuteAnimation();
			}
			
			
		}



		public void  CallBackToEndPhase() 
		{
			// Each finished object or tile reports here, and the phase advances only when the
			// count equals the number started.
			ObjectCountEndPhase++;
			CheckEndPhase();
		}
		
		void CheckEndPhase()
		{
			if (ObjectCountEndPhase == ObjectCountInPhase)
			{

				// Once an outcome is set the cycle stops here, no further phase starts, and the
				// end count is left as it is.
				if (WinStatus != GameStatuses.None)
					return;
				ObjectCountEndPhase = 0;
					
				// After execution the move phase repeats, so a side keeps moving while any of its
				// objects has turn points.
				if (CurPhaseTurn== PhaseTurn.Start)
					StartMovePhase();
				else if (CurPhaseTurn== PhaseTurn.Move)
					StartAnimationPhase();
				else if (CurPhaseTurn== PhaseTurn.Animation)
					StartExecPhase();
				else if (CurPhaseTurn== PhaseTurn.ExecAnimation)
					StartMovePhase();
			}
		}


		//----------------------------------------------
		public TileLogic MoveMoverController(Vector3 VecTo, int idFrom, GameObject GO, GoType TypeGo)
		{
			// Passes a move time of zero.
			return MoveMoverController(VecTo, idFrom, GO, TypeGo, 0f);
        }
		

		public TileLogic MoveMoverController(Vector3 VecTo, int idFrom, GameObject GO, GoType TypeGo, float timeMove)
		{
			int NewIdFrom;
			NewIdFrom = Vector3ToId(VecTo);
			// Staying in the same cell returns that tile without removing or re-adding the object.
			if (idFrom == NewIdFrom)
				return TilesMap[NewIdFrom];
			
						
			// Removes the object from the old tile before adding it to the new one; both ids must
			// be keys in TilesMap.
			TilesMap[idFrom].delElem(GO);
			TilesMap[NewIdFrom].addElem(GO, TypeGo, timeMove);
			return TilesMap[NewIdFrom]; 
		}
		
	
		
		//----
		public void RemoveSelfFromTile(int idFrom, GameObject GO)
		{
			TilesMap[idFrom].delElem(GO);
		}
		
		
		/// <summary>
		/// Функция для указания ТПО, что он конец опр телепорта для нормального расчитывания очерёдности сдвижений
		/// </summary>
		/// <param name="Vec">Vec - где записать инфу</param>
		/// <param name="VecTpIn">VecTpIn - вход соотв телепорта</param>
		public void TileIsPitExit(Vector3 Vec, Vector3 VecTpIn)
		{
			// Marks the tile at Vec as an exit and records the entrance tile's grid id.
			TilesMap[Vector3ToId(Vec)].isTPexit = true;
			TilesMap[Vector3ToId(Vec)].idTPin = Vector3ToId(VecTpIn);
		}	

		/// <summary>
		/// функция уведомления о выполнении полной логики на выходе из тп
		/// </summary>
		/// <param name="Vec">Vec - координата ТПВ</param>
		public void TileLogicIsDone(Vector3 Vec)
		{
			TilesMap[Vector3ToId(Vec)].allLogicInTPInDone = true;
		}

		/// <summary>
		/// Функция для корректного перевода координат в новую систему координат с учётом высоты ландшафта
		/// </summary>
		/// <param name="oldVec">Старые координаты</param>
		/// <returns>Новые координаты</returns>
		public Vector3 addRelativeHight(Vector3 oldVec)
		{
			// Height falls as x grows: with mapSizeX 10 and x 4, y = (10-4)/10 + 0.2 = 0.8, while
			// x and z pass through unchanged.
			return new Vector3(oldVec.x,(this.mapSizeX - oldVec.x)/10+0.2f, oldVec.z);
		}
		
		
		public void CollectStar()
        {
			// The assignment and SetStars both set Stars, so the total rises by one and onStars
			// fires with the new value.
			this.SetStars(Stars=Stars+1);
			
			LevelEventLog(Events.Star);
		}
		
		#region Статистика
			public void LevelEventLog(Events EName)
			{
				
				// Base parameters are level and chapter; the event is sent under its enum name.
				Dictionary<string,string> parameters = new Dictionary<string, string>();
				parameters["level"] = this.Level.ToString();
				parameters["chapter"] = this.Chapter.ToString();
				
				MyFlurryManager.instance.logEvent(EName.ToString(), parameters);
				
				toAchivments(EName);
			}
		
		
			public void LevelEventLog(Events EName,Dictionary<string, string> dopParams)
			{		
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters["level"] = this.Level.ToString();
				parameters["chapter"] = this.Chapter.ToString();
				parameters["uName"] = this.UnicNameLevel;
				// Extra parameters are copied last, so a key such as level in dopParams replaces
				// the base value.
				foreach (KeyValuePair<string, string> pair in dopParams)
					parameters[pair.Key] = pair.Value;
				
				MyFlurryManager.instance.logEvent(EName.ToString(), parameters);
				toAchivments(EName);
			}
		#endregion			
		
		public void toAchivments(Events EName)
		{
			// Every logged level event is also passed on as an achievement event.
			AchievementController.instance.RegisterAch(EName);
		}
		
	}
