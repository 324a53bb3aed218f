/*
 * Declares structs that hold public fields only, plus enums and one delegate type; none of them
 * has methods, so all behaviour lives in the code that fills or reads them. ASS_GAME_TYPE gives
 * each kind of record a numeric code, and the CMD_ structs hold that record's fields. The array
 * fields carry MyType attributes with counts. Several struct names repeat ones declared in
 * Game_40000110, and inside Game_Fish these names resolve to the local declarations.
 */
using Game_40000110;
using DaltaRia;
using LitJson;
using UnityEngine;

namespace Game_Fish
{
	/// <summary>
	/// A three-field record of fish id, kind and score, with no bullet or chair field.
	/// </summary>
	public struct HitSubFishItem
	{
		public uint dwFishID;

		public byte btFishKind;

		public int iFishScore;
	}

	/// <summary>
	/// SUB_S_ members sit at 0x20000000 plus a small offset and SUB_C_ members at 0x10000000 plus
	/// one. For example, SUB_S_USER_SHOOT is 536870913, or 0x20000001, and SUB_C_USER_SHOOT is
	/// 268435457, or 0x10000001. SUB_S_GAME_SCENE = 2 is the only value outside both ranges.
	/// </summary>
	public enum ASS_GAME_TYPE : int
	{
		SUB_S_GAME_SCENE = 2,
		SUB_S_CONFIG_INFO = 536870918,
		SUB_S_CHANGE_SCENE = 536870919,
		SUB_S_MONEY_NOTIFY = 536870917,
		SUB_S_TRACE_POINT = 536870920,
		SUB_C_USER_SHOOT = 268435457,
		SUB_S_USER_SHOOT = 536870913,
		SUB_C_HIT_FISH = 268435458,
		SUB_S_HIT_FISH = 536870914,
		SUB_S_SPECIAL_TRACE1 = 536870922,
		SUB_S_SPECIAL_TRACE2 = 536870923,
		SUB_S_CANNON_EN_ZL = 536870924,
		SUB_C_LOCK_FISH = 268435465,
		SUB_S_LOCK_FISH_NOTIFY = 536870921,
		SUB_C_GET_CAPTURE_INFO = 268435459,
		SUB_S_FISH_CAPTURED_COUNT = 536870915, // 0x20000003
		SUB_S_ROBOT_SHOOT = 536870931,
		SUB_C_ROBOT_HIT_FISH = 268435476
	}

	/// <summary>
	/// Pairs a bullet, identified by a ushort and so limited to ids 0 to 65535, with a fish
	/// identified by a uint and a short x/y position.
	/// </summary>
	public struct CMD_C_HitFish
	{
		public ushort dwBulletID;

		public uint dwFishID;

		public short nCaptureNetX;

		public short nCaptureNetY;
	}

	public struct CMD_C_LockFish
	{
		public uint dwFishID;

		public byte btLock;
	}

	/// <summary>
	/// Holds the same fields as CMD_C_HitFish plus a leading robot chair byte; it is internal, so
	/// it is visible only inside this assembly.
	/// </summary>
	internal struct CMD_C_RobotHitFishFromUser
	{
		public byte btRobotChairID;

		public ushort dwBulletID;

		public uint dwFishID;

		public short nCaptureNetX;

		public short nCaptureNetY;
	}

	public struct CMD_C_UserShoot
	{
		public ushort dwBulletID;

		public short fAngle;

		public byte byCannonLevelIndex;
	}

	public struct CMD_S_CONFIG_INFO
	{
		public short nCannonLevelValSize;

		[MyType(10)]
		public int[] nCannonLevelValList;

		[MyType(10)]
		public short[] nCannonShowNumList;

		public int nBulletCountInSereen;

		/// <summary>
		/// Each entry is a tagFishBaseCfgItem: a kind byte plus shorts for base multiple, width and
		/// height.
		/// </summary>
		[MyType(31)]
		public tagFishBaseCfgItem[] fishTypeBaseMul;

		public byte btFixTimes;

		public short iClientNotOperateTipTimes;

		public short iClientExitTimes;

		public int iClientLessMoneyTip;
	}

	public struct CMD_S_CannonEnergyAndZhongli
	{
		public byte wChairID;

		public byte btFlag;
	}

	public struct CMD_S_ChangeScene
	{
		public byte CureSeaSceneKind;

		public byte bLToR;

		/// <summary>
		/// Kept as raw bytes rather than a string, so a reader must convert any text it holds.
		/// </summary>
		[MyType(30)]
		public byte[] szTraceFile;

