using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Threading;

using MeltaRel.Common;
using MeltaRel.Common.Exceptions;
using MeltaRel.RemoteDisplay;
using MeltaRel.RemoteDisplay.Internal;
using Xunit;

namespace RemoteDisplayLibrary.Tests
{
    public class FrameTests
    {
        // RGB565 words and the 8-bit colours they scale to: red, green, blue and a grey.
        internal static readonly ushort[] Words = { 0xF800, 0x07E0, 0x001F, 0x8410 };
        internal static readonly Color[] Colors =
            { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 0, 255), Color.FromArgb(0x84, 0x82, 0x84) };

        internal static void AssertPixel(Bitmap bitmap, int x, int y, Color expected)
        {
            lock (bitmap)
                Assert.Equal(expected.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
        }

        /// <summary>
        /// A started ScreenReceiver on a connection whose peer end has sent a header of that size.
        /// </summary>
        static ScreenReceiver Started(uint width, uint height, ControlTests.Observer observer, out Connection connection, out NetworkStream display)
        {
            connection = Peer.Connect(new Peer().Display, out display);
            var receiver = new ScreenReceiver(connection);
            receiver.Attach(observer);
            display.Write(Peer.Header(width, height), 0, 304);
            receiver.Start();
            return receiver;
        }

        [Fact]
        public void RowUpdateAndMultiWordFramesChangeOnlyTheirRowsAndSpans()
        {
            var observer = new ControlTests.Observer();
            Connection connection;
            NetworkStream display;
            ScreenReceiver receiver = Started(4, 3, observer, out connection, out display);
            ushort red = Words[0], green = Words[1], blue = Words[2], grey = Words[3];

            foreach (byte[] frame in new[] {
                Peer.Rect(12, red),
                // Row 1 becomes green, green, blue, blue.
                Peer.Frame(2, 1, 4, 2, green, 2, blue, 0xFFFF),
                // Row 2 from word 1: grey, grey.
                Peer.Frame(3, 2, 1, 2, 2, grey, 0xFFFF) })
            {
                display.Write(frame, 0, frame.Length);
                Assert.True(observer.Updated.WaitOne(Peer.Timeout));
            }

            Color[] expected = {
                Colors[0], Colors[0], Colors[0], Colors[0],
                Colors[1], Colors[1], Colors[2], Colors[2],
                Colors[0], Colors[3], Colors[3], Colors[0] };
            for (int i = 0; i < expected.Length; i++)
                AssertPixel(receiver.CurrentScreen, i % 4, i / 4, expected[i]);

            // The instrument going away ends the receive thread.
            display.Close();
            Assert.True(((StoppableThread)Peer.Field(receiver, "m_ReceiveThread")).WaitForStopped(Peer.Timeout));
            Assert.False(connection.IsConnected());
            receiver.Stop();
        }

        [Fact]
        public void AFrameThatFindsTheBufferBusyIsSkippedThenShownByTheNextUpdate()
        {
            var observer = new ControlTests.Observer();
            Connection connection;
            NetworkStream display;
            ScreenReceiver receiver = Started(1, 2, observer, out connection, out display);
            byte[] red = Peer.Rect(2, Words[0]), green = Peer.Rect(2, Words[1]), grey = Peer.Rect(2, Words[3]);
            byte[] blueRow = Peer.Frame(2, 1, 2, 1, Words[2], 0xFFFF);
            display.Write(red, 0, red.Length);
            Assert.True(observer.Updated.WaitOne(Peer.Timeout));

            // An observer that detaches itself on hearing of the skipped frame.
            receiver.Attach(new ControlTests.Detacher());
            object buffer = Peer.Field(receiver, "m_BitmapBuffer");
            var mutex = (Mutex)Peer.Field(buffer, "m_Mutex");
            mutex.WaitOne();
            display.Write(green, 0, green.Length);
            Assert.True(observer.Missed.WaitOne(Peer.Timeout));
            Assert.Equal(1u, receiver.NumberOfSkippedFrames);
            mutex.ReleaseMutex();

            Assert.True(observer.Updated.WaitOne(Peer.Timeout));
            AssertPixel(receiver.CurrentScreen, 0, 0, Colors[1]);
            Assert.Equal(0u, receiver.NumberOfSkippedFrames);

            // A row update builds on the frame that was skipped.
            display.Write(blueRow, 0, blueRow.Length);
            Assert.True(observer.Updated.WaitOne(Peer.Timeout));
            AssertPixel(receiver.CurrentScreen, 0, 0, Colors[1]);
            AssertPixel(receiver.CurrentScreen, 0, 1, Colors[2]);

            // With the update thread held, a frame is skipped and a later one arrives: the later
            // one is what the screen shows once the thread goes on.
            observer.Gate.Reset();
            display.Write(red, 0, red.Length);
            Assert.True(observer.Updated.WaitOne(Peer.Timeout));
            mutex.WaitOne();
            display.Write(green, 0, green.Length);
            Assert.True(observer.Missed.WaitOne(Peer.Timeout));
            mutex.ReleaseMutex();
            display.Write(grey, 0, grey.Length);
            observer.Gate.Set();
            while (!Shows(receiver.CurrentScreen, Colors[3]))
                Assert.True(observer.Updated.WaitOne(Peer.Timeout));
            connection.Disconnect(100);
            receiver.Stop();
        }

        static bool Shows(Bitmap bitmap, Color expected)
        {
            lock (bitmap)
                return bitmap.GetPixel(0, 0).ToArgb() == expected.ToArgb();
        }

        [Fact]
        public void BadHeadersAndFramesAreRefusedWithRuntimeError()
        {
            var peer = new Peer();
            NetworkStream display;
            Connection connection = Peer.Connect(peer.Display, out display);
            display.Write(Peer.Header(4, 3, 0x6A6D6D06), 0, 304);
            Assert.Throws<RuntimeError>(() => new ScreenReceiver(connection).Start());
            connection.Disconnect(100);

            var header = new BitmapHeader();
            header.ReadFrom(new MemoryStream(Peer.Header(4, 3)));
            var previous = new BitmapData(header);
            foreach (byte[] frame in new[] {
                // Runs past the bitmap's end, in a full frame and in a row.
                Peer.Rect(12, Words[0], 1, Words[1]),
                Peer.Frame(2, 2, 2, 5, Words[0], 0xFFFF),
                // An odd word count leaves a repeat count without its word.
                Peer.Rect(12, Words[0], 1),
                // Palette and unknown object types.
                Peer.Frame(1, 0),
                Peer.Frame(7, 0) })
            {
                Assert.Throws<RuntimeError>(() => new BitmapData(header).ReadFrom(new MemoryStream(frame), previous));
            }
        }
    }
}
