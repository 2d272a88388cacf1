namespace MeltaRel.RemoteDisplay.Internal
{
    /// <summary>
    /// Interface from Key to the methods in the KeyTransmitter
    /// </summary>
    public interface IKeySendMethod
    {
        // key strokes with KeyTransmitter.Send()
        void Send(KeyId keyId);
    }
}
