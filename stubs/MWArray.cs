// Stand-in for the MATLAB Runtime's array types (MathWorks.MATLAB.NET.Arrays), which can't be had
// here: a real double matrix with the conversions and members that the program calls.
namespace MathWorks.MATLAB.NET.Arrays
{
    public enum MWArrayComponent
    {
        Real
    }

    public class MWArray
    {
    }

    public class MWNumericArray : MWArray
    {
        private readonly double[,] values;

        public MWNumericArray(double[,] values)
        {
            this.values = values;
        }

        public static implicit operator MWNumericArray(double value)
        {
            return new MWNumericArray(new double[,] { { value } });
        }

        public static implicit operator MWNumericArray(int value)
        {
            return new MWNumericArray(new double[,] { { value } });
        }

        public static implicit operator MWNumericArray(double[] row)
        {
            double[,] values = new double[1, row.Length];
            for (int i = 0; i < row.Length; i++)
            {
                values[0, i] = row[i];
            }
            return new MWNumericArray(values);
        }

        public static implicit operator MWNumericArray(double[,] values)
        {
            return new MWNumericArray(values);
        }

        public double[,] ToArray()
        {
            return (double[,])values.Clone();
        }

        public double[,] ToArray(MWArrayComponent component)
        {
            return ToArray();
        }
    }
}
