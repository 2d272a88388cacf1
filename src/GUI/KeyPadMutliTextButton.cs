/*
 * A key button that draws up to three label strings itself instead of using Text. Labels stores
 * the array, and OnPaint picks a layout by its length. One label is drawn centred. Two labels form
 * a centred two-line pair. With three, the third is drawn smaller in white at the top right, next
 * to the first. While the button is pressed, every label shifts one pixel right and down.
 */
using System.Drawing;
using MeltaRel.RemoteDisplay.GUI;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MeltaRel.RemoteDisplay.GUI
{
    public class KeyPadMutliTextButton : KeyPadButton
    {
        /// <summary>
        /// Kept apart from Text. OnPaint reads its Length, so it must be set before the button is
        /// first painted.
        /// </summary>
        string[] m_labels;

        public KeyPadMutliTextButton(KeyId keyId)
            : base(keyId)
        {
            // Text is cleared so the base Button paint draws no caption under the custom labels.
            Text = string.Empty;
        }

        // ---

        public override string[] Labels
        {
            set
            {
                // The array is stored as given, and the setter does not repaint. New labels appear
                // on the next paint.
                m_labels = value;
            }

            get
            {
                return m_labels;
            }
        }

        // ---

        protected override void OnPaint(PaintEventArgs paintEvntArgs)
        {
            // The base paint draws the button face first, and the labels are drawn on top of it.
            base.OnPaint(paintEvntArgs);

            // Measured to get the height of a two-line text block in the current font. Half of
            // that height is used as the step from line one to line two.
            const string markMenuLabel = "A\r\nA";

            // A pressed button offsets its labels by one pixel to look pushed in.
            int pressedOffsetX = IsDown ? 1 : 0;
            int pressedOffsetY = IsDown ? 1 : 0;

            // A length other than 1, 2 or 3 draws no labels.
            switch (m_labels.Length)
            {
                case 1:
                    {
                        # region Single text label

                        Brush brush = new SolidBrush(ForeColor);
                        SizeF sizeMenuLine1 = paintEvntArgs.Graphics.MeasureString(m_labels[0], Font);

                        // Centred in the button. For example, a 75x34 button and a 40x13 string
                        // give (17.5, 10.5), or (18.5, 11.5) when pressed.
                        PointF menuPointLine1 = new PointF(
                                                pressedOffsetX + (Width - sizeMenuLine1.Width) / 2,
                                                pressedOffsetY + (Height - sizeMenuLine1.Height) / 2);

                        paintEvntArgs.Graphics.DrawString(m_labels[0], Font, brush, menuPointLine1);

                        brush.Dispose();

                        #endregion
                    }
                    break;

                case 2:
                    {
                        # region 2 text labels

                        Brush brush = new SolidBrush(ForeColor);
                        Brush whiteBrush = new SolidBrush(Color.White);

                        SizeF sizeMarkMenu = paintEvntArgs.Graphics.MeasureString(markMenuLabel, Font);

                        // An empty second label falls back to drawing the first label centred on
                        // its own.
                        if (Labels[1].Length > 0)
                        {
                            SizeF sizeMenuLine1 = paintEvntArgs.Graphics.MeasureString(Labels[0], Font);
                            SizeF sizeMenuLine2 = paintEvntArgs.Graphics.MeasureString(Labels[1], Font);

                            // Line one starts where a centred two-line block would start, and line
                            // two is half the block's height lower. For example, a block height of
                            // 26 in a button 34 high gives y = 4 and y = 17.
                            PointF menuPointLine1 = new PointF(
                                                    pressedOffsetX + (Width - sizeMenuLine1.Width) / 2,
                                                    pressedOffsetY + (Height - sizeMarkMenu.Height) / 2);
                            // Its Y builds on line one's Y, which already includes the pressed
                            // offset, so the offset is not added again.
                            PointF menuPointLine2 = new PointF(
                                                    pressedOffsetX + (Width - sizeMenuLine2.Width) / 2,
                                                    menuPointLine1.Y + sizeMarkMenu.Height / 2);

                            paintEvntArgs.Graphics.DrawString(Labels[0], Font, brush, menuPointLine1);
                            paintEvntArgs.Graphics.DrawString(Labels[1], Font, brush, menuPointLine2);
                        }
                        else
                        {
                            SizeF sizeMenuLine1 = paintEvntArgs.Graphics.MeasureString(Labels[0], Font);

                            PointF menuPointLine1 = new PointF(
                                                    pressedOffsetX + (Width - sizeMenuLine1.Width) / 2,
                                                    pressedOffsetY + (Height - sizeMenuLine1.Height) / 2);
                            paintEvntArgs.Graphics.DrawString(Labels[0], Font, brush, menuPointLine1);
                        }

                        brush.Dispose();
                        whiteBrush.Dispose();

                        #endregion
                    }
                    break;

                case 3:
                    {
                        # region 3 text labels

                        Brush brush = new SolidBrush(ForeColor);
                        Brush whiteBrush = new SolidBrush(Color.White);

                        // The units font is one size unit smaller than the button font. It is
                        // created on each paint and disposed at the end of this case.
                        Font smallFont = new Font(Font.FontFamily, Font.Size - 1);

                        if (Labels[1].Length > 0)
                        {
                            SizeF sizeMenuLine1 = paintEvntArgs.Graphics.MeasureString(Labels[0], Font);
                            SizeF sizeMenuLine2 = paintEvntArgs.Graphics.MeasureString(Labels[1], Font);
                            SizeF sizeUnitsLine2 = paintEvntArgs.Graphics.MeasureString(Labels[2], smallFont);
                            SizeF sizeMarkMenu = paintEvntArgs.Graphics.MeasureString(markMenuLabel, Font);

                            // Line one is centred together with the third label's width, which
                            // moves it left to leave room for the units text at the right.
                            PointF menuPointLine1 = new PointF(
                                                    pressedOffsetX + (Width - (sizeMenuLine1.Width + sizeUnitsLine2.Width)) / 2,
                                                    pressedOffsetY + (Height - sizeMarkMenu.Height) / 2);
                            PointF menuPointLine2 = new PointF(
                                                    pressedOffsetX + (Width - sizeMenuLine2.Width) / 2,
                                                    menuPointLine1.Y + sizeMarkMenu.Height / 2);
                            // The third label is right-aligned 2 pixels from the edge and drawn 2
                            // pixels above line one.
                            PointF unitPointLine1 = new PointF(
                                                    pressedOffsetX + Width - sizeUnitsLine2.Width - 2,
                                                    menuPointLine1.Y - 2);

                            paintEvntArgs.Graphics.DrawString(Labels[0], Font, brush, menuPointLine1);
                            paintEvntArgs.Graphics.DrawString(Labels[1], Font, brush, menuPointLine2);
                            paintEvntArgs.Graphics.DrawString(Labels[2], smallFont, whiteBrush, unitPointLine1);
                        }
                        else
                        {
                            SizeF sizeMenuLine1 = paintEvntArgs.Graphics.MeasureString(Labels[0], Font);
                            SizeF sizeUnitsLine2 = paintEvntArgs.Graphics.MeasureString(Labels[2], smallFont);
                            SizeF sizeMarkMenu = paintEvntArgs.Graphics.MeasureString(markMenuLabel, Font);

                            PointF menuPointLine1 = new PointF(
                                                    pressedOffsetX + (Width - (sizeMenuLine1.Width + sizeUnitsLine2.Width)) / 2,
                                                    pressedOffsetY + (Height - sizeMarkMenu.Height) / 2);
                            // Without a second line, the first label is centred on its own.
                            // menuPointLine1 only supplies the Y that places the third label.
                            PointF menuPointLine2 = new PointF(
                                                    pressedOffsetX + (Width - sizeMenuLine1.Width) / 2,
                                                    pressedOffsetY + (Height - sizeMenuLine1.Height) / 2);
                            PointF unitPointLine1 = new PointF(
                                                    pressedOffsetX + Width - sizeUnitsLine2.Width - 2,
                                                    menuPointLine1.Y - 2);

                            paintEvntArgs.Graphics.DrawString(Labels[0], Font, brush, menuPointLine2);
                            paintEvntArgs.Graphics.DrawString(Labels[2], smallFont, whiteBrush, unitPointLine1);
                        }

                        brush.Dispose();
                        whiteBrush.Dispose();
                        smallFont.Dispose();

                        #endregion
                    }
                    break;
            }
        }
    }
}
