/*
 * Unit tests, run with xUnit, that pin down the behaviour of the installer's helpers: the gzip and
 * raw-deflate compressors, the log window with its single action button, and the button that
 * paints its own caption. Each test builds fresh objects, so no state is shared between tests. The
 * window tests need a Windows Forms message loop for timers and painting.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoboldPCSetup.Net4;
using EvviVan;
using Xunit;

namespace CoboldPCSetup.Tests
{
    public class CompressTests
    {
        /// <summary>
        /// 10000 bytes cycling 0 to 6 (i = 9 gives 2), so the input compresses well and any
        /// corrupted byte shows up in the comparison.
        /// </summary>
        static readonly byte[] Data = Enumerable.Range(0, 10000).Select(i => (byte)(i % 7)).ToArray();

        [Fact]
        public void GzipAndRawDeflateRoundTrip()
        {
            byte[] gzip = new RDZipCompress().Compress(Data);
            byte[] deflate = new RDDeflateCompress().Compress(Data);
            // Gzip output must start with the standard gzip magic bytes. Raw deflate has no such
            // header, so the gzip reader rejects it by returning null.
            Assert.Equal(new byte[] { 0x1f, 0x8b }, gzip.Take(2));
            Assert.Equal(Data, new RDZipCompress().DeCompress(gzip));
            Assert.Equal(Data, new RDDeflateCompress().DeCompress(deflate));
            Assert.Null(new RDZipCompress().DeCompress(deflate));
        }

        [Fact]
        public void DeCompress2CutsOrZeroFillsToTheGivenLength()
        {
            byte[] packed = new RDZipCompress().Compress(Data);
            Assert.Equal(Data, new RDZipCompress().DeCompress2(packed, Data.Length));
            // A shorter length cuts the output: 100 gives the first 100 bytes.
            Assert.Equal(Data.Take(100), new RDZipCompress().DeCompress2(packed, 100));
            // A longer length pads with zeros: the result is the 10000 bytes followed by 5 zero
            // bytes.
            byte[] longer = new RDZipCompress().DeCompress2(packed, Data.Length + 5);
            Assert.Equal(Data.Concat(new byte[5]), longer);
        }

        [Fact]
        public void FailingCallsReturnNull()
        {
            // Twelve bytes that form no valid stream. Failures must come back as null rather than
            // as exceptions.
            byte[] bad = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            Assert.Null(new RDDeflateCompress().Compress(null));
            Assert.Null(new RDZipCompress().DeCompress(bad));
            Assert.Null(new RDZipCompress().DeCompress2(bad, 10));
        }
    }

    public class FormLogsTests
    {
        [Fact]
        public void LogLinesAndButtonCaptions()
        {
            using (FormLogs form = new FormLogs())
            {
                Control log = form.Controls["textBoxLogs"], button = form.Controls["button1"];
                form.Add2Log("first");
                form.Add2Log("second");
                // Each Add2Log call appends its text followed by CRLF.
                Assert.Equal("first\r\nsecond\r\n", log.Text);

                form.SetButtonInformationInstalling(false);
                Assert.Equal("Uninstalling", button.Text);
                form.SetButtonInformationInstalling(true);
                Assert.Equal("Installing", button.Text);
                // Disabling the finish button keeps the current caption and only greys the button
                // out.
                form.SetFinishButtonEnabled(false);
                Assert.Equal("Installing", button.Text);
                Assert.False(button.Enabled);
            }
        }

        [Fact]
        public void NextBlinksAndClosesTheWindow()
        {
            FormLogs form = new FormLogs();
            form.Show();
            Button button = (Button)form.Controls["button1"];
            // Starting from Control lets the loop below detect the first blink, which switches the
            // colour to ControlDark.
            button.BackColor = SystemColors.Control;
            // A second call must not add a second timer that toggles the colour back.
            form.SetFinishButtonEnabled(true);
            form.SetFinishButtonEnabled(true);
            Assert.Equal("Next", button.Text);
            Assert.True(button.Enabled);
            Stopwatch watch = Stopwatch.StartNew();
            // Timer ticks are only handled while messages are pumped, so the loop calls DoEvents
            // for up to 3 seconds.
            while (button.BackColor == SystemColors.Control && watch.ElapsedMilliseconds < 3000)
                Application.DoEvents();
            Assert.Equal(SystemColors.ControlDark, button.BackColor);
            // Clicking Next must close and dispose the form.
            button.PerformClick();
            Assert.True(form.IsDisposed);
            // Once the window is closed, the blinking stops.
            watch.Restart();
            // After 1.2 s of pumping, an unchanged colour shows that no timer is still toggling
            // it.
            while (watch.ElapsedMilliseconds < 1200)
                Application.DoEvents();
            Assert.Equal(SystemColors.ControlDark, button.BackColor);
        }

        [Fact]
        public void CorrectScalingFollowsTheFormSize()
        {
            using (FormLogs form = new FormLogs())
            {
                Control log = form.Controls["textBoxLogs"], button = form.Controls["button1"];
                // With a 1000x600 form and a 163x42 button, CorrectScaling must size the log to
                // 959x507 and move the button to (411,470).
                form.Size = new Size(1000, 600);
                button.Size = new Size(163, 42);
                form.CorrectScaling();
                Assert.Equal(new Size(959, 507), log.Size);
                Assert.Equal(new Point(411, 470), button.Location);
            }
        }
    }

    public class PFCButtonTests
    {
        /// <summary>
        /// Exposes the protected alignment helpers on a 60x20 caption inside a 135x100 area.
        /// </summary>
        class AlignButton : PFCButton
        {
            public Rectangle H(ContentAlignment a) { return HAlignWithin(new Size(60, 20), new Rectangle(0, 0, 135, 100), a); }
            public Rectangle V(ContentAlignment a) { return VAlignWithin(new Size(60, 20), new Rectangle(0, 0, 135, 100), a); }
        }

        [Fact]
        public void PlacesTheCaptionByTextAlign()
        {
            AlignButton b = new AlignButton();
            // The horizontal helper keeps the full height: right alignment gives x = 135 - 60 =
            // 75, centre gives 39, left gives 0.
            Assert.Equal(new Rectangle(75, 0, 60, 100), b.H(ContentAlignment.BottomRight));
            Assert.Equal(new Rectangle(39, 0, 60, 100), b.H(ContentAlignment.MiddleCenter));
            Assert.Equal(new Rectangle(0, 0, 60, 100), b.H(ContentAlignment.TopLeft));
            // The vertical helper keeps the full width: bottom gives y = 100 - 20 = 80, middle
            // gives 42, top gives 0.
            Assert.Equal(new Rectangle(0, 80, 135, 20), b.V(ContentAlignment.BottomCenter));
            Assert.Equal(new Rectangle(0, 42, 135, 20), b.V(ContentAlignment.MiddleRight));
            Assert.Equal(new Rectangle(0, 0, 135, 20), b.V(ContentAlignment.TopRight));
        }

        [Fact]
        public void PaintsItsOwnCaptionInsetFourteenPixels()
        {
            using (PFCButton b = new PFCButton())
            using (Bitmap bmp = new Bitmap(163, 42))
            {
                b.Size = bmp.Size;
                b.TextAlign = ContentAlignment.TopLeft;
                b.ForeColor = Color.Red;
                b.Text = "WWWW";
                // Text reads back empty, so the caption is kept apart from Text and painted by the
                // button itself.
                Assert.Equal("", b.Text);
                b.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                Func<int, int, bool> red = (x, y) => bmp.GetPixel(x, y).R > 200 && bmp.GetPixel(x, y).G < 100;
                // Red caption pixels must appear in columns 14 to 53 within rows 14 to 27, and
                // never in the first 14 columns.
                Assert.Contains(Enumerable.Range(14, 40), x => Enumerable.Range(14, 14).Any(y => red(x, y)));
                Assert.DoesNotContain(Enumerable.Range(0, 14), x => Enumerable.Range(0, 42).Any(y => red(x, y)));
            }
        }
    }
}
