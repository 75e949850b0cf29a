namespace MediatR
{
    // Nachrichten des Clients an den Server: Abfragen liefern T, Befehle liefern nichts oder T
    public interface IRequestQuery<out T> : IRequest<T> { }

    public interface IRequestCommand : IRequest { }

    public interface IRequestCommand<out T> : IRequest<T> { }
}
