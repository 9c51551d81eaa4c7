/*
 * Tests two parts of the calculator tools. Binder links a named property on one object to one on
 * another. MXPrintDocument prints lines under a header and marks the lines flagged unequal. Binder
 * is checked on plain objects that raise ValueChanged and on a TextBox, where copying waits for
 * focus to leave. The print test renders into a PreviewPrintController and reads the page images.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using GC_Calculator_Tools;
using Xunit;

namespace Tests
{
    public class BinderTests
    {
        public class Setting
        {
            string value;
            public event EventHandler ValueChanged;
            public string Value
            {
                get { return value; }
                set
                {
                    // ValueChanged is raised only on a real change, so a value copied back by the
                    // binding raises no second event.
                    if (this.value == value)
                        return;
                    this.value = value;
                    if (ValueChanged != null)
                        ValueChanged(this, EventArgs.Empty);
                }
            }
        }

        [Fact]
        public void BindKeepsBothSidesEqualStartingFromTheDestination()
        {
            Setting source = new Setting { Value = "a" };
            Setting destination = new Setting { Value = "b" };
            // Bind first copies the destination into the source, so the source becomes "b". After
            // that, changes flow both ways.
            Binder.Bind(source, "Value", destination, "Value");
            Assert.Equal("b", source.Value);

            source.Value = "c";
            Assert.Equal("c", destination.Value);
            destination.Value = "d";
            Assert.Equal("d", source.Value);
        }

        [Fact]
        public void FocusedSourceIsCopiedOnLeave()
        {
            using (Form form = new Form())
            {
                TextBox source = new TextBox();
                TextBox other = new TextBox { Top = 40 };
                Setting destination = new Setting { Value = "start" };
                form.Controls.Add(source);
                form.Controls.Add(other);
                form.Show();
                Binder.Bind(source, "Text", destination, "Value");
                Assert.Equal("start", source.Text);

                source.Focus();
                Application.DoEvents();
                Assert.True(source.Focused);
                // While the source has focus, the typed text does not reach the destination. It is
                // copied when focus moves to the other box and messages are pumped.
                source.Text = "typed";
                Assert.Equal("start", destination.Value);
                other.Focus();
                Application.DoEvents();
                Assert.Equal("typed", destination.Value);
            }
        }
    }

    public class MXPrintDocumentTests
    {
        /// <summary>
        /// Counts vertical runs of rows where any of the ten pixels from x is yellow. Consecutive
        /// yellow rows count as one band, and x + 10 must lie within the page width.
        /// </summary>
        static int YellowBands(Bitmap page, int x)
        {
            int bands = 0;
            bool inBand = false;
            for (int y = 0; y < page.Height; y++)
            {
                bool yellow = false;
                for (int dx = 0; dx < 10; dx++)
                    yellow |= page.GetPixel(x + dx, y).ToArgb() == Color.Yellow.ToArgb();
                if (yellow && !inBand)
                    bands++;
                inBand = yellow;
            }
            return bands;
        }

        static int PagesFor(int lineCount)
        {
            // Prints lineCount equal lines into a preview and returns only the page count.
            using (MXPrintDocument doc = new MXPrintDocument(Enumerable.Repeat("Line", lineCount).ToArray(), Enumerable.Repeat(true, lineCount).ToArray()))
            {
                PreviewPrintController preview = new PreviewPrintController();
                doc.PrintController = preview;
                doc.Print();
                return preview.GetPreviewPageInfo().Length;
            }
        }

        [Fact]
        public void PrintsPagesUnderAHeaderAndMarksUnequalLines()
        {
            string[] lines = Enumerable.Range(1, 120).Select(i => "Line " + i).ToArray();
            // Only the second line, index 1, is flagged unequal.
            bool[] equal = lines.Select((l, i) => i != 1).ToArray();
            using (MXPrintDocument doc = new MXPrintDocument(lines, equal))
            {
                doc.Watermark = true;
                PreviewPrintController preview = new PreviewPrintController();
                doc.PrintController = preview;
                float linesPerPage = 0;
                // Lines per page are the margin height divided by the height of a 10-point Courier
                // New line. The value is taken from each page, so the last page's value is kept.
                doc.PrintPage += (s, e) => linesPerPage = e.MarginBounds.Height / new Font("Courier New", 10).GetHeight(e.Graphics);
                doc.Print();
                PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
                // The document's Pages count matches the preview, and 120 lines need at least
                // three pages.
                Assert.Equal(doc.Pages, pages.Length);
                Assert.True(pages.Length >= 3);

                // The one unequal line is the only yellow band down the left margin, on page 1.
                Assert.Equal(1, YellowBands((Bitmap)pages[0].Image, 101));
                Assert.Equal(0, YellowBands((Bitmap)pages[1].Image, 101));

                // Printing again gives the same Pages count, so the count does not add up across
                // prints.
                doc.Print();
                Assert.Equal(pages.Length, doc.Pages);

                // Six line slots hold the header; lines that exactly fill the rest, above the
                // bottom margin, make one page.
                int pageFull = (int)linesPerPage - 6;
                // The cast truncates, so a partly fitting line slot is not counted. One line more
                // than pageFull spills onto a second page.
                Assert.Equal(1, PagesFor(pageFull));
                Assert.Equal(2, PagesFor(pageFull + 1));
            }
        }
    }
}
