/*
 * Extends the service's company description DTO so it can be copied from a DTO instance, cast
 * explicitly from CompanySettings, and displayed as "name, legal seat".
 */
using MelroVik.Client.Services.CompanyAddress.DTO;

namespace PelvaTor.Classes {
  public class CompanyDescription : MelroVik.Client.Services.CompanyAddress.DTO.CompanyDescription {
    public CompanyDescription() {
    }

    public CompanyDescription(MelroVik.Client.Services.CompanyAddress.DTO.CompanyDescription item) {
      CompanyName = item.CompanyName;
      Uid = item.Uid;
      Status = item.Status;
      LegalSeat = item.LegalSeat;
    }

    public override string ToString() {
      return $"{CompanyName}, {LegalSeat}";
    }

    /// <summary>
    /// LegalSeat takes the address's town and is null when Address is null; the other three fields
    /// copy name, UID and status type across.
    /// </summary>
    public static explicit operator CompanyDescription(CompanySettings companySettings) {
      return new CompanyDescription() {
        CompanyName = companySettings.Name,
        Uid = companySettings.UID,
        Status = companySettings.StatusType,
        LegalSeat = companySettings?.Address?.AddressInformation.Town
      };
    }
  }
}
