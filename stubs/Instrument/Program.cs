// A plain stand-in for the instrument, a device, for trying the library and its example on one
// machine. It listens on 127.0.0.1 only:
//   Instrument.exe <scpiPort> [--bsp <port>] [--unsupported]
// SCPI: "SYSTem:REMote:DISPlay <port>" opens the display port, "SYSTem:ERRor?" answers the last
// error. With --unsupported the display command is refused with a SCPI error.
// Display: a 304-byte header, a full Rect frame, then RowUpdate and MultiWord frames as the
// picture changes: a sweep line moves across the top, and a grid of 50 cells at the bottom lights
// the cell of the last key received (code 0 top left, 10 cells a row). Each key code is printed.
// BSP: each line received is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Instrument
{
    class Program
    {
        const int m_Width = 320, m_Height = 240, m_GridTop = 200;
        const ushort m_Background = 0x0010, m_Sweep = 0x07E0, m_Cell = 0x8410, m_LitCell = 0xFFE0;

        static bool m_Unsupported;
        static bool m_DisplayOpen;
        static readonly object m_Lock = new object();

        static void Main(string[] args)
        {
            int scpiPort = int.Parse(args[0]);
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--unsupported")
                    m_Unsupported = true;
                else if (args[i] == "--bsp")
                    Serve(int.Parse(args[++i]), ServeBsp);
            }
            Console.WriteLine("SCPI on 127.0.0.1:" + scpiPort + (m_Unsupported ? ", remote display unsupported" : ""));
            Serve(scpiPort, ServeScpi).Join();
        }

        static Thread Serve(int port, Action<TcpClient> serveClient)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            var thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() =>
                    {
                        try { serveClient(client); }
                        catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
                        client.Close();
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true };
            thread.Start();
            return thread;
        }

        static void ServeScpi(TcpClient client)
        {
            var reader = new StreamReader(client.GetStream(), Encoding.ASCII);
            var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\n" };
            // Holds a single error rather than the queue the SCPI standard describes. A later
            // error overwrites an earlier one, and a query returns it and resets it to no error,
            // so only the newest of several errors is ever reported.
            string error = "0,\"No error\"";
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                Console.WriteLine("SCPI: " + line);
                string[] words = line.Trim().Split(' ');
                // Matches only the whole long form, ignoring case, so a short form such as
                // SYST:ERR? falls through to the undefined-header error, although SCPI instruments
                // also accept short forms. A line is also not split at semicolons into several
                // commands.
                if (words[0].Equals("SYSTem:ERRor?", StringComparison.OrdinalIgnoreCase))
                {
                    writer.WriteLine(error);
                    error = "0,\"No error\"";
                }
                else if (words[0].Equals("SYSTem:REMote:DISPlay", StringComparison.OrdinalIgnoreCase) && words.Length == 2 && !m_Unsupported)
                {
                    lock (m_Lock)
                    {
                        if (!m_DisplayOpen)
                        {
                            Serve(int.Parse(words[1]), ServeDisplay);
                            m_DisplayOpen = true;
                            Console.WriteLine("Display on 127.0.0.1:" + words[1]);
                        }
                    }
                }
                else
                    error = "-113,\"Undefined header\"";
            }
        }

        static void ServeBsp(TcpClient client)
        {
            var reader = new StreamReader(client.GetStream(), Encoding.ASCII);
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                Console.WriteLine("BSP: " + line);
        }

        static void ServeDisplay(TcpClient client)
        {
            Console.WriteLine("Display connected");
            NetworkStream stream = client.GetStream();
            var writer = new BinaryWriter(stream);
            int lastKey = -1, sweep = 0;
            ushort[] shown = Draw(sweep, lastKey);

            foreach (uint value in new uint[] { 304, 0x6A6D6D05, m_Width, m_Height, 16, 1, 0 })
                writer.Write(value);
            writer.Write(Encoding.ASCII.GetBytes("Stand-in".PadRight(128, '\0') + "".PadRight(128, '\0') + "localhost".PadRight(17, '\0') + "\0\0\0"));
            List<ushort> runs = Runs(shown, 0, shown.Length);
            writer.Write(0u);
            writer.Write((uint)runs.Count);
            writer.Write(new byte[16]);
            runs.ForEach(writer.Write);

            var readKeys = new Thread(() =>
            {
                var reader = new BinaryReader(stream);
                try
                {
                    while (true)
                    {
                        ushort marker = reader.ReadUInt16(), code = reader.ReadUInt16();
                        Console.WriteLine("Display key: 0x" + marker.ToString("X4") + " " + code);
                        lock (writer)
                        {
                            lastKey = code;
                            ushort[] next = Draw(sweep, lastKey);
                            SendChanges(writer, shown, next, true);
                            shown = next;
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    client.Close();
                }
            }) { IsBackground = true };
            readKeys.Start();

            try
            {
                while (readKeys.IsAlive)
                {
                    Thread.Sleep(200);
                    lock (writer)
                    {
                        sweep = (sweep + 4) % m_Width;
                        ushort[] next = Draw(sweep, lastKey);
                        SendChanges(writer, shown, next, false);
                        shown = next;
                    }
                }
            }
            finally
            {
                Console.WriteLine("Display disconnected");
            }
        }

        static ushort[] Draw(int sweep, int lastKey)
        {
            var picture = new ushort[m_Width * m_Height];
            for (int y = 0; y < m_Height; y++)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    ushort colour = m_Background;
                    if (y < m_GridTop - 8 && x == sweep)
                        colour = m_Sweep;
                    else if (y >= m_GridTop && x % 32 != 31 && (y - m_GridTop) % 8 != 7)
                        colour = x / 32 + (y - m_GridTop) / 8 * 10 == lastKey ? m_LitCell : m_Cell;
                    picture[y * m_Width + x] = colour;
                }
            }
            return picture;
        }

        /// <summary>
        /// Run-length pairs (repeat count, RGB565 word) of picture[start .. end).
        /// </summary>
        static List<ushort> Runs(ushort[] picture, int start, int end)
        {
            var runs = new List<ushort>();
            for (int i = start; i < end; )
            {
                int count = 1;
                while (i + count < end && count < ushort.MaxValue && picture[i + count] == picture[i])
                    count++;
                runs.Add((ushort)count);
                runs.Add(picture[i]);
                i += count;
            }
            return runs;
        }

        /// <summary>
        /// A RowUpdate frame of the changed rows, or a MultiWord frame of the changed span in each.
        /// </summary>
        static void SendChanges(BinaryWriter writer, ushort[] shown, ushort[] next, bool wholeRows)
        {
            writer.Write(wholeRows ? 2u : 3u);
            for (int y = 0; y < m_Height; y++)
            {
                int first = m_Width, last = -1;
                for (int x = 0; x < m_Width; x++)
                {
                    if (shown[y * m_Width + x] != next[y * m_Width + x])
                    {
                        first = Math.Min(first, x);
                        last = x;
                    }
                }
                if (last < 0)
                    continue;
                if (wholeRows)
                {
                    first = 0;
                    last = m_Width - 1;
                }
                writer.Write((ushort)y);
                if (!wholeRows)
                    writer.Write((ushort)first);
                List<ushort> runs = Runs(next, y * m_Width + first, y * m_Width + last + 1);
                writer.Write((ushort)runs.Count);
                runs.ForEach(writer.Write);
            }
            writer.Write((ushort)0xFFFF);
        }
    }
}
