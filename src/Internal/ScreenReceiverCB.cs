using System;

namespace MeltaRel.RemoteDisplay.Internal
{
    /// <summary>
    /// Called when the number of missed frames has change on RemoteDisplay
    /// </summary>
    public delegate void OnMissedFramesDelegate(UInt32 nrOfMissedFrames);

    /// <summary>
    /// Called when a new screen is prepared
    /// </summary>
    public delegate void ScreenUpdateDelegate();
}
