/*
 * Stand-in für die native Lizenzbibliothek von Obbenix (license.dll, licensegui.dll): gemeinsamer Teil.
 * BSTR wie Mono sie unter Linux übergibt: UTF-16-Zeichen, davor die Länge in Bytes (4 Bytes), mit malloc angelegt;
 * Mono gibt sie nach dem Aufruf mit free(bstr - 4) frei.
 */
#ifndef LICENSE_STANDIN_BSTR_H
#define LICENSE_STANDIN_BSTR_H

#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t WCHAR;
typedef WCHAR *BSTR;

/* Antwort jeder Prüfung: nicht lizenziert (0 hiesse Erfolg; 1 und 2 hiessen bei den Dialogen "abgebrochen") */
#define LIC_NOT_LICENSED 3

/* Letzter Fehler der Bibliothek, wie getLastException ihn liefert */
typedef struct
{
    char message[512];
    int32_t code;
} LicError;

/* BSTR aus einem ASCII-Text */
static inline BSTR lic_bstr_from_ascii(const char *text)
{
    uint32_t len = (uint32_t)strlen(text);
    char *mem = malloc(4 + (len + 1) * sizeof(WCHAR));
    if (mem == NULL)
        return NULL;
    *(uint32_t *)mem = len * sizeof(WCHAR);
    BSTR result = (BSTR)(mem + 4);
    for (uint32_t i = 0; i < len; i++)
        result[i] = (unsigned char)text[i];
    result[len] = 0;
    return result;
}

/* Ersetzt einen [in,out]-BSTR; der alte wird freigegeben */
static inline void lic_bstr_set(BSTR *target, const char *text)
{
    if (target == NULL)
        return;
    BSTR old = *target;
    *target = lic_bstr_from_ascii(text);
    if (old != NULL)
        free((char *)old - 4);
}

/* Inhalt eines BSTR als ASCII (andere Zeichen als '?'), gekürzt auf size - 1 Zeichen */
static inline const char *lic_bstr_to_ascii(const BSTR *source, char *buffer, size_t size)
{
    size_t n = 0;
    if (source != NULL && *source != NULL)
    {
        uint32_t len = ((uint32_t *)*source)[-1] / sizeof(WCHAR);
        for (; n < len && n + 1 < size; n++)
            buffer[n] = (*source)[n] < 128 ? (char)(*source)[n] : '?';
    }
    buffer[n] = 0;
    return buffer;
}

/* Verweigert einen Aufruf: merkt den Grund für getLastException und meldet "nicht lizenziert" */
static inline int32_t lic_refuse(LicError *error, const char *function, const char *detail)
{
    snprintf(error->message, sizeof(error->message), "%s: not licensed (%s)", function, detail);
    error->code = LIC_NOT_LICENSED;
    return LIC_NOT_LICENSED;
}

/* getLastException: der zuletzt verweigerte Aufruf */
static inline int32_t lic_last_exception(const LicError *error, BSTR *message, int32_t *helpContext)
{
    lic_bstr_set(message, error->message[0] != 0 ? error->message : "no error");
    if (helpContext != NULL)
        *helpContext = error->code;
    return 0;
}

#endif
