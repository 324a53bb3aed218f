namespace Game_40000110
{
    /// <summary>
    /// 锁定时显示的鱼种：49、50 号鱼换成 56、57 号的样子
    /// </summary>
    public enum FishKind
    {
        FISH_KIND_49 = 49,
        FISH_KIND_50 = 50,
        FISH_KIND_56 = 56,
        FISH_KIND_57 = 57,
    }

    /// <summary>
    /// 不游动的鱼(锁定目标、死亡替身)的层级
    /// </summary>
    public enum FishMoveTypeRule
    {
        TYPE_11 = 215,
    }
}
