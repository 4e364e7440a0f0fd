using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Xunit;

namespace GarroZa.Tests
{
    public class CovidTests
    {
        // A light strip, 100 columns wide, with dark lines centred on columns 30 and 60; the
        // background darkens gently from left to right unless flat is set.
        static Bitmap Strip(int width = 100, bool flat = false)
        {
            Bitmap strip = new Bitmap(width, 20);
            for (int i = 0; i < width; i++)
            {
                int depth = Math.Max(Math.Max(0, 80 - 25 * Math.Abs(i - 30)), Math.Max(0, 80 - 25 * Math.Abs(i - 60)));
                int background = 230 - (flat ? 0 : 20 * i / width);
                Color color = flat ? Color.FromArgb(200 - depth, 220 - depth, 240 - depth) : Color.FromArgb(background - depth, background - depth, background - depth);
                for (int j = 0; j < strip.Height; j++)
                {
                    strip.SetPixel(i, j, color);
                }
            }
            return strip;
        }

        [Fact]
        public void NewDataprocess_FindsBothLines()
        {
            Dictionary<string, List<double>> result = Covid.newDataprocess(Strip());

            Assert.Equal(new double[] { 31, 61 }, result["position"]);
            Assert.All(result["intensity"], h => Assert.True(h > 50));
            Assert.Equal(100, result["yout"].Count);
        }

        [Fact]
        public void NewDataprocess_FailureGivesOneZeroPeak()
        {
            Dictionary<string, List<double>> result = Covid.newDataprocess(Strip(2));

            Assert.Equal(new double[] { 0 }, result["position"]);
            Assert.Equal(new double[] { 0 }, result["intensity"]);
            Assert.False(result.ContainsKey("yout"));
        }

        [Fact]
        public void Dataprocess_FindsLinesAndWritesProfiles()
        {
            Directory.CreateDirectory("data");
            double[] yr, position;

            new Covid().Dataprocess(Strip(), out yr, out position);

            Assert.Equal(100, yr.Length);
            Assert.Equal(10, position.Length);
            Assert.Equal(31, position[0]);
            Assert.True(position[1] > 50);
            Assert.Equal(61, position[5]);
            string[] gray = File.ReadAllLines("data/gray.txt");
            Assert.Equal(100, gray.Length);
            Assert.Equal("144", gray[30]);
            Assert.Equal(100, File.ReadAllLines("data/R.txt").Length);
        }

        [Fact]
        public void Dataprocess_noBaseLine_AveragesBetweenBands()
        {
            double[] yr, position;
            double average;

            // The bands, 7 columns wide, start at column 37 - 10 and 67 - 10; between them the
            // strip is (200, 220, 240), so 255 minus it averages (55 + 35 + 15) / 3 = 35.
            new Covid().Dataprocess_noBaseLine(Strip(flat: true), 7, 37, 67, 10, out yr, out position, out average);

            Assert.Equal(35, average, 6);
            Assert.Equal(100, yr.Length);
            Assert.Equal(31, position[0]);
            Assert.Equal(61, position[5]);
            Assert.Throws<InvalidOperationException>(() => new Covid().Dataprocess_noBaseLine(Strip(flat: true), 30, 28, 58, 0, out yr, out position, out average));
        }
    }
}
