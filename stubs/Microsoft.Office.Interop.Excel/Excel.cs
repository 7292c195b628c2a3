// Stand-in for the Excel desktop program (a host program, not rebuilt here), reached through its
// COM interop: the members the add-ins call. ClosedXML holds the workbooks; where Excel would show
// a workbook, it is written as an .xlsx file and its path is reported on standard error.
using System;
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
	public interface Application
	{
		Workbooks Workbooks { get; }
		bool Visible { get; set; }
	}

	public class ApplicationClass : Application
	{
		bool visible;
		public Workbooks Workbooks { get; } = new Workbooks();

		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				if (value) Workbooks.Show();
			}
		}
	}

	public class Workbooks
	{
		readonly List<Workbook> books = new List<Workbook>();
		static int shown;

		/// <summary>A new workbook with one sheet; the template argument is not used.</summary>
		public Workbook Add(object template = null)
		{
			var book = new Workbook();
			books.Add(book);
			return book;
		}

		public void Close()
		{
			foreach (var book in books) book.Book.Dispose();
			books.Clear();
		}

		internal void Show()
		{
			foreach (var book in books)
			{
				book.FullName = Path.Combine(Path.GetTempPath(), "Book" + (++shown) + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".xlsx");
				book.Book.SaveAs(book.FullName);
				Console.Error.WriteLine("Excel: " + book.FullName);
			}
		}
	}

	public class Workbook
	{
		internal readonly XLWorkbook Book = new XLWorkbook();
		internal Workbook() { Sheets = new Sheets(Book.AddWorksheet("Sheet1")); }
		public Sheets Sheets { get; }
		/// <summary>Where the workbook was written when it was shown.</summary>
		public string FullName { get; internal set; }
	}

	public class Sheets
	{
		readonly Worksheet first;
		internal Sheets(IXLWorksheet sheet) { first = new Worksheet(sheet); }
		public object this[object index] => Convert.ToInt32(index) == 1 ? first : throw new ArgumentOutOfRangeException(nameof(index));
	}

	public class Worksheet
	{
		internal Worksheet(IXLWorksheet sheet) { Cells = new Range(sheet); }
		public Range Cells { get; }
	}

	/// <summary>All cells of a sheet.</summary>
	public class Range
	{
		readonly IXLWorksheet sheet;
		internal Range(IXLWorksheet sheet) { this.sheet = sheet; }

		public object NumberFormat
		{
			get { return sheet.Style.NumberFormat.Format; }
			set { sheet.Style.NumberFormat.Format = Convert.ToString(value); }
		}

		public object this[object row, object column]
		{
			get { return sheet.Cell(Convert.ToInt32(row), Convert.ToInt32(column)).Value.ToString(); }
			set { sheet.Cell(Convert.ToInt32(row), Convert.ToInt32(column)).Value = XLCellValue.FromObject(value); }
		}
	}
}
