/*
 * Gives the tests a fake instrument and helpers around it. Three loopback listeners on
 * system-chosen ports stand for the SCPI, display and BSP ports. A background thread serves SCPI
 * for as long as the process runs, while a test accepts display and BSP connections itself once
 * the code under test connects. The byte builders write a 304-byte header of seven 32-bit words
 * and 276 zero bytes, and frames of a 32-bit object type followed by 16-bit words. Every bounded
 * wait uses Timeout and fails with TimeoutException, so a hung connection fails a test instead of
 * stalling it.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using MeltaRel.Common;
using MeltaRel.RemoteDisplay;
using MeltaRel.RemoteDisplay.GUI;

namespace RemoteDisplayLibrary.Tests
{
    /// <summary>
    /// Plays the instrument on 127.0.0.1: answers the SCPI error query with ErrorAnswer and
    /// collects the other SCPI lines; the display and BSP ports are accepted on demand.
    /// </summary>
    internal class Peer
    {
        public const int Timeout = 5000;
        /// <summary>
        /// The SCPI thread reads this at each error query, so a test may set it after building the
        /// Peer but before the query is sent.
        /// </summary>
        public string ErrorAnswer = "0,\"No error\"";
        public readonly BlockingCollection<string> ScpiLines = new BlockingCollection<string>();
        /// <summary>
        /// Each listener binds port 0, so the system picks a free port; Port reads it back.
        /// </summary>
        public readonly TcpListener Scpi = Listen(), Display = Listen(), Bsp = Listen();

        public Peer()
        {
            new Thread(ServeScpi) { IsBackground = true }.Start();
        }

        public static int Port(TcpListener listener)
        {
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public static NetworkStream Accept(TcpListener listener, byte[] first = null)
        {
            // The asynchronous accept lets the wait be bounded by Timeout, where AcceptTcpClient
            // would block the test if nothing connects.
            var accept = listener.AcceptTcpClientAsync();
            Assert(accept.Wait(Timeout), "nothing connected");
            NetworkStream stream = accept.Result.GetStream();
            // first is written straight after accepting, so it reaches the client as the first
            // bytes of the stream.
            if (first != null)
                stream.Write(first, 0, first.Length);
            return stream;
        }

        /// <summary>
        /// A Connection to the listener that has raised OnConnected, and the peer's end of it.
        /// </summary>
        public static Connection Connect(TcpListener listener, out NetworkStream peerEnd)
        {
            var connection = new Connection("127.0.0.1", Port(listener));
            var connected = new ManualResetEvent(false);
            // The handler is added before Connect, so an OnConnected raised during Connect is not
            // missed.
            connection.OnConnected += c => connected.Set();
            connection.Connect();
            peerEnd = Accept(listener);
            Assert(connected.WaitOne(Timeout), "not connected");
            return connection;
        }

        public static string ReadLine(Stream stream)
        {
            return Within(() =>
            {
                var line = new StringBuilder();
                // Bytes are read one at a time up to '\n' or the end of the stream (-1), and the
                // newline is left out; each byte becomes one char, which fits ASCII lines.
                for (int b = stream.ReadByte(); b != '\n' && b >= 0; b = stream.ReadByte())
                    line.Append((char)b);
                return line.ToString();
            });
        }

        /// <summary>
        /// Runs a read on a thread of its own, so a read that never ends fails the test.
        /// </summary>
        public static T Within<T>(Func<T> read)
        {
            // The reader thread writes result and error, and they are read only after Join has
            // returned true.
            T result = default(T);
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { result = read(); }
                catch (Exception e) { error = e; }
            }) { IsBackground = true };
            thread.Start();
            Assert(thread.Join(Timeout), "no answer");
            // The read's own exception is rethrown on the test thread; a read still running after
            // Timeout becomes a TimeoutException, and its background thread is left behind.
            if (error != null)
                throw error;
            return result;
        }

        public static byte[] Header(uint width, uint height, uint magic = 0x6A6D6D05)
        {
            var data = new MemoryStream();
            var writer = new BinaryWriter(data);
            // The seven values are written little-endian in this order, with the magic second and
            // width and height third and fourth.
            foreach (uint value in new uint[] { 304, magic, width, height, 16, 1, 0 })
                writer.Write(value);
            writer.Write(new byte[128 + 128 + 17 + 3]);
            return data.ToArray();
        }

        /// <summary>
        /// A Rect frame of (repeat count, RGB565 word) pairs.
        /// </summary>
        public static byte[] Rect(params ushort[] pairs)
        {
            // The count word is pairs.Length, the number of words rather than pairs; Rect(1, 0)
            // writes type 0, then 2, nine zeros, 1 and 0, which is 28 bytes in all.
            return Frame(0, new ushort[] { (ushort)pairs.Length, 0, 0, 0, 0, 0, 0, 0, 0, 0 }.Concat(pairs).ToArray());
        }

        /// <summary>
        /// A frame of the object type followed by the given words.
        /// </summary>
        public static byte[] Frame(uint objectType, params ushort[] words)
        {
            var data = new MemoryStream();
            var writer = new BinaryWriter(data);
            writer.Write(objectType);
            foreach (ushort word in words)
                writer.Write(word);
            return data.ToArray();
        }

        public static T[] Find<T>(Control parent) where T : Control
        {
            // Searches the whole control tree depth first, listing each child's matching
            // descendants before the child itself.
            return parent.Controls.Cast<Control>().SelectMany(c => Find<T>(c).Concat(c is T ? new[] { (T)c } : new T[0])).ToArray();
        }

        public static void Click(Control parent, KeyId key)
        {
            // Single throws unless exactly one button has the key, so a click never hits the wrong
            // button silently.
            Find<KeyPadButton>(parent).Single(b => b.KeyId == key).PerformClick();
        }

        /// <summary>
        /// A private field, for the tests that look inside the receiver's threads and buffer.
        /// </summary>
        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// A failed check throws TimeoutException, since every caller shown here checks the result
        /// of a bounded wait.
        /// </summary>
        public static void Assert(bool condition, string message)
        {
            if (!condition)
                throw new TimeoutException(message);
        }

        static TcpListener Listen()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            return listener;
        }

        void ServeScpi()
        {
            while (true)
            {
                // Clients are served one after another: a second SCPI connection is not read until
                // the first closes.
                NetworkStream stream = Scpi.AcceptTcpClient().GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                // An IOException from a dropped client ends only that client, and the loop goes
                // back to accepting.
                try
                {
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        // Only this exact, case-sensitive text gets ErrorAnswer; every other line
                        // goes to ScpiLines for a test to take.
                        if (line == "SYSTem:ERRor?")
                        {
                            byte[] answer = Encoding.ASCII.GetBytes(ErrorAnswer + "\n");
                            stream.Write(answer, 0, answer.Length);
                        }
                        else
                            ScpiLines.Add(line);
                    }
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
