/*
 * Bridges PureMVC notifications to the UISprizeResult view it wraps, registered under the name
 * SprizeResultMediator. A show notification passes its body, cast to SprizeResult, to ShowSprize,
 * and a hide notification switches the view's object off.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Game_12200100;
namespace Game_12200100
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
            // Null when the wrapped component is not a UISprizeResult.
            get { return ViewComponent as UISprizeResult; }
        }

        /// <summary>
        /// 消息兴趣列表
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            IList<string> interests = new List<string>();

            interests.Add("UI_HIDE_SPRIZE");
            interests.Add("UI_SHOW_SPRIZE");

            return interests;
        }


        /// <summary>
        /// 处理消息
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case "UI_SHOW_SPRIZE":
                    // A body of any other type reaches ShowSprize as null.
                    Application.ShowSprize(notification.Body as SprizeResult);

                    break;
                case "UI_HIDE_SPRIZE":
                    Application.ShowGameObject(false);
                    break;
            }
        }
    }
}
