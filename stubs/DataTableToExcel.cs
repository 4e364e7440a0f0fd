// Stand-in for the small outside library DataTableToExcel, which is not served here: writes a
// DataTable into one sheet of a workbook through ClosedXML.
using ClosedXML.Excel;
using System.Data;

namespace DataTableToExcel
{
    public static class DataTableToExcel
    {
        /// <summary>
        /// Puts the table, header and rows, in place of the sheet's content; the other sheets
        /// stay.
        /// </summary>
        public static void ExportToExcel(string path, string sheetName, DataTable table)
        {
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                int position = workbook.Worksheets.Count + 1;
                IXLWorksheet old;
                if (workbook.TryGetWorksheet(sheetName, out old))
                {
                    position = old.Position;
                    old.Delete();
                }
                workbook.Worksheets.Add(sheetName, position).Cell(1, 1).InsertTable(table);
                workbook.Save();
            }
        }
    }
}
