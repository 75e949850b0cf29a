/*
 * Spreads report operations over every registered report repository. Reads and deletes run against
 * all repositories at once and then merge the results: a single lookup takes the first non-null
 * answer in repository order, and listings are concatenated. Saves run one repository after
 * another. Each repository either stores the report or deletes it, depending on CanSave, so the
 * report stays only where it is accepted. Report file contents reach callers as UTF-8 text and
 * reach repositories as bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Reports.DTO;

namespace Obbenix.Core.Application.Services.Reports
{
    public class ReportManager : IReportManager
    {
        private readonly IEnumerable<IReportRepository> _repositories;

        public ReportManager(IEnumerable<IReportRepository> repositories)
        {
            _repositories = repositories;
        }

        public async Task DeleteReport(Guid id, CancellationToken cancellationToken)
        {
            await Task
                .WhenAll(_repositories.Select(r => r.Delete(id, cancellationToken)))
                .ConfigureAwait(false);
        }

        public async Task<Report> GetReport(Guid id, CancellationToken cancellationToken)
        {
            var result = await Task
                .WhenAll(_repositories.Select(r => r.Get(id, cancellationToken)))
                .ConfigureAwait(false);

            // WhenAll keeps repository order, so when several repositories return the report, the
            // earliest registered one wins; if there are no hits or no repositories, the result is
            // null.
            return result.FirstOrDefault(r => r != null);
        }

        public async Task<string> GetReportFile(Guid id, CancellationToken cancellationToken)
        {
            var result = await Task
                .WhenAll(_repositories.Select(r => r.GetReportFile(id, cancellationToken)))
                .ConfigureAwait(false);

            var fileBytes = result.FirstOrDefault(b => b != null);
            // A null file stays null instead of becoming empty text.
            return fileBytes == null ? null : Encoding.UTF8.GetString(fileBytes);
        }

        public async Task<IList<Report>> GetReports(CancellationToken cancellationToken)
        {
            var result = await Task
                .WhenAll(_repositories.Select(r => r.GetAll(cancellationToken)))
                .ConfigureAwait(false);

            return result.SelectMany(reports => reports).ToList();
        }

        public async Task<Report> SaveReport(Report report, CancellationToken cancellationToken)
        {
            // An empty id marks a new report, so it gets a fresh id before any repository sees it,
            // and Save and Delete below then use the same id.
            if (report.Id == Guid.Empty)
            {
                report.Id = Guid.NewGuid();
            }

            if (report.FiscalYearDependent)
            {
                report.ClientDependent = true;
            }

            foreach (var repository in _repositories)
            {
                if (repository.CanSave(report))
                {
                    await repository.Save(report, cancellationToken);
                }
                else
                {
                    // This removes any copy held by a repository that no longer accepts the report
                    // under CanSave.
                    await repository.Delete(report.Id, cancellationToken);
                }
            }

            return report;
        }

        #region IReportManager Members

        public async Task SaveReportFile(Guid reportId, string content, CancellationToken cancellationToken)
        {
            foreach (var repository in _repositories)
            {
                // The file goes only to the first repository, in order, that already holds the
                // report; if none does, nothing is stored and no error is raised.
                if (await repository.Get(reportId, cancellationToken) != null)
                {
                    await repository
                        .SaveReportFile(reportId, Encoding.UTF8.GetBytes(content), cancellationToken);
                    return;
                }
            }
        }

        #endregion
    }
}
