/*
 * Bridges the GameStart view and the PureMVC facade in both directions. The view's state-change
 * and loading-complete events are sent on as CHANGE_VIEWSTATE and WANTTOCHANGE_MAINGAME
 * notifications. VIEWSTATE_CHANGED notifications become calls on the view for the welcome,
 * table-selection or main-game screen. OnRegister fetches the game proxy and hooks the two view
 * events, and OnRemove unhooks them and removes that proxy from the facade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace Game_12201100
{
    public class GameMediator : Mediator
    {
        public new const string NAME = "GameMediator";

        private Game_12200100.GameProxy appProxy;

        public GameMediator(object viewComponent)
            : base(NAME, viewComponent)
        {
        }

        public GameStart Application
        {
            get { return ViewComponent as GameStart; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>(new string[] { GameEvent.VIEWSTATE_CHANGED });
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case GameEvent.VIEWSTATE_CHANGED:
                    // The body must be a string, and it is matched against the state constants in
                    // UpdateViewState. A state that is not listed there falls through the switch
                    // and does nothing.
                    UpdateViewState((string)notification.Body);
                    break;
            }
        }

        public override void OnRegister()
        {
            base.OnRegister();
            appProxy = Facade.RetrieveProxy(Game_12200100.GameProxy.NAME) as Game_12200100.GameProxy;
            Application.OnChangeViewState += Application_OnChangeViewState;
            Application.OnLoadingComplete+=Loading_Complete;
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Removing the proxy here ties its registration to this mediator's lifetime.
            Facade.RemoveProxy(Game_12200100.GameProxy.NAME);
            Application.OnChangeViewState -= Application_OnChangeViewState;
            Application.OnLoadingComplete-=Loading_Complete;
        }
        private void Loading_Complete()
        {
            // The body carries the loading-complete constant, so the receiver can tell this
            // request apart from the one netControllerMediator sends with ONRECEIVEGAME_108.
            SendNotification(GameEvent.WANTTOCHANGE_MAINGAME, GameEvent.ONLOADINGCOMPLETE);
        }
        private void Application_OnChangeViewState(string obj)
        {
            SendNotification(GameEvent.CHANGE_VIEWSTATE, obj);
        }
       

        private void UpdateViewState(string state)
        {
            switch (state)
            {
                case GameEvent.WELCOMESTATE:
                    Application.OnChange_WelcomeStateView();
                    break;
                case GameEvent.SELECTTABLE:
                    Application.OnChange_SelectTableStateView();
                    break;
                case GameEvent.GAMEMAIN:
                    Application.OnChange_GameMainStateView();
                    break;
            }
        }
    } //class GameMediator
}
