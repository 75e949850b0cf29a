/*
 * Turns one imported chart-of-accounts plan entry into either an account-area row or a chart tree
 * row. Init reads the entry's type, level and flags. A level-1 group becomes an area, and other
 * entries get a tree row whose area and group come from GetAccArea. GetAccArea walks the entry's
 * parent reference (InsSn) and sibling reference (InsBr) up to a level-1 area. Results are cached
 * per object in Parser.dictPlan, so shared ancestors are resolved once. Account-type entries are
 * then linked to the parsed account by KeyId. Whenever an entry can't be placed, row is set to
 * null. PreProcessing later stamps the tree-info key of the add-on table into every tree row.
 */
using System;

namespace ATM
{
    public class TAFPlanObject : TAFObject
    {
        public TAFPlanObject(TAFTableInfo tafTableInfo) : base(tafTableInfo) { }

        /// <summary>
        /// True only when IsValid holds and row is a COATreeView row; area rows built from level-1
        /// groups don't count.
        /// </summary>
        public bool IsCoaTreeView { get { return IsValid && row.TableEnum.Equals(IxtaVik.TzTable.COATreeView); } }

        public override void Init()
        {
            base.Init();

            TAFPlanType planType = (TAFPlanType)this[TAFPlanEnum.Type].IntValue;
            // Only bit 0 of Flags is read; a set bit means active, and the tree row stores the
            // inverse as isInvisible.
            bool active = (this[TAFPlanEnum.Flags].IntValue & 1) == 1;

            switch (planType)
            {
                case TAFPlanType.AccGroup:
                    // A level-1 group replaces the row from base.Init with a new RegAccArea row
                    // that carries the same ID and the text. It returns before any tree-row
                    // columns are set.
                    if (this[TAFPlanEnum.Level].IntValue == 1)
                    {
                        if (this[TAFPlanEnum.Type2].IntValue == 1) //area
                        {
                            row = new IxtaVik.TzDataRow(IxtaVik.TzTable.RegAccArea);
                            row[IxtaVik.TzAccountAreaFilter.RecID].Value = ID;
                            row[IxtaVik.TzAccountAreaFilter.NameA].Value = this[TAFPlanEnum.Text].StrValue;
                            // sichtbar/aktiv: Obbenix hat dafür keine Spalte beim Kontobereich
                            return;
                        }
                        else if (this[TAFPlanEnum.Type2].IntValue == 2) // group
                        {
                            row = new IxtaVik.TzDataRow(IxtaVik.TzTable.RegAccArea);
                            row[IxtaVik.TzAccountAreaFilter.RecID].Value = ID;
                            row[IxtaVik.TzAccountAreaFilter.NameA].Value = this[TAFPlanEnum.Text].StrValue;
                            // sichtbar/aktiv: Obbenix hat dafür keine Spalte beim Kontobereich
                            return;
                        }
                        else
                        {
                            // A level-1 group whose Type2 is neither 1 nor 2 gets no row.
                            row = null;
                            return;
                        }
                    }
                    // Kind takes a fixed number per plan type. A plan type not listed in the
                    // switch leaves Kind untouched and still goes through the placement below.
                    row[IxtaVik.TzCOATreeViewFilter.Kind].Value = 2;
                    break;
                case TAFPlanType.Account:
                    row[IxtaVik.TzCOATreeViewFilter.Kind].Value = 1;
                    break;
                case TAFPlanType.AccountCopy:
                    row[IxtaVik.TzCOATreeViewFilter.Kind].Value = 5;
                    break;
                case TAFPlanType.AccountMirror:
                    row[IxtaVik.TzCOATreeViewFilter.Kind].Value = 4;
                    break;
                case TAFPlanType.Comment:
                    row[IxtaVik.TzCOATreeViewFilter.Kind].Value = 7;
                    break;
                case TAFPlanType.Counter:
                    row[IxtaVik.TzCOATreeViewFilter.Kind].Value = 3;
                    break;
                case TAFPlanType.Result:
                    row[IxtaVik.TzCOATreeViewFilter.Kind].Value = 6;
                    break;
            }

            row[IxtaVik.TzCOATreeViewFilter.ID].Value = ID;
            row[IxtaVik.TzCOATreeViewFilter.isInvisible].Value = !active;

            TAFPlanObject groupObj = null;
            TAFPlanObject prevObj = null;
            // Both ref variables must start as null. The search only assigns them on the paths it
            // actually walks.
            TAFPlanObject areaObj = GetAccArea(this, ref groupObj, ref prevObj);

            if (areaObj != null && areaObj.row != null)
            {
                row[IxtaVik.TzCOATreeViewFilter.AreaID].Value = areaObj.ID;

                // GroupID is 0 when the nearest parent is the area itself, or when no parent was
                // found. For example, C has InsBr B, B has InsSn G, and G is level 1. C then ends
                // with area G and group G, so GroupID is 0.
                if (groupObj == null || groupObj == areaObj)
                {
                    row[IxtaVik.TzCOATreeViewFilter.GroupID].Value = 0; // empty
                }
                else
                {
                    row[IxtaVik.TzCOATreeViewFilter.GroupID].Value = groupObj.ID;
                }

                // vorheriges Element der Ebene: Obbenix hat dafür keine Spalte, die Reihenfolge ergibt sich aus den IDs
            }
            else
            {
                // If no area can be reached, or the area entry itself got no row, the entry gets
                // no row.
                row = null;
                return;
            }

            if (planType == TAFPlanType.Account
                || planType == TAFPlanType.AccountCopy
                || planType == TAFPlanType.AccountMirror)
            {
                string accId = this[TAFPlanEnum.KeyId].StrValue;
                // The account is looked up by the plan entry's KeyId. The entry is kept only if
                // the account exists and its row belongs to the Account table. The tree row then
                // copies the account's key and both texts.
                TAFAccObject accObj = Parser.FindAcc(accId);

                if (accObj != null)
                {
                    if (accObj.row.TableEnum.Equals(IxtaVik.TzTable.Account))
                    {
                        row[IxtaVik.TzCOATreeViewFilter.AccountID].Value =
                            accObj.row.PKey.IntValue;

                        row[IxtaVik.TzCOATreeViewFilter.Text].Value =
                            accObj[TAFAccEnum.Text].StrValue;
                        row[IxtaVik.TzCOATreeViewFilter.Text2].Value =
                            accObj[TAFAccEnum.Text2].StrValue;
                    }
                    else
                    {
                        row = null;
                        return;
                    }
                }
                else
                {
                    row = null;
                    return;
                }
            }
        }

