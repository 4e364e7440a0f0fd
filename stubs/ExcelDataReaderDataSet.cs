// Stand-in for the ExcelDataReader.DataSet package, which is not served here: reads every sheet of
// an ExcelDataReader into a DataSet, one DataTable a sheet, named after the sheet.
using System;
using System.Data;

namespace ExcelDataReader
{
    public class ExcelDataTableConfiguration
    {
        public bool UseHeaderRow { get; set; }
    }

    public class ExcelDataSetConfiguration
    {
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader self, ExcelDataSetConfiguration configuration)
        {
            DataSet ds = new DataSet();
            do
            {
                ExcelDataTableConfiguration tableConfiguration = configuration.ConfigureDataTable != null ? configuration.ConfigureDataTable(self) : new ExcelDataTableConfiguration();
                DataTable table = new DataTable(self.Name);
                bool header = tableConfiguration.UseHeaderRow;
                while (self.Read())
                {
                    while (table.Columns.Count < self.FieldCount)
                    {
                        table.Columns.Add(header ? Convert.ToString(self.GetValue(table.Columns.Count)) : null, typeof(object));
                    }
                    if (header)
                    {
                        header = false;
                        continue;
                    }
                    DataRow row = table.NewRow();
                    for (int i = 0; i < self.FieldCount; i++)
                    {
                        row[i] = self.GetValue(i) ?? DBNull.Value;
                    }
                    table.Rows.Add(row);
                }
                ds.Tables.Add(table);
            } while (self.NextResult());
            return ds;
        }
    }
}
