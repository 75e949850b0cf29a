using System.Threading;
using System.Threading.Tasks;
using JalraRex;

namespace RenvaVex
{
    /// <summary>
    /// Aktion einer Automatisierungs-Aufgabe; der AutomationManager führt sie mit einem internen NetClient des Servers aus
    /// </summary>
    public interface IAutomationAction
    {
        string ActionName { get; }

        Task Execute(AutomationManager manager, ISettings settings, TzNetClient netClient, CancellationToken cancellationToken);
    }
}
