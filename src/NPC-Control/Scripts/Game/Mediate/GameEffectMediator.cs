/*
 * Holds two PureMVC mediators. GameEffectMediator maps six effect notifications onto UIGameEffect:
 * a numeric CaiJin display, two timed fish-array swaps, a music cue, and showing or hiding every
 * listed fish. GameMainViewMediator wraps GameMainView_12200100 but lists no interests, so the
 * facade delivers it no notifications, and its HandleNotification switch has no cases.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
namespace Game_12200100
{
    public class GameEffectMediator : Mediator
    {
        public new const string NAME = "GameEffectMediator";

        public GameEffectMediator(object viewComponent)
            : base(NAME, viewComponent)
        {

        }

        public UIGameEffect Application
        {
            get { return ViewComponent as UIGameEffect; }
        }

        public override IList<string> ListNotificationInterests()
        {
            IList<string> interests = new List<string>();
            interests.Add("GAMEEFFECT_CAIJIN");
            interests.Add("GAMEEFFECT_DSY");
            interests.Add("GAMEEFFECT_DSX");
            interests.Add("GAMEEFFECT_DOUBLE");
            interests.Add("GAMEEFFECT_SHOWFISH");
            interests.Add("GAMEEFFECT_HIDEFISH");
            return interests;
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case "GAMEEFFECT_CAIJIN":
                    // The body must be a boxed int, which becomes the displayed amount; a null or
                    // non-int body makes the cast throw.
                    Application.ShowCaiJinEffect((int)notification.Body);
                    break;
                case "GAMEEFFECT_DSY":
                    Application.ShowDSYFishEffect();
                    break;
                case "GAMEEFFECT_DSX":
                    Application.ShowDSXFishEffect();
                    break;
                case "GAMEEFFECT_DOUBLE":
                    Application.ShowDoubleEffect();
                    break;
                case "GAMEEFFECT_SHOWFISH":
                    // Show and hide share ShowAllFish and differ only in the flag; null entries in
                    // the fish list are skipped.
                    Application.ShowAllFish(true);
                    break;
                case "GAMEEFFECT_HIDEFISH":
                    Application.ShowAllFish(false);
                    break;
            }
        }
    }
}
/// <summary>
/// Declared outside the Game_12200100 namespace, so it lives in the global namespace.
/// </summary>
public class GameMainViewMediator : Mediator
{
    public new const string NAME = "GameMainViewMediator";
    public GameMainView_12200100 GGameMainView
    {
        get { return ViewComponent as GameMainView_12200100; }
    }
    public GameMainViewMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
        
    }
    public override IList<string> ListNotificationInterests()
    {
        IList<string> interests = new List<string>();
        
        return interests;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            
        }
    }
}
