/*
 * Declares three structs in Game_40000110 that hold public fields only and have no methods.
 * Game_Fish declares structs with the same three names. The CMD_S_RobotShoot and
 * CMD_S_PartBombKilledList pairs match field for field. This CMD_S_HitFish adds FishKindGroup3 and
 * FishKindGroup4. A file in a third namespace that imports both namespaces must therefore qualify
 * these names.
 */
namespace Game_40000110
{
	internal struct CMD_S_RobotShoot
	{
		public byte btRobotChairID;

		public short fAngle;

		public byte btCannonLevelIndex;

		public ushort dwBulletID;

		public byte btProcUserChairID;
	}

	public struct CMD_S_HitFish
	{
		public byte wChairID;

		public ushort dwBulletID;

		public uint dwFishID;

		public byte btFishKind;

		public byte FishKindGroup1;

		public byte FishKindGroup2;

		public byte FishKindGroup3;

		public byte FishKindGroup4;

		public int iFishScore;

		public short nCaptureNetX;

		public short nCaptureNetY;

		public byte byCannonLevelIndex;

		public short nFloatFishCount;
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
}
