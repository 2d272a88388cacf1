/*
 * Maps a KeyId to the Key holding its scan code and name.
 */
namespace MeltaRel.RemoteDisplay.Internal
{
    public interface IKeyTable
    {
        Key KeyIdToKey(KeyId keyId);
    }
}
