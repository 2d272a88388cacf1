/*
 * A WinForms button bound to one KeyId. A click sends that key through the assigned
 * KeyTransmitter. Mouse and keyboard down/up events set a pressed flag and repaint, so subclasses
 * can draw a pushed look. Labels maps to Text by default, and subclasses may override it.
 */
using System;
using System.Windows.Forms;

namespace MeltaRel.RemoteDisplay.GUI
{
    /// <summary>
    /// Button with one or more physical keys
    /// </summary>
    public class KeyPadButton : Button
    {
        KeyTransmitter m_keyTransmitter;
        KeyId m_keyId;
        /// <summary>
        /// Pressed state that subclasses read while painting. Every down or up event sets it and
        /// calls Invalidate, so OnPaint runs again with the new value.
        /// </summary>
        bool m_IsDown = false;

        public KeyPadButton(KeyId keyId)
        {
            DoubleBuffered = true;

            m_keyId = keyId;

            this.Click += new EventHandler(ClickHandler);
            this.MouseDown += new MouseEventHandler(Handle_MouseDown);
            this.MouseUp += new MouseEventHandler(Handle_MouseUp);
            this.KeyDown += new KeyEventHandler(Handle_KeyDown);
            this.KeyUp += new KeyEventHandler(Handle_KeyUp);
        }

        public KeyId KeyId
        {
            get
            {
                return m_keyId;
            }
        }

        public bool IsDown
        {
            get
            {
                return m_IsDown;
            }
        }

        /// <summary>
        /// Assigned after construction. While it is unset, clicks send nothing.
        /// </summary>
        public KeyTransmitter Transmitter
        {
            set
            {
                m_keyTransmitter = value;
            }
            get
            {
                return m_keyTransmitter;
            }
        }

        public virtual string[] Labels
        {
            set
            {
                // Only the first label is shown. An empty array leaves Text unchanged.
                if (value.Length > 0)
                {
                    Text = value[0];
                }
            }
            get
            {
                // Returns a fresh one-element array, so writing into it does not change Text.
                return new string[1] { Text };
            }
        }

        // ---

        void ClickHandler(object sender, EventArgs e)
        {
            // With no transmitter assigned, the click is ignored.
            if (m_keyTransmitter != default(KeyTransmitter))
            {
                m_keyTransmitter.SendKey(m_keyId);
            }
        }

        //--------------------------------------------------------

        void Handle_MouseUp(object sender, MouseEventArgs e)
        {
            m_IsDown = false;
            Invalidate();
        }

        // ---

        void Handle_MouseDown(object sender, MouseEventArgs e)
        {
            m_IsDown = true;
            Invalidate();
        }

        //--------------------------------------------------------

        void Handle_KeyUp(object sender, KeyEventArgs e)
        {
            m_IsDown = false;
            Invalidate();
        }

        // ---

        void Handle_KeyDown(object sender, KeyEventArgs e)
        {
            m_IsDown = true;
            Invalidate();
        }

        //--------------------------------------------------------

    }

    //------------------------------------------------------------

}
