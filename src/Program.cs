/*
 * Starts the editor by loading saved settings. On first start or after a version change, it saves
 * them and shows this version's changes from whatsnew.json. It then runs the main form, showing
 * any exception that escapes and writing it to log.txt.
 */
using System;
using System.Windows.Forms;
using PNetJson;
using System.IO;

namespace JsonConfigEditor
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Car.Glob.Set.LoadSettings();

			// Saving here stores the current version as last_version, so the change notes appear
			// only once per version.
			if (Car.Glob.Set.FirstStart || Car.Glob.Set.LastVersion != Car.CurrentVersion)
			{
				Car.Glob.Set.FirstStart = false;
				Car.Glob.Set.SaveSettings();

				JSONValue whatsnew = JSONValue.Load(Application.StartupPath + @"\whatsnew.json");

				foreach (JSONValue w in whatsnew.Array)
				{
					if ((String) w["version"] == Car.CurrentVersion)
					{
						String ww = "Изменения в текущей версии(" + (String)w["version"] + "):";
                        foreach (JSONValue r in w["changes"].Array)
                            ww += "\r\n - " + (String)r;
                        MessageBox.Show(ww);
					}
				}
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			try
			{
				Application.Run(new MainForm());
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message + "\r\n" + e.StackTrace);
				File.WriteAllText("log.txt", e.Message + "\r\n" + e.StackTrace);
			}
		}
	}
}
