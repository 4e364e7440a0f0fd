/*
 * Fills a DiyMessage dialog from three line results and a test-mode string, then shows it modally.
 * ChangeLabel_and_Show chooses the label text, colours and visibility for the mode, then sets the
 * picture. That picture comes either from Resources.error or from an SVG icon rendered by Set_face
 * through ConvertSvgToImage. ConvertSvgToImage reads the file's viewBox from the document text,
 * reapplies it, and renders at the picture box's size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using GarroZa.Properties;
using Svg;
using System.IO;
using System.Globalization;

namespace GarroZa
{
    class DIYMessageBox
    {
        /// <summary>
        /// One dialog instance is kept for the life of this object, so settings from one call carry
        /// over to the next. For example, labels hidden in an antigen mode are never made visible
        /// again here.
        /// </summary>
        DiyMessage dy = new DiyMessage();

        /// <summary>
        /// igC false always yields "Invalid Paper". A testMode that matches none of the three
        /// strings changes nothing and shows no dialog.
        /// </summary>
        public void ChangeLabel_and_Show(bool igC, bool igG, bool igM,string testMode)
        {
            dy.testMode = testMode;
            // In this mode label1 reflects igM and label2 reflects igG. The positive icon is used
            // when either is true, and the negative icon only when both are false.
            if (testMode=="抗體")
            {
                if (igC)
                {
                    if (igG)
                    {
                        if (igM)
                        {
                            dy.label1.Text = "Positive";
                            dy.label1.ForeColor = ColorTranslator.FromHtml("#EA371F");

                            dy.label2.Text = "Positive";
                            dy.label2.ForeColor = ColorTranslator.FromHtml("#EA371F");

                            Set_face(@"icons\Type=Positive, Status=Working, Reverse=False.svg");
                        }
                        else
                        {
                            dy.label1.Text = "Negative";
                            dy.label1.ForeColor = Color.Black;

                            dy.label2.Text = "Positive";
                            dy.label2.ForeColor = ColorTranslator.FromHtml("#EA371F");

                            Set_face(@"icons\Type=Positive, Status=Working, Reverse=False.svg");
                        }
                    }
                    else
                    {
                        if (igM)
                        {
                            dy.label1.Text = "Positive";
                            dy.label1.ForeColor = ColorTranslator.FromHtml("#EA371F");

                            dy.label2.Text = "Negative";
                            dy.label2.ForeColor = Color.Black;

                            Set_face(@"icons\Type=Positive, Status=Working, Reverse=False.svg");
                        }
                        else
                        {
                            dy.label1.Text = "Negative";
                            dy.label1.ForeColor = Color.Black;

                            dy.label2.Text = "Negative";
                            dy.label2.ForeColor = Color.Black;

                            Set_face(@"icons\Type=Negative, Status=Active, Reverse=False.svg");
                        }
                    }
                }
                else
                {
                    // The invalid case does not reset ForeColor, so the label keeps whatever
                    // colour a previous call set on this shared dialog.
                    dy.label1.Text = "Invalid Paper";
                    dy.label2.Text = "Invalid Paper";
                    dy.pictureBox1.Image = Resources.error;
                }
                // ShowDialog blocks until the user closes the dialog.
                dy.ShowDialog();
            }
            else if (testMode == "抗原")
            {
                // In this mode only igG decides the result; igM is not read, and label1 and label4
                // are hidden.
                if (igC)
                {
                    if (igG)
                    {
                        dy.label4.Visible = false;
                        dy.label1.Visible = false;
                        dy.label3.Text = "T :";

                        dy.label2.Text = "Positive";
                        dy.label2.ForeColor = ColorTranslator.FromHtml("#EA371F");

                        Set_face(@"icons\Type=Positive, Status=Working, Reverse=False.svg");
                    }
                    else
                    {
                        dy.label4.Visible = false;
                        dy.label1.Visible = false;
                        dy.label3.Text = "T :";

                        dy.label2.Text = "Negative";
                        dy.label2.ForeColor = Color.Black;

                        Set_face(@"icons\Type=Negative, Status=Active, Reverse=False.svg");
                    }
                }
                else
                {
                    dy.label4.Visible = false;
                    dy.label1.Visible = false;
                    dy.label3.Text = "T :";

                    dy.label2.Text = "Invalid Paper";
                    dy.pictureBox1.Image = Resources.error;
                }
                dy.ShowDialog();
            }else if(testMode == "抗原(Ralralio)")
            {
                // This mode builds the same layout as the previous one.
                if (igC)
                {
                    if (igG)
                    {
                        dy.label4.Visible = false;
                        dy.label1.Visible = false;
                        dy.label3.Text = "T :";

                        dy.label2.Text = "Positive";
                        dy.label2.ForeColor = ColorTranslator.FromHtml("#EA371F");

                        Set_face(@"icons\Type=Positive, Status=Working, Reverse=False.svg");
                    }
                    else
                    {
                        dy.label4.Visible = false;
                        dy.label1.Visible = false;
                        dy.label3.Text = "T :";

                        dy.label2.Text = "Negative";
                        dy.label2.ForeColor = Color.Black;

                        Set_face(@"icons\Type=Negative, Status=Active, Reverse=False.svg");
                    }
                }
                else
                {
                    dy.label4.Visible = false;
                    dy.label1.Visible = false;
                    dy.label3.Text = "T :";

                    dy.label2.Text = "Invalid Paper";
                    dy.pictureBox1.Image = Resources.error;
                }
                dy.ShowDialog();
            }
        }

        /// <summary>
        /// The path is resolved against the application's base directory. If the file is missing,
        /// the picture box image is set to null.
        /// </summary>
        private void Set_face(string svg_path)
        {
            string svgFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, svg_path);
            Image svgImage = ConvertSvgToImage(svgFile, dy.pictureBox1.Width, dy.pictureBox1.Height);
            dy.pictureBox1.Image = svgImage;
        }
        /// <summary>
        /// Returns null when the file does not exist; otherwise it returns a bitmap rendered at
        /// width × height.
        /// </summary>
        public Image ConvertSvgToImage(string svgFile, int width, int height)
        {
            Image svgImage = null;

            if (File.Exists(svgFile))
            {
                var svg = SvgDocument.Open(svgFile);

                string xmlDesc = svg.ToString();
                string attr = "viewBox=";
                // IndexOf returns -1 when viewBox is absent, which skips this block.
                int start = xmlDesc.IndexOf(attr);
                if (start > 0)
                {
                    start += attr.Length;
                    // The value ends at the quote that matches the one it opens with, so the
                    // attribute may also be the last one in its tag.
                    int len = xmlDesc.IndexOf(xmlDesc[start], start + 1);
                    // The substring starts at the opening quote and stops before the closing one,
                    // so viewBox="0 0 24 24" gives "\"0 0 24 24" before the quotes are removed. If
                    // there is no closing quote, len is -1 and Substring throws.
                    string srcVal = xmlDesc.Substring(start, len - start);
                    srcVal = srcVal.Replace("\"", string.Empty).Replace("'", string.Empty);
                    if (!string.IsNullOrEmpty(srcVal))
                    {
                        // The split is on single spaces, so commas or repeated spaces produce a
                        // count other than four, and the viewBox is then left as loaded.
                        var rangeArr = srcVal.Split(' ');
                        if (rangeArr.Length == 4)
                        {
                            float minX = 0, minY = 0, viewWidth = 0, viewHeight = 0;
                            // Invariant culture parses "." decimals whatever the system locale;
                            // any value that fails to parse becomes 0.
                            float.TryParse(rangeArr[0], NumberStyles.Float, CultureInfo.InvariantCulture, out minX);
                            float.TryParse(rangeArr[1], NumberStyles.Float, CultureInfo.InvariantCulture, out minY);
                            float.TryParse(rangeArr[2], NumberStyles.Float, CultureInfo.InvariantCulture, out viewWidth);
                            float.TryParse(rangeArr[3], NumberStyles.Float, CultureInfo.InvariantCulture, out viewHeight);

                            svg.ViewBox = new SvgViewBox(minX, minY, viewWidth, viewHeight);
                        }
                    }
                }

                // Width and height are set after the viewBox, so the viewBox content is scaled
                // into the picture box size when drawn.
                svg.Width = width;
                svg.Height = height;

                Bitmap bitmap = svg.Draw();
                // The render is copied through a PNG stream. Image.FromStream needs its stream to
                // stay open for the image's lifetime, so this stream is left open with the image.
                MemoryStream stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                // The drawn bitmap can be disposed here because the returned image is decoded from
                // the PNG bytes in the stream.
                bitmap.Dispose();
                svgImage = Image.FromStream(stream);
            }

            return svgImage;
        }
    }
}
