/*
 * Sequential, 4-byte-packed struct of game and room settings; each byte-array field's size
 * attribute matches the buffer the constructor allocates.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Game_40000108
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
	public struct SGameBaseInfo
	{
		public int iDeskPeople;
		public int iLessExperience;
		public int iPower;
		public int lRoomRule;
		public int iGameNameID;
		public int iRoomLevel;

		[MyType(122),]
		public byte[] szGameRoomName;
		[MyType(122),]
		public byte[] szGameName;
		public byte bCanTalk;
		public int iContestType;
		[MyType(600),]
		public byte[] money;
		[MyType(600),]
		public byte[] virtualMoney;
		public uint uTaskAwardType;
		public uint uTaskAwardUnit;
		public int iShowRoomTab;

		/// <summary>
		/// The int argument is unused and only gives the struct a constructor; this() zeroes every
		/// field before the four arrays are sized.
		/// </summary>
		public SGameBaseInfo(int a) : this()
		{
			this.szGameRoomName = new byte[122];
			this.szGameName = new byte[122];
			this.money = new byte[600];
			this.virtualMoney = new byte[600];
		}
	}
}
