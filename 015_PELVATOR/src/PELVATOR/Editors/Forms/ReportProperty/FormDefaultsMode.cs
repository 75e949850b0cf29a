namespace PelvaTor
{

  using System.Windows.Forms;

  using DradeRia;

  using IxtaVik;

  

  public enum FormDefaultsMode
  {
    NONE = 0,
    JOKER,
    AUTOTEXT,
    RECONCILIATION_SETTINGS,
    // Name der Vorgaben (TzFormDefaults): alle Seiten, keine bestimmte
    CLIENT = NONE
  }

}
