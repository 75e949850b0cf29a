/*
 * Models a recurring order as an ordered list of invoices, where the first invoice is the template
 * whose date, role, reference, text and amount seed the others. Factories build the aggregate
 * either from given values or from invoices, and SetDate, SetRecurrences and SetPeriodicity
 * rebuild the list through GenerateInvoices, then reset Recurrences to the number of invoices that
 * fall inside the date range. Amount means the per-invoice amount for OrderType.StandingOrder and
 * the total split across the invoices for PayOff. Setter changes that move or re-price an existing
 * invoice go through rules that reject altering a paid invoice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Domain.StandingOrders.Rules;

namespace Obbenix.Core.Domain.StandingOrders
{
    public class StandingOrder : AggregateRoot<int>
    {
        /// <summary>
        /// Invoices in schedule order; index 0 is the template read by GenerateInvoices and
        /// GetTemplateInvoice, and during regeneration the entry at index i is reused for
        /// recurrence i + 1.
        /// </summary>
        private List<StandingOrderInvoice> _items;

        public string Name { get; private set; }

        public AccountingAmount Amount { get; private set; }

        public Periodicity Periodicity { get; private set; }

        public Date StartDate { get; private set; }

        public Recurrences Recurrences { get; private set; }

        public PersonRole PersonRole { get; private set; }

        public OrderType OrderType { get; private set; }

        /// <summary>
        /// When any invoices are passed, Recurrences comes from their count and the recurrences
        /// argument is ignored, so loading 3 invoices with a stored count of 5 reports 3. ToList
        /// copies the list, so later changes to the caller's list do not reach _items.
        /// </summary>
        private StandingOrder(int id, OrderType orderType, PersonRole personRole, string name, AccountingAmount amount,
            Date date, Periodicity periodicity, Recurrences recurrences, List<StandingOrderInvoice> invoices)
        {
            Id = id;
            Name = name;
            Amount = amount;
            StartDate = date;
            PersonRole = personRole;
            OrderType = orderType;
            Periodicity = periodicity;
            Recurrences = invoices.Count == 0 ? recurrences : Recurrences.Of(invoices.Count);
            _items = invoices.ToList();
        }

        /// <summary>
        /// Builds an order purely from invoices: start date and person role come from the first one
        /// and Recurrences from the count. The count rule is checked first, so invoices[0] is only
        /// read from a non-empty list. For PayOff the amount is the sum of the invoice amounts, so
        /// 100 + 100 + 50 gives 250; otherwise it is the first invoice's amount. Name is not
        /// assigned here.
        /// </summary>
        private StandingOrder(OrderType orderType, Periodicity periodicity, List<StandingOrderInvoice> invoices)
        {
            CheckRule(new InvoicesCountShouldBeMoreThanZeroRule(invoices));
            Id = -1;
            StartDate = invoices[0].Date;
            PersonRole = invoices[0].PersonRole;
            OrderType = orderType;
            Periodicity = periodicity;
            Recurrences = Recurrences.Of(invoices.Count);
            _items = invoices.ToList();
            Amount = orderType == OrderType.StandingOrder ? invoices[0].Amount : CalcPayOffTotalAmount(invoices);
        }

        /// <summary>
        /// Returns the template followed by one invoice for each later recurrence whose date lies
        /// inside dateRange. Dates outside the range are dropped, so 4 recurrences with occurrence
        /// 3 out of range give 3 invoices. Slot i is dated GetRecurrencyDate(templateDate, i + 1),
        /// the template counting as occurrence 1. An existing invoice at loop index i (not result
        /// position) keeps its id, reference, text and amount but gets the new date and Paid false;
        /// otherwise a new invoice with Guid.Empty copies the template.
        /// </summary>
        private static List<StandingOrderInvoice> GenerateInvoices(DateRange dateRange,
            StandingOrderInvoice templateInvoice, Periodicity periodicity, Recurrences recurrences,
            List<StandingOrderInvoice> existingInvoices)
        {
            var invoices = new List<StandingOrderInvoice>();

            var date = templateInvoice.Date;

            invoices.Add(templateInvoice);

            for (var i = 1; i < recurrences.Count; i++)
            {
                date = periodicity.GetRecurrencyDate(templateInvoice.Date, i + 1);

                if (dateRange.Contains(date))
                {
                    StandingOrderInvoice invoice;
                    if (existingInvoices.Count > i)
                    {
                        // A paid existing invoice can be reused only if its date stays the same;
                        // otherwise CheckRule rejects the change.
                        CheckRule(new InvoiceShouldNotBePaidWhenChangeDateRule(existingInvoices[i], date));
                        invoice = new StandingOrderInvoice(existingInvoices[i].InvoiceId, existingInvoices[i].PersonRole,
                            existingInvoices[i].ReferenceNumber, date,
                            existingInvoices[i].Text, existingInvoices[i].Amount, false);
                    }
                    else
                        invoice = new StandingOrderInvoice(Guid.Empty, templateInvoice.PersonRole,
                            templateInvoice.ReferenceNumber,
                            date, templateInvoice.Text, templateInvoice.Amount, false);

                    invoices.Add(invoice);
                }
            }

            return invoices;
        }

        /// <summary>
        /// Moves the template to newDate and regenerates the later invoices from it, reusing
        /// existing ids and amounts by index. An unchanged date returns early, and with no invoices
        /// only StartDate changes. Recurrences is recomputed because occurrences outside dateRange
        /// are dropped.
        /// </summary>
        public void SetDate(Date newDate, DateRange dateRange)
        {
            if (newDate == StartDate)
                return;

            StartDate = newDate;

            if (_items.Count == 0)
                return;

            // The template is replaced before regeneration because GenerateInvoices takes every
            // later date from its date; GetNewInvoice also refuses to move a paid template.
            _items[0] = GetNewInvoice(_items[0], StartDate);
            _items = GenerateInvoices(dateRange, _items[0], Periodicity, Recurrences, _items);
            Recurrences = Recurrences.Of(_items.Count);
        }

        private StandingOrderInvoice GetNewInvoice(StandingOrderInvoice invoice, Date newDate)
        {
            CheckRule(new InvoiceShouldNotBePaidWhenChangeDateRule(invoice, newDate));

            return new StandingOrderInvoice(invoice.InvoiceId, invoice.PersonRole, invoice.ReferenceNumber, newDate,
                invoice.Text, invoice.Amount, invoice.Paid);
        }

        /// <summary>
        /// For StandingOrder every invoice receives the full newAmount. For PayOff each invoice
        /// receives newAmount / Recurrences.Count rounded, and the last one receives what remains,
        /// so the parts add up to the total: if 100 over 3 rounds to 33.33, the invoices get 33.33,
        /// 33.33 and 33.34. remainedAmount is only reduced for PayOff, so for StandingOrder the
        /// last invoice also gets newAmount.
        /// </summary>
        private void RecalcAmount(AccountingAmount newAmount)
        {
            Amount = newAmount;

            var remainedAmount = newAmount;
            var partialAmount = OrderType == OrderType.StandingOrder
                ? newAmount
                : (newAmount / Recurrences.Count).Round(false);

            for (var i = 0; i < _items.Count; i++)
            {
                var invoiceAmount = (i == _items.Count - 1)
                    ? remainedAmount
                    : partialAmount;

                _items[i] = GetNewInvoice(_items[i], invoiceAmount);

                if (OrderType == OrderType.PayOff)
                    remainedAmount -= invoiceAmount;
            }
        }

        /// <summary>
        /// An amount equal to the current one returns before any invoice is touched, so paid
        /// invoices are not checked in that case.
        /// </summary>
        public void SetAmount(AccountingAmount newAmount)
        {
            if (newAmount == Amount)
                return;

            RecalcAmount(newAmount);
        }

        /// <summary>
        /// Copies everything except the amount, including Paid; a paid invoice given a different
        /// amount is rejected by the rule.
        /// </summary>
        private StandingOrderInvoice GetNewInvoice(StandingOrderInvoice invoice, AccountingAmount newAmount)
        {
            CheckRule(new InvoiceShouldNotBePaidWhenChangeAmountRule(invoice, newAmount));

            return new StandingOrderInvoice(invoice.InvoiceId, invoice.PersonRole, invoice.ReferenceNumber,
                invoice.Date,
                invoice.Text, newAmount, invoice.Paid);
        }

        /// <summary>
        /// Returns null when the order has no invoices.
        /// </summary>
        public StandingOrderInvoice GetTemplateInvoice()
        {
            return _items.FirstOrDefault();
        }

        /// <summary>
        /// After regeneration Recurrences reflects only the invoices inside dateRange, which can be
        /// fewer than requested. For PayOff the unchanged total is then spread over the new count,
        /// so 300 on 2 invoices becomes 3 invoices of 100; StandingOrder amounts stay per invoice.
        /// </summary>
        public void SetRecurrences(Recurrences recurrences, DateRange dateRange)
        {
            if (Recurrences == recurrences)
                return;

            Recurrences = recurrences;

            if (_items.Count == 0)
                return;

            _items = GenerateInvoices(dateRange, _items[0], Periodicity, Recurrences, _items);
            Recurrences = Recurrences.Of(_items.Count);

            if (_items.Count > 0) StartDate = _items[0].Date;

            if (OrderType == OrderType.PayOff)
                RecalcAmount(Amount);
        }

        /// <summary>
        /// Regenerates the dates from the template date with the new periodicity. Amounts are not
        /// redistributed here, even for PayOff, while the invoice count can shrink when dates leave
        /// dateRange.
        /// </summary>
        public void SetPeriodicity(Periodicity periodicity, DateRange dateRange)
        {
            if (Periodicity == periodicity)
                return;

            Periodicity = periodicity;

            if (_items.Count == 0)
                return;

            _items = GenerateInvoices(dateRange, _items[0], Periodicity, Recurrences, _items);
            Recurrences = Recurrences.Of(_items.Count);

            if (_items.Count > 0) StartDate = _items[0].Date;
        }

        /// <summary>
        /// Replaces all state in place without running any rule. StartDate and, for StandingOrder,
        /// Amount come from the first invoice when there is one, falling back to the date and
        /// amount arguments. For PayOff the amount is the invoice sum, or the given amount for an
        /// empty list. Recurrences is taken as given rather than from the invoice count.
        /// </summary>
        public void Reset(OrderType orderType, PersonRole personRole, Periodicity periodicity,
            Recurrences recurrencies,
            string name, Date date, AccountingAmount amount, IEnumerable<StandingOrderInvoice> invoices)
        {
            var firstInvoice = invoices.FirstOrDefault();

            Name = name ?? string.Empty;
            OrderType = orderType;
            StartDate = firstInvoice?.Date ?? date;
            Periodicity = periodicity;
            Recurrences = recurrencies;
            PersonRole = personRole;
            _items = invoices.ToList();

            Amount = orderType == OrderType.StandingOrder
                ? firstInvoice?.Amount ?? amount
                : CalcPayOffTotalAmount(invoices, amount);
        }

        /// <summary>
        /// Builds the next run as a new order with id -1, leaving this one unchanged: with 12
        /// recurrences the new start is occurrence 13 counted from StartDate. The copied invoices
        /// get Guid.Empty and Paid false, so SetDate can move every one of them without the
        /// paid-invoice rule rejecting it.
        /// </summary>
        public StandingOrder Continue(DateRange dateRange)
        {
            var date = Periodicity.GetRecurrencyDate(StartDate, Recurrences.Count + 1);

            var stOrder = Load(-1, OrderType, PersonRole, Name, Amount, StartDate, Periodicity, Recurrences,
                _items.Select(i =>
                    new StandingOrderInvoice(Guid.Empty, i.PersonRole, i.ReferenceNumber, i.Date, i.Text, i.Amount,
                        false)).ToArray());

            stOrder.SetDate(date, dateRange);

            return stOrder;
        }

        /// <summary>
        /// Returns a read-only view of the current list rather than a copy.
        /// </summary>
        public IReadOnlyList<StandingOrderInvoice> GetInvoiceItems()
        {
            return _items.AsReadOnly();
        }

        /// <summary>
        /// Generates the schedule from one template, then applies the template amount through
        /// SetAmount. For PayOff that amount is the total and is split across the generated
        /// invoices; for StandingOrder each invoice gets it in full. Amount starts as
        /// AccountingAmount.Undefined until SetAmount assigns it.
        /// </summary>
        public static StandingOrder GenerateFromTemplate(DateRange dateRange, StandingOrderInvoice templateInvoice,
            OrderType orderType, Periodicity periodicity, Recurrences recurrences)
        {
            var stOrder = new StandingOrder(-1, orderType, templateInvoice.PersonRole, string.Empty,
                AccountingAmount.Undefined,
                templateInvoice.Date, periodicity, recurrences,
                GenerateInvoices(dateRange, templateInvoice, periodicity, recurrences,
                    new List<StandingOrderInvoice>()));

            stOrder.SetAmount(templateInvoice.Amount);
            return stOrder;
        }

        /// <summary>
        /// Rebuilds an order from existing invoices and then applies amount, date, periodicity and
        /// recurrences in that order. Periodicity starts as Undefined, so SetPeriodicity
        /// regenerates the dates unless periodicity is itself Undefined. SetRecurrences runs last,
        /// so a PayOff total is split over the final count. An Undefined amount is derived from the
        /// invoices, as in the invoice-list constructor.
        /// </summary>
        public static StandingOrder Regenerate(DateRange dateRange, OrderType orderType, Periodicity periodicity,
            Recurrences recurrences, Date date, AccountingAmount amount,
            params StandingOrderInvoice[] invoices)
        {
            CheckRule(new InvoicesCountShouldBeMoreThanZeroRule(invoices.ToList()));

            var stOrder = new StandingOrder(orderType, Periodicity.Undefined, invoices.ToList());

            if (amount != AccountingAmount.Undefined)
                stOrder.SetAmount(amount);
            else
                stOrder.Amount = orderType == OrderType.StandingOrder
                    ? invoices[0].Amount
                    : CalcPayOffTotalAmount(invoices);

            stOrder.SetDate(date, dateRange);
            stOrder.SetPeriodicity(periodicity, dateRange);
            stOrder.SetRecurrences(recurrences, dateRange);

            return stOrder;
        }

        /// <summary>
        /// Unlike Load, a null name becomes empty; any invoices make their count override
        /// recurrences.
        /// </summary>
        public static StandingOrder Create(OrderType orderType, PersonRole personRole, Periodicity periodicity,
            Recurrences recurrences, string name, Date date,
            AccountingAmount amount,
            params StandingOrderInvoice[] invoices)
        {
            return new StandingOrder(-1, orderType, personRole, name ?? string.Empty, amount, date, periodicity,
                recurrences, invoices.ToList());
        }

        /// <summary>
        /// Restores an order under a given id; the name is passed through unchanged, including
        /// null.
        /// </summary>
        public static StandingOrder Load(int id, OrderType orderType, PersonRole personRole, string name,
            AccountingAmount amount, Date date, Periodicity periodicity, Recurrences recurrences,
            params StandingOrderInvoice[] invoices)
        {
            return new StandingOrder(id, orderType, personRole, name, amount, date, periodicity, recurrences,
                invoices.ToList());
        }

        /// <summary>
        /// Sums the invoice amounts with AccountingAmount addition, which applies the currency
        /// check of CurrencyAmount addition. An empty sequence yields the given fallback, or
        /// Undefined when none is given.
        /// </summary>
        private static AccountingAmount CalcPayOffTotalAmount(IEnumerable<StandingOrderInvoice> invoices,
            AccountingAmount amount = null)
        {
            return (invoices.Count() == 0)
                ? amount ?? AccountingAmount.Undefined
                : invoices.Select(i => i.Amount).Aggregate((x, y) => x + y);
        }
    }
}
