/*
 * Two tests check game 12200100 against shared singletons. The first registers a GameProxy and a
 * recording mediator on GameFacade.Instance and sends CHANGE_VIEWSTATE three times, removing the
 * mediator before the last send. It then checks what the mediator heard, that it was removed and
 * the proxy's final state, and stops the facade. The second makes the main view without its
 * constructor, calls its private AddResultList through reflection and reads the entries left in
 * GameMainMgr_12200100.Instance.ResultList.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Game_12200100;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Xunit;

/// <summary>What game 12200100's start and history rest on: PureMVC's dispatch through the game's facade, and the history bytes.</summary>
public class Game12200100RuleTests
{
    private class ViewStateListener : Mediator
    {
        public readonly List<object> Heard = new List<object>();
        public bool Removed;

        /// <summary>
        /// The name passed here is the key that RemoveMediator("ViewStateListener") uses in the
        /// test below.
        /// </summary>
        public ViewStateListener() : base("ViewStateListener", null)
        {
        }

        /// <summary>
        /// PureMVC reads these interests when the mediator is registered, so VIEWSTATE_CHANGED is
        /// the only notification that reaches HandleNotification.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { Notifications.VIEWSTATE_CHANGED };
        }

        public override void HandleNotification(INotification notification)
        {
            Heard.Add(notification.Body);
        }

        public override void OnRemove()
        {
            Removed = true;
        }
    }

    [Fact]
    public void AViewStateCommandReachesTheMediatorsThroughTheProxyOncePerChange()
    {
        GameFacade facade = GameFacade.Instance as GameFacade;
        ViewStateListener listener = new ViewStateListener();
        facade.RegisterProxy(new GameProxy());
        facade.RegisterMediator(listener);

        facade.GameFacade_SendNotification(Notifications.CHANGE_VIEWSTATE, GameProxy.GAMEMAIN);
        facade.GameFacade_SendNotification(Notifications.CHANGE_VIEWSTATE, GameProxy.GAMEMAIN);
        facade.RemoveMediator("ViewStateListener");
        facade.GameFacade_SendNotification(Notifications.CHANGE_VIEWSTATE, GameProxy.SELECTTABLE);

        // Two GAMEMAIN sends leave one body here, because the repeat brings no second
        // VIEWSTATE_CHANGED. The SELECTTABLE send after removal still sets the proxy's state.
        Assert.Equal(new object[] { GameProxy.GAMEMAIN }, listener.Heard);
        Assert.True(listener.Removed);
        Assert.Equal(GameProxy.SELECTTABLE, ((GameProxy)facade.RetrieveProxy(GameProxy.NAME)).ViewState);

        facade.StopMVC();
        Assert.Null(GameFacade.Instance.RetrieveProxy(GameProxy.NAME));
        ((GameFacade)GameFacade.Instance).StopMVC();
    }

    [Fact]
    public void HistoryBytesHoldTheCarLowAndZhxHighAndAMarkerMakesTheOneBeforeSpecial()
    {
        // GetUninitializedObject makes the view without running its constructor or its field
        // initializers.
        GameMainView_12200100 view = (GameMainView_12200100)RuntimeHelpers.GetUninitializedObject(typeof(GameMainView_12200100));
        MethodInfo addResultList = typeof(GameMainView_12200100).GetMethod("AddResultList", BindingFlags.Instance | BindingFlags.NonPublic);
        List<ResultIterm> results = GameMainMgr_12200100.Instance.ResultList;
        results.Add(new ResultIterm(0, 0, -1));

        // As asserted, 0x14 gives type 1 and index 4, and 0x0B gives 0 and 11. 0x27 gives 2 and 7,
        // with special index 1 going with the 0x41 right after it. The entry added before the call
        // is not among the three that remain.
        addResultList.Invoke(view, new object[] { 5, new byte[] { 0x43, 0x14, 0x27, 0x41, 0x0B, 0x05 } });

        Assert.Equal(3, results.Count);
        Assert.Equal(new[] { 1, 4, -1 }, new[] { results[0].byZXHType, results[0].byResultIndex, results[0].bySpecailIndex });
        Assert.Equal(new[] { 2, 7, 1 }, new[] { results[1].byZXHType, results[1].byResultIndex, results[1].bySpecailIndex });
        Assert.Equal(new[] { 0, 11, -1 }, new[] { results[2].byZXHType, results[2].byResultIndex, results[2].bySpecailIndex });
    }
}
