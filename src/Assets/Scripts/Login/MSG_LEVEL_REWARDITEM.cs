//等级奖励，16777224/3 (int 个数 + MSG_LEVEL_REWARDITEM[])
public struct MSG_LEVEL_REWARDITEM
{
    public int iLevel;                  // 等级
    public int iRewardType;             // 奖励类型
    public int iProID;                  // 道具 ID
    public int iRewardCount;            // 数量
    [MyTypeAttribute(16)]
    public byte[] szPropName;           // 道具名称
}
