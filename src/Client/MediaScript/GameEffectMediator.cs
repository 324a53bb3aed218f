/*
 * Routes bonus-effect notifications from the PureMVC facade to a UIGameEffect view, which plays
 * the matching music and animation. The view registers this mediator itself about a second after
 * it starts, so notifications sent before then reach no handler here. Each of the six listed names
 * maps to one view call, and the show-fish and hide-fish names share a single view method with
 * opposite flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Game_12201100;
namespace Game_12201100
{
    public class GameEffectMediator : Mediator
    {
        /// <summary>
        /// Hides the base NAME so that registering under this name matches the literal
        /// "GameEffectMediator" that UIGameEffect.OnDestroy removes.
        /// </summary>
        public new const string NAME = "GameEffectMediator";

        public GameEffectMediator(object viewComponent)
            : base(NAME, viewComponent)
        {
        }
        /// <summary>
        /// The as cast gives null if the constructor was given anything other than a UIGameEffect,
        /// and every case below would then throw when it calls the view.
        /// </summary>
        public UIGameEffect Application
        {
            get { return ViewComponent as UIGameEffect; }
        }
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>(new string[] { 
            GameEvent.GAMEEFFECT_CAIJIN,
            GameEvent.GAMEEFFECT_DSY,
            GameEvent.GAMEEFFECT_DSX,
            GameEvent.GAMEEFFECT_DOUBLE,
            GameEvent.GAMEEFFECT_SHOWFISH,
            GameEvent.GAMEEFFECT_HIDEFISH
            });
        }
        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case GameEvent.GAMEEFFECT_CAIJIN: //显示财金特效
                    {
                        // The body must be a boxed int, and the unboxing cast throws for null or
                        // any other type. The value becomes the number on the bonus label.
                        Application.ShowCaiJinEffect((int)notification.Body);
                        break;
                    }
                case GameEvent.GAMEEFFECT_DSY: //显示大三元鱼
                    {
                        Application.ShowDSYFishEffect();
                        break;
                    }
                case GameEvent.GAMEEFFECT_DSX:  //显示大四喜鱼
                    {
                        Application.ShowDSXFishEffect();
                        break;
                    }
                case GameEvent.GAMEEFFECT_DOUBLE: //翻倍动画特效
                    {
                        Application.ShowDoubleEffect();
                        break;
                    }
                    case GameEvent.GAMEEFFECT_SHOWFISH: //显示所有鱼
                    {
                        Application.ShowAllFish(true);
                        break;
                    }
                    case GameEvent.GAMEEFFECT_HIDEFISH: //隐藏所有鱼
                    {
                        Application.ShowAllFish(false);
                        break;
                    }
            }


        }

    }
}
