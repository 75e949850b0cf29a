/*
 * Builds the chart-of-accounts tree from plan records. Init turns level-1 groups into account-area
 * rows and every other entry into a tree-view row. It then places each entry by asking GetAccArea
 * for its area, the group it sits in and the entry it follows. GetAccArea follows each entry's
 * parent reference (InsSn) or sibling reference (InsBr) recursively and caches every answer in
 * Parser.dictPlan, so shared ancestors are resolved once. An entry whose area or linked account
 * cannot be found loses its row. PreProcessing stamps the plan tree-view index onto the tree-view
 * rows.
 */
using System;
using IxtaVik;
using System.Text.RegularExpressions;


namespace ATM
{
    /// <summary>
    /// Die Klasse repräsentiert alle Inhalte der Tabelle 17x.000 aus Obbenix Finanz.
    /// Hier finden sich alle Plandaten.
    /// </summary>
    public class TAFPlanObject : TAFObject
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tafTableInfo"></param>
        public TAFPlanObject(TAFTableInfo tafTableInfo)
            : base(tafTableInfo)
        {

        }

        /// <summary>
        /// Account-area rows are not tree-view rows, so they are excluded here.
        /// </summary>
        public bool IsCoaTreeView
        {
            get { return IsValid && row.TableEnum.Equals(IxtaVik.TzTable.COATreeView); }
        }

