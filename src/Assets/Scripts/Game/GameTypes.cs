/// <summary>
/// Shared game enums and small types: bull-card hand kinds, car movement and wheel rotation phases,
/// window-show states, an int point, and two generic pool delegates. One delegate takes a created
/// item; the other produces an item from an int ID.
/// </summary>
public enum NiuCardTypes
{
    ERROR_POINT = -1,
    NO_POINT = 0,
    BULL_ONE = 1,
    BULL_TWO = 2,
    BULL_THREE = 3,
    BULL_FOUR = 4,
    BULL_FIVE = 5,
    BULL_SIX = 6,
    BULL_SEVEN = 7,
    BULL_EIGHT = 8,
    BULL_NINE = 9,
    BULL_BULL = 10,
    BULL_WUHUANIU = 11,
    BULL_HULU = 12,
    BULL_SIZHA = 13,
    BULL_WUXIAONIU = 14,
}

public enum MOVE_CAR_STATE
{
    CAR_SPEEDUP = 0,
    CAR_SPEEDCN = 1,
    CAR_SPEEDDOWN = 2,
    CAR_STOP = 3,
}

public enum PAN_ROTATION_SPEED
{
    ROTATION_SPEED_UP = 0,
    ROTATION_SPEED_CONTANT = 1,
    ROTATION_SPEED_DOWN = 2,
    ROTATION__END = 3,
    ROTATION_NO = 4,
    ROTATION_BACK = 5,
    ROTATION_TO = 6,
}

public enum WINDOWSTATES
{
    SW_HIDE = 0,
    SW_SHOWNORMAL = 1,
    /// <summary>
    /// SW_NORMAL, SW_MAXIMIZE and SW_MAX share values with SW_SHOWNORMAL, SW_SHOWMAXIMIZED and
    /// SW_FORCEMINIMIZE. A switch cannot list both names of a pair, and ToString may print either
    /// name.
    /// </summary>
    SW_NORMAL = 1,
    SW_SHOWMINIMIZED = 2,
    SW_SHOWMAXIMIZED = 3,
    SW_MAXIMIZE = 3,
    SW_SHOWNOACTIVATE = 4,
    SW_SHOW = 5,
    SW_MINIMIZE = 6,
    SW_SHOWMINNOACTIVE = 7,
    SW_SHOWNA = 8,
    SW_RESTORE = 9,
    SW_SHOWDEFAULT = 10,
    SW_FORCEMINIMIZE = 11,
    SW_MAX = 11,
}

public struct POINT
{
    public int x;
    public int y;
}

public delegate void PoolEnvent_Crea<T>(T t);

public delegate T PoolEnvent<T>(int ID);
