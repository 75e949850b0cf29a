namespace Obbenix.Core.Common.Reconciliation.Entities
{
    public enum CamtPostingType
    {
        normal,
        fee,
    }
}
