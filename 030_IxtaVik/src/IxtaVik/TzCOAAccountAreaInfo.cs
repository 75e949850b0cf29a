/*
 * Describes one account-area record stored in the "AccountArea" table: an integer key, a name and
 * a balance-or-nominal flag, and it renders as its trimmed name.
 */
namespace IxtaVik
{
    public class TzCOAAccountAreaInfo : TzInfo
    {

        public TzCOAAccountAreaInfo()
        {
            tableName = "AccountArea";
        }

        protected override void InitFields()
        {
            // Calls the base first so its fields are registered before the three added below.
            base.InitFields();

            AddField("accAreaID", typeof (int), -1);
            AddField("name", typeof (string), string.Empty);
            AddField("balanceOrNominal", typeof (bool), false);
            SetID("accAreaID");
        }

        public override string ToString()
        {
            return this["name"].StringTrimValue;
        }
    }
}
