/*
 * Checks DataParse's byte layout of the wire structs. Fields are packed little-endian with no
 * padding, and fixed arrays of bytes and nested structs are written inline. Each struct
 * round-trips to the same bytes, short input is read as far as it goes, and byte lists split into
 * structs and frames. Every test builds its bytes by hand so that the expected offsets can be
 * seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DataParseTests
{
    /// <summary>
    /// Truncates each int to a byte, which lets the tests write hex literals up to 0xFF.
    /// </summary>
    private static byte[] Bytes(params int[] values)
    {
        return values.Select(v => (byte)v).ToArray();
    }

    [Fact]
    public void NetMessageHeadIsSixLittleEndianUintsIn24Bytes()
    {
        // 0x28 is the size, 40. The bytes 7F 00 00 01 read little-endian as 0x0100007F, and the
        // last four FF bytes give uint.MaxValue.
        byte[] wire = Bytes(0x28, 0, 0, 0, 100, 0, 0, 0, 5, 0, 0, 0, 0x0A, 0, 0, 0, 0x7F, 0, 0, 1, 0xFF, 0xFF, 0xFF, 0xFF);

        NetMessageHead head = DataParse.BytesToStruct<NetMessageHead>(wire);

        Assert.Equal(24, DataParse.GetStructLength<NetMessageHead>());
        Assert.Equal(40u, head.dwMessageSize);
        Assert.Equal(100u, head.dwMainID);
        Assert.Equal(5u, head.dwAssistantID);
        Assert.Equal(10u, head.dwHandleCode);
        Assert.Equal(0x0100007Fu, head.dwClientIP);
        Assert.Equal(uint.MaxValue, head.dwCheck);
        Assert.Equal(wire, DataParse.StructToBytes(head));
    }

    [Fact]
    public void UserSitPacksTwoBytesAndAFixedPasswordOf61()
    {
        MSG_GR_S_UserSit sit = new MSG_GR_S_UserSit(0) { bDeskIndex = 3, bDeskStation = 1 };
        sit.szPassword[0] = (byte)'p';
        sit.szPassword[1] = (byte)'w';

        byte[] wire = DataParse.StructToBytes(sit);

        // 63 is two single bytes plus the 61-byte password. Password bytes left unset stay zero on
        // the wire.
        byte[] expected = new byte[63];
        expected[0] = 3;
        expected[1] = 1;
        expected[2] = (byte)'p';
        expected[3] = (byte)'w';
        Assert.Equal(63, DataParse.GetStructLength<MSG_GR_S_UserSit>());
        Assert.Equal(expected, wire);
        MSG_GR_S_UserSit back = DataParse.BytesToStruct<MSG_GR_S_UserSit>(wire);
        Assert.Equal(sit.szPassword, back.szPassword);
        Assert.Equal(1, back.bDeskStation);
    }

    [Fact]
    public void AnArrayOfNestedStructsIsInlinedAtItsMyTypeLength()
    {
        // Eight ints make 32 bytes, plus four status bytes and one int make 40. Then come 15 items
        // of one byte and one int, 5 bytes each.
        List<byte> wire = new List<byte>();
        for (int i = 1; i <= 8; i++)
        {
            wire.AddRange(BitConverter.GetBytes(i));           // iUserID .. iDiamondTrearsure
        }
        wire.AddRange(Bytes(1, 2, 3, 4));                      // the four status bytes
        wire.AddRange(BitConverter.GetBytes(-7));              // iCurUseCarLevel
        for (int i = 0; i < 15; i++)
        {
            wire.Add((byte)i);                                 // ucExpAddStatus
            wire.AddRange(BitConverter.GetBytes(100 + i));     // iCarUseLeftDays
        }

        MSG_S_REFRASH_VIP_INFO_RSP info = DataParse.BytesToStruct<MSG_S_REFRASH_VIP_INFO_RSP>(wire.ToArray());

        Assert.Equal(40 + 15 * 5, DataParse.GetStructLength<MSG_S_REFRASH_VIP_INFO_RSP>());
        // iVipLevel is the second int, and ucVipAnimation is the fourth status byte.
        Assert.Equal(2, info.iVipLevel);
        Assert.Equal(8, info.iDiamondTrearsure);
        Assert.Equal(4, info.ucVipAnimation);
        Assert.Equal(-7, info.iCurUseCarLevel);
        Assert.Equal(15, info.vipListData.Length);
        Assert.Equal(14, info.vipListData[14].ucExpAddStatus);
        Assert.Equal(114, info.vipListData[14].iCarUseLeftDays);
        Assert.Equal(wire.ToArray(), DataParse.StructToBytes(info));
    }

    [Fact]
    public void SignedAndUnsignedFieldsRoundTrip()
    {
        Game_40000102.CMD_S_HitFish hit = new Game_40000102.CMD_S_HitFish
        {
            wChairID = 2, dwBulletID = 65535, dwFishID = 4000000000, iFishScore = -300, nCaptureNetX = -12, nFloatFishCount = short.MinValue
        };

        byte[] wire = DataParse.StructToBytes(hit);
        Game_40000102.CMD_S_HitFish back = DataParse.BytesToStruct<Game_40000102.CMD_S_HitFish>(wire);

        // 21 bytes in all, with nCaptureNetX at offset 14. In two's complement, -12 is 0xFFF4,
        // stored low byte first as F4 FF.
        Assert.Equal(21, wire.Length);
        Assert.Equal(Bytes(0xF4, 0xFF), wire.Skip(14).Take(2).ToArray());     // nCaptureNetX = -12
        Assert.Equal(hit, back);
    }

    [Fact]
    public void AShortInputIsReadAsFarAsItGoes()
    {
        // Six bytes fill the first uint and half of the second. 01 00 gives dwMainID 1, and every
        // field the input does not reach stays zero.
        NetMessageHead head = DataParse.BytesToStruct<NetMessageHead>(Bytes(24, 0, 0, 0, 1, 0));
        Assert.Equal(24u, head.dwMessageSize);
        Assert.Equal(1u, head.dwMainID);
        Assert.Equal(0u, head.dwAssistantID);

        MSG_GP_R_Logon_Failed failed = DataParse.BytesToStruct<MSG_GP_R_Logon_Failed>(BitConverter.GetBytes(2));
        Assert.Equal(2, failed.iPwdErrChance);
        // Only four bytes were given, so the 100-byte reason stays all zeros.
        Assert.Equal(new byte[100], failed.szErrReason);
    }

    [Fact]
    public void AListTakesEveryWholeStructAndLeavesTheRest()
    {
        // An item is one byte plus an int, 5 bytes. 17 bytes make three whole items, and the last
        // two bytes are dropped.
        byte[] wire = Bytes(1, 10, 0, 0, 0, 2, 20, 0, 0, 0, 3, 30, 0, 0, 0, 9, 9);

        List<MSG_VIP_INFO_DATA_ITEM> items = DataParse.ByteListToStructList<MSG_VIP_INFO_DATA_ITEM>(wire);

        Assert.Equal(new[] { 10, 20, 30 }, items.Select(i => i.iCarUseLeftDays));
        // Two bytes are less than one item, so the list is empty.
        Assert.Empty(DataParse.ByteListToStructList<MSG_VIP_INFO_DATA_ITEM>(Bytes(1, 2)));
    }

    [Fact]
    public void ReceiveDataSplitsTheHeadFromTheBody()
    {
        // 27 is the 24-byte head plus 3 body bytes.
        byte[] frame = DataParse.StructToBytes(new NetMessageHead { dwMessageSize = 27, dwMainID = 1, dwAssistantID = 3 }).Concat(Bytes(7, 8, 9)).ToArray();

        byte[] body;
        byte[] head = DataParse.ReceiveData(frame, out body, 24);

        Assert.Equal(3u, DataParse.BytesToStruct<NetMessageHead>(head).dwAssistantID);
        Assert.Equal(Bytes(7, 8, 9), body);
    }

    [Fact]
    public void APackedStructWithAnUnalignedIntIsCopiedWholeAndItsFieldsSetThroughItsBytes()
    {
        // The struct is packed, so Tick starts at offset 1 right after the one-byte iState. 0x1388
        // is 5000.
        byte[] wire = Bytes(2, 0x88, 0x13, 0, 0);             // iState 2, Tick 5000 at offset 1
        System.Reflection.FieldInfo tick = typeof(Game_12200100.GameStateUpdate).GetField("Tick");

        Game_12200100.GameStateUpdate update = DataParse.BytesToStruct<Game_12200100.GameStateUpdate>(wire);
        // The struct is a value type, so SetField hands back the changed copy as object and update
        // still holds 5000 and its original bytes.
        object changed = DataParse.SetField(update, tick, 3000);

        Assert.Equal(5000, update.Tick);
        Assert.Equal(wire, DataParse.StructToBytes(update));
        Assert.Equal(3000, DataParse.GetField(changed, tick));
        Assert.Equal(2, ((Game_12200100.GameStateUpdate)changed).iState);
    }
}
