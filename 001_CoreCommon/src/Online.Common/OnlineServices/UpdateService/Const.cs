/*
 * Holds the application name as a const, so its value is compiled into each assembly that reads
 * it.
 */
namespace Obbenix.Core.Common.OnlineServices.UpdateService
{
    public static class Const
    {
        public const string APPLICATION_NAME = "Obbenix Financials";
    }
}
