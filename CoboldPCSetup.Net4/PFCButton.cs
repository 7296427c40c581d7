/*
 * A button that paints its own caption instead of letting the base class do it. The caption is
 * kept privately while the inherited text stays empty, so the base paint draws only the button
 * face. OnPaint then measures the caption, places it with VAlignWithin and HAlignWithin inside a
 * 14-pixel inset according to TextAlign, and draws it in ForeColor.
 */
using System.Windows.Forms;
using System.Drawing;

namespace CoboldPCSetup.Net4
{
    class PFCButton : Button
    {
        private string sText;
        public PFCButton()
        {
            // The caption is held only in sText, and base.Text is kept empty so that the base
            // paint draws no text. As a result, the getter always returns the empty base text.
            sText = base.Text;
            base.Text = "";
        }
        public override string Text
        {
            get { return base.Text; }
            set { 
                sText = value;
                base.Text = "";
            }
        }
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            Rectangle clientRect = this.ClientRectangle;
            Size textSize = Size.Empty;
            using (StringFormat sf = new StringFormat())
            {
                // With HotkeyPrefix.Show, an '&' is measured and drawn as an underline marker rather
                // than as a literal character.
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

                 // The caption is measured against the whole client area, before the inset below
                 // is applied.
                 textSize = Size.Ceiling(pevent.Graphics.MeasureString(sText, base.Font, new SizeF(clientRect.Width, clientRect.Height), sf));

                // Shrinks each side by 14 pixels: a 100 by 40 client area becomes 72 by 12 at (14,
                // 14).
                clientRect.Inflate(-14, -14);
                // Each helper changes only its own axis and sets that size to the text size, so
                // the result does not depend on their order.
                clientRect = this.VAlignWithin(textSize, clientRect, TextAlign);
                clientRect = this.HAlignWithin(textSize, clientRect, TextAlign);

                using (SolidBrush brush = new SolidBrush(ForeColor))
                    pevent.Graphics.DrawString(sText, base.Font, brush, clientRect, sf);
            }
        }

        protected System.Drawing.Rectangle HAlignWithin(System.Drawing.Size alignThis, System.Drawing.Rectangle withinThis, ContentAlignment align)
        {
            bool bRight = false;
            bool bCenter = false;

            if (
                (align == ContentAlignment.BottomRight)
                || (align == ContentAlignment.MiddleRight)
                || (align == ContentAlignment.TopRight)
            )
            {
                bRight = true;
            }

            if (
                (align == ContentAlignment.BottomCenter)
                || (align == ContentAlignment.MiddleCenter)
                || (align == ContentAlignment.TopCenter)
            )
            {
                bCenter = true;
            }

            if (bRight)
            {
                withinThis.X += (withinThis.Width - alignThis.Width);
            }
            else if (bCenter)
            {
                // Center adds 4 before halving: a 72-wide area at X 14 with 40-wide text moves X
                // by 18, to 32. Left alignments keep X, and text wider than the area shifts a
                // right-aligned box to the left.
                withinThis.X += ((withinThis.Width - alignThis.Width + 4) / 2);
            }

            withinThis.Width = alignThis.Width;

            return withinThis;
        }

        protected System.Drawing.Rectangle VAlignWithin(System.Drawing.Size alignThis, System.Drawing.Rectangle withinThis, ContentAlignment align)
        {
            bool bBottom = false;
            bool bMiddle = false;

            if ((align == ContentAlignment.BottomCenter)
                || (align == ContentAlignment.BottomLeft)
                || (align == ContentAlignment.BottomRight)
            )
            {
                bBottom = true;
            }

            if (
                (align == ContentAlignment.MiddleCenter)
                || (align == ContentAlignment.MiddleLeft)
                || (align == ContentAlignment.MiddleRight)
            )
            {
                bMiddle = true;
            }

            // Integer division rounds toward zero: a 12-high area with 15-high text gives (12 - 15
            // + 4) / 2 = 0, so Y stays where it is.
            if (bBottom)
                withinThis.Y += (withinThis.Height - alignThis.Height);
            else if (bMiddle)
                withinThis.Y += ((withinThis.Height - alignThis.Height + 4) / 2);

            withinThis.Height = alignThis.Height;

            return withinThis;
        }

    }
}
