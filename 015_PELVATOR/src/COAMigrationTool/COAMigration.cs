using System.Collections.Generic;
using DradaVel;

namespace COAMigrationTool
{
    /// <summary>
    /// Arbeitskopie eines Kontenplans für die Kontenplan-Migration: die Positionen werden kopiert (mit Gruppe, Vorgänger
    /// "Parent" und Nachfolger "Next" innerhalb der Gruppe), damit das Migrations-Gitter und der Positions-Dialog neue
    /// Positionen anlegen, verschieben und löschen können, ohne den geladenen Kontenplan zu ändern.
    /// Schlüssel der Positionen ist ihr ursprünglicher Schlüssel (COATreeView.InitKey), wie ihn die Migrationsdatei trägt.
    /// </summary>
    public class COAMigration : COA
    {
        #region Fields

        private readonly Dictionary<int, COATreeView> dictItems = new Dictionary<int, COATreeView>();
        private readonly Dictionary<string, COATreeView> dictItemsByKey = new Dictionary<string, COATreeView>();

        // neue Positionen erhalten negative IDs (die Datenbank vergibt die echten erst bei der Migration)
        private int nextNewID = -1;

        #endregion

        #region Constructor

        /// <summary>
        /// Kopiert den Kontenplan coa mit allen Positionen und ihrer Struktur.
        /// </summary>
        public COAMigration(COA coa)
        {
            this.Import(coa);

            foreach (COATreeView source in coa.TreeItems)
            {
                COATreeView item = new COATreeView(source.AccountArea);
                item.Import(source);
                item.Account = source.Account;
                item.coa = this;

                this.TreeItems.Add(item);
                this.dictItems[item.ID] = item;
                if (!this.dictItemsByKey.ContainsKey(item.InitKey))
                    this.dictItemsByKey.Add(item.InitKey, item);

                if (item.ID <= this.nextNewID)
                    this.nextNewID = item.ID - 1;
            }

            foreach (COATreeView source in coa.TreeItems)
            {
                COATreeView item = this.dictItems[source.ID];
                item.Group = this.Copy(source.Group);
                item.Parent = this.Copy(source.Parent);
                item.Next = this.Copy(source.Next);
                foreach (COATreeView node in source.Nodes)
                    item.Nodes.Add(this.Copy(node));
            }

            foreach (COATreeView node in coa.Nodes)
                this.Nodes.Add(this.Copy(node));

            foreach (COATreeView item in this.TreeItems)
                item.Level = GetLevel(item);
        }

        #endregion

        #region Find

        /// <summary>
        /// Gibt die Position mit der ID id zurück (null, wenn es sie nicht gibt).
        /// </summary>
        public COATreeView FindItem(int id)
        {
            COATreeView item;
            return this.dictItems.TryGetValue(id, out item) ? item : null;
        }

        /// <summary>
        /// Gibt die Position mit dem (ursprünglichen oder aktuellen) Schlüssel key zurück (null, wenn es sie nicht gibt).
        /// </summary>
        public COATreeView FindItemByKey(string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;

            COATreeView item;
            if (this.dictItemsByKey.TryGetValue(key, out item))
                return item;

            return this.TreeItems.Find(t => t.Key == key);
        }

        /// <summary>
        /// true, wenn eine Position den Schlüssel key hat.
        /// </summary>
        public bool IsKeyExists(string key)
        {
            return this.FindItemByKey(key) != null;
        }

        #endregion

        #region Change

        /// <summary>
        /// Fügt die neue Position item in die Gruppe mit dem Schlüssel groupKey (null: oberste Ebene) nach der Position
        /// mit dem Schlüssel parentKey ein (null: als erste der Gruppe).
        /// </summary>
        public void NewItem(COATreeView item, string groupKey, string parentKey)
        {
            item.ID = this.nextNewID--;
            item.CoaFID = this.ID;
            item.coa = this;

            this.InsertItem(item, groupKey, parentKey);

            this.dictItems[item.ID] = item;
            if (!this.dictItemsByKey.ContainsKey(item.InitKey))
                this.dictItemsByKey.Add(item.InitKey, item);

            this.PlaceInTreeItems(item, new List<COATreeView> { item });
        }

        /// <summary>
        /// Verschiebt die Position item (mit ihren Unterpositionen) in die Gruppe mit dem Schlüssel groupKey hinter die
        /// Position mit dem Schlüssel parentKey.
        /// </summary>
        public void MoveItem(COATreeView item, string groupKey, string parentKey)
        {
            List<COATreeView> block = new List<COATreeView>();
            foreach (COATreeView t in this.TreeItems)
                if (ReferenceEquals(t, item) || IsInGroup(t, item))
                    block.Add(t);

            this.RemoveItem(item);
            this.InsertItem(item, groupKey, parentKey);

            this.PlaceInTreeItems(item, block);
        }

        /// <summary>
        /// Entfernt die (neue) Position item aus dem Kontenplan.
        /// </summary>
        public void DeleteItem(COATreeView item)
        {
            this.RemoveItem(item);

            this.TreeItems.RemoveAll(t => ReferenceEquals(t, item));
            this.dictItems.Remove(item.ID);

            string key = null;
            foreach (KeyValuePair<string, COATreeView> pair in this.dictItemsByKey)
                if (ReferenceEquals(pair.Value, item))
                    key = pair.Key;
            if (key != null)
                this.dictItemsByKey.Remove(key);
        }

