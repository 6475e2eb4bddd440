/*
 * Form of numbered buttons and text boxes whose constructor builds two RestSharp clients, one for
 * the site base address and one for the API base address. ServerFormFilters holds a shared
 * instance and static delegate slots for filtering reflected methods and face metadata.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using GraphicProcessor;
using RestSharp;
using uCoreServices;
using uCoreServices.Logger;
using uCoreServices.Server;
using uPhoto;
using uStorage.Data;

internal sealed partial class ServerConnectionForm : Form
{
  private RestClient siteClient;
  private RestClient apiClient;
  private IContainer components;
  private Button button1;
  private Button button2;
  private TextBox textBox1;
  private Button button3;
  private Button button4;
  private Button button5;
  private Button button6;
  private Button button7;
  private Button button8;
  private Button button9;
  private TextBox textBox2;
  private Button button10;
  private Button button11;
  private GroupedButton groupedButton1;
  private Button button12;

  public ServerConnectionForm()
  {
    this.InitializeComponent();
    // The clients are created after InitializeComponent and live as long as the form, and each
    // request resolves against the base address fixed here.
    this.siteClient = new RestClient("http://calretec.com");
    this.apiClient = new RestClient("http://api.calretec.com");
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  [Serializable]
  private sealed class ServerFormFilters
  {
    public static readonly ServerConnectionForm.ServerFormFilters Instance = new ServerConnectionForm.ServerFormFilters();
    public static Func<System.Reflection.MethodInfo, bool> methodFilter;
    public static Func<MetaData_Face, bool> faceFilter;
  }
}
