namespace Game_12200100
{
    /// <summary>
    /// 下注(左键)或退注(右键)
    /// </summary>
    public enum XIAZHU_FLAG
    {
        XIAZHU_ADD = 1,
    }
}
