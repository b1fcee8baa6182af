/*
 * A settings dialog for options shared by every profile: chat-event animation, URL linking, image
 * and video embedding, and four verbyte values. On Load it fills the chat-event list first and
 * then reads each value through Program.Window.checkSetting into the controls. Save maps the
 * controls back to stored strings, writes them into files\config.xml under StartupPath, calls
 * Program.Window.RefreshSettings and closes. Cancel closes without writing anything.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Reticle
{
    public partial class GlobalSettings : Form
    {
        public GlobalSettings()
        {
            // InitializeComponent also hooks up the Load, Save and Cancel handlers, so none of
            // them fire unless it runs first.
            InitializeComponent();
        }

        private void GlobalSettings_Load(object sender, EventArgs e)
        {
            // This order matters: the combo box is a DropDownList, so setting its Text in
            // loadSettings only selects an entry that already exists in Items.
            loadChatEvents();
            loadSettings();
        }

        private void loadChatEvents()
        {
            // The combo box is Sorted, so these entries are shown alphabetically whatever order
            // they are added in. Each label must match a case in loadSettings and in
            // convertChatEvent.
            cmbChatEvent.Items.Add("Normal");
            cmbChatEvent.Items.Add("Slide Down");
            cmbChatEvent.Items.Add("Bounce");
            cmbChatEvent.Items.Add("Clip (Vertical)");
            cmbChatEvent.Items.Add("Clip (Horizontal)");
            cmbChatEvent.Items.Add("Drop (Up)");
            cmbChatEvent.Items.Add("Drop (Down)");
            cmbChatEvent.Items.Add("Drop (Left)");
            cmbChatEvent.Items.Add("Drop (Right)");
            cmbChatEvent.Items.Add("Fade");
            cmbChatEvent.Items.Add("Puff");
            cmbChatEvent.Items.Add("Pulsate");
            cmbChatEvent.Items.Add("Shake");
        }

        private void loadSettings()
        {
            // This maps a stored value to its display label; convertChatEvent does the reverse. A
            // value with no case, such as an empty one, leaves nothing selected, and saving then
            // writes "addChat" through the default case.
            switch (Program.Window.checkSetting("chatevent"))
            {
                case "addChat":
                    cmbChatEvent.Text = "Normal";
                    break;
                case "addChatSlide":
                    cmbChatEvent.Text = "Slide Down";
                    break;
                case "addChatBounce":
                    cmbChatEvent.Text = "Bounce";
                    break;
                case "addChatClipV":
                    cmbChatEvent.Text = "Clip (Vertical)";
                    break;
                case "addChatClipH":
                    cmbChatEvent.Text = "Clip (Horizontal)";
                    break;
                case "addChatDropU":
                    cmbChatEvent.Text = "Drop (Up)";
                    break;
                case "addChatDropD":
                    cmbChatEvent.Text = "Drop (Down)";
                    break;
                case "addChatDropL":
                    cmbChatEvent.Text = "Drop (Left)";
                    break;
                case "addChatDropR":
                    cmbChatEvent.Text = "Drop (Right)";
                    break;
                case "addChatFade":
                    cmbChatEvent.Text = "Fade";
                    break;
                case "addChatPuff":
                    cmbChatEvent.Text = "Puff";
                    break;
                case "addChatPulsate":
                    cmbChatEvent.Text = "Pulsate";
                    break;
                case "addChatShake":
                    cmbChatEvent.Text = "Shake";
                    break;
            }

            // Only the exact string "1" counts as on; "0", an empty value or anything else leaves
            // the box unchecked.
            if (Program.Window.checkSetting("urllinks") == "1")
            {
                chkConvertURL.Checked = true;
            }
            else
            {
                chkConvertURL.Checked = false;
            }

            // imagebot is tested first, so if both flags are "1", "Embed when Clicked" wins. Any
            // other combination, including unexpected values, ends on "Do Not Embed".
            if (Program.Window.checkSetting("imagebot") == "1")
            {
                radImageEmbedClicked.Checked = true;
            }
            else if (Program.Window.checkSetting("imageembed") == "1")
            {
                radImageEmbedInstant.Checked = true;
            }
            else if (Program.Window.checkSetting("imagebot") == "0" && Program.Window.checkSetting("imageembed") == "0")
            {
                radImageEmbedNone.Checked = true;
            }
            else
            {
                radImageEmbedNone.Checked = true;
            }

            // This uses the same priority as the image flags: youtubebot "1" beats youtubeembed
            // "1", and everything else selects "Do Not Embed".
            if (Program.Window.checkSetting("youtubebot") == "1")
            {
                radVideoEmbedClicked.Checked = true;
            }
            else if (Program.Window.checkSetting("youtubeembed") == "1")
            {
                radVideoEmbedInstant.Checked = true;
            }
            else if (Program.Window.checkSetting("youtubebot") == "0" && Program.Window.checkSetting("youtubeembed") == "0")
            {
                radVideoEmbedNone.Checked = true;
            }
            else
            {
                radVideoEmbedNone.Checked = true;
            }

            // btnSave writes elements named star, w2bn, d2dv and war3 under Verbytes; Manager.LoadSettings
            // reads them back under these keys, with a "-verbyte" suffix.
            txtVerbyteSTAR.Text = Program.Window.checkSetting("star-verbyte");
            txtVerbyteW2BN.Text = Program.Window.checkSetting("w2bn-verbyte");
            txtVerbyteD2DV.Text = Program.Window.checkSetting("d2dv-verbyte");
            txtVerbyteWAR3.Text = Program.Window.checkSetting("war3-verbyte");
        }

        /// <summary>
        /// The inverse of the switch in loadSettings. For example, "Drop (Left)" gives
        /// "addChatDropL". Unknown or empty text falls back to "addChat".
        /// </summary>
        private string convertChatEvent(string chatevent)
        {
            switch (chatevent)
            {
                case "Normal":
                    return "addChat";
                case "Slide Down":
                    return "addChatSlide";
                case "Bounce":
                    return "addChatBounce";
                case "Clip (Vertical)":
                    return "addChatClipV";
                case "Clip (Horizontal)":
                    return "addChatClipH";
                case "Drop (Up)":
                    return "addChatDropU";
                case "Drop (Down)":
                    return "addChatDropD";
                case "Drop (Left)":
                    return "addChatDropL";
                case "Drop (Right)":
                    return "addChatDropR";
                case "Fade":
                    return "addChatFade";
                case "Puff":
                    return "addChatPuff";
                case "Pulsate":
                    return "addChatPulsate";
                case "Shake":
                    return "addChatShake";
                default:
                    return "addChat";
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // This reads the whole file, edits it in memory and saves it back, so elements the
            // form doesn't touch are kept. Every Settings element found anywhere in the document
            // gets the same values.
            XDocument xdoc = XDocument.Load(Application.StartupPath + "\\files\\config.xml");
            foreach (XElement xread in xdoc.Descendants("Settings"))
            {
                xread.Element("chatevent").Value = convertChatEvent(cmbChatEvent.Text);

                if (chkConvertURL.Checked)
                {
                    xread.Element("urllinks").Value = "1";
                }
                else
                {
                    xread.Element("urllinks").Value = "0";
                }

                // Three separate ifs run in turn, and later ones can overwrite earlier ones. With
                // Instant checked, the first else writes imagebot 0, the second block writes
                // imageembed 1 and imagebot 0, and the third is skipped, leaving 0/1. With Clicked
                // checked the result is 1/0. At most one flag is ever "1", which matches the
                // priority used on load.
                if (radImageEmbedClicked.Checked)
                {
                    xread.Element("imagebot").Value = "1";
                    xread.Element("imageembed").Value = "0";
                }
                else
                {
                    xread.Element("imagebot").Value = "0";
                }

                if (radImageEmbedInstant.Checked)
                {
                    xread.Element("imageembed").Value = "1";
                    xread.Element("imagebot").Value = "0";
                }
                else
                {
                    xread.Element("imageembed").Value = "0";
                }

                if (radImageEmbedNone.Checked)
                {
                    xread.Element("imagebot").Value = "0";
                    xread.Element("imageembed").Value = "0";
                }

                // The video flags follow the same three-step sequence as the images. Clicked gives
                // youtubebot 1 / youtubeembed 0, Instant gives 0/1, and None gives 0/0.
                if (radVideoEmbedClicked.Checked)
                {
                    xread.Element("youtubebot").Value = "1";
                    xread.Element("youtubeembed").Value = "0";
                }
                else
                {
                    xread.Element("youtubebot").Value = "0";
                }

                if (radVideoEmbedInstant.Checked)
                {
                    xread.Element("youtubeembed").Value = "1";
                    xread.Element("youtubebot").Value = "0";
                }
                else
                {
                    xread.Element("youtubeembed").Value = "0";
                }

                if (radVideoEmbedNone.Checked)
                {
                    xread.Element("youtubebot").Value = "0";
                    xread.Element("youtubeembed").Value = "0";
                }
            }

            // Verbyte text is written exactly as typed, with no checks; an empty box writes an
            // empty element.
            foreach (XElement xread in xdoc.Descendants("Verbytes"))
            {
                xread.Element("star").Value = txtVerbyteSTAR.Text;
                xread.Element("w2bn").Value = txtVerbyteW2BN.Text;
                xread.Element("d2dv").Value = txtVerbyteD2DV.Text;
                xread.Element("war3").Value = txtVerbyteWAR3.Text;
            }
            // The file is saved before RefreshSettings is called and before the form closes.
            xdoc.Save(Application.StartupPath + "\\files\\config.xml");
            Program.Window.RefreshSettings();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing here skips the file write, so any edits made in the dialog are discarded.
            this.Close();
        }
    }
}
