/*
 * Forwards two PureMVC notifications to the UIResultList it wraps: an add notification whose body
 * is a boxed int car-type index, and a clear notification whose body is not read.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Game_12200100;
namespace Game_12200100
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

        /// <summary>
        /// 消息兴趣列表
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            IList<string> interests = new List<string>();

            interests.Add("UI_ADDRESULT");
            interests.Add("UI_CLREARESULTLIST");
            

            return interests;
        }


        /// <summary>
        /// 处理消息
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {

                case "UI_ADDRESULT":
                    // The body must be a boxed int; another type makes the unboxing cast throw
                    // InvalidCastException, and a null body throws NullReferenceException.
                    Application.AddResult((int)notification.Body);
                    break;
                case "UI_CLREARESULTLIST":
                    Application.ClearAndInit();
                    break;
            }
        }
    }
}
