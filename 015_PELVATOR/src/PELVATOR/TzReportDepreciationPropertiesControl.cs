/*
 * A panel that edits a depreciation report's filter: a planned-depreciation checkbox, a combo of
 * depreciations, and an "all" checkbox that means no combo selection. Fill loads the first row of
 * the inherited dtFilter and the "Depreciation" table. Save writes the checkbox and the selected
 * ID, with -1 standing for all. The combo and the "all" checkbox keep each other in step, and both
 * report edits through control_ValueChanged.
 */
using System;
using System.Data;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public partial class TzReportDepreciationPropertiesControl : TzBaseReportPropertiesControl
	{
	    private TzCheckBox chb_PlanedDepreciation;
	    private TzComboBox cmb_Depreciation;
	    private TzCheckBox chb_AllDepreciations;

	    public TzReportDepreciationPropertiesControl(TzReportSettingsType reportSettings) : base(reportSettings)
	    {
	        InitializeComponent();
	      
	        // All three controls report changes through control_ValueChanged.
	        cmb_Depreciation.SelectedIndexChanged +=new EventHandler(cmb_Depreciation_SelectedIndexChanged);
	        chb_AllDepreciations.CheckedChanged+=new EventHandler(chb_AllDepreciations_CheckedChanged);
	        chb_PlanedDepreciation.CheckedChanged +=new EventHandler(control_ValueChanged);

	        Localization();
	        Size = new System.Drawing.Size(375, 200);
	    }

	    private void cmb_Depreciation_SelectedIndexChanged(object sender, EventArgs e)
	    {
	        // SelectedIndex -1 means no depreciation is chosen, which is shown as "all".
	        chb_AllDepreciations.Checked = (cmb_Depreciation.SelectedIndex == -1); 
	        control_ValueChanged(sender, e);
	    }

	    private void chb_AllDepreciations_CheckedChanged(object sender, EventArgs e)
	    {
	        // Checking "all" clears the combo. Unchecking keeps the current selection.
	        if (chb_AllDepreciations.Checked)
	            cmb_Depreciation.SelectedIndex = -1;
	        control_ValueChanged(sender, e);
	    }
		
	   
	    public override void Fill(DataSet ds)
	    {
	        base.Fill(ds);

            DataTable tbl =  ds.Tables["Depreciation"];      

	        chb_PlanedDepreciation.Checked = Convert.ToBoolean(dtFilter.Rows[0]["isPlaned"]); 
            // fill combo
	        int depreciationFID = Convert.ToInt32(dtFilter.Rows[0]["depreciationFID"]);
	        // A stored ID of -1 means all depreciations. Convert.ToInt32 throws on DBNull.
	        chb_AllDepreciations.Checked = depreciationFID == -1;      
	        
            // Every depreciation row is added to the combo, and the one whose ID equals the stored
            // depreciationFID becomes selected.
            foreach (DataRow row in tbl.Rows)
            {
                TzDepreciationDataRow d = new TzDepreciationDataRow();
                d.Import(row, false);
                cmb_Depreciation.Items.Add(d);
                if (d.ID == depreciationFID)
                    cmb_Depreciation.SelectedItem = d;                    
            }

	        // Cleared once loading is done.
	        changed = false;
	    }
		

	    public override DataSet Save()
	    {
	        DataSet ds = base.Save();
	        
	        DataTable tbl =  ds.Tables["ReportFilter"];

	        tbl.Columns.Add("isPlaned", typeof(bool));
	        // Defaults to -1, the "all" value. The ID is written only when an item is selected.
	        tbl.Columns.Add("DepreciationFID", typeof(int)).DefaultValue = -1;

	        row["isPlaned"] = chb_PlanedDepreciation.Checked;

	        if (cmb_Depreciation.SelectedIndex != -1)
	        {
                // Items are TzDepreciationDataRow objects added in Fill, so the cast yields the
                // row whose ID is stored.
                TzDepreciationDataRow d = cmb_Depreciation.SelectedItem as TzDepreciationDataRow;
                row["DepreciationFID"] = d.ID;
            }
 	      
	        return ds;
	    }

	    public override void Localization()
	    {
	        base.Localization();
            chb_AllDepreciations.TextID = 93113;
            chb_PlanedDepreciation.TextID = 93114;
	    }
	}
}