        /// <summary>
        /// Trägt eine neue Position, deren Code sich geändert hat, unter ihrem neuen Schlüssel ein (oldKey: der Schlüssel
        /// vor der Änderung).
        /// </summary>
        public void ChangeNewItemKey(string oldKey)
        {
            COATreeView item;
            if (oldKey == null || !this.dictItemsByKey.TryGetValue(oldKey, out item))
                return;

            this.dictItemsByKey.Remove(oldKey);
            if (!this.dictItemsByKey.ContainsKey(item.InitKey))
                this.dictItemsByKey.Add(item.InitKey, item);
        }

        #endregion

        #region Helpers

        private COATreeView Copy(COATreeView source)
        {
            return source == null ? null : this.FindItem(source.ID);
        }

        private static int GetLevel(COATreeView item)
        {
            int level = 0;
            for (COATreeView g = item.Group; g != null && level < 1000; g = g.Group)
                level++;
            return level;
        }

        private static bool IsInGroup(COATreeView item, COATreeView group)
        {
            int depth = 0;
            for (COATreeView g = item.Group; g != null && depth < 1000; g = g.Group, depth++)
                if (ReferenceEquals(g, group))
                    return true;
            return false;
        }

        private static int IndexOf(List<COATreeView> list, COATreeView item)
        {
            return list.FindIndex(t => ReferenceEquals(t, item));
        }

        /// <summary>
        /// Löst die Position aus ihrer Gruppe: ihr Nachfolger erhält ihren Vorgänger.
        /// </summary>
        private void RemoveItem(COATreeView item)
        {
            if (item.Next != null)
            {
                item.Next.ParentID = item.ParentID;
                item.Next.Parent = item.Parent;
            }

            if (item.Parent != null)
                item.Parent.Next = item.Next;

            List<COATreeView> nodeList = item.Group != null ? item.Group.Nodes : this.Nodes;
            int index = IndexOf(nodeList, item);
            if (index != -1)
                nodeList.RemoveAt(index);

            item.Next = null;
            item.Parent = null;
            item.Group = null;
            item.ParentID = 0;
            item.GroupID = 0;
        }

        /// <summary>
        /// Fügt die Position in die Gruppe groupKey nach der Position parentKey ein (ohne Vorgänger als erste).
        /// </summary>
        private void InsertItem(COATreeView item, string groupKey, string parentKey)
        {
            item.Next = null;
            item.Parent = null;
            item.ParentID = 0;

            List<COATreeView> nodeList = this.Nodes;

            COATreeView newGroup = groupKey == null ? null : this.FindItemByKey(groupKey);
            if (newGroup != null)
            {
                nodeList = newGroup.Nodes;
                item.Group = newGroup;
                item.GroupID = newGroup.ID;
                item.AccAreaFID = newGroup.AccAreaFID;
            }
            else
            {
                item.Group = null;
                item.GroupID = 0;
            }

            int index = 0;
            COATreeView item2Insert = nodeList.Count > 0 ? nodeList[0] : null;

            COATreeView newParent = parentKey == null ? null : this.FindItemByKey(parentKey);
            if (newParent != null && !ReferenceEquals(newParent, item) && ReferenceEquals(newParent.Group, newGroup))
            {
                index = IndexOf(nodeList, newParent) + 1;
                item2Insert = newParent.Next;
                newParent.Next = item;
                item.Parent = newParent;
                item.ParentID = newParent.ID;
                item.AccAreaFID = newParent.AccAreaFID;
            }

            if (item2Insert != null)
            {
                item.Next = item2Insert;
                item2Insert.Parent = item;
                item2Insert.ParentID = item.ID;
                if (newParent == null && newGroup == null)
                    item.AccAreaFID = item2Insert.AccAreaFID;
            }

            nodeList.Insert(index, item);

            item.Level = GetLevel(item);
            foreach (COATreeView t in this.TreeItems)
                if (IsInGroup(t, item))
                    t.Level = GetLevel(t);
        }

        /// <summary>
        /// Stellt die Positionen block (die Position item und ihre Unterpositionen) in der Liste TreeItems an die Stelle,
        /// die der Baum vorgibt: nach dem Vorgänger und seinen Unterpositionen, sonst direkt nach der Gruppe.
        /// </summary>
        private void PlaceInTreeItems(COATreeView item, List<COATreeView> block)
        {
            this.TreeItems.RemoveAll(t => block.Exists(b => ReferenceEquals(b, t)));

            int index = 0;
            if (item.Parent != null)
            {
                index = IndexOf(this.TreeItems, item.Parent);
                while (index + 1 < this.TreeItems.Count && IsInGroup(this.TreeItems[index + 1], item.Parent))
                    index++;
                index++;
            }
            else if (item.Group != null)
            {
                index = IndexOf(this.TreeItems, item.Group) + 1;
            }

            this.TreeItems.InsertRange(index, block);
        }

        #endregion
    }
}
