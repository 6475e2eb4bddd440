// WARNING, THIS FILE IS GENERATED, DO NOT EDIT
namespace uPhoto.Settings {
  public partial class frmSettings {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel panel1;
    private uPhoto.Controls.WButton dtnAppearance;
    private uPhoto.Controls.WButton dtnGeneral;
    private System.Windows.Forms.Panel pnlDelimiter;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Panel pnlMain;
    private uPhoto.Controls.WButton dtnAdvanced;
    private uPhoto.Controls.WButton dtnRAW;
    private uPhoto.Controls.WButton dtnAccounts;
    private uPhoto.Controls.WButton dtnLanguage;
    private uPhoto.Controls.WButton dtnApps;
    private uPhoto.Controls.WButton dtnInfo;
    private uPhoto.Controls.WButton dtnThumb;
  }
}
