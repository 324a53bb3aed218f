/*
 * Wraps a NetController as a PureMVC mediator that lists no interests and reacts to no
 * notifications; its register and remove hooks only call the base. Its one private helper sends
 * WANTTOCHANGE_MAINGAME with the body ONRECEIVEGAME_108, the same notification GameMediator sends
 * with another body.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
namespace Game_12200100
{
	public class netControllerMediator : Mediator
	{
	    public new const string NAME = "netControllerMediator";

	    public netControllerMediator( object viewComponent )
            :base(NAME, viewComponent)
        {

	    }

		public NetController Application
		{
            // Null when the wrapped component is not a NetController.
            get { return ViewComponent as NetController; }
		}

		#region 默认重写方法

        public override IList<string> ListNotificationInterests()
        {
            IList<string> interests = new List<string>();

            return interests;
        }

        public override void HandleNotification(INotification notification)
        {
           
        }

		#endregion    

		#region Register AND  Remove

		public override void OnRegister()
		{
			base.OnRegister();
		}
		
		public override void OnRemove()
		{
			base.OnRemove();
		}

		#endregion

		#region Function Of Self

		
		/// <summary>
		/// 收到游戏数据
		/// </summary>
		private void Application_OnReceiveGameMainMsg()
		{
			SendNotification("WANTTOCHANGE_MAINGAME", "ONRECEIVEGAME_108");
		}
		#endregion
	}
}
