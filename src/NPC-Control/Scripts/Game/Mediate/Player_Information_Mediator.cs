/*
 * Maps six PureMVC notifications onto the Player_Information seat view it wraps: per-seat show and
 * hide of the head and nickname, a reset of all seats, per-seat show and hide of the win effect,
 * and hiding every effect. Its NAME must match the string Player_Information.OnDestroy passes to
 * RemoveMediator.
 */
namespace Game_12200100
{
    using PureMVC.Patterns;
    using PureMVC.Interfaces;
    using System.Collections.Generic;

    public class Player_Information_Mediator : Mediator
    {
        public new const string NAME = "Player_Information_Mediator";
		
		public Player_Information_Mediator(object viewComponent): base(NAME, viewComponent)
        {
		
		}
		public Player_Information Application
		{
			get { return ViewComponent as Player_Information; }
		}
		
		#region 默认重写方法
		
        public override IList<string> ListNotificationInterests()
        {
            IList<string> interests = new List<string>();
            interests.Add("PLAYER_INFO_SHOWTABLE");
            interests.Add("PLAYER_INFO_HIDETABLE");
            interests.Add("PLAYER_INFO_HIDEALLTABLE");
            interests.Add("PLAYER_INFO_SHOWEFFECT");
            interests.Add("PLAYER_INFO_HIDEEFFECT");
            interests.Add("PLAYER_INFO_ALLHIDE");
            return interests;
        }
		public override void HandleNotification(INotification notification)
        {

            switch (notification.Name)
            {
                case "PLAYER_INFO_SHOWTABLE":
                    // Per-seat notifications carry a PlayerTable body; a body of another type
                    // becomes null, which the view ignores.
                    Application.ShowPlayerTable(notification.Body as PlayerTable, true);
                    break;
                case "PLAYER_INFO_HIDETABLE":
                    Application.ShowPlayerTable(notification.Body as PlayerTable,false);
                    break;
                // Resets all eight seats at once, whatever the body holds.
                case "PLAYER_INFO_HIDEALLTABLE":
                    Application.InitAllTable();
                    break;
                case "PLAYER_INFO_SHOWEFFECT":
                    Application.ShowPlayerTableEffect(notification.Body as PlayerTable, true);
                    break;
                case "PLAYER_INFO_HIDEEFFECT":
                    Application.ShowPlayerTableEffect(notification.Body as PlayerTable, false);
                    break;
                // Clears only the first effect layer of each seat, the same layer the per-seat
                // effect calls toggle.
                case "PLAYER_INFO_ALLHIDE":
                    Application.HideAllTableEffect();
                    break;
            }
        }

        #endregion
    }
}
