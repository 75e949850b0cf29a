using System;
using System.Xml.Linq;
using IxtaVik;

namespace PelvaTor
{
  /// <summary>
  /// Zugangsdaten der E-Rechnungen eines Mandanten (Benutzer, Passwort, Kontonummer beim E-Rechnungsdienst), als
  /// XML in der Mandantenkonfiguration des Besitzers (IEinvoiceManager.Settings). Der Dienst selbst (SOAP) ist nicht
  /// Teil dieser Installation.
  /// </summary>
  public class EInvoiceManager
  {
    private readonly IEinvoiceManager owner;

    public EInvoiceManager(IEinvoiceManager owner)
    {
      this.owner = owner;
    }

    public string UserName { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public string AccountNum { get; set; } = string.Empty;

    /// <summary>E-Rechnungen sind für den Mandanten eingeschaltet und Zugangsdaten gesetzt.</summary>
    public bool IsIntegrated
    {
      get
      {
        LoadSettings(false);
        return owner != null && owner.Activated && UserName.Length > 0 && AccountNum.Length > 0;
      }
    }

    /// <summary>
    /// Liest die Zugangsdaten aus den Einstellungen des Besitzers; fehlen sie und askCredentials, fragt der Besitzer
    /// nach (SetCredentials).
    /// </summary>
    public void LoadSettings(bool askCredentials)
    {
      UserName = Password = AccountNum = string.Empty;
      string settings = owner == null ? null : owner.Settings;
      if (!string.IsNullOrEmpty(settings))
      {
        try
        {
          XElement root = XElement.Parse(settings);
          UserName = (string)root.Element("userName") ?? string.Empty;
          Password = (string)root.Element("password") ?? string.Empty;
          AccountNum = (string)root.Element("accountNum") ?? string.Empty;
        }
        catch (System.Xml.XmlException)
        {
          // unlesbare Einstellungen gelten als nicht gesetzt
        }
      }
      if (askCredentials && UserName.Length == 0 && owner != null)
        owner.SetCredentials();
    }

    /// <summary>
    /// Prüft die Zugangsdaten (Mandanteneigenschaften vor dem Speichern): Benutzer und Kontonummer sind Pflicht.
    /// Rückgabe: null, wenn sie vollständig sind, sonst der Fehler mit dem Text für den Benutzer.
    /// </summary>
    public Exception CheckSettings(string userName, string password, string accountNum)
    {
      if (string.IsNullOrEmpty(userName))
        return new ArgumentException(TzLocalization.CreateText(3488, "User Name is empty"));
      if (string.IsNullOrEmpty(accountNum))
        return new ArgumentException(TzLocalization.CreateText(3489, "Account Num is empty"));
      return null;
    }

    /// <summary>
    /// Prüft die Verbindung zum E-Rechnungsdienst mit den Zugangsdaten: erst die Zugangsdaten selbst; der Dienst
    /// (SOAP) gehört nicht zu dieser Installation, die Anmeldung an ihm scheitert deshalb immer mit seinem Fehler.
    /// </summary>
    public Exception CheckConnection(string userName, string password, string accountNum)
    {
      Exception error = CheckSettings(userName, password, accountNum);
      if (error != null)
        return error;
      return new InvalidOperationException(TzLocalization.CreateText(0, "The e-invoice service cannot be reached from this installation."));
    }

    /// <summary>Schreibt die Zugangsdaten in die Einstellungen des Besitzers.</summary>
    public void SaveSettings()
    {
      if (owner == null)
        return;
      owner.Settings = new XElement("EInvoice",
        new XElement("userName", UserName ?? string.Empty),
        new XElement("password", Password ?? string.Empty),
        new XElement("accountNum", AccountNum ?? string.Empty)).ToString(SaveOptions.DisableFormatting);
    }
  }
}
