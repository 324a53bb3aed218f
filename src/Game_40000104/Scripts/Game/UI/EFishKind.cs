namespace Game_40000104
{
    /// <summary>
    /// 特殊的鱼种类：锁定时锁定框里放这些鱼的复制品，或带组鱼的图 (圆盘闪电)
    /// </summary>
    public enum EFishKind
    {
        BigLightNing = 20,          //圆盘闪电，打死时杀死同屏的组鱼
        Waterfall = 21,             //大三元
        FiveStar = 22,              //大四喜
        BigBoss = 24,               //天鹅
        SmallLightning = 30,        //木船，打死时杀死同屏的组鱼
        EnumFishKindCount = 32,     //鱼种类的数量 (FishAssets 的长度)
    }
}
