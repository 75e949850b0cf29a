using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BizBusMessagingAPI.Configuration;
using BizBusMessagingAPI.Handlers;
using BizBusMessagingAPI.Infastructure;
using EasyNetQ;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BizBusMessagingAPI.Extensions
{
    /// <summary>
    /// Sendet die Antworten über EasyNetQ: jede Nachricht in die Warteschlange ihres Typnamens
    /// </summary>
    public class EasyNetQMessageSender : IMessageSender
    {
        private readonly IBus _bus;

        public EasyNetQMessageSender(IBus bus)
        {
            _bus = bus;
        }

        public Task SendAsync<TMessage>(TMessage message) where TMessage : class
        {
            return _bus.SendReceive.SendAsync(typeof(TMessage).Name, message, CancellationToken.None);
        }
    }

    /// <summary>
    /// Anmeldung des BizBus: Broker, Sender und die Handler der angegebenen Assemblies; UseBizBus empfängt die Nachrichten
    /// </summary>
    public static class BizBusExtensions
    {
        private static readonly List<IAsyncDisposable> _consumers = new List<IAsyncDisposable>();

        public static IServiceCollection AddBizBus(this IServiceCollection services, Action<IConnectionSettings> configure, Action<IServiceCollection> registerServices, params Assembly[] handlerAssemblies)
        {
            var settings = new ConnectionSettings();
            configure?.Invoke(settings);
            services.AddLogging();
            services.AddEasyNetQ(settings.Apply);
            services.AddSingleton<IMessageSender, EasyNetQMessageSender>();
            foreach (var handlerType in FindHandlerTypes(handlerAssemblies))
            {
                services.AddTransient(handlerType);
                services.AddSingleton(new HandlerRegistration(handlerType));
            }
            registerServices?.Invoke(services);
            return services;
        }

        /// <summary>
        /// Jeder Handler empfängt seine Nachrichten aus der Warteschlange mit dem Namen des Nachrichtentyps
        /// </summary>
        public static IServiceProvider UseBizBus(this IServiceProvider provider)
        {
            var bus = provider.GetRequiredService<IBus>();
            foreach (var registration in provider.GetServices<HandlerRegistration>())
            {
                var messageType = registration.MessageType;
                var method = typeof(BizBusExtensions).GetMethod(nameof(Subscribe), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(messageType);
                var consumer = ((Task<IAsyncDisposable>)method.Invoke(null, new object[] { bus, provider, registration.HandlerType })).GetAwaiter().GetResult();
                lock (_consumers)
                    _consumers.Add(consumer);
            }
            return provider;
        }

        private static Task<IAsyncDisposable> Subscribe<TMessage>(IBus bus, IServiceProvider provider, Type handlerType)
        {
            var handle = handlerType.GetMethod("HandleAsync", new[] { typeof(TMessage) });
            return bus.SendReceive.ReceiveAsync<TMessage>(typeof(TMessage).Name, message =>
            {
                var handler = provider.GetRequiredService(handlerType);
                return (Task)handle.Invoke(handler, new object[] { message });
            }, CancellationToken.None);
        }

        private static IEnumerable<Type> FindHandlerTypes(IEnumerable<Assembly> assemblies)
        {
            return assemblies.SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && HandlerRegistration.GetMessageType(t) != null);
        }

        internal class HandlerRegistration
        {
            public HandlerRegistration(Type handlerType)
            {
                HandlerType = handlerType;
                MessageType = GetMessageType(handlerType);
            }

            public Type HandlerType { get; }

            public Type MessageType { get; }

            /// <summary>
            /// Nachrichtentyp eines Handlers (erstes Typargument von CommandHandlerBase oder QueryHandlerBase)
            /// </summary>
            public static Type GetMessageType(Type type)
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(CommandHandlerBase<,,>) || t.GetGenericTypeDefinition() == typeof(QueryHandlerBase<,,,,>)))
                        return t.GetGenericArguments()[0];
                }
                return null;
            }
        }
    }
}
