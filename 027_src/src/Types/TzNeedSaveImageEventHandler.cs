/*
 * Declares the callback signature for handlers of the image-save event.
 */
namespace IxtaVik
{
    /// <summary>
    /// Unlike the usual event pattern, it has no sender parameter.
    /// </summary>
    public delegate void TzNeedSaveImageEventHandler(TzNeedSaveImageEventArgs e);
}
