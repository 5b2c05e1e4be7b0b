/*
 * Contract for editor plugins: a name, menu items, file masks, opening a file into a form, and
 * settings objects that round-trip through JSON.
 */
using System;
using System.Collections.Generic;
using PNetJson;
using System.Windows.Forms;

namespace JsonConfigEditor.Plugins
{
    public interface IPlugin
    {
        String GetFullName();
        IEnumerable<ToolStripMenuItem> GetMenuItems();
        IEnumerable<String> GetMasks();
        TemplateForm OpenFile(String filename);
        ISettings GetEmptySettings();
        void RestoreSettings(ISettings settings);
    }

    /// <summary>
    /// Plugin settings are stored and restored as a single JSON value through these two methods.
    /// </summary>
    public interface ISettings { void ImportSettings(JSONValue settings); JSONValue ExportSettings(); }
}
