using System;
using System.Linq;
using System.Threading.Tasks;
using BizBusMessagingAPI.Infastructure;
using FluentValidation;
using IxteRio.Messaging.Obbenix;
using Microsoft.Extensions.Logging;

namespace BizBusMessagingAPI.Handlers
{
    /// <summary>
    /// Gemeinsamer Ablauf der Handler: Nachricht empfangen, DTO prüfen, verarbeiten, Antwort senden
    /// </summary>
    public abstract class MessageHandlerBase<TMessage, TDto, TValidator>
        where TMessage : IxteRioMessageBase
        where TValidator : AbstractValidator<TDto>, new()
    {
        protected MessageHandlerBase(IMessageSender sender, ILogger logger)
        {
            this.Sender = sender ?? throw new ArgumentNullException(nameof(sender));
            this.Logger = logger;
        }

        protected IMessageSender Sender { get; }

        protected ILogger Logger { get; }

        /// <summary>
        /// Das DTO der Nachricht
        /// </summary>
        protected abstract TDto GetDto(TMessage message);

        /// <summary>
        /// Prüft das DTO; bei Fehlern ist die Bestätigung mit ValidationFailed gefüllt und das Ergebnis false
        /// </summary>
        protected bool Validate(TMessage message, TDto dto, ConfirmationMsg confirmation)
        {
            if (dto == null)
            {
                SetError(confirmation, BbMessageErrorType.ValidationFailed, $"{typeof(TMessage).Name}: the message has no DTO");
                return false;
            }

            var result = new TValidator().Validate(dto);
            if (!result.IsValid)
            {
                SetError(confirmation, BbMessageErrorType.ValidationFailed, result.Errors.Select(e => e.ErrorMessage).ToArray());
                return false;
            }

            return true;
        }

        protected ConfirmationMsg CreateConfirmation(TMessage message)
        {
            return new ConfirmationMsg
            {
                MessageId = Guid.NewGuid().ToString(),
                PublisherId = BbMessageApiConstants.MyPubSubId,
                OriginalMessageId = message.MessageId,
                OriginalMessageType = typeof(TMessage).Name,
                Success = true,
            };
        }

        protected void SetError(ConfirmationMsg confirmation, BbMessageErrorType errorType, params string[] messages)
        {
            confirmation.Success = false;
            confirmation.ErrorType = errorType;
            confirmation.ErrorMessages = messages;
            this.Logger?.LogWarning("{0} {1}: {2}", typeof(TMessage).Name, errorType, string.Join("; ", messages));
        }
    }

    /// <summary>
    /// Handler eines Befehls (Anlegen/Ändern/Löschen): Antwort ist eine ConfirmationMsg
    /// </summary>
    public abstract class CommandHandlerBase<TMessage, TDto, TValidator> : MessageHandlerBase<TMessage, TDto, TValidator>
        where TMessage : IxteRioMessageBase
        where TValidator : AbstractValidator<TDto>, new()
    {
        protected CommandHandlerBase(IMessageSender sender, ILogger logger) : base(sender, logger)
        {
        }

        /// <summary>
        /// Führt den Befehl aus; eine Ausnahme wird zur Bestätigung mit ProcessingFailure
        /// </summary>
        protected abstract Task OnProcessMessage(TDto dto, ConfirmationMsg resultMessage);

        public async Task<ConfirmationMsg> HandleAsync(TMessage message)
        {
            var confirmation = CreateConfirmation(message);
            var dto = GetDto(message);
            if (Validate(message, dto, confirmation))
            {
                try
                {
                    await OnProcessMessage(dto, confirmation);
                }
                catch (Exception ex)
                {
                    SetError(confirmation, BbMessageErrorType.ProcessingFailure, ex.GetBaseException().Message);
                }
            }

            await this.Sender.SendAsync(confirmation);
            return confirmation;
        }
    }

    /// <summary>
    /// Handler einer Abfrage: Antwort ist die Ergebnisnachricht, bei einem Fehler eine ConfirmationMsg
    /// </summary>
    public abstract class QueryHandlerBase<TMessage, TDto, TResult, TResultMessage, TValidator> : MessageHandlerBase<TMessage, TDto, TValidator>
        where TMessage : IxteRioMessageBase
        where TResultMessage : IxteRioMessageBase, new()
        where TValidator : AbstractValidator<TDto>, new()
    {
        protected QueryHandlerBase(IMessageSender sender, ILogger logger) : base(sender, logger)
        {
        }

        protected abstract Task<TResult[]> GetQueryResult(TDto dto);

        protected abstract void OnAssignResult(TResultMessage resultMessage, TResult[] result);

        /// <summary>
        /// Beantwortet die Abfrage; Ergebnis: die gesendete Antwort (TResultMessage oder ConfirmationMsg)
        /// </summary>
        public async Task<IxteRioMessageBase> HandleAsync(TMessage message)
        {
            var confirmation = CreateConfirmation(message);
            var dto = GetDto(message);
            if (Validate(message, dto, confirmation))
            {
                try
                {
                    var result = await GetQueryResult(dto);
                    var resultMessage = new TResultMessage
                    {
                        MessageId = Guid.NewGuid().ToString(),
                        PublisherId = BbMessageApiConstants.MyPubSubId,
                    };
                    SetOriginalMessageId(resultMessage, message.MessageId);
                    OnAssignResult(resultMessage, result ?? new TResult[0]);
                    await this.Sender.SendAsync(resultMessage);
                    return resultMessage;
                }
                catch (Exception ex)
                {
                    SetError(confirmation, BbMessageErrorType.ProcessingFailure, ex.GetBaseException().Message);
                }
            }

            await this.Sender.SendAsync(confirmation);
            return confirmation;
        }

        private static void SetOriginalMessageId(TResultMessage resultMessage, string originalMessageId)
        {
            typeof(TResultMessage).GetProperty("OriginalMessageId")?.SetValue(resultMessage, originalMessageId);
        }
    }
}
