/*
 * Creates the prize result mediator from the notification body and registers it with the facade on
 * execution.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Game_12200100
{
    public class START_SHOWSPRIZE_Command : SimpleCommand
    {
        // Override
        public override void Execute( INotification notification )
        {
            Facade.RegisterMediator( new SprizeResultMediator( notification.Body ) );
        }
    }
}
