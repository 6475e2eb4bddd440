using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Runtime;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using uCoreServices;
using uCoreServices.Logger;
using uStorage;
using System.Threading.Tasks;
using System.Text;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using uCoreServices.Settings;
using Calretec.UI;
using Calretec.Platform;
using uCoreServices.Text;
using Calretec.Platform.Win;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using System.Reflection;
using uCoreServices.FAL;
using Calretec;
using Calretec.Models;
using Calretec.BusinessLogic;
using System.Configuration;
using Calretec.Properties;
using Calretec.BusinessLogic.ApplicationBackupLogic;
using Calretec.UI.ApplicationInitializer;
using uCoreServices.IO;

namespace uPhoto
{
	internal static partial class Program
	{
		/// <summary>
		/// Кешированное значение CPU.
		/// </summary>
		internal static string _cpuModel;

		private static int Step = 0;
		private static string MicroLog = string.Empty;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		internal static void Main(string[] args)
		{
			Logger.Instance.Verbose = true;
			Logger.OpenGL.Verbose = true;

			if (args != null)
			{
				if (args.Length > 0)
				{
					CommandLineArguments = args;
				}
			}

			if (!StartupFirstInstance())
			{
				return;
			}

			Logger.Append(string.Format(Resources.STR_ATTENTIONSTART, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), System.Environment.OSVersion.VersionString));
			Logger.Append(string.Format(Resources.STR_PATH, System.Windows.Forms.Application.ExecutablePath));
			Logger.Append(string.Format(Resources.STR_LANGUAGE, System.Threading.Thread.CurrentThread.CurrentCulture));

			_ = System.Threading.Tasks.Task.Run(() => LogCpuInfo());

			try
			{
				int logStep = 1;
				LogStep(logStep);

				System.Windows.Forms.Application.SetHighDpiMode(HighDpiMode.SystemAware);
				System.Windows.Forms.Application.EnableVisualStyles();
				System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
				System.Windows.Forms.Application.SetDefaultFont(new Font(new FontFamily("Tahoma"), 8));
				System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(ThreadExceptionHandler);
				System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
				System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

				logStep = 2;
				LogStep(logStep);

				Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

				uStorage.AppSettings.AppSetting.MachineId = Calretec.Platform.Win.WMI.GetMachineGuid().ToString().Substring(0, 8);
				uStorage.AppSettings.AppSetting.FirstVolumeSerial = Calretec.Platform.Win.PlatformInvoke.GetVolumeSerial("C:\\").ToString();

				logStep = 3;
				LogStep(logStep);

				uStorage.DB.Prepare();

				logStep = 4;
				LogStep(logStep);

				Task.Run(() => new ThreadDBExportonProgram().ThreadDBExport());

				logStep = 5;
				LogStep(logStep);

				frmSplash = new frmSplashScreen();
				frmSplash.Show();

				Logger.Append("Started");

				graficCmdManager = new GraficCmdManager();
				graficCmdManager.ExecMethod = new GraficCmdManager.RunCommand(GraficCmdManager.PutCMD);

				logStep = 6;
				LogStep(logStep);

				try
				{
					uStorage.DB.Init();
				}
				catch (uCoreServices.uException.DefaultDBPathNoAccessException err1)
				{
					Logger.Append(err1.ToString());
					MessageBox.Show(err1.Message);
					return;
				}
				catch (Exception err1)
				{
					Logger.Append(err1.ToString());
					MessageBox.Show(err1.Message);
					return;
				}

				logStep = 7;
				LogStep(logStep);

				DBToBusinessLogic.DBGraficCmdManager = graficCmdManager;
				uStorage.Bridge.DBToBusinessLogic = new DBToBusinessLogic();

				logStep = 8;
				LogStep(logStep);

				FAL.GraphicManager = new ShellGraphicManager();

				logStep = 9;
				LogStep(logStep);

				Logger.Append(string.Format(Resources.STR_TOTALFILESINLIBRARY, DB.DBInstance.Executor.GetFilesCount(), DB.Instance.SchemaAge));

				if (File.Exists(uStorage.AppSettings.AppSetting.ThumPath))
				{
					var thumFile = new FileInfo(uStorage.AppSettings.AppSetting.ThumPath);

					logStep = 10;
					LogStep(logStep);

					Logger.Append(string.Format(Resources.STR_THUMBNAILDATABASEWASREADFROMDISK, TextFormatter.Format_FileSize(thumFile.Length), thumFile.Length));
				}

				logStep = 11;
				LogStep(logStep);

				if (DB.DBInstance.Executor.IsDBVersionGraterThenAppVersion())
				{
					new frmVersionWarning().ShowDialog();
					return;
				}

				logStep = 12;
				LogStep(logStep);

				model = new ApplicationModel
				{
					Bridge = uStorage.Bridge.DBToBusinessLogic as DBToBusinessLogic,
				};

				ApplicationInitializer.Initialize(model);

				logStep = 120;
				LogStep(logStep);

				model.CPU = _cpuModel;

				model.AVX = PlatformInvoke.HasAvxSupport();

				model.NoDlibCompatibleHardware = !model.AVX;

				logStep = 13;
				LogStep(logStep);

				if (string.IsNullOrEmpty(ProjectSettings.MainWindow.Lang))
				{
					ProjectSettings.MainWindow.Lang = TR.GetLang(CultureInfo.InstalledUICulture.Name);
				}

				logStep = 14;
				LogStep(logStep);

				TR.SetLang(ProjectSettings.MainWindow.Lang);

				logStep = 15;
				LogStep(logStep);

				TR.LoadText();

				logStep = 16;
				LogStep(logStep);

				GraficCmdManager.Start();

				logStep = 17;
				LogStep(logStep);

				_ = System.Threading.Tasks.Task.Run(() => new Thread_RemovableMonitor().Thread_RemovableMonitor2());

				Logger.Append("Ready to work");

				logStep = 18;
				LogStep(logStep);

				moMainForm = new frmMain();
				moMainFormProxy = new Calretec.MainFormProxy()
				{
					AccountProxy = moMainForm
				};

				moMainForm.Shown += new System.EventHandler(moMainForm_Shown);

				logStep = 19;
				LogStep(logStep);

				moMainForm.Init_Outside(
					CommandLineArguments,
					moMainFormProxy,
					new uCoreServices.Delegates.SendLogMessage(SendLogFile),
					model);

				logStep = 20;
				LogStep(logStep);

				Logger.Append("FrmMain loaded");
				System.Windows.Forms.Application.Run(moMainForm);

				logStep = 21;
				LogStep(logStep);
				System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
				System.GC.Collect(2, System.GCCollectionMode.Forced, true, true);

				logStep = 22;
				LogStep(logStep);

				Calretec.UI.Database.SaveDB(silentMode: false, cleanDatabase: true);

				moMainForm.Dispose();

				logStep = 23;
				LogStep(logStep);

				Logger.Append("Application successfully stopped");

				uCoreServices.Gigant.Instance.JobManager.StopJobs();

				GraficCmdManager.Stop();

				logStep = 24;
				LogStep(logStep);

				try
				{
					Calretec.BusinessLogic.FaceEngine.FacesEngine.ReleaseResources();
					uCoreServices.MemoryManager.MManager.ReleaseResources();
					GraficCmdManager.Finit();

					ApplicationModel.CurrentModel.ClearCache();
				}
				catch (Exception err2)
				{
					Logger.Append(err2.ToString());
				}

				Logger.Append("Ломай другое");
			}
			catch (Exception err1)
			{
				Analytics.TrackEvent("Crash", new Dictionary<string, string>()
				{
					{"Step", MicroLog },
					{"Message",err1.Message.Substring(0, Math.Min(120, err1.Message.Length)) }
				});

				throw;
			}
		}

