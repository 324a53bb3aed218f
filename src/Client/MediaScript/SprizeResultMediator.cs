/*
 * Connects two notifications to a UISprizeResult view. UI_SHOW_SPRIZE passes its body, cast to
 * SprizeResult, to ShowSprize, and UI_HIDE_SPRIZE hides the view's object.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Game_12201100
{
    public class SprizeResultMediator : Mediator
    {
        public new const string NAME = "SprizeResultMediator";

        public SprizeResultMediator(object viewComponent)
            : base(NAME, viewComponent)
        {
        }

        public UISprizeResult Application
        {
            get { return ViewComponent as UISprizeResult; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>(new string[] {
                GameEvent.UI_HIDE_SPRIZE, 
                GameEvent.UI_SHOW_SPRIZE}
            );
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case GameEvent.UI_SHOW_SPRIZE:
                    {
                        // A body that is not a SprizeResult reaches ShowSprize as null through the
                        // as cast.
                        Application.ShowSprize(notification.Body as SprizeResult);
                        break;
                    }
                case GameEvent.UI_HIDE_SPRIZE:
                    {
                        Application.ShowGameObject(false);
                        break;
                    }
            }
        }
    }
}
