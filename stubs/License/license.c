/*
 * Stand-in für license.dll, die native Lizenzbibliothek von Obbenix (von 017 DalsaRa.LicenseDLL per P/Invoke
 * gerufen). Die echte Bibliothek liest und prüft die Lizenzdatei; sie ist hier nicht vorhanden. Dieser Stand-in
 * hat keine Lizenz und keinen Schlüssel: jeder Aufruf wird mit LIC_NOT_LICENSED verweigert, getLastException nennt
 * den Grund. Nur die Einsprungpunkte, die LicenseDLL ruft.
 */
#include "bstr.h"

static LicError lastError;

int32_t openSession(BSTR *ASession, BSTR *ALicenseFilename)
{
    char session[128], file[256], detail[400];
    snprintf(detail, sizeof(detail), "session %s, licence file %s: no licence",
        lic_bstr_to_ascii(ASession, session, sizeof(session)), lic_bstr_to_ascii(ALicenseFilename, file, sizeof(file)));
    return lic_refuse(&lastError, "openSession", detail);
}

int32_t closeSession(void)
{
    return lic_refuse(&lastError, "closeSession", "no session open");
}

int32_t getLastException(BSTR *Msg, int32_t *HelpCtx)
{
    return lic_last_exception(&lastError, Msg, HelpCtx);
}

int32_t importData(BSTR *AData)
{
    return lic_refuse(&lastError, "importData", "no key to read licence data");
}

int32_t importEmergencyCode(BSTR *AEmergencyCode)
{
    return lic_refuse(&lastError, "importEmergencyCode", "no key to check the emergency code");
}

int32_t queryProperty(BSTR *AQuery, BSTR *AResult)
{
    char query[128], detail[200];
    snprintf(detail, sizeof(detail), "property %s: no licence", lic_bstr_to_ascii(AQuery, query, sizeof(query)));
    return lic_refuse(&lastError, "queryProperty", detail);
}

int32_t registerMobileAccess(BSTR *AComputername, BSTR *AInstallationCode)
{
    char computer[128], detail[200];
    snprintf(detail, sizeof(detail), "computer %s: no licence", lic_bstr_to_ascii(AComputername, computer, sizeof(computer)));
    return lic_refuse(&lastError, "registerMobileAccess", detail);
}

int32_t unregisterMobileAccess(BSTR *AComputername, BSTR *AInstallationCode)
{
    char computer[128], detail[200];
    snprintf(detail, sizeof(detail), "computer %s: no licence", lic_bstr_to_ascii(AComputername, computer, sizeof(computer)));
    return lic_refuse(&lastError, "unregisterMobileAccess", detail);
}
