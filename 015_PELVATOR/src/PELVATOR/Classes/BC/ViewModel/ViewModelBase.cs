/*
 * Base for view models. It raises PropertyChanged, defaulting the property name to the calling
 * member, and implements IDataErrorInfo by routing per-column validation to the overridable
 * OnValidate.
 */
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;

namespace PelvaTor.Classes.BC.ViewModel
{
	public class ViewModelBase : INotifyPropertyChanged, IDataErrorInfo
	{
		public event PropertyChangedEventHandler PropertyChanged;
		protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public string Error { get; private set; } = "";

		/// <summary>
		/// Each lookup overwrites Error with that column's result, so Error reflects only the most
		/// recently validated column.
		/// </summary>
		public string this[string columnName] => Error = OnValidate(columnName);

		/// <summary>
		/// Returns an empty string by default, which means no error; derived view models override
		/// it to validate specific columns.
		/// </summary>
		protected virtual string OnValidate(string columnName)
		{
			return string.Empty;
		}
	}
}
