/*
 * A Windows Forms dialog that edits the bot's stored profiles through the static Profile class. On
 * load it fills the fixed product codes and lists the profile names. Choosing a name copies that
 * profile's fields into the controls, and Save writes them back as a dictionary under the selected
 * name. Save, Add and Remove each end in refresh, which rebuilds the main window's bot profile
 * menu and then relists, reselecting a given name or else the first entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Reticle
{
    public partial class Setup : Form
    {
        public Setup()
        {
            InitializeComponent();
        }

        private void Setup_Load(object sender, EventArgs e)
        {
            cmbProduct.Items.AddRange(new object[] { "STAR", "SEXP", "W2BN", "WAR3", "W3XP", "D2DV", "D2XP" });
            // Null means no preferred name, so the first profile, if there is one, is selected.
            loadProfiles(null);
        }

        /// <summary>
        /// Lists the profiles and selects the one named, or the first.
        /// </summary>
        private void loadProfiles(string select)
        {
            lstProfiles.Items.Clear();
            // Only each entry's Key is listed. That same text is later handed back to Profile when
            // the entry is read, saved or removed.
            foreach (var profile in Profile.GetProfiles("file"))
            {
                lstProfiles.Items.Add(profile.Key);
            }
            if (select != null && lstProfiles.Items.Contains(select))
            {
                lstProfiles.SelectedItem = select;
            }
            else if (lstProfiles.Items.Count > 0)
            {
                lstProfiles.SelectedIndex = 0;
            }
        }

        private void lstProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection, as after the list is cleared or when it is empty, leaves the
            // fields as they are.
            if (lstProfiles.SelectedItem == null)
            {
                return;
            }
            // Every key below is read with the Dictionary indexer, so a profile missing any of
            // them throws KeyNotFoundException.
            Dictionary<string, string> profile = Profile.GetSingleProfile(lstProfiles.SelectedItem.ToString());
            txtID.Text = profile["id"];
            txtUsername.Text = profile["username"];
            txtPassword.Text = profile["password"];
            txtCDKey.Text = profile["cdkey"];
            txtExpansion.Text = profile["expansion"];
            cmbProduct.SelectedItem = profile["product"];
            txtServer.Text = profile["server"];
            txtHomeChannel.Text = profile["homechannel"];
            // The flag is stored as "1" or "0"; any other stored value shows as unchecked.
            chkLoad.Checked = profile["load"] == "1";
            txtOrder.Text = profile["order"];
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (lstProfiles.SelectedItem == null)
            {
                return;
            }
            Dictionary<string, string> profile = new Dictionary<string, string>();
            profile.Add("id", txtID.Text);
            profile.Add("username", txtUsername.Text);
            profile.Add("password", txtPassword.Text);
            profile.Add("cdkey", txtCDKey.Text);
            profile.Add("expansion", txtExpansion.Text);
            // Convert.ToString turns a null combo selection into an empty string rather than
            // failing.
            profile.Add("product", Convert.ToString(cmbProduct.SelectedItem));
            profile.Add("server", txtServer.Text);
            profile.Add("homechannel", txtHomeChannel.Text);
            profile.Add("load", chkLoad.Checked ? "1" : "0");
            profile.Add("order", txtOrder.Text);
            Profile.SaveProfile(lstProfiles.SelectedItem.ToString(), profile);
            // Relisting reselects by the ID just saved. If the ID field was changed, the selection
            // follows the new value when a profile of that name exists, and otherwise falls back
            // to the first profile.
            refresh(txtID.Text);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Profile.AddProfile();
            refresh("New Profile");
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstProfiles.SelectedItem == null)
            {
                return;
            }
            Profile.RemoveProfile(lstProfiles.SelectedItem.ToString());
            refresh(null);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // Bot > Load/Unload Profiles lists the profiles too.
        private void refresh(string select)
        {
            Program.Window.populateMenuProfiles("bot");
            loadProfiles(select);
        }
    }
}
