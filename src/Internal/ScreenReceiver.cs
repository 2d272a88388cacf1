/*
 * Reads a fixed header that describes the remote screen, then double-buffers the incoming frames.
 * The network thread reads each frame into the write slot, passing in the slot it wrote last. It
 * then swaps that slot in as the read slot under a mutex. The GUI draws from the read slot under
 * the same mutex. If the swap cannot get the mutex within 50 ms, the frame counts as skipped and
 * is swapped in later. Initialize must run before ReceiveBitmapData, and the read methods throw
 * until the first swap.
 */
using System.Drawing;

using MeltaRel.Common;

using MeltaRel.RemoteDisplay.Internal;


namespace MeltaRel.RemoteDisplay.Internal
{
	//	Size of the bitmap header is 304 bytes.
	internal class BitmapHeader
	{
		public uint Width	{	get {return m_xscreen;}	}
		public uint Height	{	get {return m_yscreen;}	}
		public uint ScreenDepth {	get {return m_screenDepth;}}

		/// <summary>
		/// BinaryReader reads each UInt32 in little-endian order. Validation happens only after the
		/// whole header is read, so the stream has moved past it even when validation fails.
		/// </summary>
		public void ReadFrom(System.IO.Stream inStream)
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader(inStream);
			m_size 	  = reader.ReadUInt32(); // 4 bytes
			m_magic   = reader.ReadUInt32(); // 4 bytes
			m_xscreen = reader.ReadUInt32(); // 4 bytes
			m_yscreen = reader.ReadUInt32(); // 4 bytes
			m_screenDepth =reader.ReadUInt32(); // 4 bytes
			m_majorVersion =reader.ReadUInt32(); // 4 bytes
			m_minorVersion =reader.ReadUInt32(); // 4 bytes
			m_platformType = reader.ReadChars(128); // 128 bytes
			m_oemInfo = reader.ReadChars(128); // 128 bytes
			m_hostName = reader.ReadChars(17); // 17 bytes
			reader.ReadBytes(3); // Padding 3 bytes, so the total is 304 bytes.
			if (!IsDataValid())
				throw new MeltaRel.Common.Exceptions.RuntimeError("Invalid data read.");
		}

		public bool IsDataValid()
		{
			// Only the size field and the magic number are checked. The dimensions and the depth
			// are accepted as read.
			return (m_size == m_ExpectedSize) && (m_magic == m_ExpectedMagicNumber);
		}

