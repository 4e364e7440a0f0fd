/*
 * Loads one test paper's settings from an Excel workbook into public fields and per-item
 * dictionaries, scores colour readings with them, and writes edited values back to the workbook.
 * ReadConfig opens the workbook with ExcelDataReader and keeps all of its tables in
 * tableCollection. It reads one row of the "Paper" sheet into the Paper_* fields and the item
 * names, then uses that row's column 18 to find an item sheet, whose rows fill the blank,
 * coefficient, threshold and weight dictionaries. RMS and Array_RMS use the blank and weight
 * dictionaries to compute weighted colour distances. ModifyConfig copies the fields back into the
 * same DataTables and marks changed values in red, and export saves the tables with ClosedXML.
 * ModifyConfig and export both depend on the tables ReadConfig leaves in dt, dt_i and
 * tableCollection, so ReadConfig must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using ExcelDataReader;
using ClosedXML.Excel;


namespace GarroZa
{
    /// <summary>
    /// Holds the settings of one paper at a time; each ReadConfig call replaces the fields and
    /// dictionaries with the values of the chosen row.
    /// </summary>
    public class Paper_Test
    {
        /// <summary>
        /// Sets the upper bound of export's loop over paper rows. ReadConfig does not set it, and
        /// at its default of 0 export copies no extra item sheets.
        /// </summary>
        public int Paper_Amount;
        /// <summary>
        /// Comes from column 0 of the selected Paper row, not from the row index passed to
        /// ReadConfig. ModifyConfig and export use it as a row index, so their writes reach the row
        /// that was read only when that cell holds the row's own zero-based data-row position.
        /// Convert.ToByte limits it to 0–255.
        /// </summary>
        public byte Paper_Id;
        public string Paper_Name;
        public int Paper_Brightness;
        public int Paper_ROI_X;
        public int Paper_ROI_Y;
        public int Paper_ROI_W;
        public int Paper_ROI_H;
        public int Paper_Item_amount;
        public static double R0 { get; set; }
        /// <summary>
        /// Rebuilt by ReadConfig from Paper columns 8 onward, one entry per item; index i here
        /// matches key i in the four dictionaries below.
        /// </summary>
        public List<string> Item_Name;
        /// <summary>
        /// For each item, the blank reading as [R, G, B]: the point RMS measures distance from.
        /// </summary>
        public Dictionary<int, List<double>> Item_Blank = new Dictionary<int, List<double>>();
        /// <summary>
        /// For each item, four coefficients stored in the order p0, p1, p2, p3, taken from
        /// item-sheet columns 5–8.
        /// </summary>
        public Dictionary<int, List<double>> Item_CalibrationLine_Coefs = new Dictionary<int, List<double>>();
        /// <summary>
        /// For each item, six thresholds from columns 9–14, kept in the order of the band labels
        /// ReadConfig prints, from -/+- up to +4/+5.
        /// </summary>
        public Dictionary<int, List<Double>> Item_Calibration_Threshold = new Dictionary<int, List<Double>>();
        /// <summary>
        /// For each item, [R, G, B] weights that multiply the squared channel differences in RMS
        /// and Array_RMS; a weight of 0 drops that channel from the distance.
        /// </summary>
        public Dictionary<int, List<double>> Item_Channel_Weight = new Dictionary<int, List<double>>();
        /// <summary>
        /// Name of the current item sheet, read from column 18 of the paper row; it is the key into
        /// tableCollection and the sheet name export writes dt_i under.
        /// </summary>
        public string Item_Data = "";

        /// <summary>
        /// Every sheet of the last workbook ReadConfig opened, kept after the file is closed so
        /// ModifyConfig and export can edit and save them.
        /// </summary>
        public DataTableCollection tableCollection;
        /// <summary>
        /// dt is the Paper sheet and dt_i the current item sheet; both are the DataTable objects
        /// held in tableCollection, so writing to them changes what export saves.
        /// </summary>
        private DataTable dt, dt_i;
        private List<string> Unselected_Item_Data = new List<string>();
        /// <summary>
        /// Weighted Euclidean distance of a reading from the item's blank: sqrt(wR·(R−bR)² +
        /// wG·(G−bG)² + wB·(B−bB)²). Example: blank (200, 200, 200), reading (190, 195, 200) and
        /// weights (1, 1, 1) give sqrt(100 + 25 + 0) = sqrt(125) ≈ 11.18. The item must be below
        /// the Paper_Item_amount that ReadConfig loaded, or the dictionary lookup throws.
        /// </summary>
        public double RMS(int item, double R, double G, double B)
        {
            return Math.Sqrt(Math.Pow((R - Item_Blank[item][0]), 2) * Item_Channel_Weight[item][0] + Math.Pow((G - Item_Blank[item][1]), 2) * Item_Channel_Weight[item][1] + Math.Pow((B - Item_Blank[item][2]), 2) * Item_Channel_Weight[item][2]);
        }
        /// <summary>
        /// Returns one weighted distance per sample after the first, so the result is one element
        /// shorter than R. Example: R = {100, 110, 130}, with G and B constant and weights (1, 1,
        /// 1), gives {10, 30}. G and B must be at least as long as R, and a single sample returns
        /// an empty array.
        /// </summary>
        public double[] Array_RMS(int item, double[] R, double[] G, double[] B)
        {
            // Leaves out the reference sample; an empty R makes this -1, and the allocation on the
            // next line throws.
            int l = R.Length - 1;
            double[] x = new double[l];
            for (int i = 0; i < l; i++)
            {
                // Unlike RMS, this ignores Item_Blank: sample 0 of the input is the reference, and
                // only the item's channel weights are used.
                x[i] = Math.Sqrt(Math.Pow((R[i + 1] - R[0]), 2) * Item_Channel_Weight[item][0] + Math.Pow((G[i + 1] - G[0]), 2) * Item_Channel_Weight[item][1] + Math.Pow((B[i + 1] - B[0]), 2) * Item_Channel_Weight[item][2]);
            }
            return x;
        }
        /// <summary>
        /// Holds a placeholder message until a successful ReadConfig replaces it with the parameter
        /// listing.
        /// </summary>
        public string Original_Parameter = "尚未讀取任何試紙";
        /// <summary>
        /// Loads data row paperId of the Paper sheet and its item sheet, fills every field and
        /// dictionary, and returns a CRLF-separated list of each value read. The index is
        /// zero-based because the header row is consumed. A missing sheet, short row, empty cell or
        /// non-numeric text makes a lookup or Convert call throw partway through, leaving some
        /// fields already replaced.
        /// </summary>
        public string ReadConfig(byte paperId, string path)
        {
            string original_para = "讀入的參數:" + "\r\n";
            // The file is opened read-only, and the reader and stream are disposed before any
            // value is parsed; the DataSet built inside holds everything the later steps need.
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read))
            {
                using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                {
                    // UseHeaderRow turns the first sheet row into column names, so Rows[0] is the
                    // first row below the header.
                    var conf = new ExcelDataSetConfiguration()
                    {
                        ConfigureDataTable = (_) => new ExcelDataTableConfiguration()
                        {
                            UseHeaderRow = true
                        }
                    };

                    // AsDataSet reads all sheets at once, one DataTable per sheet named after it,
                    // which is what lets sheets be found by name below.
                    DataSet ds = reader.AsDataSet(conf);
                    tableCollection = ds.Tables;
                }
            }
            // The indexer returns null for a missing sheet name, so a workbook without a Paper
            // sheet fails on the next line.
            dt = tableCollection["Paper"];
            // Each cell goes through ToString before Convert, so numeric and text cells parse
            // alike; the integer and byte conversions need whole-number text, so "12" parses but
            // "12.5" throws.
            Paper_Id = Convert.ToByte(dt.Rows[paperId][0].ToString());
            original_para = original_para + "Paper_Id(int )= " + (Paper_Id).ToString() + "\r\n";
            Paper_Name = dt.Rows[paperId][1].ToString();
            original_para = original_para + "Paper_Name = " + Paper_Name + "\r\n";
            Paper_Brightness = Convert.ToInt32(dt.Rows[paperId][2].ToString());
            original_para = original_para + "Paper_Brightness = " + (Paper_Brightness).ToString() + "\r\n";
            Paper_ROI_X = Convert.ToInt32(dt.Rows[paperId][3].ToString());
            original_para = original_para + "Paper_ROI_X = " + (Paper_ROI_X).ToString() + "\r\n";
            Paper_ROI_Y = Convert.ToInt32(dt.Rows[paperId][4].ToString());
            original_para = original_para + "Paper_ROI_Y = " + (Paper_ROI_Y).ToString() + "\r\n";
            Paper_ROI_W = Convert.ToInt32(dt.Rows[paperId][5].ToString());
            original_para = original_para + "Paper_ROI_W = " + (Paper_ROI_W).ToString() + "\r\n";
            Paper_ROI_H = Convert.ToInt32(dt.Rows[paperId][6].ToString());
            original_para = original_para + "Paper_ROI_H = " + (Paper_ROI_H).ToString() + "\r\n";
            // This count sets how many name columns are read below and how many item-sheet rows
            // feed each dictionary.
            Paper_Item_amount = Convert.ToInt32(dt.Rows[paperId][7].ToString());
            original_para = original_para + "Paper_Item_amount = " + (Paper_Item_amount).ToString() + "\r\n";
            Item_Name = new List<string>();
            // Names start at column 8, and the item sheet name sits in column 18, so at most ten
            // items (columns 8–17) fit before the two overlap.
            for (int i = 0; i < Paper_Item_amount; i++)
            {
                Item_Name.Add(dt.Rows[paperId][i + 8].ToString());
                original_para = original_para + "Item_Name " + i.ToString() + " = " + (dt.Rows[paperId][i + 8].ToString()) + "\r\n";
            }
            // now, there are more 10 variables in table "Paper" before the Item_Data
            Item_Data = dt.Rows[paperId][18].ToString();
            // Rows[0] of the item sheet is skipped by every loop below, so item i is read from
            // data row i+1.
            dt_i = tableCollection[Item_Data];
            // Clearing first is required because Dictionary.Add throws on a key already present,
            // which would happen for keys 0, 1, … on every reload; it also drops entries left over
            // from a paper with more items.
            Item_Blank.Clear();
            Item_CalibrationLine_Coefs.Clear();
            Item_Calibration_Threshold.Clear();
            Item_Channel_Weight.Clear();
            // List position carries the meaning in all four loops: here Item_Blank[i] becomes [R,
            // G, B] from columns 2–4.
            for (int i = 0; i < Paper_Item_amount; i++)
            {
                List<double> col = new List<double>();
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][2].ToString()));   // 第3列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Blank_R = " + (dt_i.Rows[i + 1][2].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][3].ToString()));   // 第4列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Blank_G = " + (dt_i.Rows[i + 1][3].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][4].ToString()));   // 第5列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Blank_B = " + (dt_i.Rows[i + 1][4].ToString()) + "\r\n";
                Item_Blank.Add(i, col);
            }
            // get calibration line parameters c0~c3
            for (int i = 0; i < Paper_Item_amount; i++)
            {
                // ModifyConfig writes these back by the same list positions, so the order p0 to p3
                // must stay as filled here.
                List<double> col = new List<double>();
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][5].ToString()));   // 第6列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p0 = " + (dt_i.Rows[i + 1][5].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][6].ToString()));   // 第7列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p1 = " + (dt_i.Rows[i + 1][6].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][7].ToString()));   // 第8列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p2 = " + (dt_i.Rows[i + 1][7].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][8].ToString()));   // 第9列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p3 = " + (dt_i.Rows[i + 1][8].ToString()) + "\r\n";
                Item_CalibrationLine_Coefs.Add(i, col);
            }

            // get agreement thresholds 
            for (int i = 0; i < Paper_Item_amount; i++)
            {
                // Six thresholds are read per item, and ModifyConfig expects exactly six entries
                // at positions 0–5.
                List<double> col = new List<double>();
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][9].ToString()));   // 第10列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(-/+-) = " + (dt_i.Rows[i + 1][9].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][10].ToString()));   // 第11列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+-/+) = " + (dt_i.Rows[i + 1][10].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][11].ToString()));   // 第12列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+/++) = " + (dt_i.Rows[i + 1][11].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][12].ToString()));   // 第13列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(++/+3) = " + (dt_i.Rows[i + 1][12].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][13].ToString()));   // 第14列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+3/+4) = " + (dt_i.Rows[i + 1][13].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][14].ToString()));   // 第15列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+4/+5) = " + (dt_i.Rows[i + 1][14].ToString()) + "\r\n";
                Item_Calibration_Threshold.Add(i, col);
            }

            // get channel weights
            for (int i = 0; i < Paper_Item_amount; i++)
            {
                // Weights are stored as [R, G, B], the positions RMS and Array_RMS index them by.
                List<double> col = new List<double>();
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][15].ToString()));   // 第16列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Weight_R = " + (dt_i.Rows[i + 1][15].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][16].ToString()));   // 第17列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Weight_G = " + (dt_i.Rows[i + 1][16].ToString()) + "\r\n";
                col.Add(Convert.ToDouble(dt_i.Rows[i + 1][17].ToString()));   // 第18列
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Weight_B = " + (dt_i.Rows[i + 1][17].ToString()) + "\r\n";
                Item_Channel_Weight.Add(i, col);
            }
            // This is set only after every value has parsed, so a failed read keeps the previous
            // listing here even though earlier fields may already have changed.
            Original_Parameter = original_para;
            return original_para;
        }

        // this method will do Text highlight and modification
        public RichTextBox ModifyConfig(int itemId, string path)
        {
            // Writes the current field and dictionary values back into dt and dt_i at the
            // positions ReadConfig read them from. It returns a new RichTextBox listing each
            // value, in black when it equals the text already in the table and in red when it
            // differs. Values are compared by their string form. It needs ReadConfig to have run,
            // Item_Name to hold Paper_Item_amount names, and each dictionary to hold keys 0 to
            // Paper_Item_amount−1 with 3, 4, 6 and 3 values; otherwise an index or key lookup
            // throws.
            string original_para = "";
            RichTextBox richText = new RichTextBox();
            // Black marks an unchanged value and red a changed one.
            Color color1 = Color.Black;
            Color colorX = Color.Red;
            // SelectionColor is set before AppendText so the colour applies to the text appended
            // next; the comparison runs before the assignment on the next line, so it sees the old
            // cell value.
            richText.SelectionColor = (Paper_Name == dt.Rows[Paper_Id][1].ToString()) ? color1 : colorX;
            dt.Rows[Paper_Id][1] = Paper_Name;
            richText.AppendText("Paper_Name = " + Paper_Name + System.Environment.NewLine);
            original_para = original_para + "Paper_Name = " + Paper_Name + "\r\n";

            richText.SelectionColor = (Paper_Brightness.ToString() == dt.Rows[Paper_Id][2].ToString()) ? color1 : colorX;
            // Paper-sheet cells are written back as strings, while the item-sheet cells below
            // receive double values.
            dt.Rows[Paper_Id][2] = Paper_Brightness.ToString();
            richText.AppendText("Paper_Brightness = " + Paper_Brightness.ToString() + System.Environment.NewLine);
            original_para = original_para + "Paper_Brightness = " + (Paper_Brightness).ToString() + "\r\n";

            richText.SelectionColor = (dt.Rows[Paper_Id][3].ToString() == Paper_ROI_X.ToString()) ? color1 : colorX;
            dt.Rows[Paper_Id][3] = Paper_ROI_X.ToString();
            richText.AppendText("Paper_ROI_X = " + Paper_ROI_X.ToString() + System.Environment.NewLine);
            original_para = original_para + "Paper_ROI_X = " + (Paper_ROI_X).ToString() + "\r\n";

            richText.SelectionColor = (dt.Rows[Paper_Id][4].ToString() == Paper_ROI_Y.ToString()) ? color1 : colorX;
            dt.Rows[Paper_Id][4] = Paper_ROI_Y.ToString();
            richText.AppendText("Paper_ROI_Y = " + Paper_ROI_Y.ToString() + System.Environment.NewLine);
            original_para = original_para + "Paper_ROI_Y = " + (Paper_ROI_Y).ToString() + "\r\n";

            richText.SelectionColor = (dt.Rows[Paper_Id][5].ToString() == Paper_ROI_W.ToString()) ? color1 : colorX;
            dt.Rows[Paper_Id][5] = Paper_ROI_W.ToString();
            richText.AppendText("Paper_ROI_W = " + Paper_ROI_W.ToString() + System.Environment.NewLine);
            original_para = original_para + "Paper_ROI_W = " + (Paper_ROI_W).ToString() + "\r\n";

            richText.SelectionColor = (dt.Rows[Paper_Id][6].ToString() == Paper_ROI_H.ToString()) ? color1 : colorX;
            dt.Rows[Paper_Id][6] = Paper_ROI_H.ToString();
            richText.AppendText("Paper_ROI_H = " + Paper_ROI_H.ToString() + System.Environment.NewLine);
            original_para = original_para + "Paper_ROI_H = " + (Paper_ROI_H).ToString() + "\r\n";

            // The count also decides how many name columns and item rows the loops below touch;
            // after a lower count, the remaining old cells stay as they were.
            richText.SelectionColor = (dt.Rows[Paper_Id][7].ToString() == Paper_Item_amount.ToString()) ? color1 : colorX;
            dt.Rows[Paper_Id][7] = Paper_Item_amount.ToString();
            richText.AppendText("Paper_Item_amount = " + Paper_Item_amount.ToString() + System.Environment.NewLine);
            original_para = original_para + "Paper_Item_amount = " + (Paper_Item_amount).ToString() + "\r\n";

            for (int i = 0; i < Paper_Item_amount; i++)
            {
                // Item names return to columns 8 onward, one per item, in the order ReadConfig
                // read them.
                richText.SelectionColor = (dt.Rows[Paper_Id][i + 8].ToString() == Item_Name[i].ToString()) ? color1 : colorX;
                dt.Rows[Paper_Id][i + 8] = Item_Name[i];
                richText.AppendText("Item_Name " + i.ToString() + " = " + Item_Name[i] + System.Environment.NewLine);
                original_para = original_para + "Item_Name " + i.ToString() + " = " + (dt.Rows[Paper_Id][i + 8].ToString()) + "\r\n";
            }
            // Item_Data is reloaded from column 18 instead of being kept from the field, so the
            // write-back targets the sheet named in the table.
            Item_Data = dt.Rows[Paper_Id][18].ToString();
            // now write data into the dt
            dt_i = tableCollection[Item_Data];

            // write Item_Blank
            for (int i = 0; i < Paper_Item_amount; i++)
            {
                // The cell's text is compared with the double's ToString; the AppendText that
                // follows reads the cell after the write, so it prints the new value.
                richText.SelectionColor = (dt_i.Rows[i + 1][2].ToString() == Item_Blank[i][0].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][2] = Item_Blank[i][0];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Blank_R = " + (dt_i.Rows[i + 1][2].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Blank_R = " + (dt_i.Rows[i + 1][2].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][3].ToString() == Item_Blank[i][1].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][3] = Item_Blank[i][1];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Blank_G = " + (dt_i.Rows[i + 1][3].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Blank_G = " + (dt_i.Rows[i + 1][3].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][4].ToString() == Item_Blank[i][2].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][4] = Item_Blank[i][2];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Blank_B = " + (dt_i.Rows[i + 1][4].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Blank_B = " + (dt_i.Rows[i + 1][4].ToString()) + "\r\n";
            }
            // write calibration line parameters c0~c3
            for (int i = 0; i < Paper_Item_amount; i++)
            {
                // Coefficients p0–p3 go back to columns 5–8 by their list positions.
                richText.SelectionColor = (dt_i.Rows[i + 1][5].ToString() == Item_CalibrationLine_Coefs[i][0].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][5] = Item_CalibrationLine_Coefs[i][0];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p0 = " + (dt_i.Rows[i + 1][5].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p0 = " + (dt_i.Rows[i + 1][5].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][6].ToString() == Item_CalibrationLine_Coefs[i][1].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][6] = Item_CalibrationLine_Coefs[i][1];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p1 = " + (dt_i.Rows[i + 1][6].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p1 = " + (dt_i.Rows[i + 1][6].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][7].ToString() == Item_CalibrationLine_Coefs[i][2].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][7] = Item_CalibrationLine_Coefs[i][2];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p2 = " + (dt_i.Rows[i + 1][7].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p2 = " + (dt_i.Rows[i + 1][7].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][8].ToString() == Item_CalibrationLine_Coefs[i][3].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][8] = Item_CalibrationLine_Coefs[i][3];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p3 = " + (dt_i.Rows[i + 1][8].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Coef_p3 = " + (dt_i.Rows[i + 1][8].ToString()) + "\r\n";
            }

            // write agreement thresholds 
            for (int i = 0; i < Paper_Item_amount; i++)
            {
                // Threshold k goes to column 9 + k, for k from 0 to 5.
                richText.SelectionColor = (dt_i.Rows[i + 1][9].ToString() == Item_Calibration_Threshold[i][0].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][9] = Item_Calibration_Threshold[i][0];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(-/+-) = " + (dt_i.Rows[i + 1][9].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(-/+-) = " + (dt_i.Rows[i + 1][9].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][10].ToString() == Item_Calibration_Threshold[i][1].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][10] = Item_Calibration_Threshold[i][1];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+-/+) = " + (dt_i.Rows[i + 1][10].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+-/+) = " + (dt_i.Rows[i + 1][10].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][11].ToString() == Item_Calibration_Threshold[i][2].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][11] = Item_Calibration_Threshold[i][2];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+/++) = " + (dt_i.Rows[i + 1][11].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+/++) = " + (dt_i.Rows[i + 1][11].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][12].ToString() == Item_Calibration_Threshold[i][3].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][12] = Item_Calibration_Threshold[i][3];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(++/+3) = " + (dt_i.Rows[i + 1][12].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(++/+3) = " + (dt_i.Rows[i + 1][12].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][13].ToString() == Item_Calibration_Threshold[i][4].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][13] = Item_Calibration_Threshold[i][4];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+3/+4) = " + (dt_i.Rows[i + 1][13].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+3/+4) = " + (dt_i.Rows[i + 1][13].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][14].ToString() == Item_Calibration_Threshold[i][5].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][14] = Item_Calibration_Threshold[i][5];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+4/+5) = " + (dt_i.Rows[i + 1][14].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Thres(+4/+5) = " + (dt_i.Rows[i + 1][14].ToString()) + "\r\n";
            }

            // write channel weights
            for (int i = 0; i < Paper_Item_amount; i++)
            {
                // Weights go back to columns 15–17 in R, G, B order.
                richText.SelectionColor = (dt_i.Rows[i + 1][15].ToString() == Item_Channel_Weight[i][0].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][15] = Item_Channel_Weight[i][0];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Weight_R = " + (dt_i.Rows[i + 1][15].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Weight_R = " + (dt_i.Rows[i + 1][15].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][16].ToString() == Item_Channel_Weight[i][1].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][16] = Item_Channel_Weight[i][1];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Weight_G = " + (dt_i.Rows[i + 1][16].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Weight_G = " + (dt_i.Rows[i + 1][16].ToString()) + "\r\n";

                richText.SelectionColor = (dt_i.Rows[i + 1][17].ToString() == Item_Channel_Weight[i][2].ToString()) ? color1 : colorX;
                dt_i.Rows[i + 1][17] = Item_Channel_Weight[i][2];
                richText.AppendText("Item " + i.ToString() + "(" + Item_Name[i] + ") Weight_B = " + (dt_i.Rows[i + 1][17].ToString()) + System.Environment.NewLine);
                original_para = original_para + "Item " + i.ToString() + "(" + Item_Name[i] + ") Weight_B = " + (dt_i.Rows[i + 1][17].ToString()) + "\r\n";
            }

            // Column 18 receives the value just read from it, so the link to the item sheet stays
            // the same.
            dt.Rows[Paper_Id][18] = Item_Data;
            return richText;

        }
        /// <summary>
        /// Builds a new ClosedXML workbook from the in-memory tables and saves it at path,
        /// replacing any file there. The Paper sheet goes first, then the tables at positions 1 to
        /// Paper_Amount−1 of tableCollection, then the current item sheet. ClosedXML rejects a
        /// repeated worksheet name, so the names used here must differ from each other, from
        /// "Paper" and from Item_Data.
        /// </summary>
        public void export(string path)
        {
            XLWorkbook exportWorkBook = new XLWorkbook();
            // dt carries any edits ModifyConfig wrote into the Paper sheet.
            exportWorkBook.Worksheets.Add(dt, "Paper");
            // Sheet i of the loaded workbook is saved under the name in column 18 of Paper row i,
            // so sheet order must follow row order; with Paper_Amount at 0 or 1, nothing is added
            // here.
            for (int i = 1; i < Paper_Amount; i++)
            {
                exportWorkBook.Worksheets.Add(tableCollection[i], dt.Rows[i][18].ToString());
            }
            // The current item sheet is added last, from dt_i, which holds the values ModifyConfig
            // wrote.
            exportWorkBook.Worksheets.Add(dt_i, Item_Data);
            // File.Delete does not throw when the file is absent, so a new path works too; the old
            // file is removed before SaveAs writes the new one.
            File.Delete(path);
            exportWorkBook.SaveAs(path);

            // After the save, the Paper table and the current item table are passed again, with
            // the same path and their sheet names, to DataTableToExcel.ExportToExcel; these calls
            // run once the file already exists at path.
            DataTableToExcel.DataTableToExcel.ExportToExcel(path, "Paper", dt);
            DataTableToExcel.DataTableToExcel.ExportToExcel(path, Item_Data, dt_i);
        }
    }
}
