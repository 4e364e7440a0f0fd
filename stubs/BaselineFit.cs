// Stand-in for the compiled MATLAB function basefit (MATLAB Runtime, which can't be had here):
// takes a fitted baseline away from every row of a matrix.
using MathNet.Numerics;
using MathWorks.MATLAB.NET.Arrays;
using System;

namespace basefit
{
    public class BaselineFit : IDisposable
    {
        private const int Order = 2;
        private const int Passes = 5;

        public MWArray basefit(MWArray raw)
        {
            double[,] data = ((MWNumericArray)raw).ToArray();
            int rows = data.GetLength(0), count = data.GetLength(1);
            double[] x = new double[count];
            for (int i = 0; i < count; i++)
            {
                x[i] = i + 1;
            }
            for (int r = 0; r < rows; r++)
            {
                // Each pass fits the row clipped under the previous fit, so peaks don't lift the
                // baseline.
                double[] clipped = new double[count];
                for (int i = 0; i < count; i++)
                {
                    clipped[i] = data[r, i];
                }
                double[] baseline = new double[count];
                for (int pass = 0; pass < Passes; pass++)
                {
                    double[] p = Fit.Polynomial(x, clipped, Order);
                    for (int i = 0; i < count; i++)
                    {
                        baseline[i] = Polynomial.Evaluate(x[i], p);
                        clipped[i] = Math.Min(clipped[i], baseline[i]);
                    }
                }
                for (int i = 0; i < count; i++)
                {
                    data[r, i] -= baseline[i];
                }
            }
            return new MWNumericArray(data);
        }

        public void Dispose()
        {
        }
    }
}
