/*
 * Connects the GameStart view to the PureMVC notification flow for screen changes. On registration
 * it fetches GameProxy and subscribes to the view's two events; removal unsubscribes them and also
 * removes GameProxy from the facade. A view-state request from the view goes out as
 * CHANGE_VIEWSTATE, and an incoming VIEWSTATE_CHANGED notification carries the state string that
 * UpdateViewState turns into a call on the view.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

namespace Game_12200100
{
	public class GameMediator : Mediator
	{
        public new const string NAME = "GameMediator";
        private GameProxy appProxy;
        public GameStart  Application
	    {
	        get { return ViewComponent as GameStart; }
	    }
	    public GameMediator(object viewComponent)
            :base(NAME, viewComponent)
	    {

	    }

		#region 默认重写方法
	    public override IList<string> ListNotificationInterests()
	    {
            IList<string> interests = new List<string>();
            interests.Add("VIEWSTATE_CHANGED");

	        return interests;
	    }

	    public override void HandleNotification(INotification notification)
	    {
	        switch (notification.Name)
	        {
                case "VIEWSTATE_CHANGED":
                    UpdateViewState((string)notification.Body);
	                break;
	        }
	    }

		#endregion    

		#region Register AND  Remove

		public override void OnRegister()
		{
			base.OnRegister();
			appProxy = Facade.RetrieveProxy("GameProxy") as GameProxy;
			// Subscribing here and unsubscribing in OnRemove keeps the view's events from calling
			// into a mediator that is no longer registered.
			Application.OnChangeViewState += Application_OnChangeViewState;
			Application.OnLoadingComplete += Loading_Complete;
		}
		
		public override void OnRemove()
		{
			base.OnRemove();
			// Ties GameProxy's registration to this mediator's, so removing the mediator also
			// drops the proxy.
			Facade.RemoveProxy("GameProxy");
			Application.OnChangeViewState -= Application_OnChangeViewState;
            Application.OnLoadingComplete -= Loading_Complete;
		}

		#endregion
		

	    #region Function Of Self

        /// <summary>
        /// 加载完成
        /// </summary>
	    private void Loading_Complete()
        {

            // The body ONLOADINGCOMPLETE tells the WANTTOCHANGE_MAINGAME handler which event sent
            // it; netControllerMediator sends the same notification with a different body.
            SendNotification("WANTTOCHANGE_MAINGAME", "ONLOADINGCOMPLETE");
        }
		/// <summary>
		/// 当有一切换命令
		/// </summary>
		/// <param name="obj"> 视图 </param>
		private void Application_OnChangeViewState( string obj )
		{
		    SendNotification("CHANGE_VIEWSTATE", obj );
		}
		/// <summary>
		/// 收到改变
		/// </summary>
		/// <param name="state"></param>
		private void UpdateViewState(string state)
		{
		    // State strings other than the three listed are ignored and leave the view as it is.
		    switch (state)
		    {
                case "WELCOMESTATE":

		            Application.OnChange_WelcomeStateView();

                    break;
                case "SELECTTABLE":
		            //桌子选择
                    Application.OnChange_SelectTableStateView();


		            break;
                case "GAMEMAIN":
		            Application.OnChange_GameMainStateView();

		            break;
		    }
		}

        #endregion

    }
}
