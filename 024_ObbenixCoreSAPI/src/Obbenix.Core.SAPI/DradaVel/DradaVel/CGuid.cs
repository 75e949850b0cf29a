namespace DradaVel
{
    /// <summary>
    /// COM-Klassenkennungen der SAPI-Datenklassen (dieselben wie in den Kopien von 020)
    /// </summary>
    public static class CGuid
    {
        public const string Account = "83C241B5-C20B-4b08-913E-4FC6EEF6D156";
        public const string AccountArea = "DF12EC69-7010-4d86-93D2-634E02AB94C3";
        public const string BalancePosting = "CB99CE99-E4A7-40E9-98D6-08BC15AB53D3";
        public const string Bank = "E97A5128-EF5F-4d13-9524-E849D1CF059D";
        public const string BankAccount = "04E75490-2CB4-412d-85AA-964219F776CF";
        public const string Budget = "F6408D6B-087A-4151-A8FB-05BA1957CBF0";
        public const string Client = "B70E8C8F-8D12-4181-9ADA-087B01888071";
    }
}
