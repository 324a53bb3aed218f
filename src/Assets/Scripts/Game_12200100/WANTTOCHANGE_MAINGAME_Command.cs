/*
 * Collects readiness signals in the proxy's Msg_list; once both the loading-complete and game-108
 * names are present, it requests the GAMEMAIN view state, clears the list and unregisters itself
 * so the switch happens once.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Game_12200100;

namespace Game_12200100
{
    //验证一系列条件满足后执行界面跳转
    public class WANTTOCHANGE_MAINGAME_Command : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GameProxy proxy = Facade.RetrieveProxy(GameProxy.NAME) as GameProxy;
            if (proxy != null)
            {
                Debug.LogError(notification.Body);
                // The body must be a string; duplicates are kept, so Count above 1 alone does not
                // show both arrived.
                proxy.Msg_list.Add((string)notification.Body);

                if (proxy.Msg_list.Count > 1 && proxy.Msg_list.Contains(Notifications.ONLOADINGCOMPLETE) && proxy.Msg_list.Contains(Notifications.ONRECEIVEGAME_108))
                {
                    SendNotification(Notifications.CHANGE_VIEWSTATE, GameProxy.GAMEMAIN);
                    proxy.Msg_list.Clear();
                    Facade.RemoveCommand("WANTTOCHANGE_MAINGAME");
                }
            }
        }
    }
}
