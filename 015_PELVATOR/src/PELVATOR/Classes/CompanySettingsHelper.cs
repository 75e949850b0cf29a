/*
 * Turns a company's UID into a Swiss VAT label by cutting nine characters into three groups of
 * three, so UID "123456789" returns "CHE-123.456.789 MWST". Null settings or an empty UID throw,
 * while a UID with no digit or of any other length returns an empty string.
 */
using System;
using System.Linq;
using MelroVik.Client.Services.CompanyAddress.DTO;

namespace PelvaTor.Classes {
  public static class CompanySettingsHelper {
    public static String GenerateVATNumber(this CompanySettings companySettings) {
      if (companySettings == null) {
        throw new ArgumentNullException(nameof(companySettings));
      }

      if (String.IsNullOrEmpty(companySettings.UID)) {
        throw new ArgumentException("UID is empty", "UID");
      }

      // A single digit is enough to pass this check, so "12345678A" still gets formatted.
      if (!companySettings.UID.Any(c => char.IsDigit(c))) {
        return string.Empty;
      }

      if (companySettings.UID.Length != 9) {
        // if we don't have exactly nine characters, we return an empty value
        return string.Empty;
      }

      string firstThreeDigits = companySettings.UID.Substring(0, 3);
      string secondThreeDigits = companySettings.UID.Substring(3, 3);
      string lastThreeDigits = companySettings.UID.Substring(6, 3);

      return $"CHE-{firstThreeDigits}.{secondThreeDigits}.{lastThreeDigits} MWST";
    }
  }
}
