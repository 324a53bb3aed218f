/// <summary>
/// Game 12201100 (幸运跑车, lucky car), 12200100's twin: the lamp lights Icon17 on track position 14, which the game's
/// table turns into the Benz red.
/// </summary>
public class Game12201100Tests : CarBettingGameTests
{
    /// <summary>
    /// Position 14 starts the second lap, so the table gives it the same car as position 0.
    /// </summary>
    public Game12201100Tests()
        : base("12201100", "幸运跑车", "Icon_Team/Icon17/HighLight/Box/IconLight", "SPRITE_2/UI_JS_CB_BG1/CB_Sprite sprite=UI_JS_Benz_R")
    {
    }
}