        /// <summary>
        /// Finds the level-1 area above obj. Through the ref parameters it also reports the nearest
        /// parent group and the sibling just before obj. A cached result restores all three values
        /// without searching.
        /// </summary>
        private TAFPlanObject GetAccArea(
             TAFPlanObject obj,
             ref TAFPlanObject groupObj,
             ref TAFPlanObject prevObj
            )
        {
            PlanData planData = null;
            if (Parser.dictPlan.ContainsKey(obj))
            {
                planData = Parser.dictPlan[obj];
                groupObj = planData.groupObj;
                prevObj = planData.prevObj;
                return planData.areaObj;
            }
            else
            {
                planData = new PlanData();
            }

            TAFPlanObject areaObj = null;

            try 
            {
                if (obj[TAFPlanEnum.Level].IntValue == 1)
                {
                    // A level-1 entry is its own area; groupObj and prevObj stay as the caller
                    // passed them.
                    areaObj = obj;
                    return areaObj;
                }

                string keyId = obj[TAFPlanEnum.InsSn].StrValue;

                if (!string.IsNullOrEmpty(keyId))
                {
                    // A reference has the form "name,type", such as "A12,4", which gives KeyId A12
                    // and Type 4. Without a ",digit" part, the whole string is taken as the KeyId
                    // and Type defaults to 3.
                    int insType = 3; // default

                    System.Text.RegularExpressions.Match match
                        = System.Text.RegularExpressions.Regex
                            .Match(
                                keyId, 
                                @"(?<name>[\w]+),(?<type>\d)"
                            );

                    if(match.Success)
                    {
                        keyId = match.Groups["name"].Value;
                        insType = int.Parse(match.Groups["type"].Value);
                    }

                    foreach (TAFPlanObject o in tafTableInfo.Objects)
                    {
                        if (o[TAFPlanEnum.KeyId].StrValue == keyId
                            && o[TAFPlanEnum.Type].IntValue == insType
                            )
                        {

                            // The parent's own area is resolved first. Then the parent overwrites
                            // whatever group the recursion reported, so the nearest parent becomes
                            // the group. prevObj is cleared because obj is the first entry under
                            // that parent.
                            areaObj = this.GetAccArea(o, ref groupObj, ref prevObj);

                            groupObj = o;
                            prevObj = null;

                            return areaObj;
                        }
                    }

                    // When the parent reference matches no entry, the sibling reference is not
                    // tried.
                    return null;
                }

                string insBrother = obj[TAFPlanEnum.InsBr].StrValue;

                if (!string.IsNullOrEmpty(insBrother))
                {
                    int insType = 3; // default

                    System.Text.RegularExpressions.Match match 
                        = System.Text.RegularExpressions.Regex
                            .Match(
                                insBrother, 
                                @"(?<name>[\w]+),(?<type>\d)"
                            );

                    if (match.Success)
                    {
                        insBrother = match.Groups["name"].Value;
                        insType = int.Parse(match.Groups["type"].Value);
                    }

                    foreach (TAFPlanObject o in tafTableInfo.Objects)
                    {
                        if (o[TAFPlanEnum.KeyId].StrValue == insBrother
                            && o[TAFPlanEnum.Type].IntValue == insType
                            )
                        {
                            // A sibling shares the area and group of the entry it follows, so
                            // those come straight from the recursion. Only prevObj is set to the
                            // sibling.
                            areaObj = GetAccArea(o, ref groupObj, ref prevObj);

                            prevObj = o;

                            return areaObj;
                        }
                    }

                    return null;
                }

                return null;
            }
            finally
            {
                // Runs on every exit path, including the level-1 return and the not-found cases.
                // The cache therefore also records failures as a null area.
                planData.areaObj = areaObj;
                planData.groupObj = groupObj;
                planData.prevObj = prevObj;
                Parser.dictPlan.Add(obj, planData);
            }
        }

        public override void PreProcessing()
        {
            base.PreProcessing();

            // The tree-info key comes from the first row of the add-on table. When that table is
            // empty, no tree row gets a TreeInfoID.
            IxtaVik.TzDataTable tDoc = Parser.AddonTable(IxtaVik.TzTable.CoaTreeViewInfo);

            if (tDoc.Rows.Count > 0)
            {
                int treeInfo = tDoc.Rows[0].PKey.IntValue;

                foreach (TAFObject o in this.tafTableInfo.Objects)
                {
                    if (o is TAFPlanObject)
                    {
                        TAFPlanObject acc = o as TAFPlanObject;

                        if (acc.IsCoaTreeView)
                        {
                            acc.row[IxtaVik.TzCOATreeViewFilter.TreeInfoID].Value = treeInfo;
                        }
                    }
                }
            }
        }
    }
}
