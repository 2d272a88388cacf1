/*
 * Supplies the caption strings that a given KeyId may show.
 */
namespace MeltaRel.RemoteDisplay.GUI.KeyLabelTable
{
    public interface IKeyLabelTable
    {
        string[] GetLabels(KeyId keyId);
    }
}
