/*
 * Turns six player-seat notifications into calls on a Player_Information view. Showing and hiding
 * a seat's head and nickname share ShowPlayerTable with a flag, and showing and hiding a seat's
 * win effect share ShowPlayerTableEffect the same way. The two remaining notifications reset every
 * seat or hide every effect. Seat notifications carry the PlayerTable in their body.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace Game_12201100
{
    public class Player_Information_Mediator : Mediator
    {
        /// <summary>
        /// Has to stay equal to the literal that Player_Information.OnDestroy passes to
        /// RemoveMediator, or the mediator outlives its view.
        /// </summary>
        public new const string NAME = "Player_Information_Mediator";

        public Player_Information_Mediator(object viewComponent)
            : base(NAME, viewComponent)
        {
        }

        public Player_Information Application
        {
            get { return ViewComponent as Player_Information; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>( new [] {
                 GameEvent.PLAYER_INFO_SHOWTABLE
                ,GameEvent.PLAYER_INFO_HIDETABLE
                ,GameEvent.PLAYER_INFO_HIDEALLTABLE
                ,GameEvent.PLAYER_INFO_SHOWEFFECT
                ,GameEvent.PLAYER_INFO_HIDEEFFECT
                ,GameEvent.PLAYER_INFO_ALLHIDE
            } );
        }
        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case GameEvent.PLAYER_INFO_SHOWTABLE:
                    {
                        // A missing or wrongly typed body becomes null through the as cast, and
                        // the view method then ignores the call instead of throwing.
                        Application.ShowPlayerTable(notification.Body as PlayerTable, true);
                        break;
                    }
                case GameEvent.PLAYER_INFO_HIDETABLE:
                    {
                        Application.ShowPlayerTable(notification.Body as PlayerTable, false);
                        break;
                    }
                case GameEvent.PLAYER_INFO_HIDEALLTABLE:
                    {
                        Application.InitAllTable();
                        break;
                    }
                case GameEvent.PLAYER_INFO_SHOWEFFECT:
                    {
                        Application.ShowPlayerTableEffect(notification.Body as PlayerTable, true);
                        break;
                    }
                case GameEvent.PLAYER_INFO_HIDEEFFECT:
                    {
                        Application.ShowPlayerTableEffect(notification.Body as PlayerTable, false);
                        break;
                    }
                case GameEvent.PLAYER_INFO_ALLHIDE:
                    {
                        Application.HideAllTableEffect();
                        break;
                    }
            }
        }
    }
}