		internal static frmSplashScreen frmSplash;

		/// <summary>
		/// Instance object for application Notify
		/// </summary>
		internal static System.Threading.Mutex moMutexMain = null;


		/// <summary>
		/// Application forms
		/// </summary>
		private static frmMain moMainForm;

		/// <summary>
		/// Object Proxy interface between two frmMain
		/// </summary>
		internal static Calretec.MainFormProxy moMainFormProxy;

		internal static ApplicationModel model;
		public static GraficCmdManager graficCmdManager = null;

		internal static string[] CommandLineArguments;

		static bool StartupFirstInstance()
		{
			bool isNew;
			moMutexMain = new Mutex(true, BasicConstant.ProductName, out isNew);

			if (isNew)
			{
				return true;
			}

			return false;
		}

		private static void moMainForm_Shown(object sender, EventArgs e)
		{
			if (frmSplash != null)
			{
				if (frmSplash.Created && !frmSplash.Disposing && !frmSplash.IsDisposed && frmSplash.IsHandleCreated && !frmSplash.RecreatingHandle)
				{
					frmSplash.Invoke(new MethodInvoker(() =>
					{
						if (frmSplash.Created && !frmSplash.Disposing && !frmSplash.IsDisposed && frmSplash.IsHandleCreated && !frmSplash.RecreatingHandle)
						{
							frmSplash.Close();
						}
					}));
				}
			}
		}

		static void LogStep(int step)
		{
			MicroLog = MicroLog + $"{step}-";
		}

