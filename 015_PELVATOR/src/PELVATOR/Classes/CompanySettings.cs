/*
 * Extends the service's company settings DTO with a copy constructor that transfers seven
 * properties from a DTO instance, and displays itself as "UID, Name".
 */
using MelroVik.Client.Services.CompanyAddress.DTO;

namespace PelvaTor.Classes {
  public class CompanySettings : MelroVik.Client.Services.CompanyAddress.DTO.CompanySettings {
    public CompanySettings() {
    }

    public CompanySettings(MelroVik.Client.Services.CompanyAddress.DTO.CompanySettings item) {
      UID = item.UID;
      Name = item.Name;
      WebLink = item.WebLink;
      Address = item.Address;
      Chid = item.Chid;
      Purpose = item.Purpose;
      StatusType = item.StatusType;
    }

    public override string ToString() {
      return $"{UID}, {Name}";
    }
  }
}
