/*
 * Turns a pop-up on or off; its height and width are strings, not numbers.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class PopUpSettingsContract{
        public bool Active;
        public string Height;
        public string Width;
    }
}
