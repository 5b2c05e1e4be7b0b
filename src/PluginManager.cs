/*
 * Finds plugin DLLs, keeps one IPlugin instance for each full name, and maps file extensions
 * ("masks") to plugin names. LoadPlugins must run first, because RegisterPlugins, GetMasks and
 * GetForm only read the dictionaries it fills. RegisterPlugins applies settings and builds menus
 * for the plugins the user enabled, and it keeps the caller's enabled-state dictionary in step
 * with what was loaded. GetForm sends a file to the plugin that claimed its extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using JsonConfigEditor.Plugins;
using static JsonConfigEditor.Car;
using System.Windows.Forms;

namespace JsonConfigEditor
{
   public class PluginManager
   {
      public Dictionary<string, IPlugin> LoadedPlugins { get { return _LoadedPlugins; } }
      /// <summary>
      /// Keyed by each plugin's GetFullName.
      /// </summary>
      private Dictionary<string, IPlugin> _LoadedPlugins = new Dictionary<string, IPlugin>();
      /// <summary>
      /// Maps extension (without dot) to plugin name; the first plugin to claim an extension keeps
      /// it.
      /// </summary>
      private Dictionary<string, string> _masks = new Dictionary<string, string>();

      public PluginManager()
      {
      }

      public void LoadPlugins()
      {
         // Scans only the top level of the plugins folder. Each DLL adds at most one plugin: the
         // first type that implements IPlugin, created through its parameterless constructor.
         foreach( var file in Directory.GetFiles( Glob.PluginsPath, "*.dll", SearchOption.TopDirectoryOnly ) )
         {
            var asm = Assembly.LoadFile( file );
            Type[] types = asm.GetTypes();
            Type pluginType = types.FirstOrDefault( t => t.GetInterfaces().Contains( typeof( IPlugin ) ) );
            if( pluginType != default( Type ) )
            {
               var obj = Activator.CreateInstance( pluginType );
               var plugin = ( obj as IPlugin );
               var pluginName = plugin.GetFullName();
               // On a duplicate name the first instance stays registered, but the later plugin's
               // masks are still added under that name.
               if( !LoadedPlugins.ContainsKey( pluginName ) )
               {
                  LoadedPlugins.Add( pluginName, plugin );
               }
               foreach( var mask in plugin.GetMasks() )
               {
                  if( !_masks.ContainsKey( mask ) )
                  {
                     _masks.Add( mask, pluginName );
                  }
               }
            }
         }
      }

      /// <summary>
      /// Mutates both dictionaries: unknown names are removed from plugsNeed, plugins not listed
      /// there are added as disabled, and plugsSets ends up holding the settings object in use for
      /// each enabled plugin.
      /// </summary>
      public void RegisterPlugins( Dictionary<string, bool> plugsNeed, Dictionary<string, ISettings> plugsSets, ToolStripMenuItem rootMenu )
      {
         var toDel = new List<string>();
         foreach( var plug in plugsNeed ) // Check & Create plugs per plugsNeed/
         {
            if( LoadedPlugins.ContainsKey( plug.Key ) )
            {
               if( plug.Value ) // Plugin for create.
               {
                  ISettings settings;
                  if( plugsSets.ContainsKey( plug.Key ) )
                  {
                     // A SettingsKeeper holds only exported data, so it is replaced with the
                     // plugin's own settings type, filled by export and import.
                     if( plugsSets[plug.Key].GetType() == typeof( SettingsKeeper ) )
                     {
                        settings = LoadedPlugins[plug.Key].GetEmptySettings(); // Create empty.
                        settings.ImportSettings( plugsSets[plug.Key].ExportSettings() ); // Import keeped.
                     }
                     else
                        settings = plugsSets[plug.Key];
                     plugsSets[plug.Key] = settings; // Use specified or imported settings.
                  }
                  else
                  {
                     settings = LoadedPlugins[plug.Key].GetEmptySettings(); // Create default.
                     plugsSets.Add( plug.Key, settings ); // Use default Settings.
                  }

                  LoadedPlugins[plug.Key].RestoreSettings( settings );
                  var pItem = new ToolStripMenuItem( plug.Key );
                  foreach( var mItem in LoadedPlugins[plug.Key].GetMenuItems() )
                  {
                     pItem.DropDownItems.Add( mItem );
                  }
                  // Plugins that supply no menu items get no submenu.
                  if( pItem.DropDownItems.Count > 0 ) // Add menu for plugin only if necessary.
                     rootMenu.DropDownItems.Add( pItem );
               }
               // else do nothing.
            }
            else
            {
               // Names are collected and removed after the loop, because a Dictionary cannot be
               // changed while it is being enumerated.
               toDel.Add( plug.Key );
            }
         }
         foreach( var tds in toDel )
         {
            plugsNeed.Remove( tds );
         }

         foreach( var loadedPlug in LoadedPlugins.Keys )
         {
            if( !plugsNeed.ContainsKey( loadedPlug ) )
               plugsNeed.Add( loadedPlug, false );
         }
      }

      /// <summary>
      /// Lazily yields the extensions claimed by each named plugin, grouped in the order the
      /// plugins are given.
      /// </summary>
      public IEnumerable<string> GetMasks( IEnumerable<string> plugins )
      {
         foreach( var plugin in plugins )
         {
            foreach( var pair in _masks )
            {
               if( pair.Value == plugin )
               {
                  yield return pair.Key;
               }
            }
         }
      }

      public TemplateForm GetForm( string filename )
      {
         // For example, "conf/app.json" gives the key "json". The lookup is case-sensitive, and it
         // returns null when no plugin claimed the extension.
         var ext = Path.GetExtension( filename ).TrimStart( '.' );
         if( _masks.ContainsKey( ext ) )
            return LoadedPlugins[_masks[ext]].OpenFile( filename );
         return null;
      }
   }
}
