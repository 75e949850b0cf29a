using System;
using System.Collections.Generic;

namespace PelvaTor
{
	/// <summary>
	/// Baut aus einer flachen Liste einen Baum wie IxtaVik.TzTreeBuilder: die Elemente einer Gruppe (groupID) bilden einen
	/// Zweig, in dem jedes Element auf seinen Vorgänger zeigt (parentID, 0 = erstes Element); die Wurzel ist die Gruppe 0.
	/// Die Kinder einer Gruppe werden in dieser Reihenfolge mit addChild an sie gehängt.
	/// </summary>
	public class TreeBuilder<T>
	{
		readonly Func<IEnumerable<T>> getItems;
		readonly Func<T, int> getID;
		readonly Func<T, bool> isGroup;
		readonly Func<T, int> getGroupID;
		readonly Func<T, int> getPrevID;
		readonly Action<T, T> addChild;

		public TreeBuilder(Func<IEnumerable<T>> getItems, Func<T, int> getID, Func<T, bool> isGroup, Func<T, int> getGroupID,
			Func<T, int> getPrevID, Action<T, T> addChild)
		{
			this.getItems = getItems;
			this.getID = getID;
			this.isGroup = isGroup;
			this.getGroupID = getGroupID;
			this.getPrevID = getPrevID;
			this.addChild = addChild;
		}

		/// <summary>
		/// Liefert die Elemente der Wurzel in ihrer Reihenfolge; die übrigen hängen an ihren Gruppen
		/// </summary>
		public List<T> Build()
		{
			// Zweige: Elemente je Gruppe
			var fronds = new Dictionary<int, List<T>>();
			foreach (T item in getItems())
			{
				int groupID = Math.Max(getGroupID(item), 0);
				List<T> frond;
				if (!fronds.TryGetValue(groupID, out frond))
				{
					frond = new List<T>();
					fronds.Add(groupID, frond);
				}
				frond.Add(item);
			}
			if (fronds.Count == 0) return new List<T>();
			if (!fronds.ContainsKey(0)) throw new Exception("Error: Root frond");

			List<T> roots = Order(fronds[0]);
			fronds.Remove(0);
			foreach (T item in roots) Attach(item, fronds);
			return roots;
		}

		void Attach(T parent, Dictionary<int, List<T>> fronds)
		{
			int id = getID(parent);
			List<T> frond;
			if (!isGroup(parent) || !fronds.TryGetValue(id, out frond)) return;
			fronds.Remove(id);
			foreach (T child in Order(frond))
			{
				addChild(parent, child);
				Attach(child, fronds);
			}
		}

		/// <summary>
		/// Reihenfolge eines Zweigs über die Vorgänger-Kette; ein Element ohne Platz in der Kette ist ein Fehler
		/// </summary>
		List<T> Order(List<T> frond)
		{
			var byPrev = new Dictionary<int, T>();
			foreach (T item in frond)
			{
				int prevID = Math.Max(getPrevID(item), 0);
				if (byPrev.ContainsKey(prevID)) throw new Exception("Error: frond wrong");
				byPrev.Add(prevID, item);
			}
			var ordered = new List<T>();
			int key = 0;
			T next;
			while (byPrev.TryGetValue(key, out next))
			{
				ordered.Add(next);
				byPrev.Remove(key);
				key = getID(next);
			}
			if (byPrev.Count > 0) throw new Exception("Error: frond wrong");
			return ordered;
		}
	}
}
