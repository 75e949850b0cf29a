/*
 * Sets up bulk insert for the FRTree table and, after an import, renumbers the current client's
 * rows so their list positions run 0, 1, 2 in their stored order, then runs the base post-import.
 */
using IxtaVik;
using JalraRex;


namespace JalraRex
{
    class TzFRTreeManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.FRTree; }
        }

        internal override void Init()
        {
            base.Init();

            this.bulkInsert = true;
        }

        internal override TzCommandError PostImport()
        {
            TzCommandError o_state = TzCommandError.OK;

            TzDataTable dt = null;

            dbm.Table = TzTable.FRTree;
            dbm.SelFlt = dbm.SelFlt.All;

            dbm.Criteria.Add(TzFRTreeFilter.ClientFID, TzSQLOperator.EQU, this.parent.clientID);
            dbm.Order.Add(TzFRTreeFilter.ListPos);

            o_state = dbm.dbSelect(out dt);

            // A failed select returns at once, so the base post-import is skipped.
            if (o_state != TzCommandError.OK) return o_state;

            // Positions 4, 9, 15 become 0, 1, 2; each update writes only ListPos for that row's
            // ID, and the first failure stops the loop.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i][TzFRTreeFilter.ListPos].Value = i;
                dbm.DataRow = dt.Rows[i];
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzFRTreeFilter.ListPos;
                dbm.Criteria.Add(TzFRTreeFilter.ID, TzSQLOperator.EQU, dt.Rows[i].ID);
                o_state = dbm.dbUpdate();
                if (o_state != TzCommandError.OK) return o_state;
            }

            var xTree = new TzFRTreeViewDataRow();
            var xDBTree = new TzDBTree(xTree);

            return base.PostImport();
        }
    }
}
