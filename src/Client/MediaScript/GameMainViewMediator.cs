/*
 * Wraps the main game view in a PureMVC mediator that lists no notification interests, so the
 * facade never calls HandleNotification. All it offers is typed access to the view through
 * GGameMainView.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Game_12201100;

namespace Game_12201100
{
    public class GameMainViewMediator : Mediator
    {
        public new const string NAME = "GameMainViewMediator";

        public GameMainViewMediator(object viewComponent)
            : base(NAME, viewComponent)
        {
        }

        public GameMainView_12201100 GGameMainView
        {
            get { return ViewComponent as GameMainView_12201100; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>( new string[] {
            } );
        }

        public override void HandleNotification(INotification notification)
        {
        }
    } //class GameMainViewMediator
}
