namespace ZALVILIX;

/// <summary>
/// Version der Schweizer Implementation Guidelines (SPS) für pain.001/pain.002 und camt:
/// ab V03 die Meldungsversionen von ISO 20022 2019 (pain.001.001.09, camt.05x.001.08)
/// </summary>
public enum SpecificationVersion
{
  None = -1,
  V03 = 3,
  ISO_PAIN001_CH_2019_STAGING = 4,
  V08 = 8,
}

/// <summary>
/// Version für Lastschriften (pain.008)
/// </summary>
public enum Pain008SpecificationVersion
{
  None = -1,
  V08 = 8,
}