		private const uint m_ExpectedSize = 304;
		private const uint m_ExpectedMagicNumber = 0x6A6D6D05;
		private uint m_size;
		private uint m_magic;
		private uint m_xscreen;
		private uint m_yscreen;
		private uint m_screenDepth;
		private uint m_majorVersion;
		private uint m_minorVersion;
		private char[] m_platformType;
		private char[] m_oemInfo;
		private char[] m_hostName;
	}
	internal class BitmapBuffer
	{
		public BitmapBuffer(OnMissedFramesDelegate onMissedFrames)
		{
			m_OnMissedFrames = onMissedFrames;
			m_Connection = null;
			m_BitmapData = new BitmapData[2];
			// A read index of -1 means no frame has been swapped in yet.
			m_ReadIndex = -1;
			m_WriteIndex = 0;
			m_BitmapHeader = new BitmapHeader();
			m_Mutex = new System.Threading.Mutex();
			m_SkippedMutex = new System.Threading.Mutex();
			m_FramesSkipped = 0;
			m_LastWrittenIndex = -1;
		}

		public void Initialize(Connection connection)
		{
			m_Connection = connection;
			m_BitmapHeader.ReadFrom(connection.Stream);
			if (m_BitmapHeader.IsDataValid())
			{
				m_BitmapData[0] = new BitmapData(m_BitmapHeader);
				m_BitmapData[1] = new BitmapData(m_BitmapHeader);
			}
			else
				throw new Common.Exceptions.RuntimeError("Receive queue failed to initialize.");
		}

		public uint NumberOfSkippedFrames
		{
			get
			{
				return FramesSkipped;
			}
		}

		public void GenerateBitmap(out Bitmap bitmap)
		{
			// This check runs before the mutex is taken.
			if (m_ReadIndex == -1)
				throw new Common.Exceptions.RuntimeError("No screens received yet.");
			m_Mutex.WaitOne();
			try
			{
				bitmap = m_BitmapData[m_ReadIndex].GenerateBitmap();
			}
			finally
			{
				m_Mutex.ReleaseMutex();
			}
		}

		public void WriteToBitmap(Bitmap bitmap)
		{
			if (m_ReadIndex == -1)
				throw new Common.Exceptions.RuntimeError("No screens received yet.");
			m_Mutex.WaitOne();
			try
			{
				// A frame left behind by a timed-out swap is swapped in here, so drawing shows the
				// newest completed frame.
				if (FramesSkipped > 0)
				{
					SwapBuffer();
					FramesSkipped = 0;
				}
				m_BitmapData[m_ReadIndex].WriteTo(bitmap);
			}
			finally
			{
				m_Mutex.ReleaseMutex();
			}
		}

		public void ReceiveBitmapData()
		{
			try
			{
				if (m_Connection == null || m_Connection.Stream == null)
					throw new Common.Exceptions.RuntimeError("Bitmap buffer not initialized.");

				// A skipped frame still waits in the write slot. It is swapped in before this frame
				// overwrites the slot, so WriteToBitmap never swaps in a slot that is being read into.
				if (FramesSkipped > 0)
				{
					m_Mutex.WaitOne();
					try
					{
						if (FramesSkipped > 0)
						{
							SwapBuffer();
							FramesSkipped = 0;
						}
					}
					finally
					{
						m_Mutex.ReleaseMutex();
					}
				}

				// The first frame has no previous slot and gets null.
				BitmapData lastWrittenData = (m_LastWrittenIndex != -1 ? m_BitmapData[m_LastWrittenIndex] : null);
				m_BitmapData[m_WriteIndex].ReadFrom(
                    m_Connection.Stream,
					lastWrittenData
					);
				// This is recorded before the swap attempt, so the next frame uses this one as its
				// previous frame even if the swap is skipped.
				m_LastWrittenIndex = m_WriteIndex;
				// Waits at most 50 ms so that a slow GUI reader cannot stall the network reader.
				// On timeout the frame counts as skipped and is swapped in later by WriteToBitmap,
				// or before the next frame is read.
				bool success = m_Mutex.WaitOne(50,false);
				if (success)
				{
					try
					{
						SwapBuffer();
					}
					finally
					{
						m_Mutex.ReleaseMutex();
					}
				}
				else
				{
					FramesSkipped += 1;
					// The callback receives the current skip count.
					m_OnMissedFrames(FramesSkipped);
				}
			}
			catch (System.IO.IOException)
			{
				// On an IO failure the connection is closed with a 100 ms timeout, and the
				// exception is rethrown to the caller.
				m_Connection.Disconnect(100);
				throw;
			}
		}
		/// <summary>
		/// Guarded by its own mutex, so the count can be read and written without holding the
		/// buffer mutex.
		/// </summary>
		private uint FramesSkipped
		{
			get
			{
				m_SkippedMutex.WaitOne();
				uint skipped = m_FramesSkipped;
				m_SkippedMutex.ReleaseMutex();
				return skipped;
			}
			set
			{
				m_SkippedMutex.WaitOne();
				m_FramesSkipped = value;
				m_SkippedMutex.ReleaseMutex();
			}
		}
		private void SwapBuffer()
		{
			m_ReadIndex = m_WriteIndex;
			// With the write index at 0, a swap makes read 0 and write 1. The next swap makes read
			// 1 and write 0.
			m_WriteIndex = (m_WriteIndex + 1) % 2;
		}
		private Connection m_Connection;
		private BitmapData[] m_BitmapData;
		private BitmapHeader m_BitmapHeader;
		private System.Threading.Mutex m_Mutex;
		private int m_ReadIndex;
		private int m_WriteIndex;
		private int m_LastWrittenIndex;
		private uint m_FramesSkipped;
		private System.Threading.Mutex m_SkippedMutex;
		private OnMissedFramesDelegate m_OnMissedFrames;
	}
}
