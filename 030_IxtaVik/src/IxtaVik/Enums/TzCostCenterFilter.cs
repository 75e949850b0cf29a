using System;

namespace IxtaVik
{
	[TzSetupTable(TzTable.CostCenter)]
	public enum TzCostCenterFilter
	{
		// costcenterID
		[TzField("costcenterID", TzFieldType.Integer1m)]
		[TzDescription("CostCenter unique identifier", TzRequieredState.requiered)]
		costcenterID = 0,
		// link to client
		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		[TzDescription("Link to Client", TzRequieredState.optional)]
		clientFID = 100,
		// code
		[TzField("code", TzFieldType.String, 1, 16)]
		[TzDescription("CostCenter code", TzRequieredState.requiered)]
		[TzLocalization(21600, "code", null)]
		[TzCoincedenceField]
		code = 1,
		// name - не информативно! Может совпадать
		[TzField("name", TzFieldType.String, 1, 64)]
		[TzDescription("CostCenter name", TzRequieredState.optional)]
		name = 2,
		// comment
		[TzField("comment", TzFieldType.String, 0, 128)]
		[TzDescription("Commentary to CostCenter", TzRequieredState.optional)]
		comment = 3,
		// link to user
		[TzField("userFID", TzFieldType.Integer1m)]
		[TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
		[TzDescription("Link to user which edit instance last time", TzRequieredState.optional)]
		userFID = 4,
		// modifyDate
		[TzField("modifyDate", TzFieldType.DateTime)]
		[TzDateFieldIncrease(false)]
		[TzDescription("Date of last instance modifying", TzRequieredState.optional)]
		modifyDate = 5,
		// IsProject - В проекте кость или группа - устаревший механизм работы с группировкой кост центров
		[TzField("isProject", TzFieldType.False)]
		[TzDescription("Whether cost center is project", TzRequieredState.optional)]
		[TzValidationRedirectField(true)]
		[TzCoincedenceField]
		isProject = 6,
		// StartDate - [аналитическая группировка] - когда создан проект
		[TzField("startDate", TzFieldType.Date)]
		[TzDescription("Project start date", TzRequieredState.optional)]
		startDate = 7,
		// EndDate - [аналитическая группировка] - когда закончится проект
		[TzField("endDate", TzFieldType.Date)]
		[TzDescription("Project end date", TzRequieredState.optional)]
		endDate = 8,
		// isInactive
		[TzField("isInactive", TzFieldType.False)]
		[TzDescription("Whether BankAccount is inactive", TzRequieredState.optional)]
		isInactive = 9,
		// [аналитическая группировка] - ссылка на предка-группу в дереве [костц. группа]
		[TzField("groupFID", TzFieldType.Integer1m)]
		[TzJoin(TzCostCenterFilter.costcenterID, TzRemoveConstraint.Auto)]
		[TzDescription("Link to cost centerGroup tree element", TzRequieredState.optional)]
		groupFID = 10,
		// [аналитическая группировка] - ссылка на родителя в дереве кост. центров [костц.]
		[TzField("parentFID", TzFieldType.Integer1m)]
		[TzJoin(TzCostCenterFilter.costcenterID, TzRemoveConstraint.Auto)]
		[TzDescription("Link to parent cost center tree element", TzRequieredState.optional)]
		parentFID = 11,
		// [аналитическая группировка] - костц. является группой в дереве кост. центров [костц. группа]
		[TzField("isGroup", TzFieldType.False)]
		[TzDescription("Whether cost center is group", TzRequieredState.optional)]
		[TzValidationRedirectField(true)]
		[TzCoincedenceField]
		isGroup = 12,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ID = costcenterID,
		Code = code,
		CostCenterID = costcenterID,
		ClientID = clientFID,
		IsInactive = isInactive,
		ClientFID = clientFID,
		Client = clientFID,
		CostCenterIsParent = isGroup,
		IsGroup = isGroup,
		Workgroup = clientFID,
		flREC_ID = costcenterID,
		CostCenterClientID = clientFID,
		Description = code,
		EndDate = endDate,
		Freeze = isInactive,
		GroupFID = groupFID,
		IsProject = isProject,
		StartDate = startDate,
		UsedProject = isProject,
		flCODE = code,
		flCOMMENT = comment,
		flNAME = name,
		// TzCostCenterManager: Kostenträger (Projekt) statt Kostenstelle
		isCostObject = isProject,
		// bllSaveProject: die gespeicherte Zeile ist ein Projekt
		IsArchive = isProject,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		CcntId = costcenterID,
		Catalog = code,
		Name = name,
		#endregion
		// Namen, unter denen der Client (015: Datenansichten, Navigationsseiten) die Werte verwendet
		Comment = comment,
		// Namen der Kostenstellen-Auswahl der Berichtseigenschaften (015 TzReportCostCenterStatement-, TzReportPayablesCostCenterPropertiesControl)
		CostCenterCode = code,
		CostCenterCodeAndName = name,
		CostCenterTag = code,
		ProjectAssets = isProject,
		// Kostenstellen-Auswahl der Berichtseigenschaften (015 TzReportCOAPropertiesControl, TzFormReportMultiAmount): ID, Name, Projekt
		ccID = costcenterID,
		description = name,
		LongName = name,
		IsItemFinMgmt = isProject,
		// Namen des Kostenstellen-Baums von 015 (CCTreeBuilder, CCTreeItem, CCTreeView) und der Budget-Eigenschaften
		CCParID = parentFID,
		CCGroupID = groupFID,
		IsCCGroup = isGroup,
		// rot bzw. ausgeblendet: die Kostenstelle ist inaktiv
		Deleted = isInactive,
		IsActiv = isInactive,
		costCenterID = costcenterID,
		// CCTreeView: Schlüssel, mit dem die Kostenstelle (samt Verfahren) gelesen/gelöscht wird
		CC_HasMethods = costcenterID,
		// Spaltennamen der Sage-Migration (015 Target-Mapper): Vorgänger wie COATreeView.parentID
		GroupID = groupFID,
		PrevCostCenterID = parentFID,
	}
}
