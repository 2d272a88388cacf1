/*
 * Holds a key's scan code and optional name, readable as an int or narrowed to a ushort.
 */
namespace MeltaRel.RemoteDisplay.Internal 
{
    public class Key
    {
        private int m_scanCode;
        private string m_Name;

        public Key(int scanCode, string name)
        {
            m_scanCode = scanCode;
            m_Name= name;
        }

        public Key(int scanCode) : this(scanCode, string.Empty)
        {
        }

        /// <summary>
        /// The cast keeps only the low 16 bits, so 65537 reads as 1.
        /// </summary>
        public ushort scanCodeToUShort()
        {
            return (ushort)m_scanCode;
        }

        public int getKeyCode() 
        {
            return m_scanCode;
        }

        public string getKeyName()
        {
            return m_Name;
        }
    }
}
