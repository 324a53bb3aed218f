namespace Game_12201100
{
    /// <summary>
    /// 12201100 的通知名：和 12200100 的 Notifications 相同，加上 GameProxy 的三个界面状态
    /// </summary>
    public class GameEvent : Game_12200100.Notifications
    {
        /// <summary>
        /// These repeat GameProxy's state strings so the mediator's state switch compares against
        /// the same values.
        /// </summary>
        public const string WELCOMESTATE = Game_12200100.GameProxy.WELCOMESTATE;
        public const string SELECTTABLE = Game_12200100.GameProxy.SELECTTABLE;
        public const string GAMEMAIN = Game_12200100.GameProxy.GAMEMAIN;
    }
}
