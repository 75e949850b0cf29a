using System;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Filter einer Spalte mit Personenrolle (TzPersonRole): die Rolle wird aus der Liste gewählt,
	/// gefiltert wird nach ihrem Wert.
	/// </summary>
	public class TzFilterPersonRole : TzFilterControl
	{
		/// <summary>Eine Rolle mit ihrem angezeigten Namen und ihrem Wert.</summary>
		public class TzPersonRoleSelector
		{
			public readonly TzPersonRole Role;

			public TzPersonRoleSelector(TzPersonRole role)
			{
				Role = role;
			}

			public int Value
			{
				get { return (int)Role; }
			}

			public override string ToString()
			{
				return TzLocalization.GetEnumText(Role);
			}

			/// <summary>
			/// Zeigt im Filtertext (z.B. "2" oder "!3") statt des Rollenwerts den Rollennamen; selector ist danach die
			/// Rolle des Texts (oder null, wenn der Text keinen Rollenwert enthält).
			/// </summary>
			public static string ParseToPersonRole(string text, ref TzPersonRoleSelector selector)
			{
				selector = null;
				if (string.IsNullOrEmpty(text))
					return text;
				string value = text.TrimStart('!', '<', '>', '=', ' ');
				int role;
				if (!int.TryParse(value, out role) || !Enum.IsDefined(typeof(TzPersonRole), role))
					return text;
				selector = new TzPersonRoleSelector((TzPersonRole)role);
				return text.Substring(0, text.Length - value.Length) + selector.ToString();
			}
		}

		public TzFilterPersonRole()
		{
			cmb_Selection.Items.Clear();
			// Alias-Member nur einmal; Undefined (keine Rolle) ist kein Filterwert
			foreach (TzPersonRole role in TzAttributProvider.GetEnums(typeof(TzPersonRole)))
				if (role != TzPersonRole.Undefined)
					cmb_Selection.Items.Add(new TzPersonRoleSelector(role));
		}

		protected override TzSelectionMode SelectionMode
		{
			get { return TzSelectionMode.Single; }
			set { }
		}

		public override object SingleValue
		{
			get
			{
				TzPersonRoleSelector selector = cmb_Selection.SelectedItem as TzPersonRoleSelector;
				return selector == null ? null : (object)selector.Value;
			}
		}

		public override void SetValues(object singleValue, object firstValue, object lastValue, bool isEqual, bool isInvert, bool isEmpty)
		{
			base.SetValues(singleValue, firstValue, lastValue, isEqual, isInvert, isEmpty);
			cmb_Selection.SelectedIndex = -1;
			if (singleValue != null)
			{
				foreach (TzPersonRoleSelector selector in cmb_Selection.Items)
				{
					if (selector.Value == Convert.ToInt32(singleValue))
						cmb_Selection.SelectedItem = selector;
				}
			}
			locker = false;
		}
	}
}
