// Stand-in for the PureMVC framework's facade (C# port, PureMVC.Patterns): one instance holds the command map
// (a notification's name gives a command class, made anew for each notification), the mediators by name and
// the notifications each listens for, and the proxies by name. Sending a notification runs its command, then
// hands it to each mediator that listens for it.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Facade : IFacade
    {
        protected static volatile IFacade m_instance;

        protected static readonly object m_staticSyncRoot = new object();

        private readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();
        private readonly Dictionary<string, IMediator> mediators = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, List<IMediator>> observers = new Dictionary<string, List<IMediator>>();
        private readonly Dictionary<string, IProxy> proxies = new Dictionary<string, IProxy>();

        protected Facade()
        {
            // Only InitializeController runs here; PureMVC's facade also runs its model and view
            // initializers when it is built.
            InitializeController();
        }

        /// <summary>The facade the commands, mediators and proxies talk to.</summary>
        internal static IFacade Current
        {
            get { return m_instance; }
        }

        protected virtual void InitializeController()
        {
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            commands[notificationName] = commandType;
        }

        public void RemoveCommand(string notificationName)
        {
            commands.Remove(notificationName);
        }

        public void RegisterMediator(IMediator mediator)
        {
            if (mediators.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            mediators[mediator.MediatorName] = mediator;
            foreach (string interest in mediator.ListNotificationInterests())
            {
                List<IMediator> listeners;
                if (!observers.TryGetValue(interest, out listeners))
                {
                    listeners = observers[interest] = new List<IMediator>();
                }
                listeners.Add(mediator);
            }
            mediator.OnRegister();
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            if (!mediators.TryGetValue(mediatorName, out mediator))
            {
                return null;
            }
            mediators.Remove(mediatorName);
            foreach (List<IMediator> listeners in observers.Values)
            {
                listeners.Remove(mediator);
            }
            mediator.OnRemove();
            return mediator;
        }

        public void RegisterProxy(IProxy proxy)
        {
            proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            proxies.TryGetValue(proxyName, out proxy);
            return proxy;
        }

        public IProxy RemoveProxy(string proxyName)
        {
            IProxy proxy = RetrieveProxy(proxyName);
            if (proxy != null)
            {
                proxies.Remove(proxyName);
                proxy.OnRemove();
            }
            return proxy;
        }

        public void SendNotification(string notificationName, object body = null)
        {
            INotification notification = new Notification(notificationName, body);
            Type commandType;
            // The mapped command always runs before any mediator hears the notification; in
            // PureMVC the command is one more observer, so a mediator registered before the
            // command hears it first.
            if (commands.TryGetValue(notificationName, out commandType))
            {
                ((ICommand)Activator.CreateInstance(commandType)).Execute(notification);
            }
            List<IMediator> listeners;
            if (observers.TryGetValue(notificationName, out listeners))
            {
                foreach (IMediator mediator in listeners.ToArray())
                {
                    mediator.HandleNotification(notification);
                }
            }
        }
    }
}
