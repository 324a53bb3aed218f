/*
 * Registers a new main-game view mediator built from the notification body whenever
 * GAMEMAIN_STARTUP is sent.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Game_12200100
{
    //添加对应当前状态（GAMEMAIN）的一套MVC结构
    public class GAMEMAIN_STARTUP_Command : SimpleCommand
    {
        // Override
        public override void Execute( INotification notification )
        {
            Facade.RegisterMediator( new GameMainViewMediator( notification.Body ));
        }
    }
}
