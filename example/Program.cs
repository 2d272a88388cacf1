/*
 * Builds a RemoteDisplayControl from the command-line arguments, connecting the optional BSP link
 * first, and puts a ScreenAndKeyPad for it into a plain form. The control is started once the form
 * is shown and stopped as it closes. Its display connection callbacks write the state into the
 * title.
 */
using System;
using System.Windows.Forms;

using MeltaRel.Common;
using MeltaRel.RemoteDisplay;
using MeltaRel.RemoteDisplay.GUI;
using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;

namespace Example
{
    /// <summary>
    /// Shows an instrument's screen and keypad in a window:
    ///   Example.exe &lt;address&gt; &lt;scpiPort&gt; &lt;displayPort&gt; [bspPort]
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string ip = args[0];
            Connection bspConnection = null;
            // The BSP port is the optional fourth argument; without it the control gets null as
            // its BSP connection.
            if (args.Length > 3)
            {
                bspConnection = new Connection(ip, int.Parse(args[3]));
                bspConnection.Connect();
            }
            var control = new RemoteDisplayControl(RemoteDisplayControl.InstrumentType.Fsh, ip,
                int.Parse(args[1]), int.Parse(args[2]), bspConnection);

            var form = new Form();
            var screenAndKeyPad = new ScreenAndKeyPad(control, new FshKeyLabelTable(), 0, 0, true);
            // The client size is taken from the panel before docking, so the window opens at the
            // panel's own size and Fill then makes the panel follow later resizes.
            form.ClientSize = screenAndKeyPad.Size;
            screenAndKeyPad.Dock = DockStyle.Fill;
            form.Controls.Add(screenAndKeyPad);
            form.Text = "Remote display";

            control.OnRemoteDisplayConnecting = connection => ShowState(form, "connecting");
            control.OnRemoteDisplayConnected = connection => ShowState(form, "connected");
            control.OnRemoteDisplayDisconnected = connection => ShowState(form, "disconnected");
            // Starting on Shown rather than before Application.Run means the form has a handle by
            // the time the callbacks call BeginInvoke.
            form.Shown += (sender, e) => control.Start();
            form.FormClosing += (sender, e) => control.Stop();
            Application.Run(form);
        }

        static void ShowState(Form form, string state)
        {
            // BeginInvoke queues the title change on the form's thread and returns without
            // waiting, so a callback on any thread can call this.
            form.BeginInvoke((Action)(() => form.Text = "Remote display: " + state));
        }
    }
}
