/*
 * Tests RemoteDisplayControl against a Peer on loopback ports. Each test builds the control from
 * the peer's listeners and calls Start. It then plays the instrument's side by accepting the
 * display connection and writing a header and frames. Finally it checks the raised events, the
 * decoded screen, the keys sent over BSP, and what Stop leaves behind. Observer lets a test wait
 * for screen updates and can hold the update thread through Gate. Tests that start the control end
 * by calling Stop.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

using MeltaRel.Common;
using MeltaRel.RemoteDisplay;
using MeltaRel.RemoteDisplay.GUI;
using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;
using Xunit;

namespace RemoteDisplayLibrary.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// Updated is signalled for each notification with a new screen and Missed for each without
        /// one; being AutoResetEvents, each WaitOne consumes one signal.
        /// </summary>
        internal class Observer : IScreenObserver
        {
            public readonly AutoResetEvent Updated = new AutoResetEvent(false), Missed = new AutoResetEvent(false);
            /// <summary>
            /// Holds the update thread in Notify if it was reset before the update was signalled.
            /// </summary>
            public readonly ManualResetEvent Gate = new ManualResetEvent(true);

            public void Notify(ScreenReceiver subject, bool newScreen)
            {
                // Read before Set: a reset that the test makes once it is signalled holds the next
                // update, not this one.
                bool hold = newScreen && !Gate.WaitOne(0);
                (newScreen ? Updated : Missed).Set();
                // With the gate reset, the update thread waits here until the test sets Gate or
                // Peer.Timeout runs out, so the test can hold the receiver while it sends more
                // data.
                if (hold)
                    Gate.WaitOne(Peer.Timeout);
            }
        }

        internal class Detacher : IScreenObserver
        {
            public void Notify(ScreenReceiver subject, bool newScreen)
            {
                subject.Detach(this);
            }
        }

        /// <summary>
        /// xUnit creates the class anew for each test, so every test gets its own Peer and its own
        /// free ports.
        /// </summary>
        readonly Peer m_Peer = new Peer();

        RemoteDisplayControl Control(Connection bspConnection = null)
        {
            return new RemoteDisplayControl(RemoteDisplayControl.InstrumentType.Fsh, "127.0.0.1",
                Peer.Port(m_Peer.Scpi), Peer.Port(m_Peer.Display), bspConnection);
        }

        [Fact]
        public void StartAsksForTheStreamThenShowsTheScreen()
        {
            RemoteDisplayControl control = Control();
            var events = new List<string>();
            control.OnSCPIConnecting = c => events.Add("SCPI connecting");
            control.OnSCPIConnected = c => events.Add("SCPI connected");
            control.OnSCPIDisconnected = c => events.Add("SCPI disconnected");
            control.OnRemoteDisplayConnecting = c => events.Add("display connecting");
            control.OnRemoteDisplayConnected = c => events.Add("display connected");
            var screenAndKeyPad = new ScreenAndKeyPad(control, new FshKeyLabelTable(), 0, 0, false);
            var observer = new Observer();
            control.ScreenReceiver.Attach(observer);

            control.Start();
            string command;
            // TryTake waits up to Peer.Timeout for the first SCPI line that is not the error
            // query; the control must name the display listener's port in it.
            Assert.True(m_Peer.ScpiLines.TryTake(out command, Peer.Timeout));
            Assert.Equal("SYSTem:REMote:DISPlay " + Peer.Port(m_Peer.Display), command);
            // Four runs of count 1 fill the 2 by 2 screen row by row: pixel (1,0) gets the second
            // word and (1,1) the fourth, as the checks below expect.
            Peer.Accept(m_Peer.Display, Peer.Header(2, 2).Concat(Peer.Rect(
                1, FrameTests.Words[0], 1, FrameTests.Words[1], 1, FrameTests.Words[2], 1, FrameTests.Words[3])).ToArray());

            Assert.True(observer.Updated.WaitOne(Peer.Timeout));
            FrameTests.AssertPixel(control.ScreenReceiver.CurrentScreen, 1, 0, FrameTests.Colors[1]);
            FrameTests.AssertPixel(control.ScreenReceiver.CurrentScreen, 1, 1, FrameTests.Colors[3]);
            // Same checks that the ScreenDisplayer holds the receiver's current image itself
            // rather than a copy.
            Assert.Same(control.ScreenReceiver.CurrentScreen, Peer.Find<ScreenDisplayer>(screenAndKeyPad).Single().Image);
            // The SCPI connection is opened and closed again before the display connects, so its
            // disconnect comes ahead of "display connecting".
            Assert.Equal(new[] { "SCPI connecting", "SCPI connected", "SCPI disconnected", "display connecting", "display connected" }, events);
            control.Stop();
        }

        [Fact]
        public void WithABspConnectionAnScpiErrorStaysSilentAndKeysGoOutByName()
        {
            // The peer answers the error query with an error; with a BSP connection, Start must
            // still go on and keys must go out as "key" lines naming the key.
            m_Peer.ErrorAnswer = "-113,\"Undefined header\"";
            NetworkStream bsp;
            RemoteDisplayControl control = Control(Peer.Connect(m_Peer.Bsp, out bsp));
            var screenAndKeyPad = new ScreenAndKeyPad(control, new FshKeyLabelTable(), 0, 0, false);

            control.Start();
            // Only a header is sent; no screen frame is needed before the clicks.
            Peer.Accept(m_Peer.Display, Peer.Header(2, 2));
            Peer.Click(screenAndKeyPad, KeyId.VK_SOFT2);
            Peer.Click(screenAndKeyPad, KeyId.VK_CONF_ENTER);

            Assert.Equal("key F2", Peer.ReadLine(bsp));
            Assert.Equal("key ENTER", Peer.ReadLine(bsp));
            control.Stop();
        }

        [Fact]
        public void StopClosesTheConnectionsAndEndsTheThreads()
        {
            RemoteDisplayControl control = Control();
            var disconnected = new ManualResetEvent(false);
            control.OnRemoteDisplayDisconnected = c => disconnected.Set();
            var observer = new Observer();
            control.ScreenReceiver.Attach(observer);
            control.Start();
            // A 1 by 1 header and a one-run Rect make one full frame, so Updated shows the receive
            // path is working before Stop.
            NetworkStream display = Peer.Accept(m_Peer.Display, Peer.Header(1, 1).Concat(Peer.Rect(1, 0)).ToArray());
            Assert.True(observer.Updated.WaitOne(Peer.Timeout));

            control.Stop();

            // WaitOne(0) does not wait, so Stop must have raised OnRemoteDisplayDisconnected
            // before returning.
            Assert.True(disconnected.WaitOne(0));
            // ReadByte giving -1 within the timeout means the control has closed its end of the
            // display socket.
            Assert.Equal(-1, Peer.Within(display.ReadByte));
            Assert.False(Running(control.ScreenReceiver, "m_ReceiveThread"));
            Assert.False(Running(control.ScreenReceiver, "m_UpdateThread"));
            Assert.False(Running(control.KeyTransmitter, "m_transmitterThread"));
        }

        /// <summary>
        /// The thread is read from a private field by name, so renaming those fields breaks these
        /// checks.
        /// </summary>
        static bool Running(object owner, string threadField)
        {
            return ((StoppableThread)Peer.Field(owner, threadField)).IsRunning();
        }
    }
}
