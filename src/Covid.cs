/*
 * Converts a bitmap into a one-dimensional profile, one value per pixel column, and finds peaks in
 * it through the MWArray-based BaselineFit.basefit and FindPeaks.autofindpeaks objects. Every path
 * averages each column down to one value and inverts it as 255 minus the mean, so darker columns
 * give higher values. The path then passes the profile to the baseline fit and/or the peak finder
 * and reads peak values back out of the returned matrix. newDataprocess is static, uses a weighted
 * gray value, and returns named lists in a dictionary. Dataprocess and Dataprocess_noBaseLine
 * average R, G and B separately and return through out parameters; the latter skips the baseline
 * fit and also reports the profile's mean between two caller-given x positions. Each method builds
 * its own finder and fitter objects, and no fields are shared between calls.
 */
using MathNet.Numerics;
using MathWorks.MATLAB.NET.Arrays;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace GarroZa
{
    class Covid
    {
        /// <summary>
        /// On success the dictionary holds "intensity", "position" and "yout". If basefit,
        /// autofindpeaks or the result conversion throws, it holds only "intensity" and "position",
        /// each with a single 0, and no "yout" key, so callers must check for it. Pixel reading
        /// happens before the try, so exceptions there propagate.
        /// </summary>
        public static Dictionary<string, List<double>> newDataprocess(Bitmap Image)
        {
            Dictionary<string, List<double>> dict_result = new Dictionary<string, List<double>>();

            autofindpeaks.FindPeaks FindPeaks = new autofindpeaks.FindPeaks();
            basefit.BaselineFit BaselineFit = new basefit.BaselineFit();

            List<double> list_temp = new List<double>();

            for (int i = 0; i < Image.Width; i++)
            {
                int sum_temp = 0;
                for (int j = 0; j < Image.Height; j++)
                {
                    Color originalColor = Image.GetPixel(i, j);

                    // The three weights add up to 1048576 = 2^20, so the shift by 20 divides by
                    // that total and gives roughly 0.299R + 0.587G + 0.114B in 0–255. For a white
                    // pixel, 255 × 1048576 = 267386880, and >> 20 gives 255. The sum fits easily
                    // in an int.
                    int grayValue = (originalColor.R * 313524 + originalColor.G * 615514 + originalColor.B * 119538) >> 20;

                    sum_temp = sum_temp + grayValue;
                }
                // This is integer division, so the mean is truncated. A column averaging 200 is
                // stored as 55, so dark bands become high values that the peak finder can pick up.
                list_temp.Add(255 - sum_temp / Image.Height);
            }
            MWNumericArray Raw_Data = list_temp.ToArray();
            try
            {
                // The peak finder below searches bs, the fitted output, not the raw profile.
                MWArray bs = BaselineFit.basefit(Raw_Data);
                // These values are passed to autofindpeaks by position, so their order in the call
                // must match its parameter order.
                MWNumericArray num = list_temp.Count();
                MWNumericArray ph = 0.02;
                MWNumericArray minh = 5;
                MWNumericArray slopeWindow = 3;
                MWNumericArray prom = 3;
                MWNumericArray halfw = 3;

                MWArray peak = FindPeaks.autofindpeaks(num, bs, ph, minh, slopeWindow, prom, halfw);
                double[,] result = (double[,])((MWNumericArray)peak).ToArray(MWArrayComponent.Real);

                List<double> list_temp2_x1 = new List<double>();
                List<double> list_temp2_y2 = new List<double>();

                // Only columns 1 and 2 of the result are kept, one value per row: column 1 goes to
                // position and column 2 to intensity. Column 0 and any later columns are skipped.
                for (int r = 1; r < result.GetUpperBound(1) + 1; r++)
                {
                    for (int c = 0; c < result.GetUpperBound(0) + 1; c++)
                    {
                        if (r == 1)
                        {
                            list_temp2_x1.Add(result[c, r]);
                        }
                        if (r == 2)
                        {
                            list_temp2_y2.Add(result[c, r]);
                        }
                    }

                }
                List<double> list_yr = MWArray2Array(bs);

                dict_result.Add("intensity", list_temp2_y2);
                dict_result.Add("position", list_temp2_x1);
                dict_result.Add("yout", list_yr);

                
                BaselineFit.Dispose();
                FindPeaks.Dispose();
            }
            catch
            {
                // The fallback gives one-element lists holding 0, so callers always find these two
                // keys.
                List<double> list_temp2_x1 = new List<double>();
                List<double> list_temp2_y2 = new List<double>();
                list_temp2_x1.Add(0);
                list_temp2_y2.Add(0);

                dict_result.Add("intensity", list_temp2_y2);
                dict_result.Add("position", list_temp2_x1);
               
                BaselineFit.Dispose();
                FindPeaks.Dispose();
            }
            return dict_result;
        }


        /// <summary>
        /// This expects a 1×N array. It reads row 0 across Length elements, which is the column
        /// count only when there is a single row.
        /// </summary>
        private static List<double> MWArray2Array(MWArray Array_M)
        {
            List<double> result2 = new List<double>();
            double[,] Array_Double = (double[,])((MWNumericArray)Array_M).ToArray();
            for (int i = 0; i < Array_Double.Length; i++)
                result2.Add(Array_Double[0, i]);
            return result2;

        }
        /// <summary>
        /// Returns the averaged fitted profile in yr and peak data in position. Unlike
        /// newDataprocess, it has no try, so failures in the fit or the peak finder propagate, and
        /// the Dispose calls are then not reached.
        /// </summary>
        public void Dataprocess(Bitmap Image, out double[] yr, out double[] position)
        {
            autofindpeaks.FindPeaks FindPeaks = new autofindpeaks.FindPeaks();
            basefit.BaselineFit BaselineFit = new basefit.BaselineFit();

            List<double> list_temp = new List<double>();

            double[] R = new double[Image.Height];
            double[] G = new double[Image.Height];
            double[] B = new double[Image.Height];

            double[] Ri = new double[Image.Width];
            double[] Gi = new double[Image.Width];
            double[] Bi = new double[Image.Width];

            double[] average_r = new double[Image.Width];
            double[] average_g = new double[Image.Width];
            double[] average_b = new double[Image.Width];

            double[,] Raw_Data = new double[3, Image.Width];

            // Writes data/gray.txt and data/R.txt under the current directory. File.WriteAllLines
            // throws DirectoryNotFoundException if there is no data folder there.
            Bitmap_2_Gray(Image);

            // The R, G and B buffers are reused for every column. Each inner loop overwrites all
            // Height entries, so nothing is left over from the previous column.
            for (int i = 0; i < Image.Width; i++)
            {
                for (int j = 0; j < Image.Height; j++)
                {
                    Color originalColor = Image.GetPixel(i, j);

                    int r = originalColor.R;
                    int g = originalColor.G;
                    int b = originalColor.B;

                    R[j] = r;
                    G[j] = g;
                    B[j] = b;
                }
                // The sum is a double, so this mean keeps its fraction, unlike the integer mean in
                // newDataprocess.
                Ri[i] = R.Sum() / Image.Height; //La=> a:值域 [R:0-255,G:0-255,B:0-255,灰度值:0-255]; L:[亮度=>0代表黑色0% =>255代表白色100%];
                Gi[i] = G.Sum() / Image.Height;
                Bi[i] = B.Sum() / Image.Height;
            }

            int k = 0;
            while (k < Image.Width)
            {
                // Each row holds one inverted channel. For example, a column with mean R 240 gives
                // 15 in row 0.
                Raw_Data[0, k] = 255 - Ri[k];
                Raw_Data[1, k] = 255 - Gi[k];
                Raw_Data[2, k] = 255 - Bi[k];
                k++;
            }

            /*************進行基線校正*************
             * Raw_Data : 校正資料
             * data_count: 資料個數
             baseline_fit : 基線資料
             result : 訊號峰
             * *************************************/
            double data_count = Image.Width;
            double[,] Base_Line = new double[3, Image.Width];
            double[] result_temp = new double[Image.Width];

            //**********baseline fit*******
            MWNumericArray lambda = 1;
            MWNumericArray p = 5;
            MWNumericArray loopnum = 5;
            MWNumericArray num_data = data_count;
            MWNumericArray num_base = data_count;
            MWNumericArray Raw = Raw_Data;
            // The whole 3×Width matrix goes to basefit in one call, and the next line reads it
            // back with one fitted row per channel.
            MWArray result1 = BaselineFit.basefit(Raw);
            Base_Line = (double[,])((MWNumericArray)result1).ToArray(MWArrayComponent.Real);

            for (int i = 0; i < Ri.Length; i++)
            {
                // The mean of the three fitted channels becomes both the profile searched for
                // peaks and the yr output.
                result_temp[i] = (Base_Line[0, i] + Base_Line[1, i] + Base_Line[2, i]) / 3;
                average_r[i] = 255 - Ri[i];
                average_g[i] = 255 - Gi[i];
                average_b[i] = 255 - Bi[i]; //RGB灰度值
            }

            /*************計算閾值*************
             * ph : 訊號峰高閾值
             * minh : 訊號峰最小半高寬
             * halfw : 判斷峰頂的點與兩側點對於峰高的比值
             * ***********************************/
            double prom = 0.005;
            double minh = 20;
            double halfw = Image.Width / minh;
            double ph = ((1 + prom) / halfw) * halfw;
            //*************peak finder**************

            MWNumericArray x = result_temp;
            MWNumericArray num = result_temp.Length;
            MWNumericArray ThP = 0.2;
            MWNumericArray minH = 1;
            MWNumericArray slopeWindow = 3;
            MWNumericArray prom_slope = 5;
            MWNumericArray halfW = 3;
            MWArray peak = FindPeaks.autofindpeaks(num, x, ThP, minH, slopeWindow, prom_slope, halfW);
            double[,] result = (double[,])((MWNumericArray)peak).ToArray(MWArrayComponent.Real);
            // foreach on a 2-D array runs in row-major order, so list_temp gets all of row 0, then
            // all of row 1, and so on. listToArray relies on this layout.
            foreach (double ele in result)
            {
                list_temp.Add(ele);
            }
            BaselineFit.Dispose();
            FindPeaks.Dispose();
            
            // yr is given a separate copy, so it does not share storage with result_temp.
            yr = arraycopy(result_temp);
            position = listToArray(list_temp);
        }

        /// <summary>
        /// Works like Dataprocess but does no baseline fitting. It also returns in average the mean
        /// profile over the columns from IgC_X-XR+Width_IgG up to, but not including, IgG_X-XR.
        /// </summary>
        public void Dataprocess_noBaseLine(Bitmap Image, int Width_IgG, int IgC_X, int IgG_X,int XR ,out double[] yr, out double[] position,out double average)
        {
            autofindpeaks.FindPeaks FindPeaks = new autofindpeaks.FindPeaks();

            List<double> list_temp = new List<double>();

            double[] R = new double[Image.Height];
            double[] G = new double[Image.Height];
            double[] B = new double[Image.Height];

            double[] Ri = new double[Image.Width];
            double[] Gi = new double[Image.Width];
            double[] Bi = new double[Image.Width];

            double[] average_r = new double[Image.Width];
            double[] average_g = new double[Image.Width];
            double[] average_b = new double[Image.Width];

            // The window length IgG_X - IgC_X - Width_IgG must be positive. A negative length
            // throws on allocation, and zero leaves the array empty, so Average throws
            // InvalidOperationException.
            double[] base_s2 = new double[IgG_X - IgC_X - Width_IgG];
            int count_a = 0;

            double[,] Raw_Data = new double[3, Image.Width];

            for (int i = 0; i < Image.Width; i++)
            {
                for (int j = 0; j < Image.Height; j++)
                {
                    Color originalColor = Image.GetPixel(i, j);
                    
                    int r = originalColor.R;
                    int g = originalColor.G;
                    int b = originalColor.B;

                    R[j] = r;
                    G[j] = g;
                    B[j] = b;
                }
                Ri[i] = R.Sum() / Image.Height; //La=> a:值域 [R:0-255,G:0-255,B:0-255,灰度值:0-255]; L:[亮度=>0代表黑色0% =>255代表白色100%];
                Gi[i] = G.Sum() / Image.Height;
                Bi[i] = B.Sum() / Image.Height;
            }

            int k = 0;
            while (k < Image.Width)
            {
                Raw_Data[0, k] = 255 - Ri[k];
                Raw_Data[1, k] = 255 - Gi[k];
                Raw_Data[2, k] = 255 - Bi[k];
                k++;
            }
            

            double data_count = Image.Width;
            double[,] Base_Line = new double[3, Image.Width];
            double[] result_temp = new double[Image.Width];

            MWNumericArray lambda = 1;
            MWNumericArray p = 5;
            MWNumericArray loopnum = 5;
            MWNumericArray num_data = data_count;
            MWNumericArray num_base = data_count;
            MWNumericArray Raw = Raw_Data;
            // Raw is only converted to and from MWNumericArray, so Base_Line is the inverted
            // channel means themselves.
            Base_Line = (double[,])((MWNumericArray)Raw).ToArray(MWArrayComponent.Real);

            for (int i = 0; i < Ri.Length; i++)
            {
                result_temp[i] = (Base_Line[0, i] + Base_Line[1, i] + Base_Line[2, i]) / 3;
                average_r[i] = 255 - Ri[i];
                average_g[i] = 255 - Gi[i];
                average_b[i] = 255 - Bi[i]; //RGB灰度值
            }
            // For example, IgC_X=100, Width_IgG=10, IgG_X=150 and XR=20 give a window length of
            // 40, and i runs from 90 to 129, filling base_s2 exactly. These indices must also fall
            // inside result_temp.
            for (int i = IgC_X-XR + Width_IgG; i < IgG_X-XR; i++)
            {
                base_s2[count_a] = result_temp[i];
                count_a++;
            }
            average = base_s2.Average();

            /*************計算閾值*************
             * ph : 訊號峰高閾值
             * minh : 訊號峰最小半高寬
             * halfw : 判斷峰頂的點與兩側點對於峰高的比值
             * ***********************************/
            double prom = 0.005;
            double minh = 20;
            double halfw = Image.Width / minh;
            double ph = ((1 + prom) / halfw) * halfw;
            //*************peak finder**************
            MWNumericArray x = result_temp;
            MWNumericArray num = result_temp.Length;
            MWNumericArray ThP = 0.2;
            // minH here is 10, against 1 in Dataprocess.
            MWNumericArray minH = 10;
            MWNumericArray slopeWindow = 3;
            MWNumericArray prom_slope = 5;
            MWNumericArray halfW = 3;
            MWArray peak = FindPeaks.autofindpeaks(num, x, ThP, minH, slopeWindow, prom_slope, halfW);
            double[,] result = (double[,])((MWNumericArray)peak).ToArray(MWArrayComponent.Real);
            foreach (double ele in result)
            {
                list_temp.Add(ele);
            }
            FindPeaks.Dispose();

            yr = arraycopy(result_temp);
            position = listToArray(list_temp);
        }
        /// <summary>
        /// This is an element-by-element copy into a new array of the same length.
        /// </summary>
        private double[] arraycopy(double[] input)
        {
            double[] newArray = new double[input.Length];
            for (int i = 0; i < input.Length; i++)
            {
                newArray[i] = input[i];
            }
            return newArray;
        }
        /// <summary>
        /// Reads the flattened peak matrix in groups of five and copies the group's second and
        /// third values into the group's first two slots. All other slots stay 0. For example,
        /// [a0..a4, b0..b4] becomes [a1, a2, 0, 0, 0, b1, b2, 0, 0, 0]. With five values per row,
        /// these are columns 1 and 2, the same columns newDataprocess keeps. A trailing group of
        /// fewer than five values stays zero.
        /// </summary>
        private double[] listToArray(List<double> input)
        {
            double[] newArray = new double[input.Count];
            for (int i = 0; i < input.Count - 4; i = i + 5)
            {
                newArray[i] = input[i + 1];
                newArray[i + 1] = input[i + 2];
            }

            return newArray;
        }
        /// <summary>
        /// For each pixel column, writes the integer mean gray value (same weights as
        /// newDataprocess) and the integer mean R, one text line per column. Both files are
        /// overwritten on every call.
        /// </summary>
        public void Bitmap_2_Gray(Bitmap input)
        {
            List<string> result = new List<string>();
            List<string> result_R = new List<string>();
            for (int i = 0; i < input.Width; i++)
            {
                int sum_temp = 0;
                int sum_gray = 0;
                for (int j = 0; j < input.Height; j++)
                {
                    Color originalColor = input.GetPixel(i, j);

                    int grayValue = (originalColor.R * 313524 + originalColor.G * 615514 + originalColor.B * 119538) >> 20;
                    sum_gray = sum_gray + grayValue;
                    sum_temp = sum_temp + originalColor.R;
                }
                result.Add((sum_gray / input.Height).ToString());
                result_R.Add((sum_temp / input.Height).ToString());
            }
            File.WriteAllLines("data/gray.txt", result.ToArray());
            File.WriteAllLines("data/R.txt", result_R.ToArray());
        }
    }
}
