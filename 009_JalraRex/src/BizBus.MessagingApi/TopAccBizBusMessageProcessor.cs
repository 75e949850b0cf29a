/*
 * Starts and stops one process-wide EasyNetQ bus, and holds the handler methods for broadcast and
 * request messages. Start first tears down any earlier bus. It then registers BizBus services from
 * a configuration callback and from the assembly that contains TenantQueryMsgHandler, builds a
 * service provider, calls UseBizBus on it and keeps the resolved IBus in a static field. Stop
 * disposes that bus's advanced connection and clears the field, so the two calls share that field.
 * Every Process* method returns a completed task, and the broadcast ones first compare the
 * message's publisher id with this process's own id.
 */
using IxteRio.Messaging.Obbenix;
using BizBusMessagingAPI.Configuration;
using BizBusMessagingAPI.Extensions;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using IxtaVik;
using JalraRex;
using JalraRex.BizBus.Handlers;
using EasyNetQ;
using BizBusMessagingAPI;

namespace BizBus.MessagingApi {
    public static class TopAccBizBusMessageProcessor {

        /// <summary>
        /// The one bus for the process: null before the first Start and after Stop, set only by
        /// Start and cleared only by Stop.
        /// </summary>
        private static IBus _bus;

        /// <summary>
        /// Each call replaces the current bus, and configure is passed on to AddBizBus unchanged.
        /// </summary>
        public static void Start(Action<IConnectionSettings> configure) {
            // Stop runs first so that a second Start does not leave the earlier connection open
            // with nothing left referring to it.
            Stop();

            var serviceCollection = new ServiceCollection();
            // The second lambda registers no services of its own, so the collection holds only
            // what AddBizBus adds for the given assembly.
            try {

                // Register the message handlers found in the given assembly.
                serviceCollection
                    .AddBizBus(configure,
                        registerSrevice => { },
                        typeof(TenantQueryMsgHandler).Assembly
                        );

            } catch (System.Reflection.ReflectionTypeLoadException e) {
                // A ReflectionTypeLoadException only reports that some types failed to load, and
                // the cause for each type is in LoaderExceptions, so each one is logged before the
                // bare throw rethrows the exception with its original stack. _bus stays null in
                // that case, because Stop has already cleared it.
                foreach (var t in e.LoaderExceptions) {
                    TzServer.LogException("TopAccBizBusMessageProcessor.Start", t, false);
                }
                throw;
            }

            // UseBizBus works on the built provider, so it must follow BuildServiceProvider, and
            // it runs before the bus is read out.
            var serviceProvider = serviceCollection.BuildServiceProvider();
            serviceProvider.UseBizBus();

            // GetService returns null when no IBus is registered, and _bus then stays null, so a
            // later Stop does nothing.
            _bus = serviceProvider.GetService<IBus>();
        }

        /// <summary>
        /// With no bus present, for example before any Start or on a second call, only the null
        /// check runs and nothing is logged or disposed.
        /// </summary>
        public static void Stop() {
            if (_bus != null) {
                TzServer.LogMessage(null, "BizBus disposing rebbitmq connection...");
                // EasyNetQ 8: IBus selbst ist nicht IDisposable, der Advanced-Bus schliesst die Verbindung
                (_bus.Advanced as IDisposable)?.Dispose();
                // Clearing the field after disposal makes a repeated Stop do nothing, and lets
                // Start build a new bus.
                _bus = null;
            }
        }

        #region PubSub

        public static Task ProcessBankAccountBroadcastMsg(EasyNetQ.IMessage<BankAccountBroadcastMsg> message, EasyNetQ.MessageReceivedInfo info) {
            // The publisher id is compared ordinally while ignoring case, so "Node-A" and "node-a"
            // both count as this process's own id and return at once.
            if (string.Compare(BbMessageApiConstants.MyPubSubId, message.Body.PublisherId, StringComparison.OrdinalIgnoreCase) == 0) {
                // Don't handle my own direct messages, just ACK them away.
                return Task.CompletedTask;
            }
            // Messages from other publishers also reach a completed task here, so both branches
            // end the same way for the bus.
            return Task.CompletedTask;
        }

        public static Task ProcessCustomerBroadcastMsg(EasyNetQ.IMessage<CustomerBroadcastMsg> message, EasyNetQ.MessageReceivedInfo info) {
            // Same case-insensitive check against this process's own publisher id as in the other
            // broadcast handlers.
            if (string.Compare(BbMessageApiConstants.MyPubSubId, message.Body.PublisherId, StringComparison.OrdinalIgnoreCase) == 0) {
                // Don't handle my own direct messages, just ACK them away.
                return Task.CompletedTask;
            }
            return Task.CompletedTask;
        }

