/*
 * Lets the user pick the interface language from TR.LanguageNames and stores the choice in
 * settings. Init fills the combo box, selects the entry whose code matches MainWindow.Lang, and
 * only then attaches the change handler. Finit detaches the handler and writes the selected code
 * back, so Init must run before Finit.
 */
using Calretec;
using Calretec.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using uCoreServices;
using uStorage;

namespace uPhoto.Settings
{
    public partial class ucSettings_Lang : ucSettings_Base
    {
        internal ucSettings_Lang()
        {
            this.InitializeComponent();

            // The delegate is kept in a field so Finit can remove the same instance that Init
            // added.
            _cbo_languages_changed = new EventHandler(this._cbo_languages_changed_Handler);
        }

        private EventHandler _cbo_languages_changed;

        public override void Translate()
        {
            _lbl_text.Text = TR.Settings.Select_Calretec_Language;
            _lbl_lang_title.Text = TR.Settings.Languages;
            _lbl_restart.Text = TR.Settings.Restart_Calretec_to_changes;
        }

        public override void Init(ProjectSettings settings, ProjectSettings settings2, ApplicationModel model)
        {
            this.moSettings = settings;
            this.moSettings2 = settings2;

            _cbo_langs.Items.Clear();
            _cbo_langs.Items.AddRange(
                TR.LanguageNames
                .Select(t => new LangItem { code = t.Key, name = t.Value }).ToArray());

            // Runs before the handler is attached, so selecting the stored language here does not
            // show the restart notice.
            _cbo_langs.Items.ForEach(this._cbo_languages_Add);

            _cbo_langs.SelectedIndexChanged += this._cbo_languages_changed;
        }

        public override void Finit()
        {
            _cbo_langs.SelectedIndexChanged -= this._cbo_languages_changed;

            if (_cbo_langs.SelectedItem != null)
                moSettings.MainWindow.Lang = (_cbo_langs.SelectedItem as LangItem).code;
        }

        private void _cbo_languages_changed_Handler(object sender, EventArgs e)
        {
            // Once shown, the restart notice stays visible even if the user picks the stored
            // language again.
            if ((_cbo_langs.SelectedItem as LangItem).code != moSettings.MainWindow.Lang)
            {
                _img_lang_restart.Visible = true;
                _lbl_restart.Visible = true;
            }
        }

        private void _cbo_languages_Add(object item)
        {
            if ((item as LangItem).code == moSettings.MainWindow.Lang)
                _cbo_langs.SelectedItem = item;
        }
    }
}
