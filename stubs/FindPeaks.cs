// Stand-in for the compiled MATLAB function autofindpeaks (MATLAB Runtime, which can't be had
// here): finds the peaks of a row by the turn of its smoothed slope.
using MathWorks.MATLAB.NET.Arrays;
using System;
using System.Collections.Generic;
using System.Linq;

namespace autofindpeaks
{
    public class FindPeaks : IDisposable
    {
        /// <summary>
        /// Returns one row per peak: peak number, position (1 to num), height, width at half
        /// height and area; 0 rows when there is none.
        /// </summary>
        public MWArray autofindpeaks(MWArray num, MWArray x, MWArray ThP, MWArray minH, MWArray slopeWindow, MWArray prom, MWArray halfW)
        {
            int n = (int)Scalar(num);
            double[,] row = ((MWNumericArray)x).ToArray();
            double[] y = new double[n];
            for (int i = 0; i < n; i++)
            {
                y[i] = row[0, i];
            }
            int window = (int)Scalar(slopeWindow), half = (int)Scalar(halfW);
            double minHeight = Scalar(minH), minProminence = Scalar(prom), share = Scalar(ThP);

            // Slope after each sample, smoothed over window points.
            double[] slope = new double[n - 1];
            for (int i = 0; i < n - 1; i++)
            {
                int from = Math.Max(0, i - window / 2), to = Math.Min(n - 2, from + window - 1);
                slope[i] = (y[to + 1] - y[from]) / (to + 1 - from);
            }

            List<int> found = new List<int>();
            for (int i = 1; i < n - 1; i++)
            {
                if (slope[i - 1] > 0 && slope[i] <= 0)
                {
                    // The turn of the smoothed slope lies near the top; the top is the highest
                    // sample within half samples, and is kept when none within half samples of
                    // it stands higher.
                    int top = Top(y, i, half);
                    if (!found.Contains(top) && y[Top(y, top, half)] == y[top] && y[top] >= minHeight && Prominence(y, top) >= minProminence)
                    {
                        found.Add(top);
                    }
                }
            }
            double tallest = found.Count > 0 ? found.Max(p => y[p]) : 0;
            found = found.Where(p => y[p] >= share * tallest).OrderBy(p => p).ToList();

            double[,] peaks = new double[found.Count, 5];
            for (int k = 0; k < found.Count; k++)
            {
                int p = found[k];
                int left = p, right = p;
                while (left > 0 && y[left - 1] > y[p] / 2) left--;
                while (right < n - 1 && y[right + 1] > y[p] / 2) right++;
                peaks[k, 0] = k + 1;
                peaks[k, 1] = p + 1;
                peaks[k, 2] = y[p];
                peaks[k, 3] = right - left + 1;
                peaks[k, 4] = y.Skip(left).Take(right - left + 1).Sum();
            }
            return new MWNumericArray(peaks);
        }

        private static double Scalar(MWArray value)
        {
            return ((MWNumericArray)value).ToArray()[0, 0];
        }

        // The first of the highest samples within half samples of i.
        private static int Top(double[] y, int i, int half)
        {
            int top = i;
            for (int j = Math.Max(0, i - half); j <= Math.Min(y.Length - 1, i + half); j++)
            {
                if (y[j] > y[top]) top = j;
            }
            return top;
        }

        // Height above the higher of the two lowest points between the peak and higher ground
        // (or the row's end) on each side.
        private static double Prominence(double[] y, int p)
        {
            double leftMin = y[p], rightMin = y[p];
            for (int j = p - 1; j >= 0 && y[j] <= y[p]; j--) leftMin = Math.Min(leftMin, y[j]);
            for (int j = p + 1; j < y.Length && y[j] <= y[p]; j++) rightMin = Math.Min(rightMin, y[j]);
            return y[p] - Math.Max(leftMin, rightMin);
        }

        public void Dispose()
        {
        }
    }
}
