/*
 * Message structs for the hall protocol: a seat request carrying desk index, seat number and a
 * 61-byte password buffer, plus an integer point.
 */
using UnityEngine;

//请求座位状态信息结构;
public struct MSG_GR_S_UserSit 
{
    public byte bDeskIndex;								//桌子位置;
    public byte bDeskStation;							//位置号码;
    [MyType(61)]
    public byte[] szPassword;		//密码;
	
    /// <summary>
    /// The argument is not read; calling this constructor is what gives the struct its 61-byte
    /// password array instead of a null field.
    /// </summary>
    public MSG_GR_S_UserSit(int a)
    {
        bDeskIndex = 0;
        bDeskStation = 0;
        szPassword = new byte[61];
    }

}


public struct CPOINT
{
    public int x;
    public int y;
    public CPOINT(int X, int Y)
    {
        x = X;
        y = Y;
    }

}
