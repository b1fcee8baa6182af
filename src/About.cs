/*
 * A fixed dialog whose label takes the main window's title text on load; OK closes it.
 */
using System;
using System.Windows.Forms;

namespace Reticle
{
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
        }

        private void About_Load(object sender, EventArgs e)
        {
            lblTitle.Text = Program.Window.Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
