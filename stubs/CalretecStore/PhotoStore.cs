// Stand-in for the store plug-in (ImageLab2.PhotoStore in calretec_store.dll), which ucStoreView
// loads by reflection. It talks to no server and sells nothing: its main view is an empty panel.
using System;
using System.Windows.Forms;

namespace ImageLab2
{
    public class PhotoStore
    {
        private readonly Panel mainView = new Panel();

        public event EventHandler ShowSettingsPanel;

        public event EventHandler ExitApp;

        public void Initialize()
        {
        }

        public void SetProxy(object proxy, string version)
        {
        }

        public Control GetMainView()
        {
            return mainView;
        }

        public void Open()
        {
        }
    }
}
