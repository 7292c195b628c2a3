/*
 * Opens a new Excel instance through COM interop with one workbook whose first sheet holds text;
 * rows are written cell by cell with AddText, and Visible shows the result.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace Map.AddIn.LodsEjerListe.Models
{
    public class CreateExcelDoc
    {
        private Application app;

        private Workbook workbook;

        private Worksheet worksheet;

        public CreateExcelDoc()
        {
            createDoc();
        }
        public void createDoc()
        {
            try
            {

                app = new Microsoft.Office.Interop.Excel.ApplicationClass();
                workbook = app.Workbooks.Add(1);
                worksheet = (Worksheet)workbook.Sheets[1];
                // The "@" text format keeps values such as leading zeros from being reinterpreted
                // by Excel.
                worksheet.Cells.NumberFormat = "@";
            }
            catch (System.Exception ex)
            {
                // A failure to start Excel goes to the host's message log at high priority instead
                // of being thrown.
                AddIn.Instance.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }

        }
        public void AddText(int row, int col, object name)
        {
            // Row and column count from 1, as Excel's Cells does.
            worksheet.Cells[row, col] = name;
        }
        public bool Visible
        {
            get { return app.Visible; }
            set { app.Visible = value; }
        }
    }
}
