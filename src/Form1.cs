using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarroZa
{
    public partial class Form1 : Form
    {
        Paper_Test paper = new Paper_Test();

        public Form1()
        {
            InitializeComponent();
            comboBox1.SelectedIndex = 0;
            openFileDialog1.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                richTextBox1.Text = paper.ReadConfig((byte)numericUpDown1.Value, openFileDialog1.FileName);
                numericUpDown2.Value = paper.Paper_Brightness;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                paper.Paper_Brightness = (int)numericUpDown2.Value;
                richTextBox1.Rtf = paper.ModifyConfig(0, saveFileDialog1.FileName).Rtf;
                paper.export(saveFileDialog1.FileName);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (openFileDialog2.ShowDialog() == DialogResult.OK)
            {
                Dictionary<string, List<double>> result = Covid.newDataprocess(new Bitmap(openFileDialog2.FileName));
                // A zero position is newDataprocess's failure value: the first line found is the
                // control line, the second IgG (T in the antigen modes), the third IgM.
                int n = 0;
                richTextBox1.Clear();
                for (int i = 0; i < result["position"].Count; i++)
                {
                    richTextBox1.AppendText("position = " + result["position"][i].ToString() + ", intensity = " + result["intensity"][i].ToString() + "\r\n");
                    if (result["position"][i] != 0)
                    {
                        n++;
                    }
                }
                new DIYMessageBox().ChangeLabel_and_Show(n >= 1, n >= 2, n >= 3, comboBox1.Text);
            }
        }
    }
}
