/*
 * Abstract key sender; subclasses implement Send for a KeyId.
 */
namespace MeltaRel.RemoteDisplay.Internal
{
	public abstract class OTISend : IKeySendMethod
	{
		protected OTISend()
		{
		}

        public abstract void Send(KeyId keyId);
	}
}
