using System.Threading;
using System.Threading.Tasks;
using PelvaTor.Controls.SearchBox.Model;

namespace PelvaTor.Controls.SearchBox.Services
{
	/// <summary>
	/// Datenquelle eines Suchfelds (SearchBoxControl): liefert die zum Suchtext passenden Einträge seitenweise;
	/// ItemsCache hält die gelesenen Seiten je Suchtext.
	/// </summary>
	public interface ISearchService
	{
		/// <summary>Die Seite pageNumber (ab 0, pageSize Einträge) der zum Suchtext passenden Einträge in der Sortierung orderText ("Spalte ASC|DESC").</summary>
		Task<ItemsResult> SelectPage(string filterText, string orderText, int pageSize, int pageNumber, CancellationToken cancellationToken);

		/// <summary>Die Seite der zum Suchtext passenden Einträge, die den Eintrag itemId enthält (leer, wenn er nicht passt).</summary>
		Task<ItemsResult> SelectById(string filterText, int pageSize, int itemId, CancellationToken cancellationToken);
	}
}
