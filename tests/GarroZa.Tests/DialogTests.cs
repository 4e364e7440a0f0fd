using System.Drawing;
using System.Windows.Forms;
using GarroZa.Properties;
using Xunit;

namespace GarroZa.Tests
{
    public class DialogTests
    {
        // Shows the result dialog; a timer reads the open DiyMessage and closes it. Null when no
        // dialog was shown.
        static DiyMessage Show(bool igC, bool igG, bool igM, string testMode, out string[] text, out Image face)
        {
            DiyMessage seen = null;
            string[] labels = null;
            Image picture = null;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is DiyMessage dy)
                    {
                        seen = dy;
                        labels = new[] { dy.Text, dy.label1.Visible ? dy.label1.Text : null, dy.label2.Text, dy.label3.Text, dy.label4.Visible ? dy.label4.Text : null };
                        // Drawing the face needs its stream still open (on .NET Framework).
                        picture = dy.pictureBox1.Image == null ? null : new Bitmap(dy.pictureBox1.Image);
                        dy.Close();
                        return;
                    }
                }
            };
            timer.Start();
            new DIYMessageBox().ChangeLabel_and_Show(igC, igG, igM, testMode);
            timer.Dispose();
            text = labels;
            face = picture;
            return seen;
        }

        [Fact]
        public void Antibody_IgGOnly()
        {
            string[] text;
            Image face;
            DiyMessage dy = Show(true, true, false, "抗體", out text, out face);

            Assert.Equal(new[] { "抗體", "Negative", "Positive", "IgG :", "IgM :" }, text);
            Assert.Equal(ColorTranslator.FromHtml("#EA371F"), dy.label2.ForeColor);
            Assert.Equal(dy.pictureBox1.Size, face.Size);
        }

        [Fact]
        public void Antibody_NoControlLineIsInvalid()
        {
            string[] text;
            Image face;
            Show(false, true, true, "抗體", out text, out face);

            Assert.Equal(new[] { "抗體", "Invalid Paper", "Invalid Paper", "IgG :", "IgM :" }, text);
            Assert.Equal(Resources.error.Size, face.Size);
        }

        [Fact]
        public void Antigen_ShowsOnlyTheTLine()
        {
            string[] text;
            Image face;
            DiyMessage dy = Show(true, false, false, "抗原(Ralralio)", out text, out face);

            Assert.Equal(new[] { "抗原(Ralralio)", null, "Negative", "T :", null }, text);
            Assert.Equal(Color.Black, dy.label2.ForeColor);
            Assert.NotNull(face);
        }

        [Fact]
        public void UnknownMode_ShowsNoDialog()
        {
            string[] text;
            Image face;
            Assert.Null(Show(true, true, true, "IgX", out text, out face));
        }

        [Fact]
        public void MainWindow_ContentInsideYellowBorder()
        {
            using (Form1 form = new Form1())
            {
                Border_Panel panel = Assert.IsType<Border_Panel>(Assert.Single(form.Controls));
                Assert.Equal(DockStyle.Fill, panel.Dock);
                Assert.Equal(7, panel.Controls.Count);

                Bitmap shot = new Bitmap(panel.Width, panel.Height);
                panel.DrawToBitmap(shot, new Rectangle(0, 0, panel.Width, panel.Height));
                Assert.Equal(Color.Yellow.ToArgb(), shot.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), shot.GetPixel(panel.Width - 1, panel.Height - 1).ToArgb());
                Assert.Equal(panel.BackColor.ToArgb(), shot.GetPixel(5, 5).ToArgb());
            }
        }
    }
}
