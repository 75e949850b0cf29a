using ATM;
using System.ServiceModel;

namespace LORRADEX
{
  public interface IAlibabaAdresse
  {
    string Anrede { get; }
    string Briefanrede { get; }
    string Code { get; }
    string EMail { get; }
    string Homepage { get; }
    string ID { get; }
    string Firma { get; }
    string Land { get; }
    string PLZ { get; }
    string Ort { get; }
    string SortID { get; }
    string Sprache { get; }
    string Strasse { get; }
    string Telefon1 { get; }
    string Telefon2 { get; }
    string Telefon3 { get; }
    string Telefon4 { get; }
    string Zusatz1 { get; }
    string Zusatz2 { get; }
    short LoadByID(string _ID);
  }
}
