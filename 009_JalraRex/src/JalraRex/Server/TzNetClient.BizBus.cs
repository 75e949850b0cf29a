using System;
using System.Data;
using IxtaVik;
using JalraRex.BizBus;

namespace JalraRex
{
    /// <summary>
    /// Registrierung der Instanz bei BizBus (Seite "BizBus" des Server-Agenten, 013 TzFormMain.BizBusRegister/BizBusUnregister): der
    /// Server bestätigt die Registrierung bei der Plattform (BizBusUtils.ConfirmRegistration), übernimmt die Verbindungsdaten, die sie
    /// liefert, in die BizBus-Einstellungen der Instanz, speichert sie und startet den Empfänger; die Abmeldung setzt sie zurück und hält ihn an.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllBizBusRegister()
        {
            DataTable settings = ds_in.Tables["Settings"];
            if (settings == null || settings.Rows.Count == 0 || !settings.Columns.Contains("bbSettings"))
            {
                return TzCommandError.InvalidSettingsTable;
            }
            var register = ObbenixObjectSerializer.Instance.Deserialize((string)settings.Rows[0]["bbSettings"], typeof(IxtaVik.Interfaces.BizBusRegisterSettings))
                as IxtaVik.Interfaces.BizBusRegisterSettings;

            BizBusSettings bizBusSettings;
            try
            {
                var request = new BizBusConfirmRegistrationRequestObject
                {
                    PlatformId = register.platformId,
                    BizBusApplicationIntegrationKey = register.integrationKey,
                    ActivatingUserName = register.activatingUser
                };
                bizBusSettings = BizBusUtils.ConfirmRegistration(register.url, register.bearer, request, out string response);
            }
            catch (Exception ex)
            {
                AddErrorMessage(ex.GetBaseException().Message);
                return TzCommandError.ERROR_MESSAGE;
            }

            // die Angaben der Registrierung bleiben in den Einstellungen (ohne das Token des aktivierenden Benutzers)
            bizBusSettings.url = register.url;
            bizBusSettings.platformId = bizBusSettings.platformId ?? register.platformId;
            bizBusSettings.integrationKey = register.integrationKey;
            bizBusSettings.activatingUser = register.activatingUser;
            bizBusSettings.Enabled = true;

            ObbenixInstance instance = Server.Settings.Current;
            instance.BizBusSettings = bizBusSettings;
            ServiceLocator.SettingsProvider.SaveInstanceSettings(instance, OnServerSettingsChanged);
            // der Empfänger läuft ab jetzt mit der neuen Verbindung
            Server.StartBizBus();

            DataTable result = ds_out.Tables.Add("Settings");
            result.Columns.Add("bbSettings", typeof(string));
            result.Rows.Add(ObbenixObjectSerializer.Instance.Serialize(bizBusSettings));
            return TzCommandError.None;
        }

        internal TzCommandError bllBizBusUnregister()
        {
            ObbenixInstance instance = Server.Settings.Current;
            instance.BizBusSettings = new BizBusSettings();
            ServiceLocator.SettingsProvider.SaveInstanceSettings(instance, OnServerSettingsChanged);
            Server.StopBizBus();
            return TzCommandError.None;
        }
    }
}
