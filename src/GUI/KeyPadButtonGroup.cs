/*
 * An abstract WinForms panel that holds a group of keypad buttons and can rescale them. AddKey
 * stores each key's unscaled KeyInfo and the button it creates, both keyed by tab index. It also
 * wires each button to the shared transmitter and gives it labels from the label table. Scale
 * recomputes the panel's position and size from the values captured in the constructor, and each
 * button's geometry from its stored KeyInfo. Scaling is therefore always measured from the
 * original layout and never builds up over repeated calls.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;


namespace MeltaRel.RemoteDisplay.GUI
{
	public abstract class KeyPadButtonGroup: Panel
	{
		public KeyPadButtonGroup(KeyTransmitter keyTransmitter, IKeyLabelTable table, Point location, Size size)
		{
			Size = size;
			Location = location;
			// These are captured only once, so calling Scale(2, 2) twice gives the same result as
			// calling it once.
			InitialSize = Size;
			InitialLocation = Location;
            m_KeyTable = table;

            m_KeyTransmitter = keyTransmitter;
			m_KeyInfoList = new Dictionary<int, KeyInfo>();
			m_KeyDictionary = new Dictionary<int, KeyPadButton>();
			DoubleBuffered = true;

		}

		public int NrOfKeys 
		{
            get { return m_KeyDictionary.Count; }
		}

		public virtual KeyPadButton AddKey(KeyInfo keyInfo)
		{
			SuspendLayout();

			// Dictionary.Add throws on a duplicate tab index, and this happens before any button
			// is created, so a duplicate leaves both dictionaries and the controls unchanged.
			m_KeyInfoList.Add(keyInfo.TabIndex, keyInfo);	// Info will be used when it's time to scale the keys.
			
		    KeyPadButton button = new KeyPadButtonFactory().CreateButton(keyInfo);

			button.Transmitter = m_KeyTransmitter;
			button.Location = new Point(keyInfo.Left,keyInfo.Top);
			button.Name = keyInfo.Name;
			button.Size = new Size(keyInfo.Width, keyInfo.Height);
			button.TabIndex = keyInfo.TabIndex;
			button.ForeColor = keyInfo.ForeColor;
			button.BackColor = keyInfo.BackColor;
			button.UseVisualStyleBackColor = false;
			// Labels are looked up by key id, not by name or tab index.
			button.Labels = m_KeyTable.GetLabels(keyInfo.KeyId);

            m_KeyDictionary.Add(keyInfo.TabIndex, button);
            Controls.Add(button);

			// Passing false resumes layout logic without forcing an immediate layout pass for each
			// added key.
			ResumeLayout(false);
            
            return button;
        }

		public virtual void Scale(double xScaling, double yScaling)
		{
			ScaleLocation(xScaling,yScaling);
			ScaleSize(xScaling,yScaling);

			// Every button in m_KeyDictionary has a matching KeyInfo, because AddKey fills both
			// dictionaries under the same tab index.
			foreach(KeyValuePair<int, KeyPadButton> entry in m_KeyDictionary)
			{
				int tabIndex = entry.Key;
				KeyPadButton button = entry.Value;
				KeyInfo ki = m_KeyInfoList[tabIndex];

				// Button positions are relative to the panel and are truncated, whereas the
				// panel's own values are rounded. For example, Left 50 at 1.5 gives 75, and Width
				// 33 at 1.5 gives 49.5, which becomes 49.
				Point newLocation = new Point(
					(int)(ki.Left * xScaling),
					(int) (ki.Top * yScaling));
			
				Size newSize = new Size(
					(int)(ki.Width* xScaling), 
					(int)(ki.Height* yScaling));
		
				button.Location = newLocation;
				button.Size = newSize;	
			}
		}

		/// <summary>
		/// Holds the unscaled layout of one key. The constructors without geometry leave position
		/// and size at zero, and those without a resource name leave ResourceName null.
		/// </summary>
		public class KeyInfo
		{
			public KeyInfo(int left, int top, int width, int height, int tabIndex, ButtonType buttonType, string name, KeyId keyId, Color foreColor, Color backColor, string resourceName)
			{
                Left = left;
				Top = top;
				Width = width;
				Height = height;
				ButtonType = buttonType;
				Name = name;
				TabIndex = tabIndex;
				KeyId = keyId;
				BackColor = backColor;
				ForeColor = foreColor;
				ResourceName = resourceName;
			}

			public KeyInfo(int left, int top, int width, int height, int tabIndex, ButtonType buttonType, string name, KeyId keyId, Color foreColor, Color backColor)
			{
				Left = left;
				Top = top;
				Width = width;
				Height = height;
				ButtonType = buttonType;
				Name = name;
				TabIndex = tabIndex;
				KeyId = keyId;
				BackColor = backColor;
				ForeColor = foreColor;
			}

			public KeyInfo(int tabIndex, ButtonType buttonType, string name, KeyId keyId, Color foreColor, Color backColor)
			{
				Left = 0;
				Top = 0;
				Width = 0;
				Height = 0;
				ButtonType = buttonType;
				Name = name;
				TabIndex = tabIndex;
				KeyId = keyId;
				BackColor = backColor;
				ForeColor = foreColor;
			}

			public KeyInfo(int tabIndex, ButtonType buttonType, string name, KeyId keyId, Color foreColor, Color backColor, string resourceName)
			{
				Left = 0;
				Top = 0;
				Width = 0;
				Height = 0;
				ButtonType = buttonType;
				Name = name;
				TabIndex = tabIndex;
				KeyId = keyId;
				BackColor = backColor;
				ForeColor = foreColor;
				ResourceName = resourceName;
			}
	
			public ButtonType ButtonType;
			public int TabIndex;
            public int Left;
			public int Top;
			public int Width;
			public int Height;
			public string Name;
			public KeyId KeyId;
			public Color BackColor;
			public Color ForeColor;
			public string ResourceName;
			

		}

		protected Size InitialSize
		{
			 set { m_Size_Default = value; }
			 get { return m_Size_Default; }
		}

		protected Point InitialLocation
		{
			 set { m_Location_Default = value; }
			 get { return m_Location_Default; }
		}

		protected void ScaleLocation(double xScaling, double yScaling)
		{
			// Adding 0.5 before the cast rounds non-negative values to the nearest integer. For
			// example, X 101 at 0.5 gives 50.5 + 0.5 = 51.
			int newX = (int)(InitialLocation.X * xScaling + 0.5);
			int newY = (int)(InitialLocation.Y * yScaling + 0.5);
			Location = new Point(newX,newY);
		}

		protected void ScaleSize(double xScaling, double yScaling)
		{
			int newW = (int)(InitialSize.Width * xScaling + 0.5);
			int newH = (int)(InitialSize.Height * yScaling + 0.5);
			Size = new Size(newW,newH);
		}

        private Size m_Size_Default;
        private Point m_Location_Default;
        private KeyTransmitter m_KeyTransmitter;
        private Dictionary<int,KeyInfo> m_KeyInfoList;
        private Dictionary<int,KeyPadButton> m_KeyDictionary;
        private IKeyLabelTable m_KeyTable;
    }
}
