/*
 * Sets password rules: maximum age, minimum length, four character-kind requirements and a history
 * count, all 0 or false unless set.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class PasswordConfigurationContract{
        public int MaximumAge;
        public int MinimumLength;
        public bool MustHaveNumber;
        public bool MustHaveSpecialCharacters;
        public bool MustHaveUpperAndLowerCase;
        public bool MustHaveNormalCharacters;
        public int HistoryCount;
    }
}
