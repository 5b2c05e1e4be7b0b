using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

namespace JsonConfigEditor {
    /// <summary>
    /// Container for Global variables and settings.
    /// </summary>
    public sealed class Car {
        /// <summary>
        /// Returns the current application version.
        /// </summary>
        public static String CurrentVersion {
            get {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Returns settings object.
        /// </summary>
        public Settings Set {
            get;
            private set;
        }

        /// <summary>
        /// Returns plugin manager object.
        /// </summary>
        public PluginManager Plugins {
            get;
            private set;
        }

        /// <summary>
        /// Returns a default UTF8 encoder that does not emit a BOM.
        /// </summary>
        public UTF8Encoding UTF8WithoutBom {
            get;
            private set;
        }

        /// <summary>
        /// Returns the local app data path.
        /// </summary>
        public String AppDataPath {
            get {
                // This is the roaming application data folder, not the local one, with no trailing
                // separator; callers append their own separator before file names.
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\JsonConfigEditor";
            }
        }

        /// <summary>
        /// Returns the local executable path.
        /// </summary>
        public String AppRunPath {
            get {
                // Holds the folder without the executable name and without a trailing separator.
                return Application.StartupPath;
            }
        }

        /// <summary>
        /// Returns the plugins path.
        /// </summary>
        public String PluginsPath {
            get {
                // Plugins are looked up next to the executable rather than under the user's data
                // folder.
                return AppRunPath + @"\Plugins";
            }
        }

        /// <summary>
        /// Creates a new Car instance.
        /// </summary>
        private Car() {
            Set = new Settings();
            Plugins = new PluginManager();
            // Passing false keeps GetPreamble empty, so files written with this encoder start
            // directly with the JSON text and no byte-order mark.
            UTF8WithoutBom = new UTF8Encoding(false);
        }

        /// <summary>
        /// Gets or sets the application stats strip.
        /// </summary>
        public StatusStrip Status {
            // Stays null until the main form assigns it, so users must check before writing to it.
            get;
            set;
        }

        /// <summary>
        /// Local lock object reference.
        /// </summary>
        static readonly Object s_lock = new Object();

        /// <summary>
        /// Global Car instance.
        /// </summary>
        static Car instance = null;

        /// <summary>
        /// Returns the global Car instance.
        /// </summary>
        public static Car Glob {
            get {
                if (instance == null) {
                    Monitor.Enter(s_lock);
                    if (instance == null)
                        Interlocked.Exchange(ref instance, new Car());
                    Monitor.Exit(s_lock);
                }
                return instance;
            }
        }
    }
}
