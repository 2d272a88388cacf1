using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;

namespace MeltaRel.RemoteDisplay.GUI
{
    /// <summary>
    /// Selects how a button gets its face and whether its text can change.
    /// </summary>
    public enum ButtonType
    {
        Simple, // Text set here - doesn't change
        Bitmap, // Image loaded
        MultiText // Clicking and text changes depend on the state of the screen - IKeyLabelTable
    }

}
