using System;
using System.Windows.Forms;

namespace GarroZa
{
    public partial class DiyMessage : Form
    {
        public string testMode;

        public DiyMessage()
        {
            InitializeComponent();
        }

        private void DiyMessage_Load(object sender, EventArgs e)
        {
            this.Text = testMode;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
