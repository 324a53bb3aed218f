/*
 * Looks up the shared GameProxy and stores the notification body, which must be a string, as the
 * new view state.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Game_12200100;

namespace Game_12200100
{
    public class CHANGE_VIEWSTATE_Command : SimpleCommand
    {
        // Override
        public override void Execute(INotification notification)
        {
            GameProxy proxy = Facade.RetrieveProxy(GameProxy.NAME) as GameProxy;

            if (proxy != null)
            {
                // The proxy setter sends a change notification only when this value differs from
                // the current one.
                proxy.ViewState = (string)notification.Body;
            }
            else
            {
                Debug.LogWarning("警告：GameProxy==null");
            }
        }
    }
}
