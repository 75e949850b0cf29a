using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace PelriDor
{
	/// <summary>
	/// Rekord obslugujacy Editor.
	/// </summary>
	public class ReadingItemCollectionEditor: CollectionEditor
	{
		private Type[] types;
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="type"></param>
		public ReadingItemCollectionEditor (Type type) : base (type)
		{
			types = new Type[] { typeof (ReadingItem) };
		}
		/// <summary>
		/// Zwraca typy elementow, ktore edytor moze tworzyc.
		/// </summary>
		/// <returns></returns>
		protected override Type[] CreateNewItemTypes()
		{
			return types;
		}
		protected override System.Object CreateInstance(System.Type itemType)
		{
			return new ReadingItem();
		}
	}
}
