namespace Obbenix.Core.Common.Accounting.Balance
{
    public interface IAccount
    {
        /// <summary>
        /// Posts a new entry at a given date
        /// </summary>
        /// <param name="posting"></param>
        void AddPosting(Posting posting);

        BalanceValue GetBalance(System.DateTime dateFrom, System.DateTime dateUntil);

        BalanceValue GetBalanceCF(System.DateTime date);
    }
}
