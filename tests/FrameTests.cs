using System.Drawing;
using System.Net.Sockets;

using MeltaRel.Common;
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

        [Fact]
        public void RectFrameThroughTheBufferGivesABitmapOfItsColours()
        {
            var peer = new Peer();
            NetworkStream display;
            Connection connection = Peer.Connect(peer.Display, out display);
            byte[] header = Peer.Header(4, 3);
            display.Write(header, 0, header.Length);
            // One row of each colour, the last colour on the bottom row only.
            byte[] frame = Peer.Rect(4, Words[0], 4, Words[1], 2, Words[2], 2, Words[3]);
            display.Write(frame, 0, frame.Length);

            var buffer = new BitmapBuffer(missed => { });
            buffer.Initialize(connection);
            buffer.ReceiveBitmapData();
            Bitmap bitmap;
            buffer.GenerateBitmap(out bitmap);

            AssertPixel(bitmap, 3, 0, Colors[0]);
            AssertPixel(bitmap, 0, 1, Colors[1]);
            AssertPixel(bitmap, 1, 2, Colors[2]);
            AssertPixel(bitmap, 2, 2, Colors[3]);
            connection.Disconnect(100);
        }
    }
}