        public static Task ProcessPaymentBroadcastMsg(EasyNetQ.IMessage<PaymentBroadcastMsg> message, EasyNetQ.MessageReceivedInfo info) {
            if (string.Compare(BbMessageApiConstants.MyPubSubId, message.Body.PublisherId, StringComparison.OrdinalIgnoreCase) == 0) {
                // Don't handle my own direct messages, just ACK them away.
                return Task.CompletedTask;
            }
            return Task.CompletedTask;
        }

        public static Task ProcessPaymentTermBroadcastMsg(EasyNetQ.IMessage<PaymentTermBroadcastMsg> message, EasyNetQ.MessageReceivedInfo info) {
            if (string.Compare(BbMessageApiConstants.MyPubSubId, message.Body.PublisherId, StringComparison.OrdinalIgnoreCase) == 0) {
                // Don't handle my own direct messages, just ACK them away.
                return Task.CompletedTask;
            }
            return Task.CompletedTask;
        }

        public static Task ProcessPostingAccountBroadcastMsg(EasyNetQ.IMessage<PostingAccountBroadcastMsg> message, EasyNetQ.MessageReceivedInfo info) {
            if (string.Compare(BbMessageApiConstants.MyPubSubId, message.Body.PublisherId, StringComparison.OrdinalIgnoreCase) == 0) {
                // Don't handle my own direct messages, just ACK them away.
                return Task.CompletedTask;
            }
            return Task.CompletedTask;
        }

        public static Task ProcessSupplierBroadcastMsg(EasyNetQ.IMessage<SupplierBroadcastMsg> message, EasyNetQ.MessageReceivedInfo info) {
            if (string.Compare(BbMessageApiConstants.MyPubSubId, message.Body.PublisherId, StringComparison.OrdinalIgnoreCase) == 0) {
                // Don't handle my own direct messages, just ACK them away.
                return Task.CompletedTask;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Tenant broadcasts pass through the same own-id check before ending in a completed task.
        /// </summary>
        public static Task ProcessTenantBroadcastMsg(EasyNetQ.IMessage<TenantBroadcastMsg> message, EasyNetQ.MessageReceivedInfo info) {
            if (string.Compare(BbMessageApiConstants.MyPubSubId, message.Body.PublisherId, StringComparison.OrdinalIgnoreCase) == 0) {
                // Don't handle my own direct messages, just ACK them away.
                return Task.CompletedTask;
            }
            return Task.CompletedTask;
        }

        public static Task ProcessVatBroadcastMsg(EasyNetQ.IMessage<VatBroadcastMsg> message, EasyNetQ.MessageReceivedInfo info) {
            if (string.Compare(BbMessageApiConstants.MyPubSubId, message.Body.PublisherId, StringComparison.OrdinalIgnoreCase) == 0) {
                // Don't handle my own direct messages, just ACK them away.
                return Task.CompletedTask;
            }
            return Task.CompletedTask;
        }

        #endregion

        #region Requests

        /// <summary>
        /// The request handlers do not read message or info, and each returns an already completed
        /// task, so every request ends as soon as the bus invokes its handler.
        /// </summary>
        public static Task ProcessCustomerUpsertMsg(EasyNetQ.IMessage<CustomerUpsertMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessCustomerDeleteMsg(EasyNetQ.IMessage<CustomerDeleteMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessInvoiceUpsertMsg(EasyNetQ.IMessage<InvoiceUpsertMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessSupplierUpsertMsg(EasyNetQ.IMessage<SupplierUpsertMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessSupplierDeleteMsg(EasyNetQ.IMessage<SupplierDeleteMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessBankAccountQueryMsg(EasyNetQ.IMessage<BankAccountQueryMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessCustomerQueryMsg(EasyNetQ.IMessage<CustomerQueryMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessInvoiceQueryMsg(EasyNetQ.IMessage<InvoiceQueryMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessPaymentQueryMsg(EasyNetQ.IMessage<PaymentQueryMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessPaymentTermQueryMsg(EasyNetQ.IMessage<PaymentTermQueryMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessPostingAccountQueryMsg(EasyNetQ.IMessage<PostingAccountQueryMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        public static Task ProcessSupplierQueryMsg(EasyNetQ.IMessage<SupplierQueryMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The method is async with an empty body, so its task is already complete when it returns,
        /// the same result as the non-async handlers around it.
        /// </summary>
        public static async Task ProcessTenantQueryMsg(EasyNetQ.IMessage<TenantQueryMsg> message, EasyNetQ.MessageReceivedInfo info) {
        }

        public static Task ProcessVatQueryMsg(EasyNetQ.IMessage<VatQueryMsg> message, EasyNetQ.MessageReceivedInfo info) {
            return Task.CompletedTask;
        }

        #endregion
    }
}
