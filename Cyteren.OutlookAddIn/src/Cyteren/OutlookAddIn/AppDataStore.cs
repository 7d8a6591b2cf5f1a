/*
 * Loads and saves one XML-serialized object of type T in a per-user data folder, with a fallback
 * file beside the add-in assembly. Subclasses supply only FileName, and the folder comes from
 * Constants.AppDataPath. Load tries the per-user file first, then ApplicationPath() plus the
 * caller's default name, and returns new T() when neither file exists or reading fails. Store
 * writes only to the per-user path, so a default read from the assembly folder is saved into the
 * per-user folder on the next Store.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using NLog;

namespace Cyteren.OutlookAddIn
{
    public abstract class AppDataStore<T> where T : new()
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Cached result of ApplicationPath(). Statics exist once per closed generic type, so each
        /// AppDataStore&lt;T&gt; computes and keeps its own copy.
        /// </summary>
        private static string m_appPath;

        protected abstract string FileName { get; }

        private string FilePath => Path.Combine(Constants.AppDataPath, FileName);

        /// <summary>
        /// A failure to create the folder is only logged, so the error shows up later when the file
        /// is read or written.
        /// </summary>
        protected static void EnsureAppDataDirectoryExists()
        {
            if (Directory.Exists(Constants.AppDataPath)) return;
            try
            {
                logger.Info("Create directory: {0}", Constants.AppDataPath);
                Directory.CreateDirectory(Constants.AppDataPath);
            }
            catch (Exception exc)
            {
                logger.FatalException("Could not create app data directory", exc);
            }
        }

        public static string ApplicationPath()
        {
            if (!string.IsNullOrEmpty(m_appPath))
            {
                return m_appPath;
            }

            // Get the path to the Add-in DLL.
            var assemblyLocation = Assembly.GetExecutingAssembly().GetName().CodeBase;

            // Remove the URI scheme
            if (assemblyLocation.StartsWith(@"file:///"))
                assemblyLocation = assemblyLocation.Substring(@"file:///".Length);

            // Remove the last path item (which is the file name)
            var pos = assemblyLocation.LastIndexOf('/');
            // Without any slash, the whole CodeBase string is kept as the path.
            if (pos != -1)
                assemblyLocation = assemblyLocation.Substring(0, pos + 1);

            m_appPath = assemblyLocation;
            
            // Return the path.
            return m_appPath;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public T Load(string customDefaultFileName)
        {
            logger.Info("Load {0} from {1}", typeof(T).ToString(), FilePath);
            EnsureAppDataDirectoryExists();

            string file = FilePath; // Set default path to appdata
            if (!File.Exists(file))
                file = ApplicationPath() + customDefaultFileName; // if not exists set default path to app diretory
            
            if (!File.Exists(file))
                return new T();
            
            try
            {
                logger.Info("Create XmlSerializer for type: {0}", typeof(T).ToString());
                XmlSerializer serializer = XmlSerializer.FromTypes(new[] { typeof(T) })[0];
                using (StreamReader reader = new StreamReader(file))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed and defaults are returned, so a corrupt file behaves
                // like a missing one until Store overwrites it.
                logger.FatalException("Could not deserialize " + file, ex);
            }

            return new T();
        }

        /// <summary>
        /// Nothing in this method catches, so IO and serialization errors reach the caller.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Store(T data)
        {
            logger.Info("Store {0} to {1}", typeof(T).ToString(), FilePath);
            EnsureAppDataDirectoryExists();
            logger.Info("Create XmlSerializer for type: {0}", typeof(T).ToString());
            var serializer = XmlSerializer.FromTypes(new[] { typeof(T) })[0];
            using (StreamWriter writer = new StreamWriter(FilePath))
            {
                serializer.Serialize(writer, data);
            }
        }
    }
}
