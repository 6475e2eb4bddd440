/*
 * Edits the RAW display options and shows whether the RAW and HEIC extensions are installed. Init
 * copies ImageProcessing.RAWFullDecode and the Hint02 flag from settings into the controls and
 * reports the model's extension flags. Finit writes the radio and checkbox states back to the same
 * settings object. Each of the two link labels opens, through the platform shell, whatever its
 * displayed text holds.
 */
using System.Windows;
using uCoreServices;
using uStorage;
using Calretec;
using Calretec.Models;

namespace uPhoto.Settings
{
    public partial class ucSettings_RAW : ucSettings_Base
    {
        internal ucSettings_RAW()
        {
            this.InitializeComponent();
        }

        public override void Translate()
        {
            _lbl_raw_title.Text = TR.Settings.When_displaying_a_RAW;
            _rad_use_emb_preview.Text = TR.Settings.Use_embedded_preview_if;
            _rad_use_decoder.Text = TR.Settings.Do_full_decode;
            _chk_dont_ask.Text = TR.Settings.Dont_ask_on_program_start;
        }

        public override void Init(ProjectSettings settings, ProjectSettings settings2, ApplicationModel model)
        {
            this.moSettings = settings;
            this.moSettings2 = settings2;

            // Both radios come from one flag, so exactly one starts checked: RAWFullDecode true
            // checks the decoder option, and false checks the embedded-preview option.
            _rad_use_emb_preview.Checked = false == settings.ImageProcessing.RAWFullDecode;
            _rad_use_decoder.Checked = settings.ImageProcessing.RAWFullDecode;
            _chk_dont_ask.Checked = settings.Hints.Hint02_DontAskForRAWExtensionsOnStart;

            // An installed extension gets a check mark and green text; otherwise the not-installed
            // message keeps the label's existing colour.
            if (model.RAWExtensionInstalled)
            {
                _lbl_raw_ext_downl.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                _lbl_raw_ext_downl.Text = "✓ " + TR.Settings.Installed;
                _lbl_raw_ext_downl.ForeColor = System.Drawing.Color.SeaGreen;
            }
            else
            {
                _lbl_raw_ext_downl.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                _lbl_raw_ext_downl.Text = TR.Settings.Extension_not_installed;
            }

            if (model.HEICExtensionInstalled)
            {
                _lbl_heic_ext_downl.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                _lbl_heic_ext_downl.Text = "✓ " + TR.Settings.Installed;
                _lbl_heic_ext_downl.ForeColor = System.Drawing.Color.SeaGreen;
            }
            else
            {
                _lbl_heic_ext_downl.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                _lbl_heic_ext_downl.Text = TR.Settings.Extension_not_installed;
            }
        }

        public override void Finit()
        {
            // Only the decoder radio is read, so choosing embedded preview is stored as
            // RAWFullDecode false.
            moSettings.ImageProcessing.RAWFullDecode = _rad_use_decoder.Checked;
            moSettings.Hints.Hint02_DontAskForRAWExtensionsOnStart = _chk_dont_ask.Checked;
        }

        private void _lnkraw_extensions_ms_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The label's text is passed as-is to StartShell, so that text is the target that
            // opens.
            Calretec.Platform.Process.StartShell(_lnkraw_extensions_ms.Text);
        }

        private void _lnk_heic_extensions_ms_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Calretec.Platform.Process.StartShell(_lnk_heic_extensions_ms.Text);
        }
    }
}
