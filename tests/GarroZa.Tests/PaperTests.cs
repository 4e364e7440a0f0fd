/*
 * Tests how Paper_Test reads paper settings from a Paper.xlsx workbook, lists them as text, marks
 * edited values, writes them back and scores samples by RMS, plus Algo.Urine1. Test
 * parallelization is turned off for the whole assembly, so tests run one at a time. Tests that
 * write to a workbook work on a temp copy, so the shared source file stays unchanged.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarroZa.Tests
{
    public class PaperTests
    {
        static readonly string Workbook = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Paper.xlsx");

        /// <summary>
        /// Gives each writing test its own workbook under a GUID name in the temp folder, so tests
        /// never see each other's edits.
        /// </summary>
        static string CopyWorkbook()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            File.Copy(Workbook, path);
            return path;
        }

        /// <summary>
        /// Selects the first place the text occurs and returns the colour at the start of that
        /// selection.
        /// </summary>
        static Color LineColor(RichTextBox box, string line)
        {
            box.Select(box.Text.IndexOf(line), line.Length);
            return box.SelectionColor;
        }

        [Fact]
        public void ReadConfig_ListsEachPapersValues()
        {
            Paper_Test paper = new Paper_Test();
            string first = paper.ReadConfig(0, Workbook);
            Assert.Contains("Paper_Name = Urine_A\r\n", first);
            Assert.Contains("Item 1(PRO) Coef_p1 = -0.5\r\n", first);
            Assert.Contains("Item 1(PRO) Weight_G = 0.5\r\n", first);
            // Item 1 holds three blank values, which the RMS test below relies on.
            Assert.Equal(new double[] { 210, 190, 180 }, paper.Item_Blank[1]);
            Assert.Equal(first, paper.Original_Parameter);

            string second = paper.ReadConfig(1, Workbook);
            Assert.Contains("Paper_Brightness = 60\r\n", second);
            Assert.Contains("Item 0(pH) Thres(+4/+5) = 10\r\n", second);
            Assert.Single(paper.Item_Blank);
        }

        [Fact]
        public void ReadConfig_UnparsableCellThrowsAndKeepsEarlierListing()
        {
            string path = CopyWorkbook();
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                // Puts non-numeric text in row 4, column 17 of the Item_A sheet, so reading paper
                // 0 from the copy fails while parsing.
                workbook.Worksheet("Item_A").Cell(4, 17).Value = "heavy";
                workbook.Save();
            }
            Paper_Test paper = new Paper_Test();
            // A successful read comes first, so the test can check that the failed read leaves
            // Original_Parameter unchanged.
            string earlier = paper.ReadConfig(1, Workbook);

            Assert.Throws<FormatException>(() => paper.ReadConfig(0, path));
            Assert.Equal(earlier, paper.Original_Parameter);
        }

        [Fact]
        public void ModifyConfig_MarksChangedValueRedAndWritesIt()
        {
            Paper_Test paper = new Paper_Test();
            paper.ReadConfig(0, Workbook);
            paper.Paper_Brightness = 70;

            // ModifyConfig is expected to compare each line with the stored listing: changed lines
            // turn red, unchanged lines stay black.
            RichTextBox box = paper.ModifyConfig(0, Workbook);

            Assert.Equal(Color.Red.ToArgb(), LineColor(box, "Paper_Brightness = 70").ToArgb());
            Assert.Equal(Color.Black.ToArgb(), LineColor(box, "Paper_Name = Urine_A").ToArgb());
            Assert.Equal("70", paper.tableCollection["Paper"].Rows[0][2].ToString());
        }

        [Fact]
        public void Export_SavedWorkbookLoadsBackWithChangedValue()
        {
            string path = CopyWorkbook();
            Paper_Test paper = new Paper_Test();
            paper.ReadConfig(0, Workbook);
            paper.Paper_Brightness = 80;
            paper.Paper_Name = "Urine_C";
            paper.ModifyConfig(0, path);

            // A fresh instance reads the file back, so the test checks the saved data and not the
            // values still held in memory.
            paper.export(path);

            Paper_Test loaded = new Paper_Test();
            string listing = loaded.ReadConfig(0, path);
            Assert.Equal(80, loaded.Paper_Brightness);
            Assert.Equal("Urine_C", loaded.Paper_Name);
            Assert.Contains("Item 1(PRO) Weight_B = 0.8\r\n", listing);
        }

        [Fact]
        public void Rms_DistanceFromItemBlank()
        {
            Paper_Test paper = new Paper_Test();
            paper.ReadConfig(0, Workbook);

            // 22.36 is the square root of 500, rounded to two places.
            Assert.Equal(22.36, paper.RMS(0, 190, 180, 200), 2);
            double[] series = paper.Array_RMS(0, new double[] { 200, 190 }, new double[] { 200, 180 }, new double[] { 200, 200 });
            Assert.Single(series);
            Assert.Equal(22.36, series[0], 2);
            // Item 1 weighs G by 0.5 and B by 0.8.
            Assert.Equal(Math.Sqrt(100 + 400 * 0.5 + 100 * 0.8), paper.RMS(1, 200, 210, 190), 6);
        }

        [Fact]
        public void Urine1_ValueOfEachItem()
        {
            // The same three inputs give a different result for each item, and item index 7 gives
            // 1.
            Assert.Equal(6, Algo.Urine1(0, 2, 3, 5));
            Assert.Equal(15, Algo.Urine1(1, 2, 3, 5));
            Assert.Equal(1, Algo.Urine1(7, 2, 3, 5));
        }
    }
}
