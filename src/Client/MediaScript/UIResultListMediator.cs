/*
 * Sends UI_ADDRESULT and UI_CLREARESULTLIST notifications on to a UIResultList view. The view
 * registers this mediator in its Start and removes it by name in OnDestroy.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Game_12201100
{
    public class UIResultListMediator : Mediator
    {
        public new const string NAME = "UIResultListMediator";

        public UIResultListMediator(object viewComponent)
            : base(NAME, viewComponent)
        {
        }

        public UIResultList Application
        {
            get { return ViewComponent as UIResultList; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>(new string[] {GameEvent.UI_ADDRESULT, GameEvent.UI_CLREARESULTLIST});
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case GameEvent.UI_ADDRESULT:
                    {
                        // The body must be a boxed int holding a CAR_TYPE value, and the unboxing
                        // cast throws for null or any other type. AddResult's index parameter
                        // keeps its default of 0.
                        Application.AddResult((int) notification.Body);
                        break;
                    }
                case GameEvent.UI_CLREARESULTLIST:
                    {
                        Application.ClearAndInit();
                        break;
                    }
            }
        }
    }
}