		public int szFileVersion;
	}

	public struct CMD_S_CptrFishInfo
	{
		public int iWinMoney;

		public int iListCount;
	}

	public struct CMD_S_CptrFishItem
	{
		public byte btFishKind;

		public uint wFishCount;
	}

	public struct CMD_S_FishSpecialTrace1
	{
		public byte btFishKind;

		public uint dwStartFishID;

		public short nFishCount;

		public short nFishDistance;

		public short nInitCount;
	}

	public struct CMD_S_FishSpecialTrace2
	{
		public uint dwFishID;

		public byte btFishKind;

		public uint dwStartFishID;

		public short nFishCountEveryCircle;

		public byte btTotalCircleCount;

		public uint dwRedFishID;

		public short nCenterPX;

		public short nCenterPY;

		public short nSpead;
	}

	public struct CMD_S_FishTrace
	{
		public byte btFishKind;

		public byte FishKindGroup1;

		public byte FishKindGroup2;

		public uint dwFishID;

		public short nInitCount;
	}

	public struct CMD_S_GameScene
	{
		public byte btCureSeaSceneKind;

		public byte btStatus;
	}

	/// <summary>
	/// Differs from Game_40000110.CMD_S_HitFish, which also has FishKindGroup3 and FishKindGroup4.
	/// Code inside Game_Fish gets this two-group version, because C# searches the enclosing
	/// namespace before namespaces imported with using.
	/// </summary>
	public struct CMD_S_HitFish
	{
		public byte wChairID;

		public ushort dwBulletID;

		public uint dwFishID;

		public byte btFishKind;

		public byte FishKindGroup1;

		public byte FishKindGroup2;

		public int iFishScore;

		public short nCaptureNetX;

		public short nCaptureNetY;

		public byte byCannonLevelIndex;

		public short nFloatFishCount;
	}

	public struct CMD_S_LockFish
	{
		public byte wChairID;

		public uint dwFishID;

		public byte btLock;
	}

	public struct CMD_S_MONEY_NOTIFY
	{
		public byte wChairID;

		public int iMoney;
	}

	/// <summary>
	/// Matches the Game_40000110 struct of the same name field for field, yet it is a separate
	/// type, so a value of one cannot be assigned to the other without copying each field.
	/// </summary>
	internal struct CMD_S_RobotShoot
	{
		public byte btRobotChairID;

		public short fAngle;

		public byte btCannonLevelIndex;

		public ushort dwBulletID;

		public byte btProcUserChairID;
	}

	public struct CMD_S_UserShoot
	{
		public byte wChairID;

		public short fAngle;

		public byte byCannonLevelIndex;

		public ushort dwBulletID;
	}

	/// <summary>
	/// All three fields are shorts, so each is limited to -32768 through 32767.
	/// </summary>
	public struct FishTracePoint
	{
		public short nInitX;

		public short nInitY;

		public short nSpead;
	}

	/// <summary>
	/// With no explicit values the members number from 0: GameState_FishQun is 0, GameState_Init is
	/// 3 and GameState_None is 5. Reordering the members changes the int behind any stored or cast
	/// value.
	/// </summary>
	public enum GameState : int
	{
		GameState_FishQun,
		GameState_FishZhen,
		GameState_Jiesuan,
		GameState_Init,
		GameState_FishSet,
		GameState_None
	}

	internal struct CMD_S_PartBombKilledList
	{
		public byte btChairID;

		public ushort dwBulletID;

		public byte btFishKind;

		public uint dwBombFishID;

		public int iFishScore;

		public short nCaptureNetX;

		public short nCaptureNetY;

		public byte byCannonLevelIndex;

		public short nListCount;
	}

	/// <summary>
	/// Values are fixed at 0 through 8, so an int casts straight to its member; for example, 3
	/// gives 中级场. An int outside that range still casts but matches no named member.
	/// </summary>
	public enum RoomLevelNames : int
	{
		体验场 = 0,
		新手场 = 1,
		初级场 = 2,
		中级场 = 3,
		高级场 = 4,
		大侠场 = 5,
		宗师场 = 6,
		富豪场 = 7,
		财富场 = 8
	}

	public struct tagFishBaseCfgItem
	{
		public byte btFishKind;

		public short nBaseMultiple;

		public short nFishWidth;

		public short nFishHeight;
	}

	public delegate void mydelegate(int mytotalMoney);
}
