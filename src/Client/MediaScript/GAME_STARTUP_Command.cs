/*
 * Registers the GameProxy shared with 12200100, a GameMediator built from the notification body
 * (the app object given to Startup), and a mediator wrapping NetController.Instance.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Game_12201100
{
    //初始化共用的model层及view层数据对象
    public class GAME_STARTUP_Command : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            Facade.RegisterProxy(new Game_12200100.GameProxy());

            Facade.RegisterMediator(new GameMediator(notification.Body));

            Facade.RegisterMediator(new netControllerMediator(NetController.Instance));
        }
    }
}
