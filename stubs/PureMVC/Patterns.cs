// Stand-in for the PureMVC framework's notification, mediator, proxy and simple command (C# port,
// PureMVC.Patterns): each talks to the facade of the moment.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body)
        {
            Name = name;
            Body = body;
        }

        public string Name { get; private set; }

        public object Body { get; private set; }
    }

    public class Mediator : IMediator
    {
        public const string NAME = "Mediator";

        private readonly string mediatorName;

        public Mediator(string mediatorName, object viewComponent)
        {
            // A null name stays null here; PureMVC's Mediator falls back to NAME.
            this.mediatorName = mediatorName;
            ViewComponent = viewComponent;
        }

        public string MediatorName
        {
            get { return mediatorName; }
        }

        public object ViewComponent { get; set; }

        protected IFacade Facade
        {
            get { return PureMVC.Patterns.Facade.Current; }
        }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        public void SendNotification(string notificationName, object body = null)
        {
            Facade.SendNotification(notificationName, body);
        }
    }

    public class Proxy : IProxy
    {
        public const string NAME = "Proxy";

        private readonly string proxyName;

        public Proxy(string proxyName, object data = null)
        {
            // As with Mediator, a null name stays null instead of becoming NAME, as PureMVC's
            // Proxy would make it.
            this.proxyName = proxyName;
            Data = data;
        }

        public string ProxyName
        {
            get { return proxyName; }
        }

        public object Data { get; set; }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        public void SendNotification(string notificationName, object body = null)
        {
            PureMVC.Patterns.Facade.Current.SendNotification(notificationName, body);
        }
    }

    public class SimpleCommand : ICommand
    {
        protected IFacade Facade
        {
            get { return PureMVC.Patterns.Facade.Current; }
        }

        public virtual void Execute(INotification notification)
        {
        }

        public void SendNotification(string notificationName, object body = null)
        {
            Facade.SendNotification(notificationName, body);
        }
    }
}