        /// <summary>
        /// Datenzeilen für den Import aufbereiten
        /// </summary>
        public override void Init()
        {
            base.Init();
            TAFPlanType type = (TAFPlanType)this[TAFPlanEnum.Type].IntValue;
            // Only bit 0 of Flags counts: Flags 5 gives 5 & 1 = 1, so planVisible is true, while
            // Flags 4 gives false.
            bool planVisible = ((this[TAFPlanEnum.Flags].IntValue & 1) == 1);

            switch (type)
            {
                case TAFPlanType.AccGroup:
                    {
                        // A level-1 group is an account area rather than a tree node. Its row is
                        // replaced by an AccountArea row keyed by this entry's ID, and the entry
                        // is kept only when Type2 is 1 or 2.
                        if (this[TAFPlanEnum.Level].IntValue == 1)
                        {
                            if (this[TAFPlanEnum.Type2].IntValue == 1)
                            {
                                row = new TzDataRow(TzTable.AccountArea);
                                row.Cells[TzAccountAreaFilter.Code].Value = ID;
                                row.Cells[TzAccountAreaFilter.Name].Value = this[TAFPlanEnum.Text].StrValue;
                                // Areas store the inverse of bit 0, while tree rows store it
                                // unchanged, so Flags 1 yields a hidden area but a tree row whose
                                // Flags cell is true.
                                row.Cells[TzAccountAreaFilter.Visible].Value = !planVisible;
                                return;
                            }
                            else if (this[TAFPlanEnum.Type2].IntValue == 2)
                            {
                                row = new TzDataRow(TzTable.AccountArea);
                                row.Cells[TzAccountAreaFilter.Code].Value = ID;
                                row.Cells[TzAccountAreaFilter.Name].Value = this[TAFPlanEnum.Text].StrValue;
                                row.Cells[TzAccountAreaFilter.Visible].Value = !planVisible;
                                return;
                            }
                            else
                            {
                                // A level-1 group with any other Type2 is dropped, and entries
                                // that resolve to it are dropped too once their check sees its
                                // null row.
                                row = null;
                                return;
                            }
                        }
                        else
                        {
                            row[TzCOATreeViewFilter.ItemType].Value = TzCOATreeViewItemType.Group;
                        }

                        break;
                    }

                case TAFPlanType.Account:
                    {
                        row[TzCOATreeViewFilter.ItemType].Value = TzCOATreeViewItemType.Account;
                        break;
                    }

                case TAFPlanType.AccountCopy:
                    {
                        row[TzCOATreeViewFilter.ItemType].Value = TzCOATreeViewItemType.AccountCopy;
                        break;
                    }

                case TAFPlanType.AccountMirror:
                    {
                        row[TzCOATreeViewFilter.ItemType].Value = TzCOATreeViewItemType.AccountMirror;
                        break;
                    }

                case TAFPlanType.Comment:
                    {
                        row[TzCOATreeViewFilter.ItemType].Value = TzCOATreeViewItemType.Comment;
                        break;
                    }

                case TAFPlanType.Counter:
                    {
                        row[TzCOATreeViewFilter.ItemType].Value = TzCOATreeViewItemType.Counter;
                        break;
                    }

                case TAFPlanType.Result:
                    {
                        row[TzCOATreeViewFilter.ItemType].Value = TzCOATreeViewItemType.Result;
                        break;
                    }

                // Unknown types keep whatever row base.Init built and are still placed in the tree
                // below.
                default:
                    {
                        break;
                    }
            }

            row[TzCOATreeViewFilter.ID].Value = ID;

            row[TzCOATreeViewFilter.Flags].Value = planVisible;

            TAFPlanObject groupObj = null;
            TAFPlanObject prevObj = null;
            // groupObj and prevObj start as null and are filled through ref by the walk.
            TAFPlanObject arObj = GetAccArea(this, ref groupObj, ref prevObj);
            if (arObj != null && arObj.row != null)
            {
                row[TzCOATreeViewFilter.AccountAreaCode].Value = arObj.ID;

                // When the nearest group is the area itself, or there is none, the entry sits at
                // the top of its area, and ParentCode 0 marks that root level.
                if (groupObj == null || groupObj == arObj)
                {
                    row[TzCOATreeViewFilter.ParentCode].Value = 0;
                }
                else
                {

                    row[TzCOATreeViewFilter.ParentCode].Value = groupObj.ID;
                }

                // PrevCode 0 marks the first entry in its group.
                if (prevObj == null)
                {
                    row[TzCOATreeViewFilter.PrevCode].Value = 0;
                }
                else
                {
                    row[TzCOATreeViewFilter.PrevCode].Value = prevObj.ID;
                }
            }
            else
            {
                // With no reachable level-1 ancestor, or one whose row is null, the entry cannot
                // be placed and is left out of the import.
                row = null;
                return;
            }

            // Account-like entries must point through KeyId to an account whose row is in the
            // Account table; otherwise the whole entry is dropped. When the link holds, the row
            // takes the account's primary key and both of its texts.
            if (type == TAFPlanType.Account || type == TAFPlanType.AccountCopy || type == TAFPlanType.AccountMirror)
            {
                string acc_code = this[TAFPlanEnum.KeyId].StrValue;
                TAFAccObject acc = Parser.FindAcc(acc_code);
                if (acc != null)
                {
                    if (acc.row.TableEnum.Equals(TzTable.Account))
                    {
                        row[TzCOATreeViewFilter.AccountCode].Value = acc.row.PKey.IntValue;
                        row[TzCOATreeViewFilter.AccountCode0000].Value = acc[TAFAccEnum.Text].StrValue;
                        row[TzCOATreeViewFilter.AccountCode0060].Value = acc[TAFAccEnum.Text2].StrValue;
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
        /// Returns the level-1 ancestor of obj and reports, through the ref arguments, the group
        /// obj is nested in and the entry it follows. A level-1 entry is its own area. A parent
        /// reference recurses into the parent, then makes that parent the group and clears prev. A
        /// sibling reference recurses into the sibling, keeps the sibling's group and makes the
        /// sibling prev. With no reference, or no matching entry, the result is null.
        /// </summary>
        private TAFPlanObject GetAccArea(TAFPlanObject obj, ref TAFPlanObject groupObj, ref TAFPlanObject prevObj)
        {
            PlanData value = null;
            // Cached answers, including null areas, are replayed here with their group and prev,
            // so each entry's walk runs once.
            if (Parser.dictPlan.ContainsKey(obj))
            {
                value = Parser.dictPlan[obj];
                groupObj = value.groupObj;
                prevObj = value.prevObj;
                return value.areaObj;
            }
            value = new PlanData();
            TAFPlanObject res = null;
            try
            {
                if (obj[TAFPlanEnum.Level].IntValue == 1)
                {
                    res = obj;
                    return res;
                }

                string keyId = obj[TAFPlanEnum.InsSn].StrValue;
                if (!string.IsNullOrEmpty(keyId))
                {
                    int type = 3;
                    // Reference text of the form name,digit selects a KeyId and a type: "G10,2"
                    // searches KeyId "G10" with type 2. Text without that suffix, such as "G10",
                    // is searched as a whole with the default type 3.
                    var regex = System.Text.RegularExpressions.Regex.Match(keyId, @"(?<name>[\w]+),(?<type>\d)");
                    if (regex.Success)
                    {
                        keyId = regex.Groups["name"].Value;
                        type = int.Parse(regex.Groups["type"].Value);
                    }
                    // The first match in table order wins.
                    foreach (TAFPlanObject o in tafTableInfo.Objects)
                    {
                        if (o[TAFPlanEnum.KeyId].StrValue == keyId && o[TAFPlanEnum.Type].IntValue == type)
                        {
                            res = GetAccArea(o, ref groupObj, ref prevObj);
                            // This is set after the recursive call, so the group and prev that the
                            // recursion reported for the parent are overwritten for obj.
                            groupObj = o;
                            prevObj = null;
                            return res;
                        }
                    }
                    return null;
                }

                keyId = obj[TAFPlanEnum.InsBr].StrValue;
                if (!string.IsNullOrEmpty(keyId))
                {
                    int type = 3;
                    var regex = System.Text.RegularExpressions.Regex.Match(keyId, @"(?<name>[\w]+),(?<type>\d)");
                    if (regex.Success)
                    {
                        keyId = regex.Groups["name"].Value;
                        type = int.Parse(regex.Groups["type"].Value);
                    }
                    foreach (TAFPlanObject o in tafTableInfo.Objects)
                    {
                        if (o[TAFPlanEnum.KeyId].StrValue == keyId && o[TAFPlanEnum.Type].IntValue == type)
                        {
                            res = GetAccArea(o, ref groupObj, ref prevObj);
                            // groupObj stays as reported for the sibling, because siblings share a
                            // group.
                            prevObj = o;
                            return res;
                        }
                    }
                    return null;
                }

                return null;
            }
            finally
            {
                // The finally block records the result on every exit path, including the level-1
                // return and the not-found returns.
                value.areaObj = res;
                value.groupObj = groupObj;
                value.prevObj = prevObj;
                Parser.dictPlan.Add(obj, value);
            }
        }

        public override void PreProcessing()
        {
            base.PreProcessing();

            var treeViewData = Parser.AddonTable(TzTable.PlanTreeView);
            if (treeViewData.Rows.Count > 0)
            {
                // The first PlanTreeView row's key becomes FlagsIDX on every tree-view row in this
                // table; when that table has no rows, nothing is stamped.
                int flagIDX = treeViewData.Rows[0].PKey.IntValue;
                foreach (TAFObject o in tafTableInfo.Objects)
                {
                    if (o is TAFPlanObject)
                    {
                        TAFPlanObject planObj = o as TAFPlanObject;
                        if (planObj.IsCoaTreeView)
                        {
                            planObj.row[TzCOATreeViewFilter.FlagsIDX].Value = flagIDX;
                        }
                    }
                }
            }
        }
    }
}
