/*
 * Creates a result-list mediator from the notification body and registers it with the facade when
 * the command runs.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Game_12200100;

namespace Game_12200100
{
    public class START_RESULTLIST_Command : SimpleCommand
    {
        // Override
        public override void Execute( INotification notification )
        {
            Facade.RegisterMediator( new UIResultListMediator( notification.Body ) );
        }
    }
}
