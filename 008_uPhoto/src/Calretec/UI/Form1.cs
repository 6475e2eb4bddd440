/*
 * A WinForms form whose buttons each run one separate action: reading the list of extra image
 * decoders, decoding the first frame of a chosen image into a raw pixel buffer, exporting the
 * static string members of the nested types of uPhoto.TR to text, XML and an XLS workbook,
 * releasing resources, listing face clusters and their files in textBox1, queuing caption and
 * description writes for every picture file, and starting geocoding. Handlers share only textBox1
 * and the DBInstance executor. InitializeComponent creates the controls and connects every Click
 * handler, so it must run before any button can act.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using GraphicProcessor;
using GraphicProcessor.Commands;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using RestSharp;
using uCoreServices;
using uStorage.Data;
using static uStorage.DB;

namespace Calretec.UI
{
	public class Form1 : System.Windows.Forms.Form
	{
		private RestClient fcm;
		private RestClient fcn;

		public Form1()
		{
			// Runs first so that the controls exist before the REST clients are built. Both
			// clients get identical ev.s arguments.
			this.InitializeComponent();
			this.fcm = new RestClient(ev.s("kurproaaS9WbJ59Mi0tgd6GfYRrtLrYZFjAUWaoo8XjRERTSTIiU02SRatJR1WegDpy+13NaMhhyrdZpeY/RJ_cCb3/1U1z02BqopGUFltRpgs5C1QAzXubVOe97ZhD/6z8uE0HR4yujATx_orUHfgMWM5SaysFKY/qh59ZH6Qh1PEewcFN/a4ekgLbSRietcFqQZ8KckAq7AQzKtafzNsnOk+XIE5UnvXDOYhMHSBHPY3vReo_Navf_Pv47V4s8AHofu", "3resVUh6Ni0zDMDGe54sSvNVqXb+2+9sBtol9Wpftp4UAB63DjYZpvMy12z5vCVcSfDa178GpWfrLKGrjIMXp32sbFWIx/G/bQok9DeVV01KPYiX3aBCIb9d1mOIGBNkTlZHcv9Zk9xqqL2ZYk0DA0qObO3Nt92B7ESZO6UF4FgZfGQzjkrISMoECnes4rwOsyANdBLaayda2hMYzxoD7QG8rcZZr0lyj5DOnmO3PCAhFAE95XkNXRFq/SpgOL2n"));
			this.fcn = new RestClient(ev.s("kurproaaS9WbJ59Mi0tgd6GfYRrtLrYZFjAUWaoo8XjRERTSTIiU02SRatJR1WegDpy+13NaMhhyrdZpeY/RJ_cCb3/1U1z02BqopGUFltRpgs5C1QAzXubVOe97ZhD/6z8uE0HR4yujATx_orUHfgMWM5SaysFKY/qh59ZH6Qh1PEewcFN/a4ekgLbSRietcFqQZ8KckAq7AQzKtafzNsnOk+XIE5UnvXDOYhMHSBHPY3vReo_Navf_Pv47V4s8AHofu", "3resVUh6Ni0zDMDGe54sSvNVqXb+2+9sBtol9Wpftp4UAB63DjYZpvMy12z5vCVcSfDa178GpWfrLKGrjIMXp32sbFWIx/G/bQok9DeVV01KPYiX3aBCIb9d1mOIGBNkTlZHcv9Zk9xqqL2ZYk0DA0qObO3Nt92B7ESZO6UF4FgZfGQzjkrISMoECnes4rwOsyANdBLaayda2hMYzxoD7QG8rcZZr0lyj5DOnmO3PCAhFAE95XkNXRFq/SpgOL2n"));
		}

		private void button1_Click(object e, System.EventArgs k)
		{
			// The decoder list is built into a local variable and nothing else reads it.
			var decoders = System.Linq.Enumerable.ToList<uPhoto.BitmapImageCheck.DecoderInfo>(new uPhoto.BitmapImageCheck().GetAdditionalDecoders());
		}

		private void button2_Click(object e, System.EventArgs k)
		{
			var fileName = string.Empty;
			var dialog = new System.Windows.Forms.OpenFileDialog();
			// If the dialog is cancelled, the handler returns before any file is opened.
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				fileName = dialog.FileName;
			}
			else
			{
				return;
			}
			var stream = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
			// With BitmapCacheOption.None the frame reads its pixels from the open stream on
			// demand, so the stream stays open until CopyPixels has finished.
			var frame = BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.None).Frames[0];
			frame.Freeze();
			// Bytes per row is width times bits per pixel, rounded up to whole bytes. For example,
			// 1000 px at 32 bpp gives 1000 * 4 = 4000.
			var stride = (frame.PixelWidth * frame.Format.BitsPerPixel + 7) / 8;
			// The buffer holds the whole image. For example, a stride of 4000 and a height of 750
			// give 3,000,000 bytes.
			var pixels = new byte[stride * frame.PixelHeight];
			frame.CopyPixels(pixels, stride, 0);
			stream.Close();
			var Caption = System.Guid.NewGuid().ToString();
		}

		private void button3_Click(object e, System.EventArgs k)
		{
		}

		private void button4_Click(object e, System.EventArgs k)
		{
			// One pass over uPhoto.TR fills four outputs at once: name=value text lines, a
			// values-only list, an XML tree and an XLS sheet.
			var xml = new System.Xml.XmlDocument();
			var wb = new HSSFWorkbook();
			var dsi = PropertySetFactory.CreateDocumentSummaryInformation();
			dsi.Company = ev.s("kurproaaS9WbJ59Mi0tgd6GfYRrtLrYZFjAUWaoo8XjQ=");
			wb.DocumentSummaryInformation = dsi;
			var si = PropertySetFactory.CreateSummaryInformation();
			si.Subject = ev.s("kurproaaS9WbJ59Mi0tgd6GfYRrtLrYZFjAUWao4=");
			wb.SummaryInformation = si;
			var sheet = wb.CreateSheet(ev.s("kurproaaS9WbJ59Mi0tgd6GfYRrtLrYZFjA="));
			var lines = new System.Collections.Generic.List<string>();
			var values = new System.Collections.Generic.List<string>();
			xml.LoadXml(ev.s("kurproaaS9WbJ59Mi0tgdw=="));
			var trType = typeof(uPhoto.TR);
			// Incremented before each CreateRow, so the first value goes to row 1 and row 0 stays
			// empty.
			var rowIndex = 0;
			foreach (var nestedType in trType.GetNestedTypes())
			{
				var typeElement = xml.CreateElement(nestedType.Name);
				xml.DocumentElement.AppendChild(typeElement);
				// Only static methods returning string are exported. Invoke with null target and no
				// arguments requires them to be static and parameterless.
				foreach (var method in nestedType.GetMethods().Where(m => m.IsStatic && m.ReturnType == typeof(string)))
				{
					var result = method.Invoke(null, null);
					// Substring(4) drops the first four characters of the method name, so a getter
					// named get_Title is listed as Title. A name shorter than four characters
					// throws ArgumentOutOfRangeException. The XML and sheet entries keep the full
					// name.
					lines.Add(nestedType.Name + ev.s("kurproaaS9WbJ59Mg==") + method.Name.Substring(4, method.Name.Length - 4) + ev.s("kurproaasw==") + result);
					var valueElement = xml.CreateElement(nestedType.Name + ev.s("kurproaaS9WbJ59Mg==") + method.Name);
					// Unlike the concatenation above, ToString throws if the method returned null.
					valueElement.InnerText = result.ToString();
					typeElement.AppendChild(valueElement);
					values.Add(result.ToString());
					rowIndex++;
					var row = sheet.CreateRow(rowIndex);
					var nameCell = row.CreateCell(0);
					nameCell.SetCellValue(nestedType.Name + ev.s("kurproaaS9WbJ59Mg==") + method.Name);
					var valueCell = row.CreateCell(1);
					valueCell.SetCellValue(result.ToString());
				}
				// Adds an empty line after each nested type's group in the text output.
				lines.Add(string.Empty);
			}
			System.IO.File.WriteAllLines(ev.s("kurproaaS9WbJ59Mi0tgdicPZdk"), lines.ToArray());
			System.IO.File.WriteAllLines(ev.s("kurproaaS9WbJ59Mi0tgd7ocL/0pGju"), values.ToArray());
			xml.Save(ev.s("kurproaaS9WbJ59Mi0tgd+YZvsg4KaMag=="));
			{
				// FileMode.Create overwrites any existing workbook file.
				var stream = new System.IO.FileStream(ev.s("kurproaaS9WbJ59Mi0tgdqYJ+0w26s="), FileMode.Create);
				wb.Write(stream);
				stream.Close();
			}
		}

		private void button5_Click(object e, System.EventArgs k)
		{
			uCoreServices.MemoryManager.MManager.ReleaseResources();
		}

		private void button6_Click(object e, System.EventArgs k)
		{
			// After the cluster loop, this holds the last cluster returned. If there are no
			// clusters, it is still this new Person.
			var person = new Person();
			this.textBox1.Clear();
			foreach (var cluster in DBInstance.Executor.Faces_GetClusters(false, false))
			{
				person = cluster;
				foreach (var file in DBInstance.Executor.Faces_Cluster_GetFiles(person).Values)
				{
					var line =
						$"{file.ObjID}{ev.s("kurproas")}{file.FullFilePath}{ev.s("kurproaa")}";
					foreach (var face in file.MetaDataArray.Faces)
					{
						line += $"{face.FaceObjectId}{ev.s("kurproaasyq==")}";
					}

					this.textBox1.Text += line + System.Environment.NewLine;
				}
			}

			// Lists every file with a face whose FaceObjectId matches the last cluster's ObjID.
			foreach (var picture in DBInstance.Executor.GetAllFiles()
			         .Where(p => p.MetaDataArray.Faces.Any(f => f.FaceObjectId == person.ObjID)))
			{
				var text = $"{ev.s("kurproaaS9WbJ59Mi0tgdm9cLdA")}{picture.ObjID}{ev.s("kurproas")}{picture.FullFilePath}{ev.s("kurproaa")}";
				foreach (var face in picture.MetaDataArray.Faces)
				{
					text += $"{face.FaceObjectId}{ev.s("kurproaasyq==")}";
				}
				this.textBox1.Text += text + System.Environment.NewLine;

			}
		}

		private void button7_Click(object e, System.EventArgs k)
		{
			var count = 0;
			PictureFile picture;
			foreach (var item in DBInstance.Executor.GetPictureFiles())
			{
				picture = item;
				// Changes each record's metadata in memory. The two queued commands below carry
				// that same metadata object to be written to the file.
				picture.MetaDataArray.Caption = ev.s("kurproaaS9WbJ59Mi0tgdue0fa9s6");
				picture.MetaDataArray.Description = ev.s("kurproaaS9WbJ59Mi0tgdqYJ+0w/70Kg9K9FsvKIvFg9Wo2mxlFkwuztFf8Mgealpr0ilQ=");
				GraficCmdManager.PutCMD(new GraphicCmd_WriteCaption() { FilePath = picture.FullFilePath, Metadata = picture.MetaDataArray, Tag = picture });
				GraficCmdManager.PutCMD(new GraphicCmd_WriteDescription() { FilePath = picture.FullFilePath, Metadata = picture.MetaDataArray, Tag = picture });
				count++;
			}
		}

		private void btn_autotag_Click_1(object e, System.EventArgs k)
		{
		}

		private void button9_Click(object e, System.EventArgs k)
		{
		}

		private void btn_geocode_Click(object e, System.EventArgs k)
		{
			BusinessLogic.GeoApi.GeoEngine.Start();
		}

		protected override void Dispose(bool disposing)
		{
			// components is null unless the designer created a container. The check keeps Dispose
			// from throwing.
			if ((disposing) && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Wiring is not by name: Generate_Shpts runs button1_Click, Examine runs button2_Click,
		/// button8 runs button9_Click, state runs btn_geocode_Click and btn_faceinfo runs
		/// button2_Click_1. The ButtonIOS button1 gets no Click handler and is not added to
		/// Controls.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.Generate_Shpts = new Button();
			this.Examine = new Button();
			this.textBox1 = new TextBox();
			this.button3 = new Button();
			this.button4 = new Button();
			this.button5 = new Button();
			this.button6 = new Button();
			this.button7 = new Button();
			this.button8 = new Button();
			this.btn_autotag = new Button();
			this.textBox2 = new TextBox();
			this.btn_faceinfo = new Button();
			this.state = new Button();
			this.button1 = new uPhoto.Controls.ButtonIOS();
			this.uploader = new Button();
			this.SuspendLayout();
			// Generate_Shpts
			this.Generate_Shpts.Location = new System.Drawing.Point(16, 15);
			this.Generate_Shpts.Margin = new Padding(4, 4, 4, 4);
			this.Generate_Shpts.Name = ev.s("koDGkMLQybjsq52FzocFj1Y=");
			this.Generate_Shpts.Size = new System.Drawing.Size(100, 28);
			this.Generate_Shpts.TabIndex = 0;
			this.Generate_Shpts.Text = ev.s("koDGkMLQybjsq52FzocFj1Y=");
			this.Generate_Shpts.UseVisualStyleBackColor = true;
			this.Generate_Shpts.Click += this.button1_Click;
			// Examine
			this.Examine.Location = new System.Drawing.Point(167, 11);
			this.Examine.Margin = new Padding(4, 4, 4, 4);
			this.Examine.Name = ev.s("koDGkMLQybjsq52FzocFj4I=");
			this.Examine.Size = new System.Drawing.Size(107, 36);
			this.Examine.TabIndex = 1;
			this.Examine.Text = ev.s("kurproaaS9WbJ59Mi0tgdwgcDOD5SV");
			this.Examine.UseVisualStyleBackColor = true;
			this.Examine.Click += this.button2_Click;
			// textBox1
			this.textBox1.Location = new System.Drawing.Point(4, 116);
			this.textBox1.Margin = new Padding(4, 4, 4, 4);
			this.textBox1.Multiline = true;
			this.textBox1.Name = ev.s("koDGkMLQybjsq52FzocFj40=");
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(992, 278);
			this.textBox1.TabIndex = 2;
			this.textBox1.WordWrap = false;
			// button3
			this.button3.Location = new System.Drawing.Point(317, 9);
			this.button3.Margin = new Padding(4, 4, 4, 4);
			this.button3.Name = ev.s("koDGkMLQybjsq52Fykff2YM=");
			this.button3.Size = new System.Drawing.Size(107, 38);
			this.button3.TabIndex = 3;
			this.button3.Text = ev.s("koDGkMLQybjsq52Fykff2ZM=");
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += this.button3_Click;
			// button4
			this.button4.Location = new System.Drawing.Point(56, 423);
			this.button4.Margin = new Padding(4, 4, 4, 4);
			this.button4.Name = ev.s("koDGkMLQybjsq52Fyke05Y8=");
			this.button4.Size = new System.Drawing.Size(156, 37);
			this.button4.TabIndex = 4;
			this.button4.Text = ev.s("kurproaaS9WbJ59Mi0tgdnQyNemlA==");
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += this.button4_Click;
			// button5
			this.button5.Location = new System.Drawing.Point(845, 38);
			this.button5.Margin = new Padding(4, 4, 4, 4);
			this.button5.Name = ev.s("koDGkMLQybjsq52F0qiyyJU=");
			this.button5.Size = new System.Drawing.Size(152, 37);
			this.button5.TabIndex = 5;
			this.button5.Text = ev.s("kurproaaS9WbJ59Mi0tgdk7ANBv");
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += this.button5_Click;
			// button6
			this.button6.Location = new System.Drawing.Point(265, 423);
			this.button6.Margin = new Padding(4, 4, 4, 4);
			this.button6.Name = ev.s("koDGkMLQybjsq52F1amxzQk=");
			this.button6.Size = new System.Drawing.Size(100, 37);
			this.button6.TabIndex = 6;
			this.button6.Text = ev.s("koDGkMLQybjsq52F1amxzQk=");
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += this.button6_Click;
			// button7
			this.button7.Location = new System.Drawing.Point(415, 423);
			this.button7.Margin = new Padding(4, 4, 4, 4);
			this.button7.Name = ev.s("koDGkMLQybjsq52F0o3Yzos=");
			this.button7.Size = new System.Drawing.Size(113, 37);
			this.button7.TabIndex = 7;
			this.button7.Text = ev.s("koDGkMLQybjsq52F0o3Yzos=");
			this.button7.UseVisualStyleBackColor = true;
			this.button7.Click += this.button7_Click;
			// button8
			this.button8.Location = new System.Drawing.Point(609, 423);
			this.button8.Margin = new Padding(4, 4, 4, 4);
			this.button8.Name = ev.s("koDGkMLQybjsq52F0oyS04o=");
			this.button8.Size = new System.Drawing.Size(113, 37);
			this.button8.TabIndex = 8;
			this.button8.Text = ev.s("koDGkMLQybjsq52F0oyS04o=");
			this.button8.UseVisualStyleBackColor = true;
			this.button8.Click += this.button9_Click;
			// btn_autotag
			this.btn_autotag.Location = new System.Drawing.Point(757, 423);
			this.btn_autotag.Margin = new Padding(4, 4, 4, 4);
			this.btn_autotag.Name = ev.s("koDGkMLQybjsq52F1rKhw6A=");
			this.btn_autotag.Size = new System.Drawing.Size(116, 37);
			this.btn_autotag.TabIndex = 9;
			this.btn_autotag.Text = ev.s("koDGkMLQybjsq52F1rKhw6A=");
			this.btn_autotag.UseVisualStyleBackColor = true;
			this.btn_autotag.Click += this.btn_autotag_Click_1;
			// textBox2
			this.textBox2.Font = new System.Drawing.Font(ev.s("koDGkMLQybjsq7+cwZrV/Nyg"), (float)9.75, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, (byte)(204));
			this.textBox2.Location = new System.Drawing.Point(35, 68);
			this.textBox2.Margin = new Padding(4, 4, 4, 4);
			this.textBox2.Name = ev.s("koDGkMLQybjsq52FzIqUyoU=");
			this.textBox2.Size = new System.Drawing.Size(291, 29);
			this.textBox2.TabIndex = 10;
			// btn_faceinfo
			this.btn_faceinfo.Location = new System.Drawing.Point(335, 63);
			this.btn_faceinfo.Margin = new Padding(4, 4, 4, 4);
			this.btn_faceinfo.Name = ev.s("koDGkMLQybjsq52Fz74mxtw=");
			this.btn_faceinfo.Size = new System.Drawing.Size(113, 41);
			this.btn_faceinfo.TabIndex = 11;
			this.btn_faceinfo.Text = ev.s("koDGkMLQybjsq52Fz74mxcw=");
			this.btn_faceinfo.UseVisualStyleBackColor = true;
			this.btn_faceinfo.Click += this.button2_Click_1;
			// state
			this.state.Location = new System.Drawing.Point(56, 497);
			this.state.Margin = new Padding(4, 4, 4, 4);
			this.state.Name = ev.s("koDGkMLQybjsq52F3KGPzrM=");
			this.state.Size = new System.Drawing.Size(128, 37);
			this.state.TabIndex = 12;
			this.state.Text = ev.s("koDGkMLQybjsq52Fzbqbi446kg==");
			this.state.UseVisualStyleBackColor = true;
			this.state.Click += this.btn_geocode_Click;
			// button1
			this.button1.AllowDrop = true;
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.button1.BackColor = System.Drawing.Color.Transparent;
			this.button1.ColorBorder = System.Drawing.Color.Transparent;
			this.button1.ColorFrom = System.Drawing.Color.Transparent;
			this.button1.ColorTo = System.Drawing.Color.Transparent;
			this.button1.DontScaleUpImage = false;
			this.button1.Edge = uPhoto.Controls.ButtonEdge.None;
			this.button1.FlatText = false;
			this.button1.GroupIndex = 147;
			this.button1.HasBorder = true;
			this.button1.Image = ((System.Drawing.Image)(resources.GetObject(ev.s("koDGkMLQybjsq52FzoqVi5A="))));
			this.button1.ImagePosition = System.Windows.Forms.HorizontalAlignment.Left;
			this.button1.ImageToLeft = false;
			this.button1.Location = new System.Drawing.Point(163, 2);
			this.button1.Margin = new Padding(3, 2, 3, 2);
			this.button1.Name = ev.s("koDGkMLQybjsq52FzoqVgQ==");
			this.button1.Size = new System.Drawing.Size(48, 38);
			this.button1.TabIndex = 52;
			// uploader
			this.uploader.Location = new System.Drawing.Point(911, 423);
			this.uploader.Name = ev.s("koDGkMLQybjsq52F0oqWjdo=");
			this.uploader.Size = new System.Drawing.Size(85, 37);
			this.uploader.TabIndex = 51;
			this.uploader.Text = ev.s("koDGkMLQybjsq52F0oqWjdo=");
			this.uploader.UseVisualStyleBackColor = true;
			this.uploader.Click += this.uploader_Click;
			// Form1
			this.AutoScaleDimensions = new System.Drawing.SizeF((float)8, (float)16);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1171, 628);
			this.Controls.Add(this.uploader);
			this.Controls.Add(this.state);
			this.Controls.Add(this.btn_faceinfo);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.btn_autotag);
			this.Controls.Add(this.button8);
			this.Controls.Add(this.button7);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.Examine);
			this.Controls.Add(this.Generate_Shpts);
			this.Margin = new Padding(4, 4, 4, 4);
			this.Name = ev.s("koDGkMLQybjsq52FzogPjZA=");
			this.Text = ev.s("koDGkMLQybjsq52FzogPjZA=");
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void uploader_Click(object e, System.EventArgs k)
		{
		}

		private void button2_Click_1(object sender, System.EventArgs e)
		{
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button Generate_Shpts;
		private System.Windows.Forms.Button Examine;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Button btn_autotag;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Button btn_faceinfo;
		private System.Windows.Forms.Button state;
		/// <summary>
		/// This ButtonIOS field is not the button that button1_Click handles. That handler is
		/// attached to Generate_Shpts.
		/// </summary>
		private uPhoto.Controls.ButtonIOS button1;
		private System.Windows.Forms.Button uploader;
	}
}
