/*
 * Checks how clicked keys leave the GUI and how the keypad is built and scaled. Clicks on
 * ScreenAndKeyPad buttons are read back from the peer's display socket as pairs of 16-bit words. A
 * KeyTransmitter with OTIScancodeSend writes scancode lines to a BSP socket. The layout tests
 * never call Start, because they only inspect the controls that Peer.Find collects and compare
 * their bounds across resizes.
 */
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Drawing;

using MeltaRel.Common.Exceptions;
using MeltaRel.RemoteDisplay;
using MeltaRel.RemoteDisplay.GUI;
using MeltaRel.RemoteDisplay.GUI.KeyGroup;
using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;
using MeltaRel.RemoteDisplay.Internal;
using Xunit;

namespace RemoteDisplayLibrary.Tests
{
    public class KeyTests
    {
        [Fact]
        public void ClickedKeysGoOutOverTheDisplayConnectionInOrder()
        {
            var peer = new Peer();
            var control = new RemoteDisplayControl(RemoteDisplayControl.InstrumentType.Fsh, "127.0.0.1",
                Peer.Port(peer.Scpi), Peer.Port(peer.Display));
            var screenAndKeyPad = new ScreenAndKeyPad(control, new FshKeyLabelTable(), 0, 0, true);
            control.Start();
            // The 4 by 2 header carries no frame; the accepted stream is kept to read the key
            // words the control writes back on it.
            NetworkStream display = Peer.Accept(peer.Display, Peer.Header(4, 2));

            Peer.Click(screenAndKeyPad, KeyId.VK_SOFT2);
            Peer.Click(screenAndKeyPad, KeyId.VK_1);
            Peer.Click(screenAndKeyPad, KeyId.VK_ROT_RIGHT_FAST);

            var reader = new BinaryReader(display);
            // Each key goes out as two little-endian 16-bit words, 0x8000 and then its code; the
            // three clicks must arrive as 1, 22 and 49 in click order.
            foreach (ushort code in new ushort[] { 1, 22, 49 })
            {
                // Within turns a missing word into a failure after Peer.Timeout instead of a
                // blocked test.
                Assert.Equal(0x8000, Peer.Within(reader.ReadUInt16));
                Assert.Equal(code, Peer.Within(reader.ReadUInt16));
            }
            control.Stop();
        }

        [Fact]
        public void ScancodeSendSendsTheKeysScancode()
        {
            var peer = new Peer();
            NetworkStream bsp;
            var transmitter = new KeyTransmitter(new OTIScancodeSend(Peer.Connect(peer.Bsp, out bsp)));
            transmitter.Start();

            transmitter.SendKey(KeyId.VK_SOFT2);
            transmitter.SendKey(KeyId.VK_CONF_ENTER);

            // One line per key, in send order: VK_SOFT2 as scancode 16 and VK_CONF_ENTER as 86.
            Assert.Equal("scancode 16", Peer.ReadLine(bsp));
            Assert.Equal("scancode 86", Peer.ReadLine(bsp));
            transmitter.Stop();
        }

        /// <summary>
        /// The rotary group has 5 keys with the fast rotary keys shown and 3 without; the other 45
        /// buttons stay, giving 50 or 48 in all.
        /// </summary>
        [Theory]
        [InlineData(true, 5)]
        [InlineData(false, 3)]
        public void KeyPadHoldsEveryKeyGroupWithItsLabelsAndBitmaps(bool showFastRotary, int rotaryKeys)
        {
            var control = new RemoteDisplayControl(RemoteDisplayControl.InstrumentType.Fsh, "127.0.0.1", 1, 2);
            var keyPad = new KeyPad(control, new FshKeyLabelTable(), 0, 0, showFastRotary);

            Assert.Equal(rotaryKeys, Peer.Find<RotaryKeys>(keyPad).Single().NrOfKeys);
            KeyPadButton[] buttons = Peer.Find<KeyPadButton>(keyPad);
            Assert.Equal(45 + rotaryKeys, buttons.Length);
            // VK_2 carries two labels, the letters first and then the digit.
            Assert.Equal(new[] { "ABC", "2" }, buttons.Single(b => b.KeyId == KeyId.VK_2).Labels);
            Assert.Equal("BACK", buttons.Single(b => b.KeyId == KeyId.VK_CONF_BACK).Labels[0]);
            // m_Bitmap is private, so it is read by reflection; every bitmap button must have an
            // image set.
            FieldInfo bitmap = typeof(KeyPadBitmapButton).GetField("m_Bitmap", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.All(buttons.OfType<KeyPadBitmapButton>(), b => Assert.NotNull(bitmap.GetValue(b)));
        }

        [Fact]
        public void ResizingScalesTheScreenAndEveryKeyGroupFromTheInitialLayout()
        {
            var control = new RemoteDisplayControl(RemoteDisplayControl.InstrumentType.Fsh, "127.0.0.1", 1, 2);
            var screenAndKeyPad = new ScreenAndKeyPad(control, new FshKeyLabelTable(), 0, 0, true);
            KeyPadButtonGroup[] groups = Peer.Find<KeyPadButtonGroup>(screenAndKeyPad);
            Rectangle[] initial = groups.Select(g => g.Bounds).ToArray();
            Size size = screenAndKeyPad.Size;

            // Doubling the panel must make the screen wider than 1200 pixels and scale the keypad
            // by close to 2 each way.
            screenAndKeyPad.Size = new Size(size.Width * 2, size.Height * 2);
            Assert.True(screenAndKeyPad.ScreenSize.Width > 1200);
            KeyPad keyPad = Peer.Find<KeyPad>(screenAndKeyPad).Single();
            double scaleX = (double)keyPad.Width / keyPad.InitialSize.Width;
            double scaleY = (double)keyPad.Height / keyPad.InitialSize.Height;
            Assert.True(scaleX > 1.9 && scaleY > 1.9);
            // Each group's bounds must be its initial bounds times the keypad scale, rounded to
            // nearest by adding 0.5 and truncating: an X of 10 at scale 2.04 gives (int)20.9,
            // which is 20.
            for (int i = 0; i < groups.Length; i++)
                Assert.Equal(new Rectangle((int)(initial[i].X * scaleX + 0.5), (int)(initial[i].Y * scaleY + 0.5),
                    (int)(initial[i].Width * scaleX + 0.5), (int)(initial[i].Height * scaleY + 0.5)), groups[i].Bounds);

            // Passing through 1.5 times and back must restore the initial bounds exactly, so
            // scaling always starts from the initial layout and rounding does not pile up.
            screenAndKeyPad.Size = new Size(size.Width * 3 / 2, size.Height * 3 / 2);
            screenAndKeyPad.Size = size;
            Assert.Equal(initial, groups.Select(g => g.Bounds).ToArray());

            var softKeys = groups.OfType<SoftKeys>().Single();
            // Adding a key at index 6 to the soft key group must throw RuntimeError.
            Assert.Throws<RuntimeError>(() => softKeys.AddKey(new KeyPadButtonGroup.KeyInfo(
                6, ButtonType.Simple, "extra", KeyId.VK_SOFT1, Color.Black, Color.White)));
        }
    }
}
