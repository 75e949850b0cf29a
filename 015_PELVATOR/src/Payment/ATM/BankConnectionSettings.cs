/*
 * Holds one bank connection's id, name, description and its two settings objects as settable
 * properties, filled by the constructor.
 */
using LanviRa;
using LanviRa.EBICS;
using LanviRa.EBICS.Keys;
using PelvaTor;
using PelvaTor.Encryption;
using DradeRia.PaymentOrder;
using IxtaVik;
using IxtaVik.Encryption;
using IxtaVik.Telemetry;
using SelviRel;
using ZALVILIX;
using System.Windows.Forms;
using LanviRa.BCLogger;

namespace SelviRel
{
  public class BankConnectionSettings
  {
    /// <summary>
    /// Only the id is required; every other argument defaults to null and is stored unchecked, so
    /// any of these properties may be null.
    /// </summary>
    public BankConnectionSettings(int id, IBCServerSettings settings = null, PublicSettings publicSettongs = null, string name = null, string description = null)
    {
      Id = id;
      PrivateSettings = settings;
      PublicSettings = publicSettongs;
      Name = name;
      Description = description;
    }

    public int Id { get; set; }
    /// <summary>
    /// Set from the constructor's settings argument.
    /// </summary>
    public IBCServerSettings PrivateSettings { get; set; }
    public PublicSettings PublicSettings { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
  }
}
