/*
 * Turns license restriction codes into a web-user total: code 5000 sets a base that is doubled,
 * and code 5010 sets an extra amount added to it.
 */
namespace IxtaVik
{
    public class TzWebUserPackage : TzMiscLicenseItem
    {
        public int TotalWebUserCount { get { return baseRestriction + additionalRestriction; } }

        public TzWebUserPackage() : base(TzLicenseItemType.WebUsersPackage) { }

        protected override string[] OnGetLicenseHeaders() { return new string[]{"5000", "5010"}; }

        protected override bool OnGetIsStandalonecode() { return false; }

        protected override int OnSetRestriction(string code, int restValue)
        {
            // Example: 5000 with 10 gives a base of 20, then 5010 with 3 makes the returned total
            // 23. Other codes change nothing but still return the current total.
            if (code == "5000")
                baseRestriction = restValue * 2;
            if (code == "5010")
                additionalRestriction = restValue;
            return TotalWebUserCount;
        } //OnSetRestriction

        protected override bool OnGetIsRestriction()
        {
            return true;
        }    
	
        private int baseRestriction = 0;
        private int additionalRestriction = 0;
    }
}
