/*
 * Describes merging several source parties into one target party.
 */
namespace DradeRia.Types.DTO
{
    public class MergePartyDto
    {
        public int[] sourcePartyIDs { get; }
        public int targetPartyID { get; }

        public MergePartyDto(int[] sourcePartyIDs, int targetPartyID)
        {
            this.sourcePartyIDs = sourcePartyIDs;
            this.targetPartyID = targetPartyID;
        }

        public bool IsValid()
        {
            // Requires at least one source and a target other than -1; no other values are
            // checked.
            return !(sourcePartyIDs == null || sourcePartyIDs.Length == 0 || targetPartyID == -1);
        }
    }
}
