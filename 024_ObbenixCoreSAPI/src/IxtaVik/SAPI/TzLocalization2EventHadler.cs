/*
 * Declares the handler signature for events passing a text and its tooltip.
 */
namespace IxtaVik {
    public delegate void TzLocalization2EventHadler(string text, string toolTip);
}
