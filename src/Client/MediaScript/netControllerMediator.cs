/*
 * Wraps a NetController view in a mediator that lists no notification interests and whose register
 * and remove hooks only call the base class. A private handler sends WANTTOCHANGE_MAINGAME with
 * ONRECEIVEGAME_108 as its body, alongside the loading-complete request that GameMediator sends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace Game_12201100
{
    public class netControllerMediator :Mediator
    {
        public new const string NAME = "netControllerMediator";

        public netControllerMediator (object viewComponent)
            : base( NAME, viewComponent)
        {
        }

        public NetController Application
        {
            get { return ViewComponent as NetController;}
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>( new string[0] );
        }

        public override void HandleNotification(INotification notification)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        private void Application_OnReceiveGameMainMsg()
        {
            SendNotification(GameEvent.WANTTOCHANGE_MAINGAME,GameEvent.ONRECEIVEGAME_108);
        }
    }
}
