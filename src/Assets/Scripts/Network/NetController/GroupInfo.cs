/*
 * One family group as shown to the client. Equality, hash code and ordering all use only uGroupID,
 * so List.Contains and sorting treat two records with the same uGroupID as the same group,
 * whatever their other fields.
 */
using UnityEngine;

public class GroupInfo : System.IComparable<GroupInfo>
{
    public int uAreaID;	//玩家大区域ID
    public int uGroupID;
    public int uMasterID;
    public int uGroupPersonNum = 0;
    public string uMasterNick;
    public string szGroupName;
    public string szGroupSign;
    public string szGroupNote;

    //加入微信号
    public byte btChatNumType;   //玩家所属的邀请码类型
    public string szWebChatNum;//玩家输入的微信号或手机号

    public int CompareTo(GroupInfo other)
    {
        if (this.uGroupID > other.uGroupID)
        {
            return 1;
        }
        else if (this.uGroupID == other.uGroupID)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// A null argument returns false, because the is test fails for null.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is GroupInfo))
        {
            return false;
        }
        GroupInfo g = obj as GroupInfo;
        return g.uGroupID == this.uGroupID;
    }

    public override int GetHashCode()
    {
        return uGroupID.GetHashCode();
    }

    public override string ToString()
    {
        return uGroupID.ToString() + "|" + szGroupName;
    }
}
