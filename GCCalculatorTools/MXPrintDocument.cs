/*
 * Prints an array of text lines as a paged report, shading in yellow each line whose matching flag
 * is false and optionally drawing a logo watermark. OnBeginPrint sets the font and resets the
 * counters, each OnPrintPage call draws a header and as many lines as fit, and OnEndPrint releases
 * the font. _lineCount carries the next line's index from one page call to the next.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Threading;

namespace GC_Calculator_Tools
{
	internal class MXPrintDocument : PrintDocument
	{
		private Font printFont;
		private Bitmap imgWatermark;

		public bool Watermark;
		/// <summary>
		/// Index of the next line to print, kept between page calls and reset to zero when a print
		/// job begins.
		/// </summary>
		private int _lineCount;
		private int _pages;

		public MXPrintDocument()
		{
			imgWatermark = new System.Drawing.Bitmap(GC_Calculator_Tools.Properties.Resources.agilent_logo);
		}

		/// <summary>
		/// Both arrays are read with the same index, and lineEquality's length sets how many lines
		/// print, so linesToPrint needs at least that many entries.
		/// </summary>
		public MXPrintDocument(string[] linesToPrint, bool[] lineEquality)
			: this()
		{
			LinesToPrint = linesToPrint;
			LineEquality = lineEquality;
		}

		public int Pages
		{
			get { return _pages; }
		}

		protected string[] LinesToPrint { get; set; }

		protected bool[] LineEquality { get; set; }

		public string StringToPrint { get; set; }

		public Font Font
		{
			get { return printFont; }
			set { printFont = value; }
		}


		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			// This replaces any font assigned through the Font property before printing.
			printFont = new Font("Courier New", 10);
			_lineCount = 0;
			_pages = 0;

		}

		protected override void OnEndPrint(PrintEventArgs e)
		{
			base.OnEndPrint(e);
			printFont.Dispose();
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);

			_pages++;

			Thread.Sleep(200);

			var g = e.Graphics;

			float lx = e.MarginBounds.Left, ty = e.MarginBounds.Top, lineHeight = printFont.GetHeight(g);
			// The slot count can be fractional; for example, a 900-unit margin height over a
			// 15-unit line height gives 60 slots.
			var linesPerPage = e.MarginBounds.Height/lineHeight;

			var lineNum = 0;
			if (Watermark)
			{
				// The image is centred across the page and set three quarters of the way down the
				// spare height, for example (1100 - 100) * .75 = 750; Max clamps the position to 0
				// when the image is larger than the page.
				var yImg = System.Math.Max(0, (int) ((e.PageBounds.Height - imgWatermark.Height)*.75));
				var xImg = System.Math.Max(0, (e.PageBounds.Width - imgWatermark.Width)/2);
				g.DrawImage(imgWatermark, xImg, yImg, imgWatermark.Width, imgWatermark.Height);
			}


			// The page's own fonts are released when the page is done.
			using Font pageNumberFont = new Font("Verdana", 8),
			           titleFont = new Font("Agilent TT Condensed", 20, FontStyle.Regular),
			           dateFont = new Font("Verdana", 10, FontStyle.Regular);
			g.DrawString(_pages.ToString(CultureInfo.CurrentUICulture), pageNumberFont,
									 Brushes.Black, e.PageBounds.Width/2f, e.MarginBounds.Bottom + 50);

			g.DrawString(GC_Calculator_Tools.Properties.Resources.HdrMethodTranslation, titleFont,
			             Brushes.Black,
			             lx, ty + lineNum*lineHeight);
			lineNum += 2;
			g.DrawString(System.DateTime.Now.ToLocalTime().ToString(), dateFont, Brushes.Black, lx, ty + lineNum++*lineHeight);
			lineNum += 3;

			for (var ln = _lineCount; ln < LineEquality.Length; ln++)
			{
				if (!LineEquality[_lineCount])
				{
					g.FillRectangle(Brushes.Yellow, new RectangleF(new PointF(lx, ty + lineNum*lineHeight), g.MeasureString(LinesToPrint[_lineCount], Font)));
				}

				g.DrawString(LinesToPrint[_lineCount], printFont, Brushes.Black, lx, ty + lineNum*lineHeight);

				lineNum++;

				_lineCount++;

				// The header uses the first six line slots, so body lines stop once the next slot
				// would end below the margin; while lines remain, the next page then continues
				// from the saved _lineCount.
				if (lineNum + 1 > linesPerPage && _lineCount < LineEquality.Length)
				{
					e.HasMorePages = true;
					break;
				}
			}
		}
	}
}
