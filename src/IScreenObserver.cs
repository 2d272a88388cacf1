namespace MeltaRel.RemoteDisplay
{
    /// <summary>
    /// Observer interface to the screen
    /// </summary>
    public interface IScreenObserver
    {
        /// <summary>
        /// Called when a new screen is finished
        /// </summary>
        /// <param name="subject"></param>
        void Notify (ScreenReceiver subject, bool newScreen);
    }
}
