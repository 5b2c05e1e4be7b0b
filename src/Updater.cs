/*
 * Checks for a newer release on a background thread and offers to download and run its installer.
 * Update starts a low-priority background thread and refuses while one is still alive. The thread
 * reads the remote version text, compares it with the executing assembly's version, and posts the
 * result through an AsyncOperation to GetUpdate. GetUpdate asks the user, downloads the file into
 * the app data folder, launches it and exits the application. It finally raises UpdateError if a
 * step failed, otherwise UpdateChecked.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace JsonConfigEditor
{
	public class Updater
	{
		public static event EventHandler UpdateChecked = null;
		public static event EventHandler UpdateError = null;

		static Form mainForm;
		static String NewVersion = "0.0.0.0";
		static String remoteUri = (System.Configuration.ConfigurationManager.AppSettings["UpdateUri"] ?? "https://downloads.example/jsonconfigeditor/") + "jc_editor_setup.msi";
		static String versionUri = (System.Configuration.ConfigurationManager.AppSettings["UpdateUri"] ?? "https://downloads.example/jsonconfigeditor/") + "version";
		static String runPath = "";
		static Boolean error = false;

		/// <summary>
		/// Created when the class initializes, capturing that thread's synchronization context, so
		/// GetUpdate runs there. The first use of Updater should therefore happen on the UI thread.
		/// </summary>
		static AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);
		static readonly SendOrPostCallback OperationCompleted =
			new SendOrPostCallback(GetUpdate);

		static Thread Thread = new Thread(TryCheckUpdate);

		public static Boolean Update(MainForm f)
		{
			// Returns false without starting anything while a previous check is still running.
			if (Thread != null && Thread.IsAlive) return false;

			mainForm = f;

			Thread = new Thread(TryCheckUpdate);
			Thread.IsBackground = true;
			Thread.Priority = ThreadPriority.Lowest;
			Thread.Start();

			return true;
		}

		private static void TryCheckUpdate()
		{
			if (CheckUpdate()) asyncOperation.Post(OperationCompleted, true);
			else asyncOperation.Post(OperationCompleted, false);
		}

		private static Boolean CheckUpdate()
		{
			String OldVersion = "0.0.0.0";
			// This local shadows the static field, which is only overwritten after a successful
			// download, so a failed check keeps the previous value.
			String NewVersion = "0.0.0.0";
			error = false;

			try
			{
				OldVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
				using (WebClient client = new WebClient())
				{
					NewVersion = client.DownloadString(versionUri);
				}
			}
			catch
			{
				// Any failure, from reading the assembly version to the network request, sets
				// error and reports no update.
				error = true;
				return false;
			}

			Updater.NewVersion = NewVersion;
			return VersionCompare(OldVersion, NewVersion);
		}

		private static Boolean VersionCompare(String oldversion, String newversion)
		{
			try
			{
				String[] oldVersion = oldversion.Split('.');
				String[] newVersion = newversion.Split('.');
				for (Int32 i = 0; i < 4; i++)
				{
					if (Int32.Parse(newVersion[i]) > Int32.Parse(oldVersion[i])) return true;
					else if (Int32.Parse(newVersion[i]) < Int32.Parse(oldVersion[i])) return false;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		private static void GetUpdate(Object haveUpdate)
		{
			// With no update or a declined prompt, only the event at the end is raised.
			if ((Boolean)haveUpdate == true)
			{
				if (MessageBox.Show(mainForm, "Доступно обновление до версии " + NewVersion + ". Скачать?", "Доступно обновление", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					if (LoadFile(remoteUri))
					{
						if (MessageBox.Show(mainForm, "Обновление загружено. Установить? (Программа будет перезапущена)",
							"Обновление загружено", MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							Process.Start(new ProcessStartInfo()
							{
								UseShellExecute = true,
								WorkingDirectory = Environment.CurrentDirectory,
								FileName = runPath,
								Arguments = ""
							});

							// Execution continues after Exit, so one of the events below is still
							// raised.
							Application.Exit();
						}
					}
					else error = true;
				}
			}
			if (error)
			{
				if (UpdateError != null) UpdateError.Invoke(mainForm, new EventArgs());
			}
			else
			{
				if (UpdateChecked != null) UpdateChecked.Invoke(mainForm, new EventArgs());
			}
		}

		private static Boolean LoadUpdate()
		{
			String[] files = new String[0];
			using (WebClient client = new WebClient())
			{
				files = client.DownloadString(remoteUri + "files").Replace("\r", "").Split(new Char[] { '\n' });
			}
			Boolean first = true;

			foreach (String f in files)
			{
				if (f.Length > 0)
				{
					if (LoadFile("update" + f, first)) first = false;
					else return false;
				}
			}

			return true;
		}

		private static Boolean LoadFile(String file)
		{
			String filename = file.Split('/').Last();
			String pathTo = Car.Glob.AppDataPath;
			String pathToFile = Car.Glob.AppDataPath + @"\" + filename;

			if (!Directory.Exists(pathTo)) Directory.CreateDirectory(pathTo);

			using (WebClient client = new WebClient())
			{
				try
				{
					client.DownloadFile(remoteUri, pathToFile);
				}
				catch
				{
					return false;
				}
			}

			// Stores the downloaded path for GetUpdate to start.
			runPath = pathToFile;
			return true;
		}

		private static Boolean LoadFile(String file, Boolean first)
		{
			String pathTo = file.Substring(0, file.Length - file.Split('\\').Last().Length);
			String pathToFile = Car.Glob.AppDataPath + @"\" + pathTo;
			String f = Car.Glob.AppDataPath + @"\" + file;

			if (!Directory.Exists(pathToFile)) Directory.CreateDirectory(pathToFile);

			using (WebClient client = new WebClient())
			{
				try
				{
					client.DownloadFile(remoteUri + file.Replace('\\', '/'), f);
				}
				catch
				{
					return false;
				}
			}
			if (first) runPath = f;
			return true;
		}
	}
}
