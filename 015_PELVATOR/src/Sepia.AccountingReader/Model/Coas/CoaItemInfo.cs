/*
 * Display and classification data held by each chart-of-accounts node: code, names, layout
 * spacing, visibility, balance flag, remarks, credit side and account area.
 */
namespace Obbenix.Core.Migration.Model.Coas
{
    public class CoaItemInfo
    {
        public CoaItemInfo(string code, string name, string name2, bool name2usage, bool pageBefore, int linesBefore, bool isInvisible, bool noAccBalance, string remarks, bool isCredit, AccountArea accountArea)
        {
            PageBefore = pageBefore;
            LinesBefore = linesBefore;
            IsInvisible = isInvisible;
            Code = code;
            Name = name;
            Name2 = name2;
            Name2usage = name2usage;
            NoAccBalance = noAccBalance;
            Remarks = remarks;
            IsCredit = isCredit;
            AccountArea = accountArea;
        }

        public string Code { get; }
        /// <summary>
        /// Name, Name2, Name2usage and NoAccBalance can be changed after construction; the code and
        /// the layout values cannot.
        /// </summary>
        public string Name { get; set; }
        public string Name2 { get; set; }
        public bool Name2usage { get; set; }
        public bool PageBefore { get; }
        public int LinesBefore { get; }
        public bool IsInvisible { get; }
        public bool NoAccBalance { get; set; }
        public string Remarks { get; }
        public bool IsCredit { get; }
        public AccountArea AccountArea { get; }
        /// <summary>
        /// CompareItem is not set by the constructor, so it stays null until another CoaItem is
        /// assigned.
        /// </summary>
        public CoaItem CompareItem { get; set; }
    }
}
