namespace Game_40000108
{
    /// <summary>
    /// 鱼的种类：鱼王(23, 雷电鱼)背着一条鱼，打死它时同种的鱼全死
    /// </summary>
    public enum EM_FishKind
    {
        FINH_KING = 23,
    }
}
