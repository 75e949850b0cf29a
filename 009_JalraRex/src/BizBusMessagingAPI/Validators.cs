using System;
using FluentValidation;
using IxteRio.Messaging.Obbenix;

namespace BizBusMessagingAPI.Validators
{
    /// <summary>
    /// Gemeinsame Regel: das DTO nennt seinen Mandanten (TenantGuid, eine GUID)
    /// </summary>
    public abstract class TenantMsgDtoValidator<TDto> : AbstractValidator<TDto>
        where TDto : IxteRioMsgDtoBase
    {
        protected TenantMsgDtoValidator()
        {
            RuleFor(d => d.TenantGuid)
                .NotEmpty()
                .Must(g => Guid.TryParse(g, out _)).WithMessage("'TenantGuid' must be a GUID.");
        }
    }

    /// <summary>
    /// Regel für Abfragen mit Zeitraum (UNIX-Zeit): das Ende liegt nicht vor dem Beginn
    /// </summary>
    internal static class PeriodRule
    {
        internal static bool IsValid(long start, long end)
        {
            return start == 0 || end == 0 || end >= start;
        }
    }

    public class CustomerUpsertMsgDtoValidator : TenantMsgDtoValidator<CustomerUpsertMsgDto>
    {
        public CustomerUpsertMsgDtoValidator()
        {
            RuleFor(d => d.CustomerMsg).NotNull();
            RuleFor(d => d.CustomerMsg.CustomerNumber).NotEmpty().When(d => d.CustomerMsg != null);
            RuleFor(d => d.CustomerMsg.Name).NotEmpty().When(d => d.CustomerMsg != null);
        }
    }

    public class CustomerDeleteMsgDtoValidator : TenantMsgDtoValidator<CustomerDeleteMsgDto>
    {
        public CustomerDeleteMsgDtoValidator()
        {
            RuleFor(d => d.CustomerNumber).NotEmpty();
        }
    }

    public class CustomerQueryMsgDtoValidator : TenantMsgDtoValidator<CustomerQueryMsgDto>
    {
    }

    public class SupplierUpsertMsgDtoValidator : TenantMsgDtoValidator<SupplierUpsertMsgDto>
    {
        public SupplierUpsertMsgDtoValidator()
        {
            RuleFor(d => d.Supplier).NotNull();
            RuleFor(d => d.Supplier.SupplierNumber).NotEmpty().When(d => d.Supplier != null);
            RuleFor(d => d.Supplier.Name).NotEmpty().When(d => d.Supplier != null);
        }
    }

    public class SupplierDeleteMsgDtoValidator : TenantMsgDtoValidator<SupplierDeleteMsgDto>
    {
        public SupplierDeleteMsgDtoValidator()
        {
            RuleFor(d => d.SupplierNumber).NotEmpty();
        }
    }

    public class SupplierQueryMsgDtoValidator : TenantMsgDtoValidator<SupplierQueryMsgDto>
    {
    }

    public class InvoiceUpsertMsgDtoValidator : TenantMsgDtoValidator<InvoiceUpsertMsgDto>
    {
        public InvoiceUpsertMsgDtoValidator()
        {
            RuleFor(d => d.Invoice).NotNull();
            RuleFor(d => d.Invoice.InvoiceNumber).NotEmpty().When(d => d.Invoice != null);
            RuleFor(d => d.Invoice.CustomerNumber).NotEmpty().When(d => d.Invoice != null);
        }
    }

    public class InvoiceQueryMsgDtoValidator : TenantMsgDtoValidator<InvoiceQueryMsgDto>
    {
        public InvoiceQueryMsgDtoValidator()
        {
            RuleFor(d => d).Must(d => PeriodRule.IsValid(d.InvoicePeriodStartDate, d.InvoicePeriodEndDate))
                .WithMessage("'InvoicePeriodEndDate' must not be before 'InvoicePeriodStartDate'.");
        }
    }

    public class InvoicePaymentsQueryMsgDtoValidator : TenantMsgDtoValidator<InvoicePaymentsQueryMsgDto>
    {
        public InvoicePaymentsQueryMsgDtoValidator()
        {
            RuleFor(d => d.InvoiceNumbers).NotEmpty();
        }
    }

    public class PaymentQueryMsgDtoValidator : TenantMsgDtoValidator<PaymentQueryMsgDto>
    {
        public PaymentQueryMsgDtoValidator()
        {
            RuleFor(d => d).Must(d => PeriodRule.IsValid(d.PaymentDateStart, d.PaymentDateEnd))
                .WithMessage("'PaymentDateEnd' must not be before 'PaymentDateStart'.");
        }
    }

    public class PaymentTermQueryMsgDtoValidator : TenantMsgDtoValidator<PaymentTermQueryMsgDto>
    {
    }

    public class PostingAccountQueryMsgDtoValidator : TenantMsgDtoValidator<PostingAccountQueryMsgDto>
    {
    }

    public class BankAccountQueryMsgDtoValidator : TenantMsgDtoValidator<BankAccountQueryMsgDto>
    {
    }

    public class VatQueryMsgDtoValidator : TenantMsgDtoValidator<VatQueryMsgDto>
    {
    }

    public class VatPeriodQueryMsgDtoValidator : TenantMsgDtoValidator<VatPeriodQueryMsgDto>
    {
    }

    /// <summary>
    /// Die Mandantenabfrage liefert alle Mandanten: kein Mandant im DTO
    /// </summary>
    public class TenantQueryMsgDtoValidator : AbstractValidator<TenantQueryMsgDto>
    {
    }
}
