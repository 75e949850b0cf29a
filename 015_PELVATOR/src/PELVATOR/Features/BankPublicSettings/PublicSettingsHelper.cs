/*
 * Brings a bank account's stored public settings into line with the values fetched online for its
 * bank. The row-based Synchronize deserializes the stored settings and fetches the online values.
 * If AreEqual finds a difference, it overwrites the settings with Assign and saves only the ID and
 * serialized settings column, then mirrors the saved value into the caller's row. The lighter
 * overload only updates a settings object in memory. AreEqual and Assign cover the same seven
 * fields, so a field added to one must be added to the other, or changes are missed or rewritten
 * on every run.
 */
using System;
using System.Windows.Forms;
using PelvaTor.Classes;
using DradeRia.PaymentOrder;
using ZALVILIX;
using IxtaVik;
using SelviRel;
using System.Threading.Tasks;
using System.Threading;

namespace PelvaTor.Features.BankPublicSettings
{
    public static class PublicSettingsHelper
    {
        /// <summary>
        /// Returns silently when there is no row, the online service is unavailable, or the stored
        /// settings have Synchronize turned off. Any exception is logged rather than rethrown, so
        /// callers never see a failure.
        /// </summary>
        public static async Task Synchronize(IWin32Window owner, TzDataRow drBankAccount, CancellationToken cancellationToken)
        {
            try
            {
                if (drBankAccount == null)
                {
                    return;
                }

                if (!MelroVikManager.IsAvailable)
                {
                    return;
                }

                // deserialize PublicSettings
                var settings = PublicSettingsSerializer.Deserialize(drBankAccount[TzBankAccountFilter.PUBLICSETTINGS].StringTrimValue);

                if (!settings.Synchronize)
                {
                    return;
                }

                var onlineClient = await MelroVikManager.GetBankPublicSettings(drBankAccount[TzBankAccountFrnFilter.BANKNAME].StringTrimValue, cancellationToken);

                // Checked after the fetch, so a cancelled call leaves the caller's row unchanged.
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                if (!AreEqual(settings, onlineClient))
                {
                    Assign(settings, onlineClient);
                    using (var sendQuery = new TzQuery(owner, TzCommand.INSERTORUPDATE))
                    {
                        // The new row carries only the ID and the settings column, so the
                        // insert-or-update sends no other account columns.
                        var drBankAccountToSave = new TzDataRow(TzTable.BankAccount);
                        drBankAccountToSave[TzBankAccountFilter.ID].Value = drBankAccount[TzBankAccountFilter.ID].IntValue;
                        drBankAccountToSave[TzBankAccountFilter.PUBLICSETTINGS].Value = PublicSettingsSerializer.Serialize(settings);

                        sendQuery.DS.Tables.Add(drBankAccountToSave.ExportToDataTable());
                        using (await TzClient.Manager.TaskQuery(sendQuery))
                        {
                            // This cancellation check comes after the save was awaited, so the
                            // server may already hold the new settings while the caller's row
                            // keeps the old value.
                            if (cancellationToken.IsCancellationRequested)
                            {
                                return;
                            }
                        }
                        // Keeps the in-memory row in step with what was just saved, so the next
                        // comparison starts from the new value.
                        drBankAccount[TzBankAccountFilter.PUBLICSETTINGS].Value = drBankAccountToSave[TzBankAccountFilter.PUBLICSETTINGS].Value;
                    }
                }
            }
            catch (Exception ex)
            {
                TzTypesSettings.OnLogException("PublicSettingsHelper.Synchronize", ex, true);
            }
        }

        /// <summary>
        /// Unlike the row overload, this one checks neither availability nor cancellation, catches
        /// no exceptions and saves nothing; it only mutates the passed settings.
        /// </summary>
        public static async Task Synchronize(PublicSettings settings, string bankName, CancellationToken cancellationToken = default)
        {
            var onlineClient = await MelroVikManager.GetBankPublicSettings(bankName, cancellationToken);
            if (!AreEqual(settings, onlineClient))
            {
                Assign(settings, onlineClient);
            }
        }

        public static bool AreEqual(PublicSettings storedSettigs, MelroVik.Client.Services.Masterdata.DTO.BankPublicSettings onlinePublicSettings)
        {
            // Missing online data counts as equal, so neither overload changes anything when the
            // lookup returns null.
            if (onlinePublicSettings == null)
                return true;

            // Each online specification is converted to a string and mapped through
            // SpecificationHelper before it is compared, the same mapping Assign uses when copying
            // it.
            return
                   storedSettigs.Pain001Settings.SpecificationVersion == SpecificationHelper.GetSpecificationVersion(
                       onlinePublicSettings.PainSpecification.ToString())
                   && storedSettigs.Pain008Settings.SpecificationVersion ==
                   SpecificationHelper.GetPain008SpecificationVersion(
                       onlinePublicSettings.SepaDirectDebitSpecification.ToString())
                   && storedSettigs.CamtSettings.SpecificationVersion ==
                   SpecificationHelper.GetSpecificationVersion(
                       onlinePublicSettings.CamtSpecification.ToString())
                   && storedSettigs.InstantPaymentSettings.Supported == onlinePublicSettings.InstantPaymentSettings.Supported
                   && storedSettigs.InstantPaymentSettings.BatchBookingSupported == onlinePublicSettings.InstantPaymentSettings.BatchBookingSupported
                   && storedSettigs.InstantPaymentSettings.AmountLimit == onlinePublicSettings.InstantPaymentSettings.AmountLimit
                   && storedSettigs.InstantPaymentSettings.UseItp == onlinePublicSettings.InstantPaymentSettings.UseItp;
        }

        public static void Assign(PublicSettings storedSettigs, MelroVik.Client.Services.Masterdata.DTO.BankPublicSettings onlinePublicSettings)
        {
            if (onlinePublicSettings == null)
                return;

            storedSettigs.Pain001Settings.SpecificationVersion = SpecificationHelper.GetSpecificationVersion(
                onlinePublicSettings.PainSpecification.ToString());

            storedSettigs.Pain008Settings.SpecificationVersion = SpecificationHelper.GetPain008SpecificationVersion(
                onlinePublicSettings.SepaDirectDebitSpecification.ToString());

            storedSettigs.CamtSettings.SpecificationVersion = SpecificationHelper.GetSpecificationVersion(
                onlinePublicSettings.CamtSpecification.ToString());

            storedSettigs.InstantPaymentSettings.Supported = onlinePublicSettings.InstantPaymentSettings.Supported;
            storedSettigs.InstantPaymentSettings.BatchBookingSupported = onlinePublicSettings.InstantPaymentSettings.BatchBookingSupported;
            storedSettigs.InstantPaymentSettings.AmountLimit = onlinePublicSettings.InstantPaymentSettings.AmountLimit;
            storedSettigs.InstantPaymentSettings.UseItp = onlinePublicSettings.InstantPaymentSettings.UseItp;
        }
    }
}
