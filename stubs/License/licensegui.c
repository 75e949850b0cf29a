/*
 * Stand-in für licensegui.dll, die Dialoge der nativen Lizenzbibliothek von Obbenix (von 017
 * DalsaRa.LicenseGuiDLL per P/Invoke gerufen): Lizenz holen (Dialog, Web), Notfallcode, Fehlertexte. Die echte
 * Bibliothek ist hier nicht vorhanden. Dieser Stand-in zeigt keinen Dialog und hat keine Lizenz: jeder Aufruf wird
 * mit LIC_NOT_LICENSED verweigert, getLastException nennt den Grund. Nur die Einsprungpunkte, die LicenseGuiDLL ruft.
 */
#include "bstr.h"

static LicError lastError;

int32_t getLicenseDataByDialog(int32_t AWnd, BSTR *AConnection, BSTR *ALicense, BSTR *ANewLicense)
{
    return lic_refuse(&lastError, "getLicenseDataByDialog", "no licence to hand out");
}

int32_t getLocLicenseDataByDialog(int32_t AWnd, BSTR ALocalizationXML, BSTR *AConnection, BSTR *ALicense, BSTR *ANewLicense)
{
    return lic_refuse(&lastError, "getLocLicenseDataByDialog", "no licence to hand out");
}

int32_t getLastException(BSTR *message, int32_t *helpContext)
{
    return lic_last_exception(&lastError, message, helpContext);
}

int32_t getLicenseDataFromWeb(int32_t AWnd, BSTR *AConnection, BSTR *ALicense, BSTR *ANewLicense)
{
    return lic_refuse(&lastError, "getLicenseDataFromWeb", "no licence to hand out");
}

int32_t getLozalizedError(int32_t AWnd, BSTR ALocalizationXML, int32_t AErorCode, BSTR *AErrorContent)
{
    char text[64];
    snprintf(text, sizeof(text), "licence error %d: not licensed", AErorCode);
    lic_bstr_set(AErrorContent, text);
    return 0;
}

int32_t showEmergencyDialog(int32_t AWnd, BSTR *AInstallationCode, BSTR *AEmergencyCode)
{
    return lic_refuse(&lastError, "showEmergencyDialog", "no emergency code without a licence");
}

int32_t showLocEmergencyDialog(int32_t AWnd, BSTR ALocalizationXML, BSTR *AInstallationCode, BSTR *AEmergencyCode)
{
    return lic_refuse(&lastError, "showLocEmergencyDialog", "no emergency code without a licence");
}
