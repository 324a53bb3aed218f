/// <summary>Game 12200100 (奔驰宝马, cars): the lamp lights Icon15 on track position 12, the Benz red.</summary>
public class Game12200100Tests : CarBettingGameTests
{
    /// <summary>
    /// The arguments are the game id, the hall name, the lamp node the draw lights, and the result
    /// sprite.
    /// </summary>
    public Game12200100Tests()
        : base("12200100", "奔驰宝马", "Icon_Team/Icon15/IconLight", "SPRITE_2/UI_JS_CB_BG/CB_Sprite sprite=UI_Game_Icon_Benz")
    {
    }
}
