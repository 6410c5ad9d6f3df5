using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using Microsoft.Reporting.WinForms;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Prints a report: renders it to page images and prints them on the named printer (the
	/// system's default printer where none is named, null or empty), in landscape or portrait.
	/// </summary>
	public class VbecsReportPrinter
	{
		private readonly string _printerName;
		private readonly bool _landscape;
		private readonly LocalReport _report;

		public VbecsReportPrinter(string printerName, bool landscape, LocalReport report)
		{
			_printerName = printerName;
			_landscape = landscape;
			_report = report;
		}

		/// <summary>
		/// Renders and prints the report; a printer that is not there ends in the framework's own
		/// printer error (InvalidPrinterException).
		/// </summary>
		public void Print()
		{
			List<Stream> pages = new List<Stream>();
			string deviceInfo = string.Format("<DeviceInfo><OutputFormat>EMF</OutputFormat><PageWidth>{0}</PageWidth><PageHeight>{1}</PageHeight></DeviceInfo>",
				_landscape ? "11in" : "8.5in", _landscape ? "8.5in" : "11in");
			Warning[] warnings;
			_report.Render("Image", deviceInfo, delegate(string name, string extension, System.Text.Encoding encoding, string mimeType, bool willSeek)
			{
				Stream page = new MemoryStream();
				pages.Add(page);
				return page;
			}, out warnings);

			using (PrintDocument document = new PrintDocument())
			{
				if (!string.IsNullOrEmpty(_printerName))
					document.PrinterSettings.PrinterName = _printerName;
				if (!document.PrinterSettings.IsValid)
					throw new InvalidPrinterException(document.PrinterSettings);

				document.DefaultPageSettings.Landscape = _landscape;
				int pageIndex = 0;
				document.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					if (pageIndex < pages.Count)
					{
						pages[pageIndex].Position = 0;
						using (Image page = Image.FromStream(pages[pageIndex]))
							e.Graphics.DrawImage(page, e.PageBounds);
					}
					pageIndex++;
					e.HasMorePages = pageIndex < pages.Count;
				};
				document.Print();
			}
		}
	}
}