		internal static void SendLogFile(Exception currentException)
		{
			var zippedFile = new MemoryStream();

			string additionalInfo = currentException != null ? currentException.ToString() : string.Empty;

			using (ZipOutputStream zipOutputStream = new ZipOutputStream(zippedFile))
			{
				zipOutputStream.SetLevel(9);

				var zipEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry("exception1");
				zipEntry.DateTime = System.DateTime.Now;
				zipOutputStream.PutNextEntry(zipEntry);
				var notepadContents = System.Text.Encoding.UTF8.GetBytes(additionalInfo);
				zipOutputStream.Write(notepadContents, 0, notepadContents.Length);
				zipOutputStream.Finish();
				zipOutputStream.Close();
			}

			#region Memory
			long workingSet64 = Process.GetCurrentProcess().WorkingSet64;
			long virtualMemorySize64 = Process.GetCurrentProcess().VirtualMemorySize64;
			long privateMemorySize64 = Process.GetCurrentProcess().PrivateMemorySize64;
			long pagedMemorySize64 = Process.GetCurrentProcess().PagedMemorySize64;
			#endregion

			string errorInfo = currentException != null ? currentException.ToString() : string.Empty;
			if (currentException != null && currentException.InnerException != null)
			{
				errorInfo += System.Environment.NewLine + "   ---" + System.Environment.NewLine + currentException.InnerException.ToString();
			}

			errorInfo += System.Environment.NewLine + "session=" + uStorage.AppSettings.AppSetting.SessionName;
			errorInfo += System.Environment.NewLine + "OS=" + System.Environment.OSVersion.VersionString;
			errorInfo += System.Environment.NewLine + "CPU=" + _cpuModel;
			errorInfo += System.Environment.NewLine + "RAM=" + string.Format("WorkingSet64={0} VirtualMemorySize64={1} PrivateMemorySize64={2} PagedMemorySize64={3}", TextFormatter.Format_FileSize(workingSet64), TextFormatter.Format_FileSize(virtualMemorySize64), TextFormatter.Format_FileSize(privateMemorySize64), TextFormatter.Format_FileSize(pagedMemorySize64));
			errorInfo += System.Environment.NewLine + "last=" + uCoreServices.Gigant.Instance.LastRawFile + " " + uCoreServices.Gigant.Instance.ImportedRAWCount.ToString();
			errorInfo += System.Environment.NewLine + "call=" + string.Join(" - ", uCoreServices.Gigant.Instance.CallStack.ToArray());
			errorInfo += System.Environment.NewLine + "dberr=" + DB.DBInstance.DBError;

			// Show

			var report = new frmBugReport();
			report.Init(model.WebServiceConnector, errorInfo, zippedFile.ToArray());

			report.ShowDialog();

			zippedFile.Close();
		}

		#region Handlers

		private static void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs args)
		{
			if (args.Exception is OperationCanceledException)
			{
				return;
			}

			System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
			System.GC.Collect(2, System.GCCollectionMode.Forced, true, true);

			try
			{
				Logger.Append("ThreadExceptionHandler 0:");
				Logger.Append(args.Exception.ToString());

				if (args.Exception.InnerException != null)
				{
					Logger.Append("ThreadExceptionHandler 1:");
					Logger.Append(args.Exception.InnerException.ToString());
				}
				else
				{
					Logger.Append("?");
				}

				Logger.Append("last=" + uCoreServices.Gigant.Instance.LastRawFile + " " + uCoreServices.Gigant.Instance.ImportedRAWCount.ToString());
				Logger.Append("call=" + string.Join(" - ", uCoreServices.Gigant.Instance.CallStack.ToArray()));
				Logger.Append("dberr=" + DB.DBInstance.DBError);

				SendLogFile(args.Exception);
			}
			catch
			{
			}
		}

		private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			if (args.ExceptionObject is OperationCanceledException)
			{
				return;
			}

			System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
			System.GC.Collect(2, System.GCCollectionMode.Forced, true, true);

			try
			{
				if (args.ExceptionObject is System.TypeInitializationException)
				{
					System.TypeInitializationException typeInitErr = args.ExceptionObject as System.TypeInitializationException;

					Logger.Append(args.ExceptionObject.ToString());

					if (typeInitErr.InnerException != null)
					{
						Logger.Append("UnhandledExceptionHandler 1:");
						Logger.Append(typeInitErr.InnerException.ToString());
					}
				}
				else if (args.ExceptionObject is Exception)
				{
					Exception err = (Exception)args.ExceptionObject;

					Logger.Append("UnhandledExceptionHandler 0:");
					Logger.Append(err.ToString());

					if (err.InnerException != null)
					{
						Logger.Append("UnhandledExceptionHandler 1:");
						Logger.Append(err.InnerException.ToString());
					}
					else
					{
						Logger.Append("?");
					}
				}
				else
				{
					Logger.Append("UnhandledExceptionHandler 0:");
					Logger.Append(args.ExceptionObject.ToString());
				}


				Logger.Append("last=" + uCoreServices.Gigant.Instance.LastRawFile + " " + uCoreServices.Gigant.Instance.ImportedRAWCount.ToString());
				Logger.Append("call=" + string.Join(" - ", uCoreServices.Gigant.Instance.CallStack.ToArray()));
				Logger.Append("dberr=" + DB.DBInstance.DBError);

				SendLogFile(args.ExceptionObject as Exception);
			}
			catch
			{
			}
		}
		#endregion
	}
}

namespace Calretec.Properties
{
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
	internal sealed class Settings : System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)System.Configuration.SettingsBase.Synchronized(new Settings());

		public static Settings Default()
		{
			return defaultInstance;
		}
	}
}
