/*
 * Declares the game's shared enumerations for events, global int, float and string values, panels,
 * scenes, sounds, tiles and commands. A member without an explicit value takes the previous value
 * plus one, starting from zero.
 */
using System;


public enum AStatus
{
	none = 0,
	Board,
	Achiv,
}

public enum BetaVote
{
	none = 0,
	Dificult,
	Interest,
}



public enum ColorType
{
	None = 0,
	Red,
	Purpure
}

public enum Events
{
    Button = 0,
    Die,
    Win,
    SceneRun,
    ChangePanel,
    Undo,
    Idea,
    Star,
    Tap,
    Vote,
	AppRun,
	UnlockStage,
	LoseChallange,
	Buy,
	NotBuy
}

public enum GLStats
{
    Menu = 0,
    Game,
}

public enum GameStatuses
{
    None,
    Win,
    Die,
    ChallangeLose,
}

public enum GlobalFloats
{
    MusicVolume,
    SoundVolume,
    GameSpeed
}

/// <summary>
/// Runs from SelectLevel at 0 to Challange10 at 28, so inserting a member anywhere but the end
/// shifts every later value.
/// </summary>
public enum GlobalInts
{
	SelectLevel = 0,
	SelectChapter,
	IdeaCount,
	CountDies,
	CountWins,
	CountUndos,
	CountStars,
	CountTaps,
	CountRuns,
	StartLangSet,
	TimeLastDayPrize,
	Coins,
	TutorStage,
	NumChallangeLevel,
	CountRestarts,
	ChallangeScore,
	ItsProVersion,
	Version,
	IsGooglePlayServices,
	FirstChap,
	SeconndChap,
	ThirdChap,
	GoldenFirstChap,
	GoldenSeconndChap,
	GoldenThirdChap,
	HelpMe,
	Challange3,
	Challange7,
	Challange10
}

public enum GlobalStrings
{
    UserId = 0,
    Language,
}

public enum GoType
{
    walk,
    warp,
    none,
    punch,
}

/// <summary>
/// Members fall into numbered blocks: the menu block ends with Challanges at 13, the game block
/// runs 20 to 27, tutorials take 31 and 32, and the last block runs 97 to 100.
/// </summary>
public enum PanelsList
{
	None = 0,
    MainP = 1,
    OptionP,
    ChapterSelectP,
    Chapter1,
    LoadingLevelP,
	DebugPanel,
    Chapter2, 
    Chapter3, 
    Chapter4,
    Chapter5, 
	Chapter6,
	Chapter7,
	Challanges,

    /// <summary>
    /// Seven more menu members before this one would give two members the value 20.
    /// </summary>
    GameMainP = 20,
    GameWinP,
    GameDieP,
    GamePopUpP,
	ChallangeLose,

	ChallangeWin,
	ChallangeDie,
	Achievements,

	TutorPanel1 = 31,
	TutorPanel2,
    
    HelpPanel = 97,
    NewLevelsComingSoon,
    LoadOBBPanel,
    BetaTestPanel
}

public enum PanelsListPOPUP
{
	None = 0,
	Option,
	DailyPrize,
	BuyPro,
	WinHud,
	Debug,
	UnlockChapter,
	CoinsNeed,
	BadAnswer,
	Help,
	HelpSend
}

public enum PhaseTurn
{
    Start,
    Move,
    Animation,
    ExecAnimation,
}

public enum PitDistance
{
    Tiles3 = 3,
    Tiles2 = 2,
    Tiles1 = 1,
}

public enum PlayerStatusAnimation
{
    fly = 0,
    sit,
    sit_sad,
    walk,
	none
}

public enum PlayerType
{
    Player,
    Enemy,
    Other,
}

public enum Scenes
{
    none = 0,
    game,
    menu,
	Challange
}

public enum SoundList
{
    None,
    Tap,
	MenuMusic,
	GameMusic,
    Lose,
    Win,
	Unlock,
	Swatter,
	Flower,
	CollectStar,
	Fight,
	BotinokPunch
}

/// <summary>
/// Each member is a distinct power of two, so each occupies its own bit.
/// </summary>
public enum TileType
{
	Normal = 1,
	Wall = 2,
	Pit = 4,
	Finish = 8,
}

public enum TypeButtons
{
	None = 0,
	Access,
	Erase,
	AddIdea,
	Pro
}

/// <summary>
/// Numbering starts at 1, so the default value 0 matches no named member.
/// </summary>
public enum TypeCommand
{
	Movie = 1,
	PlayAnim = 2,
	Hide = 3,
	PlayEffect = 4,
}

public enum TypeNode
{
	/// <summary>
	/// Пустая нода
	/// </summary>
	None = 0,
	
	Type1 = 1,
    Any = 10,
	
}

public enum typeDamage
{
	basic = 0,
	enemyflower
}
