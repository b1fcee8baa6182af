/*
 * Edits the cdkey and expansion entries of one profile. Load lists the keys from
 * Profile.GetProfiles("file") and selects the first, and each selection refills both boxes from
 * that profile's dictionary. Save reads the profile again, overwrites only those two entries and
 * passes the whole dictionary back to Profile.SaveProfile.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Reticle
{
    public partial class CDKeyAdd : Form
    {
        public CDKeyAdd()
        {
            InitializeComponent();
        }

        private void CDKeyAdd_Load(object sender, EventArgs e)
        {
            foreach (var profile in Profile.GetProfiles("file"))
            {
                cmbProfile.Items.Add(profile.Key);
            }
            if (cmbProfile.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which fills the boxes; with no
                // profiles nothing is selected and they stay empty.
                cmbProfile.SelectedIndex = 0;
            }
        }

        private void cmbProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            Dictionary<string, string> profile = Profile.GetSingleProfile(cmbProfile.SelectedItem.ToString());
            txtCDKey.Text = profile["cdkey"];
            txtExpansion.Text = profile["expansion"];
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (cmbProfile.SelectedItem != null)
            {
                Dictionary<string, string> profile = Profile.GetSingleProfile(cmbProfile.SelectedItem.ToString());
                profile["cdkey"] = txtCDKey.Text;
                profile["expansion"] = txtExpansion.Text;
                Profile.SaveProfile(cmbProfile.SelectedItem.ToString(), profile);
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
