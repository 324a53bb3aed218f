// Stand-in for the PureMVC framework's interfaces (C# port, PureMVC.Interfaces); ICommand and IProxy are in src.
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    /// <summary>A named message with a body, sent through the facade to the commands and mediators that listen for it.</summary>
    public interface INotification
    {
        string Name { get; }

        object Body { get; }
    }

    /// <summary>A view's go-between: it names the notifications it listens for and handles them.</summary>
    public interface IMediator
    {
        string MediatorName { get; }

        IList<string> ListNotificationInterests();

        void HandleNotification(INotification notification);

        void OnRegister();

        void OnRemove();
    }

    /// <summary>The one entry to the commands, mediators and proxies.</summary>
    public interface IFacade
    {
        /// <summary>
        /// Unlike PureMVC's IFacade, no RegisterCommand, RetrieveMediator or HasProxy here.
        /// </summary>
        void RemoveCommand(string notificationName);

        void RegisterMediator(IMediator mediator);

        IMediator RemoveMediator(string mediatorName);

        void RegisterProxy(IProxy proxy);

        IProxy RetrieveProxy(string proxyName);

        IProxy RemoveProxy(string proxyName);

        void SendNotification(string notificationName, object body = null);
    }
}
