/*
 * Implements a Windows Forms dialog for creating and editing a standing order, either loaded by id
 * or generated from a chosen template invoice. Most edits to periodicity, order type, recurrences,
 * start date, amounts or currency send the form's values to StandingOrderService to regenerate the
 * order. FillControls then redraws every control from the returned StandingOrder and keeps it in
 * _lastStandingOrder as the baseline for later change checks. _locker is held while controls are
 * filled or a request runs, so handlers fired in that window do nothing. The form switches between
 * a compact configuration without the invoice grid and a full one with it, each saved under its
 * own configuration name.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PelriDor;
using DradaVel;
using IxtaVik;
using Obbenix.Core.Common.DTO.StandingOrders;

namespace PelvaTor
{
  public partial class TzFormStandingOrder : TzForm
  {
    #region Public methods
    /// <summary>
    /// Создает стандартный платеж, используя информацию из счета
    /// </summary>
    /// <param name="invoiceId"></param>
    public static void CreateStandingOrderFromInvoice(Guid invoiceId)
    {
      // The owner is set through the first callback before CreateFromInvoice is called, and the
      // form is shown afterwards; CreateFromInvoice waits on _tcsShown before it generates
      // anything.
      var form = GetInstance<TzFormStandingOrder>(f => f.Owner = TzClient.MainForm);
      form.CreateFromInvoice(invoiceId);
      form.Show();
    }

    public static void GetStandingOrder(int id, Action<TzFormStandingOrder> handler = null)
    {
      // The second callback invokes handler only when the form's DialogResult is OK, which
      // SaveStandingOrder sets after a successful save, so the caller is told only about saved
      // orders.
      var form = GetInstance<TzFormStandingOrder>(f => f.Owner = TzClient.MainForm, f => { if (f.DialogResult == DialogResult.OK) handler?.Invoke(f); });
      form.GetStandingOrder(id);
      form.Show();
    }
    #endregion

    #region Private fields
    private const string CFG_NAME = "FormStandingOrder";
    private const string CFG_NAME_MIN = "FormStandingOrder_Min";

    /// <summary>
    /// Full-size dimensions, measured in InitForm before the form is first switched to the compact
    /// configuration.
    /// </summary>
    private Size _formSize;
    /// <summary>
    /// Compact dimensions: the full height minus the invoice panel, for example 600 - 250 = 350.
    /// </summary>
    private Size _formSizeMin;
    /// <summary>
    /// When set, the Next button regenerates the order instead of saving it; GenerateStandingOrder
    /// clears it.
    /// </summary>
    private bool _regenerateOrder;
    private StandingOrderService _standingOrderService;
    /// <summary>
    /// Null means the user has not yet confirmed editing the original invoice; AllowToEdit sets it
    /// to true only on a Yes answer.
    /// </summary>
    private bool? _allowEdit;

    private readonly TzEventLocker _locker = new TzEventLocker(true, null);
    private CurrencyCalculator _currencyCalculator = new CurrencyCalculator();
    /// <summary>
    /// Last order shown in the form, used to detect real changes on Leave events and to restore
    /// values when editing is refused.
    /// </summary>
    private StandingOrder _lastStandingOrder = new StandingOrder();
    #endregion

    #region Private properties
    private bool WithInvoices => gridInvoices.RowsCount > 0;
    public int? StandingOrderId { get; private set; }

    /// <summary>
    /// Static, so the currency list is shared by all instances and reloaded only when the active
    /// client's GUID differs from this one.
    /// </summary>
    private static Guid _clientGuid = Guid.Empty;
    private static List<Currency> _currencies;
    #endregion

    /// <summary>
    /// Имя формы (имя конфигурации). При переключении между полной и минимальной конфигурацией меняет размеры и рамку формы
    /// </summary>
    public new string Name
    {
      get => base.Name;
      set
      {
        // Assigning the same name again does nothing, so sizes and border are only touched on an
        // actual switch.
        if (base.Name != value)
        {
          base.Name = value;
          if (value == CFG_NAME_MIN)
          {
            MinimumSize = new Size(_formSizeMin.Width, _formSizeMin.Height);
            // Equal minimum and maximum sizes lock the compact form at a fixed size, matching the
            // fixed border.
            Size = MaximumSize = MinimumSize;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            return;
          }
          if (value == CFG_NAME)
          {
            MinimumSize = new Size(_formSize.Width, _formSize.Height);
            // An empty maximum removes the size cap set by the compact configuration, so the full
            // form can be resized again.
            MaximumSize = Size.Empty;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
          }
        }
      }
    }

    #region Private methods
    protected override void InitForm()
    {
      // Locked during setup so change handlers fired while the controls are filled (periodicity,
      // recurrences, calculator) do not trigger regeneration.
      _locker.Lock();
      try
      {
        base.InitForm();
        InitializeComponent();

        // Both sizes are measured while the invoice panel is still part of the layout, before Name
        // switches the form to the compact size.
        _formSize = new Size(Width, Height);
        _formSizeMin = new Size(Width, Height - panelInvoices.Height);
        Name = CFG_NAME_MIN;

        TzClient.BeforeChangeClient += CloseHandler;

        _standingOrderService = new StandingOrderService(TzClient.Manager);

        #region Инииализация кнопок выбора периодичности платежа
        cmb_Periodicity.Items.Clear();
        var periodicities = TzAttributProvider.GetEnums(typeof(TzStandingOrderPeriod));
        // The items are added in enum order, so an item's index is the value cast to Periodicity
        // in GenerateStandingOrder and GetStandingOrderForSave, and FillControls selects by the
        // same cast.
        foreach (TzStandingOrderPeriod periodicity in periodicities)
        {
          cmb_Periodicity.Items.Add(TzLocalization.GetEnumText(periodicity));
        }
        // Defaults for a new order: monthly with 12 recurrences.
        cmb_Periodicity.SelectedIndex = periodicities.IndexOf(TzStandingOrderPeriod.Monthly);
        tb_Recurrences.IntValue = 12;
        #endregion

        wizard.SetButtonsWidth(100);

        // Инициализация курса
        _currencyCalculator.Leave += _currencyCalculator_Leave;
        // The calculator links the local amount, foreign amount, rate and the rate checkbox; the
        // final flag comes from the client's rounding setting.
        _currencyCalculator.Setup(null, de_AmountKC, de_AmountFC, de_Rate, chb_Rate, TzClient.Instance.Client[TzClientFilter.isKCSwissRounded].BooleanValue);
        _currencyCalculator.SetCalcFCAmount();
        _currencyCalculator.Bind();

        gridInvoices.BeforeRowEdited += gridInvoices_BeforeRowEdited;
        gridInvoices.AfterRowEdited += gridInvoices_AfterRowEdited;
      }
      finally
      {
        _locker.Unlock();
      }
    }

    protected override void DoneForm()
    {
      TzClient.BeforeChangeClient -= CloseHandler;
      base.DoneForm();
      // Unbound after base cleanup; the null-conditional guards a calculator that was never
      // created.
      _currencyCalculator?.Unbind();
    }

    protected override void Localization()
    {
      base.Localization();
      TextID = 118409;
      lbl_AmountKC.TextID = 118411;
      lbl_Name.TextID = 118412;
      lbl_Periodicity.TextID = 118413;
      lbl_Recurrences.TextID = 118414;
      lbl_StartDate.TextID = 118415;
      gb_StandingOrderType.TextID = 118416;
      rb_StandingOrder.Localize("ID_STANDING_ORDER");
      rb_PayOff.Localize("ID_PAY_OFF");
      rb_Debit.TextID = 118417;
      rb_Credit.TextID = 118418;
      btn_TemplateInvoice.Localize("ID_SELECT_TEMPLATE_INVOICE");
      lbl_InvoiceText.Localize("ID_INVOICE_TEXT");
      lineStandingOrderInvoices.Localize("ID_STANDING_ORDER_INVOICES");
      // The Next button is captioned as Save, because moving forward from the first page saves the
      // order instead of changing page.
      wizard.SetNextCaption(520005, "Save");
    }

    /// <summary>
    /// Сохранение конфигурационного файла.
    /// </summary>
    public override void SaveConfig()
    {
      // Saves the current configuration, switches to the other one and loads it, then the base
      // call saves under the new name, so both layouts are stored.
      HandleConfigs();
      base.SaveConfig();
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      wizard.BackVisible = false;
      tb_Name.Focus();
    }

    /// <summary>
    /// Открывает формы с редактированием стандартного платежа по id
    /// </summary>
    /// <param name="standingOrderId">Идентификатор платежа</param>
    public async void GetStandingOrder(int standingOrderId)
    {
      // The wizard stays disabled during the server call and is only re-enabled by
      // FillByStandingOrder, so a missing order closes the form without enabling it.
      wizard.Enabled = false;
      var standingOrder = await _standingOrderService.GetStandingOrder(standingOrderId);
      if (isDisposed)
        return;

      // A null result means the order could not be loaded, so the form closes instead of showing
      // empty data.
      if (standingOrder is null)
      {
        Close();
        return;
      }

      FillByStandingOrder(standingOrder);
    }
    
    /// <summary>
    /// Создает стандартный платеж по заданному счету
    /// </summary>
    /// <param name="invoiceID">Идентификатор счета</param>
    public async void CreateFromInvoice(Guid invoiceID)
    {
      // Waits until _tcsShown's task completes so the controls are ready before they are filled,
      // and checks disposal after every await because the user may close the form meanwhile.
      await _tcsShown.Task;
      if (isDisposed)
        return;

      var result = await GenerateStandingOrder(invoiceID);
      if (isDisposed)
        return;

      // Closes the form when generation returns false, for example when the locker is held or the
      // server returns no order.
      if (!result)
      {
        Close();
      }
    }

    /// <summary>
    /// Заполнить контролы формы по данным стандартного платежа
    /// </summary>
    /// <param name="standingOrder">Стандартный платеж</param>
    private async void FillByStandingOrder(StandingOrder standingOrder)
    {
      await _tcsShown.Task;
      if (isDisposed)
        return;

      wizard.Enabled = false;
      try
      {
        // Reset so a freshly loaded order asks again before its original invoice is changed.
        _allowEdit = null;
        FillControls(standingOrder);
        // Set after filling, so Save updates this order instead of creating a new one.
        StandingOrderId = standingOrder.Id;
      }
      finally
      {
        if (!IsDisposed)
        {
          wizard.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Очищает все счета (лист счетов в случае периодического платежа, объект шаблонного счета в случае события)
    /// </summary>
    private void ClearInvoices()
    {
      // Keeps the other fields of the last order but drops the template and all invoices, and
      // takes the direction from the radio buttons; FillControls then collapses the form to its
      // compact size because no invoices remain.
      _lastStandingOrder.InvoiceTemplate = null;
      _lastStandingOrder.IsDebit = rb_Debit.Checked;
      _lastStandingOrder.Invoices = new StandingOrderInvoice[0];
      FillControls(_lastStandingOrder);
    }

    /// <summary>
    /// Сворачивает и разворачивает форму в зависимости от того, есть ли счета в платеже
    /// </summary>
    /// <param name="isMinimalSize">true, если форма не должна содержать грида</param>
    private void ResizeForm(bool isMinimalSize)
    {
      // The panel is hidden before the configuration switch and shown again afterwards, so it
      // never appears at the old size during the resize.
      panelInvoices.Visible = false;

      // HandleConfigs toggles between the two names, so it is called only when the current name
      // does not already match the requested size.
      if (isMinimalSize && Name != CFG_NAME_MIN 
        || !isMinimalSize && Name != CFG_NAME)
      {
        HandleConfigs();
      }

      panelInvoices.Visible = !isMinimalSize;
    }

    /// <summary>
    /// Сохраняет текущую конфигурацию и переключает форму между полной и минимальной конфигурацией
    /// </summary>
    private void HandleConfigs()
    {
      // The location is captured first and restored after LoadConfig, so switching configuration
      // keeps the form where it was.
      var normalLocation = NormalLocation;
      base.SaveConfig();
      Name = Name == CFG_NAME ? CFG_NAME_MIN : CFG_NAME;
      LoadConfig();
      NormalLocation = normalLocation;
    }

    /// <summary>
    /// Управляет доступностью контрола курса, комиссии и колонки курса в гриде, а также значениями в этих контролах
    /// </summary>
    private void HandleRate()
    {
      // Same currency on both labels means no conversion: the rate is read-only then, or whenever
      // the rate checkbox is ticked, and the grid's rate column follows the same flag.
      var isFCAmountNeeded = lbl_CurrencyKC.Text != lbl_CurrencyFC.Text;
      de_Rate.ReadOnly = (!isFCAmountNeeded || chb_Rate.Checked);
      gridInvoices.IsRateReadonly = de_Rate.ReadOnly;
    }

    /// <summary>
    /// Управляет отображением элементов, связанных с иностранной валютой
    /// </summary>
    private void SetFCVisibility()
    {
      var isForeignAmount = lbl_CurrencyKC.Text != lbl_CurrencyFC.Text;
      var fcAmountVisible = panelAmountFC.Visible;
      var fcCurrencyVisible = cb_CurrencyFC.Visible;
      var kcCurrencyVisible = cb_CurrencyKC.Visible;

      // panelMain grows or shrinks by the foreign-amount panel's height only when that panel's
      // visibility actually changes, so repeated calls do not add the height twice.
      if (!isForeignAmount && fcAmountVisible)
      {
        panelMain.Height -= panelAmountFC.Height;
      }
      else if (isForeignAmount && !fcAmountVisible)
      {
        panelMain.Height += panelAmountFC.Height;
      }

      panelAmountFC.Visible = isForeignAmount;
      HandleRate();

      // Only one currency selector is shown: the foreign one when the currencies differ, otherwise
      // the local one, and neither when the order already has invoices.
      if (isForeignAmount)
      {
        cb_CurrencyKC.Visible = false;
        cb_CurrencyFC.Visible = !WithInvoices;
      }
      else
      {
        cb_CurrencyFC.Visible = false;
        cb_CurrencyKC.Visible = !WithInvoices;
      }

      // When a selector appears, its amount field shrinks by the selector width plus a 3-pixel
      // gap, and grows by the same amount when it disappears; a 60-pixel selector changes the
      // field by 63.
      if (!fcCurrencyVisible && cb_CurrencyFC.Visible)
      {
        de_AmountFC.Width -= cb_CurrencyFC.Width + 3;
      }
      if (fcCurrencyVisible && !cb_CurrencyFC.Visible)
      {
        de_AmountFC.Width += cb_CurrencyFC.Width + 3;
      }
      if (!kcCurrencyVisible && cb_CurrencyKC.Visible)
      {
        de_AmountKC.Width -= cb_CurrencyKC.Width + 3;
      }
      if (kcCurrencyVisible && !cb_CurrencyKC.Visible)
      {
        de_AmountKC.Width += cb_CurrencyKC.Width + 3;
      }
    }

    /// <summary>
    /// Заполнить контролы формы из объекта параметров периодического платежа
    /// </summary>
    /// <param name="standingOrder">Параметры стандартного платежа</param>
    private void FillControls(StandingOrder standingOrder)
    {
      // Locking and unbinding the calculator keep the value assignments below from firing change
      // handlers or recalculating amounts; both are undone in finally, even on the early return.
      _locker.Lock();
      _currencyCalculator.Unbind();
      try
      {
        #region Filling the controls with client data
        var client = TzClient.Instance.Client;

        var KCCurrencyCode = client[TzClientFrnFilter.CurrencyCode].StringTrimValue;

        // Currencies are loaded once per client; if loading fails the dialog is cancelled and
        // closed before any order data is shown.
        if (_clientGuid != client.GUID)
        {
          if (TzClient.Manager.LoadCurrencies() != TzCommandError.NONE)
          {
            DialogResult = DialogResult.Cancel;
            Close();
            return;
          }
          _clientGuid = client.GUID;
          _currencies = new List<Currency>();

          foreach (var currency in TzClient.Manager.Currencies)
          {
            // Each currency displays as its trimmed currency code, which is the text later read
            // from cb_CurrencyFC and sent as the order's currency code.
            currency.ToStringMethod = i => i[TzCurrencyFilter.CurrencyCode].StringTrimValue;
            _currencies.Add(currency);
          }

          lbl_CurrencyKC.Text = KCCurrencyCode;
        }
        #endregion

        _lastStandingOrder = standingOrder;
        // An order without its own currency code uses the client's local currency, so both labels
        // match and the foreign-amount controls are hidden.
        var FCCurrencyCode = string.IsNullOrEmpty(standingOrder.CurrencyCode) ? KCCurrencyCode : standingOrder.CurrencyCode;
        var hasInvoices = standingOrder.Invoices.Length != 0;
        // Only the first invoice's Paid flag is checked; when it is paid, the start date and
        // amount fields become read-only.
        var isPaidInvoice = standingOrder.Invoices.Length != 0 && standingOrder.Invoices[0].Paid;

        // Compact size without invoices, full size with the grid when there are invoices.
        ResizeForm(!hasInvoices);

        #region Filling the controls with StandingOrder data
        // An empty name from the server leaves the current text, so a name typed before
        // regeneration is kept.
        if (!string.IsNullOrEmpty(standingOrder.Name))
        {
          tb_Name.Text = standingOrder.Name;
        }
        de_AmountKC.DecimalValue = standingOrder.Amount;
        de_AmountFC.DecimalValue = standingOrder.ForeignAmount ?? 0m;
        // Missing foreign amount and rate show as 0 and 1.
        de_Rate.DecimalValue = standingOrder.ExchangeRate ?? 1m;
        tb_Recurrences.IntValue = standingOrder.Recurrences;
        dtp_StartDate.Value = standingOrder.StartDate;
        // Relies on the periodicity items being in enum order, as set up in InitForm.
        cmb_Periodicity.SelectedIndex = (int)standingOrder.Periodicity;
        rb_StandingOrder.Checked = standingOrder.OrderType == OrderType.StandingOrder;
        rb_PayOff.Checked = standingOrder.OrderType == OrderType.Payoff;
        tb_Invoice.Text = standingOrder.InvoiceTemplate?.Text.ToString();
        rb_Debit.Checked = standingOrder.IsDebit;
        rb_Credit.Checked = !standingOrder.IsDebit;
        gridInvoices.SetSource(standingOrder.Invoices);

        // Direction, order type and the template button stay editable for a new order or one
        // without invoices; a saved order with invoices keeps them fixed.
        rb_Credit.Enabled = rb_Debit.Enabled = rb_PayOff.Enabled = rb_StandingOrder.Enabled = !hasInvoices || !standingOrder.Id.HasValue;
        dtp_StartDate.ReadOnly = isPaidInvoice;

        de_Rate.ReadOnly = de_AmountFC.ReadOnly = de_AmountKC.ReadOnly = isPaidInvoice;
        btn_TemplateInvoice.Enabled = !hasInvoices || !standingOrder.Id.HasValue;

        #region Заполнение коллекций объектов валют
        cb_CurrencyFC.Items.Clear();
        cb_CurrencyKC.Items.Clear();
        Currency fCCurrency = _currencies.Where(c => c.IsoCode == FCCurrencyCode).FirstOrDefault();
        Currency kCCurrency = _currencies.Where(c => c.IsoCode == KCCurrencyCode).FirstOrDefault();

        // With invoices, each selector holds only the order's currency; otherwise both list every
        // currency marked as used.
        if (hasInvoices)
        {
          // Если платеж содержит счета, то каждая из этих коллекций будет содержать только свою валюту платежа
          cb_CurrencyFC.Items.Add(fCCurrency);
          cb_CurrencyKC.Items.Add(kCCurrency);
        }
        else
        {
          foreach (var currency in _currencies)
          {
            if (currency[TzCurrencyFrnFilter.isUsed].BooleanValue)
            {
              cb_CurrencyFC.Items.Add(currency);
              cb_CurrencyKC.Items.Add(currency);
            }
          }
        }
        #endregion

        cb_CurrencyFC.SelectedItem = fCCurrency;
        // The labels take the selectors' display text, and SetFCVisibility compares these labels
        // to decide whether a foreign currency is involved.
        lbl_CurrencyFC.Text = cb_CurrencyFC.Text;
        cb_CurrencyKC.SelectedItem = kCCurrency;
        lbl_CurrencyKC.Text = cb_CurrencyKC.Text;
        SetFCVisibility();
        #endregion

        #region Подгрузка курсов
        foreach (var invoice in standingOrder.Invoices)
        {
          // Requests the rate of the order's foreign currency for each invoice date, passing the
          // invoice's rate, or 1, as the fallback value.
          TzClient.Instance.GetCurrencyRate(fCCurrency.IsoCode, invoice.Date, invoice.ExchangeRate ?? 1m);
        }
        #endregion
      }
      finally
      {
        _currencyCalculator.Bind();
        _locker.Unlock();
      }
    }

    /// <summary>
    /// Создает объект стандартного платежа на сервере и отображает его в гриде формы
    /// </summary>
    /// <param name="invoiceTemplateId">Guid шаблонного счета. Если не указан, то платеж будет перегенерирован по текущим счетам</param>
    /// <returns>true, если платеж был создан</returns>
    private async Task<bool> GenerateStandingOrder(Guid? invoiceTemplateId = null)
    {
      // Returns at once while the locker is held, so handlers fired during FillControls, another
      // generation or a save do not start a second request.
      if (_locker.Locked || isDisposed)
      {
        return false;
      }
      // Without a template id there is nothing to regenerate unless the grid already holds
      // invoices.
      if (!invoiceTemplateId.HasValue && !WithInvoices)
      {
        return false;
      }

      _locker.Lock();
      panelMain.Enabled = false;
      _regenerateOrder = false;
      _currencyCalculator.Unbind();

      try
      {
        // The combobox index is cast to the enum, matching the order in which InitForm added the
        // items.
        var period = (Obbenix.Core.Common.DTO.StandingOrders.Periodicity)cmb_Periodicity.SelectedIndex;
        var orderType = rb_StandingOrder.Checked ? OrderType.StandingOrder : OrderType.Payoff;
        var recurrences = tb_Recurrences.IntValue;

        StandingOrder standingOrder;

        // A non-empty template id builds a new order from that invoice; null or an empty id
        // regenerates from the grid rows and the current header values.
        if (invoiceTemplateId.GetValueOrDefault() != Guid.Empty)
        {
          standingOrder = await _standingOrderService.GenerateStandingOrderFromTemplate(invoiceTemplateId.Value, period, orderType, recurrences);
        }
        else
        {
          standingOrder = await _standingOrderService.RegenerateStandingOrder(GetStandingOrderInvoices(), orderType, period, recurrences, dtp_StartDate.Value, 
            de_AmountKC.DecimalValue, de_AmountFC.DecimalValue, de_Rate.DecimalValue, cb_CurrencyFC.Text);
          // When regeneration returns nothing, the last order is shown again, so the controls fall
          // back to its values.
          if (standingOrder is null)
          {
            standingOrder = _lastStandingOrder;
          }
        }

        if (IsDisposed || standingOrder is null)
          return false;

        FillControls(standingOrder);
      }
      finally
      {
        // Rebinding is skipped when the form was closed while the request was running.
        _locker.Unlock();
        if (!IsDisposed)
        {
          panelMain.Enabled = true;
          _currencyCalculator.Bind();
        }
      }
      return true;
    }

    /// <summary>
    /// Собирает счета платежа из строк грида
    /// </summary>
    private StandingOrderInvoice[] GetStandingOrderInvoices()
    {
      var invoices = new List<StandingOrderInvoice>();
      foreach (TzRow row in gridInvoices.Rows)
      {
        // Each row's Tag holds the StandingOrderInvoice it was built from; the grid values are
        // written back into that object and the same objects are returned.
        var invoice = row.Tag as StandingOrderInvoice;
        invoice.Date = row["Date"].DateValue;
        invoice.Text = row["Text"].StringTrimValue;
        invoice.Amount = row["Amount"].DecimalValue;
        // Foreign amount and rate are always set from the cells, so they are never null in the
        // result.
        invoice.ForeignAmount = row["ForeignAmount"].DecimalValue;
        invoice.ExchangeRate = row["ExchangeRate"].DecimalValue;
        invoice.ReferenceNumber = row["ReferenceNumber"].StringTrimValue;
        invoices.Add(invoice);
      }
      return invoices.ToArray();
    }

    /// <summary>
    /// Создает объект стандартного платежа для сохранения по данным контролов формы
    /// </summary>
    /// <param name="id">Идентификатор платежа</param>
    private StandingOrder GetStandingOrderForSave(int? id)
    {
      return new StandingOrder
      {
        Id = id,
        Amount = de_AmountKC.DecimalValue,
        ForeignAmount = de_AmountFC.DecimalValue,
        StartDate = dtp_StartDate.Value.Date,
        Name = tb_Name.Text.Trim(),
        Periodicity = (Obbenix.Core.Common.DTO.StandingOrders.Periodicity)cmb_Periodicity.SelectedIndex,
        Recurrences = tb_Recurrences.IntValue,
        Invoices = GetStandingOrderInvoices(),
        IsDebit = rb_Debit.Checked,
        OrderType = rb_StandingOrder.Checked ? OrderType.StandingOrder : OrderType.Payoff,
        CurrencyCode = cb_CurrencyFC.Text
      };
    }

    /// <summary>
    /// Спрашивает, действительно ли пользователь уверен что хочет изменять оригинальный счет
    /// </summary>
    /// <returns>true, если изменение разрешено</returns>
    private bool AllowToEdit()
    {
      // Asks at most once per loaded order; an order without invoices needs no confirmation.
      if (_allowEdit.HasValue || _lastStandingOrder.Invoices.Length == 0)
      {
        return true;
      }

      // A No answer leaves _allowEdit null, so the question is asked again on the next edit and
      // this call returns false.
      if (MessageBox.Show(this, TzLocalization.Localize("ID_DO_YOU_WANT_CHANGE_ORIGINAL_INVOICE"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        _allowEdit = true;
      }
      return _allowEdit.GetValueOrDefault();
    }

    /// <summary>
    /// Сохраняет стандартный платеж на сервере и закрывает форму при успехе
    /// </summary>
    /// <returns>true, если платеж был сохранен</returns>
    private async Task<bool> SaveStandingOrder()
    {
      if (_locker.Locked || isDisposed)
      {
        return false;
      }

      try
      {
        _locker.Lock();
        panelMain.Enabled = false;
        var standingOrder = GetStandingOrderForSave(StandingOrderId);

        if (WithInvoices)
        {
          // An invoice dated after the end of the latest fiscal year blocks the save; an invoice
          // on 2025-03-01 against a last year ending 2024-12-31 shows the error.
          var lastInvoiceDate = standingOrder.Invoices.Select(i => i.Date).Max();
          var lastFiscalYearDate = TzClient.Manager.Client.FiscalYears.Select(f => f.DateUntil).Max();
          if (lastInvoiceDate > lastFiscalYearDate)
          {
            TzUtils.ShowErrorMessage(this, TzCommandError.STANDING_ORDER_BEYOND_FISCAL_YEAR);
            return false;
          }
        }

        var savedId = await _standingOrderService.SaveStandingOrder(standingOrder);
        if (IsDisposed)
        {
          return false;
        }

        // Only a positive id counts as saved; the id is stored and DialogResult OK lets the
        // caller's handler from GetStandingOrder run.
        var saved = savedId > 0;
        if (saved)
        {
          StandingOrderId = savedId;
          DialogResult = DialogResult.OK;
          Close();
        }
        return saved;
      }
      finally
      {
        _locker.Unlock();
        if (!IsDisposed)
        {
          panelMain.Enabled = true;
        }
      }
    }
    #endregion

    #region Event handlers
    /// <summary>
    /// Создает объект стандартного платежа на сервере, создав его по выбранному шаблонному счету
    /// </summary>
    private async void btn_ChooseInvoice_Click(object sender, EventArgs e)
    {
      if (_locker.Locked)
        return;

      TzPersonRole personRole = TzPersonRole.None;
      // The invoice chooser is filtered by role only when the direction panel is enabled: debit
      // maps to Client, credit to Contact.
      if (panelDebitCredit.Enabled)
        personRole = rb_Debit.Checked ? TzPersonRole.Client : TzPersonRole.Contact;

      using (var form = new TzFormChooseInvoice(-1, Guid.Empty, -1, 0M, personRole, ChooseInvoiceMode.StandingOrder))
      {
        if (form.ShowDialog(this) != DialogResult.OK)
          return;

        // The chosen invoice's Guid is used as the template, replacing the current order.
        await GenerateStandingOrder(((TzDataRow)form.InvoiceInfo).Guid);
      }
    }

    /// <summary>
    /// Сохранение стандартного платежа при переходе на второй страницу
    /// </summary>
    private async void pageFirst_BeforeCloseFromNext(object sender, PageEventArgs e)
    {
      // The page never advances; Next acts only as Save, or as regeneration when _regenerateOrder
      // is set.
      e.Cancel = true;
      // Next stays disabled until the request finishes, so a second click cannot start another
      // save.
      wizard.NextEnabled = false;

      if (_regenerateOrder)
      {
        await GenerateStandingOrder();
        wizard.NextEnabled = true;
        return;
      }

      await SaveStandingOrder();
      wizard.NextEnabled = true;
    }

    /// <summary>
    /// Обработка изменения валюты везде, где ее можно изменить
    /// </summary>
    private void cb_Currency_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Mirroring the choice into the other selector raises this handler again; the lock makes
      // that nested call do nothing.
      if (_locker.Unlocked)
      {
        // Копирование выбранного элемента во второй комбобокс. Только так можно удержать оба комбобокса в синхронном состоянии в любой момент.
        var current = sender as TzComboBox;
        var currentCurrnecy = sender as TzComboBox == cb_CurrencyFC ? cb_CurrencyKC : cb_CurrencyFC;
        _locker.Lock();
        currentCurrnecy.SelectedItem = current.SelectedItem;
        _locker.Unlock();
        // The foreign label is updated from either selector, so after the change both labels can
        // match and SetFCVisibility hides the foreign-amount controls.
        lbl_CurrencyFC.Text = current.Text;

        #region Rate insertion
        var currency = current.SelectedItem as Currency;
        // Takes the rate of the selected currency on the start date, with the currency's stored
        // rate as the fallback.
        de_Rate.DecimalValue = TzClient.Instance.GetCurrencyRate(currency.IsoCode, dtp_StartDate.Value, currency.Rate);
        #endregion

        SetFCVisibility();
      }
    }

    /// <summary>
    /// Спрашивает, действительно ли пользователь уверен что хочет изменять оригинальный счет
    /// </summary>
    private void gridInvoices_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
    {
      // Only edits to the first row need confirmation; the grid cancels the edit when AllowToEdit
      // returns false.
      if (gridInvoices.Rows.Count > 0 && row == gridInvoices.Rows[0] && !AllowToEdit())
      {
        args.Cancel = true;
      }
    }

    /// <summary>
    /// Регенерация платежа после редактирования грида
    /// </summary>
    private void gridInvoices_AfterRowEdited(TzRow row, string columnName)
    {
      // Only pay-off orders rebalance; a standing order keeps its header amounts after a row edit.
      if (rb_PayOff.Checked)
      {
        var invoices = GetStandingOrderInvoices();

        // Распределение разницы между суммой платежа и суммой счетов для выполнения условия выплаты
        if (gridInvoices.IsLastRow(row) || gridInvoices.RowsCount == 1)
        {
          _currencyCalculator.Unbind();
          de_AmountKC.DecimalValue = invoices.Select(i => i.Amount).Aggregate((x, y) => x + y);
          de_AmountFC.DecimalValue = invoices.Select(i => i.ForeignAmount ?? 0m).Aggregate((x, y) => x + y);
          de_Rate.DecimalValue = TzFormat.CalcRate(de_AmountKC.DecimalValue, de_AmountFC.DecimalValue, 1, 1);
          _currencyCalculator.Bind();

          return;
        }

        // The difference between the header total and the invoice sum is spread over the rows; a
        // header of 1000 with invoices summing to 1050 gives -50.
        var difKC = de_AmountKC.DecimalValue - invoices.Select(i => i.Amount).Aggregate((x, y) => x + y);
        var difFC = de_AmountFC.DecimalValue - invoices.Select(i => i.ForeignAmount ?? 0m).Aggregate((x, y) => x + y);

        // The foreign-currency difference is passed first, then the local one.
        gridInvoices.DistributeDifference(difFC, difKC);
      }
    }

    /// <summary>
    /// Регенерация платежа после изменения периодичности
    /// </summary>
    private async void cmb_Periodicity_SelectedIndexChanged(object sender, EventArgs e)
    {
      await GenerateStandingOrder();
    }

    /// <summary>
    /// Регенерация платежа после изменения типа платежа (стандартного на разовый/выплата)
    /// </summary>
    private async void rb_StandingOrder_CheckedChanged(object sender, EventArgs e)
    {
      // Both radio buttons raise CheckedChanged on a switch; acting only on the checked one
      // regenerates once.
      if (rb_StandingOrder.Checked)
      {
        await GenerateStandingOrder();
      }
    }

    /// <summary>
    /// Регенерация платежа после изменения типа платежа (разового/выплаты на стандартный)
    /// </summary>
    private async void rb_PayOff_CheckedChanged(object sender, EventArgs e)
    {
      if (rb_PayOff.Checked)
      {
        await GenerateStandingOrder();
      }
    }

    /// <summary>
    /// Регенерация платежа при потере фокуса полем количества повторений
    /// </summary>
    private async void tb_Recurrences_Leave(object sender, EventArgs e)
    {
      // Regenerates only when the count differs from the last order, so leaving the field
      // unchanged sends no request.
      if (_lastStandingOrder.Recurrences != tb_Recurrences.IntValue)
      {
        await GenerateStandingOrder();
      }
    }

    /// <summary>
    /// Регенерация платежа при потере фокуса датапикером даты начала
    /// </summary>
    private async void dtp_StartDate_Leave(object sender, EventArgs e)
    {
      // Only the date part is compared; if the user refuses to change the original invoice, the
      // previous start date is restored.
      if (_lastStandingOrder.StartDate.Date != dtp_StartDate.Value.Date)
      {
        if (!AllowToEdit())
        {
          dtp_StartDate.Value = _lastStandingOrder.StartDate;
          return;
        }
        await GenerateStandingOrder();
      }
    }

    /// <summary>
    /// Регенерация платежа при изменении суммы, курса или суммы в иностранной валюте
    /// </summary>
    private async void _currencyCalculator_Leave(decimal amount, decimal fcAmount, decimal exchangeRate)
    {
      // Any difference in local amount, foreign amount or rate from the last order counts as a
      // change.
      if (_lastStandingOrder.Amount != de_AmountKC.DecimalValue || _lastStandingOrder.ForeignAmount != de_AmountFC.DecimalValue || _lastStandingOrder.ExchangeRate != de_Rate.DecimalValue)
      {
        if (!AllowToEdit())
        {
          // The calculator is unbound while the old values are restored, so they are not
          // recalculated from each other.
          _currencyCalculator.Unbind();
          de_AmountKC.DecimalValue = _lastStandingOrder.Amount;
          de_AmountFC.DecimalValue = _lastStandingOrder.ForeignAmount ?? 0m;
          de_Rate.DecimalValue = _lastStandingOrder.ExchangeRate ?? 1m;
          _currencyCalculator.Bind();
          return;
        }

        await GenerateStandingOrder();
      }
    }

    /// <summary>
    /// Регенерация платежа при уводе фокуса с комбобокса иностранной валюты
    /// </summary>
    private async void cb_CurrencyFC_Leave(object sender, EventArgs e)
    {
      // Compares the selector's text with the last order's currency code, so only a real currency
      // change regenerates.
      if (_lastStandingOrder.CurrencyCode != cb_CurrencyFC.Text)
      {
        await GenerateStandingOrder();
      }
    }

    /// <summary>
    /// Управляет доступностью контролов курса и комиссии
    /// </summary>
    private void chb_Rate_CheckedChanged(object sender, EventArgs e)
    {
      // Skipped while controls are being filled; FillControls calls HandleRate itself through
      // SetFCVisibility.
      if (_locker.Unlocked)
      {
        HandleRate();
      }
    }

    /// <summary>
    /// Очищает грид от счетов при смене направления платежа
    /// </summary>
    private void rb_DebitCredit_CheckedChanged(object sender, EventArgs e)
    {
      // Acts only for the button that became checked, so a direction switch clears the invoices
      // once.
      if (_locker.Unlocked && (sender as RadioButton).Checked)
      {
        ClearInvoices();
      }
    }
    #endregion
  }
}
