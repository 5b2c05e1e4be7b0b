/*
 * Holds a named workspace: two folder paths plus, per plugin name, a load flag and a settings
 * object. A workspace is built from an XML element or a JSON object and written back only as JSON.
 * The XML form carries no plugin settings, so those are filled only from JSON. Static helpers
 * convert whole collections, keyed by each workspace's Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PNetJson;
using JsonConfigEditor.Plugins;

namespace JsonConfigEditor
{
    public class WorkSpace
    {
        //Fields
        private String _ConfigJsonPath = "";
        private String _SchemesJsonPath = "";

        /// <summary>
        /// Plugin name to load flag; Add is used when reading, so a repeated plugin name in the
        /// input throws.
        /// </summary>
        private Dictionary<String, Boolean> _Plugins = new Dictionary<string, bool>();
        /// <summary>
        /// Plugin name to settings; entries read from JSON are wrapped as SettingsKeeper rather
        /// than a plugin's own settings type.
        /// </summary>
        private Dictionary<String, ISettings> _PluginsSettings = new Dictionary<String, ISettings>();

        public String Name { get; set; }
        public String ConfigJsonPath 
        {
            // An empty value is ignored and the previous path kept; one trailing backslash is
            // dropped, so "C:\cfg\" is stored as "C:\cfg".
            set
            {
                if (value.Length > 0)
                {
                    _ConfigJsonPath = value[value.Length - 1] == '\\' ? value.Substring(0, value.Length - 1) : value;
                }
            }
            get
            {
                return _ConfigJsonPath;
            }
        }
        public String SchemesJsonPath
        {
            set
            {
                // Same rule as ConfigJsonPath: empty is ignored and a single trailing backslash is
                // removed.
                if (value.Length > 0)
                {
                    _SchemesJsonPath = value[value.Length - 1] == '\\' ? value.Substring(0, value.Length - 1) : value;
                }
            }
            get
            {
                return _SchemesJsonPath;
            }
        }
        
        //Plugins
        public Dictionary<String, Boolean> Plugins { get { return _Plugins; } }
        public Dictionary<String, ISettings> PluginsSettings { get { return _PluginsSettings; } }

        //Constructors
        public WorkSpace()
        {
            this.Name = "NewWorkSpace";
            this._ConfigJsonPath = "";
            this._SchemesJsonPath = "";
        }

        /// <summary>
        /// A missing attribute yields ""; passing "" to a path setter changes nothing, so the field
        /// keeps its initial "".
        /// </summary>
        public WorkSpace(System.Xml.Linq.XElement value)
        {
            if (value.Attributes("name").Count() > 0) { this.Name = value.Attribute("name").Value; }
            else { this.Name = ""; }

            if (value.Attributes("config_json_path").Count() > 0) { this.ConfigJsonPath = value.Attribute("config_json_path").Value; }
            else { this.ConfigJsonPath = ""; }

            if (value.Attributes("schemes_json_path").Count() > 0) { this.SchemesJsonPath = value.Attribute("schemes_json_path").Value; }
            else { this.SchemesJsonPath = ""; }
            
            //Plugins
            if (value.Elements("plugins").Count() > 0)
            {
                foreach (var plugin in value.Element("plugins").Elements("plugin"))
                {
                    // Every plugin element needs both name and load attributes; Boolean.Parse
                    // accepts "true" or "false" in any case and throws on other text.
                    this.Plugins.Add(plugin.Attribute("name").Value, Boolean.Parse(plugin.Attribute("load").Value));
                }
            }

        }

        public WorkSpace(JSONValue workspace)
        {
            if (workspace.Obj.ContainsKey("name")) { this.Name = (string)workspace["name"]; }
            else { this.Name = ""; }

            if (workspace.Obj.ContainsKey("config_json_path")) { this.ConfigJsonPath = (string)workspace["config_json_path"]; }
            else { this.ConfigJsonPath = ""; }

            if (workspace.Obj.ContainsKey("schemes_json_path")) { this.SchemesJsonPath = (string)workspace["schemes_json_path"]; }
            else { this.SchemesJsonPath = ""; }
            
            //Plugins
            if (workspace.Obj.ContainsKey("plugins") && workspace["plugins"].Obj.Count > 0)
            { 
                foreach (var plugin in workspace["plugins"].Obj.Keys)
                {
                    this.Plugins.Add(plugin, (bool)workspace["plugins"][plugin]);
                }
            }

            if (workspace.Obj.ContainsKey("plugins_settings") && workspace["plugins_settings"].Obj.Count > 0)
            {
                foreach (var plugin in workspace["plugins_settings"].Obj.Keys)
                {
                    // Settings are kept as the raw JSON value inside a SettingsKeeper until a
                    // plugin restores them.
                    this.PluginsSettings.Add(plugin, new SettingsKeeper(workspace["plugins_settings"][plugin]));
                }
            }
        }

        /// <summary>
        /// All five keys are always written, even when empty, matching the keys the JSON
        /// constructor reads, so the output can be loaded back.
        /// </summary>
        public JSONValue ToJson()
        {
            //Save WorkSpace
            JSONValue workspace = new JSONValue(new JSONObject(new JOPair[] {
                    new JOPair("name", this.Name),
                    new JOPair("config_json_path", this.ConfigJsonPath),
                    new JOPair("schemes_json_path", this.SchemesJsonPath),
                    new JOPair("plugins", new JSONObject()),
                    new JOPair("plugins_settings", new JSONObject())
                }
                ));

            //Save plugins
            foreach (var plugin in this.Plugins.Keys)
            {
                workspace["plugins"].Obj.Add(plugin, this.Plugins[plugin]);
            }

            //Save plugins settings
            foreach (var plugin in this.PluginsSettings.Keys)
            {
                // Each settings object serializes itself through ExportSettings.
                workspace["plugins_settings"].Obj.Add(plugin, this.PluginsSettings[plugin].ExportSettings());
            }
            
            return workspace;
        }

        /// <summary>
        /// Produces a JSON array in dictionary enumeration order; the keys are not written because
        /// each workspace carries its own Name.
        /// </summary>
        public static JSONValue ToJson(Dictionary<String, WorkSpace> workSpaces)
        {
            JSONValue workspaces = new JSONValue(JSONValueType.jArray);

            foreach (var workspace in workSpaces.Values)
            {
                workspaces.Array.Add(workspace.ToJson());
            }

            return workspaces;
        }

        /// <summary>
        /// Expects a JSON array; two workspaces with the same name, including two with no name
        /// (both ""), make Add throw.
        /// </summary>
        public static Dictionary<String, WorkSpace> FromJson(JSONValue workspaces)
        {
            Dictionary<String, WorkSpace> workspaceshash = new Dictionary<string, WorkSpace>();
            
            WorkSpace workspace;
            foreach (var wsp in workspaces.Array)
            {
                workspace = new WorkSpace(wsp);
                workspaceshash.Add(workspace.Name, workspace);
            }

            return workspaceshash;
        }

        public static Dictionary<String, WorkSpace> FromXml(System.Xml.Linq.XElement xel)
        {
            Dictionary<String, WorkSpace> workspaces = new Dictionary<string, WorkSpace>();
            
            WorkSpace workspace;
            // Every child element is read as a workspace, whatever its element name.
            foreach (var wsp in xel.Elements())
            {
                workspace = new WorkSpace(wsp);
                workspaces.Add(workspace.Name, workspace);
            }

            return workspaces;
        }
    }
}
