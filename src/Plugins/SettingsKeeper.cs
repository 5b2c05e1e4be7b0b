/*
 * Stores a plugin's settings as a JSON value, passing each value through Clone on the way in and
 * on the way out.
 */
using PNetJson;

namespace JsonConfigEditor.Plugins
{
	public class SettingsKeeper : ISettings
	{
		JSONValue SavedSettings = new JSONValue(JSONValueType.Object);

		public SettingsKeeper(JSONValue settings)
		{
			SavedSettings = settings.Clone();
		}

		public void ImportSettings(JSONValue settings)
		{
			SavedSettings = settings.Clone();
		}

		public JSONValue ExportSettings()
		{
			return SavedSettings.Clone();
		}
	}
}
