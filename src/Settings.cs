/*
 * Keeps the editor's application-wide preferences and workspaces, and persists them as
 * settings.json in the app data folder. LoadSettings prefers settings.json and falls back to an
 * older settings.xml. SaveSettings always writes JSON and then deletes any settings.xml, so the
 * XML form is read at most until the next save. Setting Localization switches the current thread's
 * UI culture immediately, and changing AutoCompleteBrackets raises AutoCompleteBracketsChanged.
 */
using FastColoredTextBoxNS;
using PNetJson;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

using JsonConfigEditor.Plugins;

namespace JsonConfigEditor
{
	public class Settings
	{
		public Dictionary<String, WorkSpace> WorkSpaces { get; private set; }
		public String WSpace { get; set; }
		/// <summary>
		/// Looks up the active workspace by WSpace. With the constructor's empty name and no
		/// matching entry, the dictionary lookup throws KeyNotFoundException.
		/// </summary>
		public WorkSpace WS
		{
			get
			{
				return WorkSpaces[WSpace];
			}
		}

		public Boolean FirstStart { get; set; }
		/// <summary>
		/// Starts as the running version and is only replaced by a loaded last_version, so a
		/// missing key counts as no version change.
		/// </summary>
		public String LastVersion { get { return _LastVersion; } private set { _LastVersion = value; } }
		public Boolean AutoCompleteBrackets
		{
			get { return _AutoCompleteBrackets; }
			set
			{
				// Raising the event only on a real change keeps repeated assignments, such as on
				// import, from notifying subscribers.
				if (_AutoCompleteBrackets != value)
				{
					_AutoCompleteBrackets = value;
					if (AutoCompleteBracketsChanged != null) AutoCompleteBracketsChanged.Invoke(this, new EventArgs());
				}
			}
		}
		public event EventHandler AutoCompleteBracketsChanged;
		public IPlugin[] LoadedPlugins;

		#region Localization region
		String _LastVersion = Car.CurrentVersion;
		Boolean _AutoCompleteBrackets;

		public String Locale { get { return System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(); } }

		private LocalizationEnum _Localization;
		public LocalizationEnum Localization
		{
			get
			{
				return _Localization;
			}
			set
			{
				// Default uses the parent of the installed UI culture, for example ru from ru-RU.
				// Other values are used as culture names taken from the enum member's text.
				if (value == LocalizationEnum.Default)
					System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InstalledUICulture.Parent;
				else
					System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(value.ToString());

				_Localization = value;
			}
		}
		#endregion

		public Settings()
		{
			WorkSpaces = new Dictionary<String, WorkSpace>();
			WSpace = "";
			FirstStart = true;

			// These go through the setters, so constructing Settings already sets the thread's UI
			// culture.
			AutoCompleteBrackets = true;
			Localization = LocalizationEnum.Default;
		}

		public void LoadSettings()
		{
			if (File.Exists(Car.Glob.AppDataPath + @"\settings.json"))
			{
				ImportSettings(JSONValue.Load(Car.Glob.AppDataPath + @"\settings.json"));
			}
			else if (System.IO.File.Exists(Car.Glob.AppDataPath + @"\settings.xml"))
			{
				ImportXmlSettings(XElement.Load(Car.Glob.AppDataPath + @"\settings.xml"));
			}
		}

		public void SaveSettings()
		{
			Directory.CreateDirectory(Car.Glob.AppDataPath);

			ExportSettings().Save(Car.Glob.AppDataPath + @"\settings.json", false);

			if (File.Exists(Car.Glob.AppDataPath + @"\settings.xml"))
			{
				File.Delete(Car.Glob.AppDataPath + @"\settings.xml");
			}
		}

		/// <summary>
		/// Writes the running version rather than the loaded LastVersion, so the next start
		/// compares against this one.
		/// </summary>
		public JSONValue ExportSettings()
		{
			JSONValue json = new JSONValue(
				new JSONObject(
					new JOPair("first_start", FirstStart),
					new JOPair("last_version", Car.CurrentVersion),
					new JOPair("auto_complete_brackets", AutoCompleteBrackets),
					new JOPair("localization", Localization.ToString()),
					new JOPair("work_space", WSpace),
					new JOPair("work_spaces", WorkSpace.ToJson(WorkSpaces))
				)
			);
			return json;
		}

		/// <summary>
		/// Each key is optional, and an absent key leaves the current value in place. An unknown
		/// localization name makes Enum.Parse throw.
		/// </summary>
		public void ImportSettings(JSONValue settings)
		{
			if (settings.Obj.ContainsKey("first_start")) FirstStart = (Boolean) settings["first_start"];
			if (settings.Obj.ContainsKey("last_version")) LastVersion = (String) settings["last_version"];
			if (settings.Obj.ContainsKey("auto_complete_brackets")) AutoCompleteBrackets = (Boolean) settings["auto_complete_brackets"];
			if (settings.Obj.ContainsKey("localization")) Localization = (LocalizationEnum)Enum.Parse(typeof(LocalizationEnum), (String) settings["localization"]);
			if (settings.Obj.ContainsKey("work_space")) WSpace = (String) settings["work_space"];
			if (settings.Obj.ContainsKey("work_spaces")) WorkSpaces = WorkSpace.FromJson(settings["work_spaces"]);
		}

		/// <summary>
		/// Reads the older XML format from attributes plus a work_spaces child element. It has no
		/// last_version, so LastVersion keeps the running version.
		/// </summary>
		public void ImportXmlSettings(XElement xel)
		{
			if (xel.Attributes("first_start").Count() > 0) FirstStart = Boolean.Parse(xel.Attribute("first_start").Value);
			if (xel.Attributes("auto_complete_brackets").Count() > 0) AutoCompleteBrackets = Boolean.Parse(xel.Attribute("auto_complete_brackets").Value);
			if (xel.Attributes("localization").Count() > 0) Localization = (LocalizationEnum) Enum.Parse(typeof(LocalizationEnum), xel.Attribute("localization").Value);
			if (xel.Elements("work_spaces").Count() > 0) WorkSpaces = WorkSpace.FromXml(xel.Element("work_spaces"));
			if (xel.Attributes("work_space").Count() > 0) WSpace = xel.Attribute("work_space").Value;
		}
	}
}
