/*
 * Sets up NLog for the add-in. Configure builds one daily-rolling file target under a per-company,
 * per-project log directory, and SetLogLevel and GetLogLevel translate between a 0–5 setting and
 * NLog's global threshold. Every path helper builds root, company and project with forward slashes
 * and no trailing slash, and RenameLoggingDirectory relies on that shape when it trims the last
 * segment. The company name falls back to "CYTEREN", and an empty project name falls back to the
 * executing assembly's name.
 */
using System;
using System.Linq;
using System.IO;
using System.Timers;
using System.Diagnostics;


using System.Reflection;

using NLog;
using NLog.Config;
using NLog.Targets;
using NLog.Common;
using NLog.Fluent;
using System.Security.Policy;

namespace UccNlog
{
  public static class NLogConfigurator
  {
    #region public methods
    public static void Configure(string projectName, bool logToUsersTemp, int maxCountArchiveFiles)
    {
      // If NLog already has a configuration, for example one loaded from a config file, nothing
      // changes, so only the first call's archive limit takes effect.
      if (LogManager.Configuration != null) { return; }

      LoggingConfiguration config = new LoggingConfiguration();

      ConfigureFileLogging(config, projectName, logToUsersTemp, maxCountArchiveFiles);

      LogManager.Configuration = config;
    }

    public static void SetLogLevel(int logLevel)
    {
      if (LogManager.Configuration == null) { return; }

      // Higher numbers log more. 0 keeps only Fatal, 3 gives Info, and 5 or any value outside 0–4,
      // such as -1 or 9, gives Trace.
      LogLevel level = LogLevel.Debug;
      switch (logLevel)
      {
        case 0:
          level = LogLevel.Fatal;
          break;
        case 1:
          level = LogLevel.Error;
          break;
        case 2:
          level = LogLevel.Warn;
          break;
        case 3:
          level = LogLevel.Info;
          break;
        case 4:
          level = LogLevel.Debug;
          break;
        case 5:
        default:
          level = LogLevel.Trace;
          break;
      }

      // The file rule accepts every level from Trace up, so this global threshold alone decides
      // what reaches the file.
      LogManager.GlobalThreshold = level;
    }

    internal static int GetLogLevel()
    {
      // Inverts SetLogLevel using NLog's ordinals, which run from Trace 0 to Fatal 5. For example,
      // an Info threshold (ordinal 2) gives 3; Off and any other ordinal give 0.
      switch (LogManager.GlobalThreshold.Ordinal)
      {
        case 0: return 5;
        case 1: return 4;
        case 2: return 3;
        case 3: return 2;
        case 4: return 1;
        case 5: return 0;
        default:
          break;
      }

      return 0;
    }
    #endregion

    /// <summary>
    /// Rename the logging directory structure in case of changing the project name.
    /// </summary>
    public static void RenameLoggingDirectory(string oldProjectName, string newProjectName, bool logToUsersTemp)
    {
      // Both paths end in "/logs". The Substring calls below drop those five characters so that
      // the whole project directory is moved, for example ".../CYTEREN/Old/logs" becomes
      // ".../CYTEREN/Old".
      string oldLoggingBase = GetLoggingBase(oldProjectName, logToUsersTemp);
      string newLoggingBase = GetLoggingBase(newProjectName, logToUsersTemp);

      // Nothing is moved if the new logs directory exists or the old one does not, and a failing
      // move is ignored.
      if (Directory.Exists(newLoggingBase))
      {
        // collision
        return;
      }
      if (!Directory.Exists(oldLoggingBase))
      {
        // renaming is pointless
        return;
      }

      try
      {
        // remove the logs directory (from the end)
#pragma warning disable IDE0057 // Substring kann vereinfacht werden
        oldLoggingBase = oldLoggingBase.Substring(0, oldLoggingBase.Length - 5);
        newLoggingBase = newLoggingBase.Substring(0, newLoggingBase.Length - 5);
#pragma warning restore IDE0057 // Substring kann vereinfacht werden
        Directory.Move(oldLoggingBase, newLoggingBase);
      }
      catch (Exception)
      {
      }
    }

    #region private methods

    private static void ConfigureFileLogging(LoggingConfiguration config, string projectName, bool logToUsersTemp, int maxCountArchiveFiles)
    {
      string loggingBase = GetLoggingBase(projectName, logToUsersTemp);
      string fileNameBase;
      // An empty project name gives "trace.log" here, while GetLoggingBase names the directory
      // after the assembly.
      if (string.IsNullOrEmpty(projectName))
      {
        fileNameBase = "trace.log";
      }
      else
      {
        fileNameBase = projectName + ".log";
      }
      // The file rolls over daily into a bak folder with date-based archive names, keeping at most
      // maxCountArchiveFiles archives. The UciCallId column is filled by the NLogExtensions
      // methods that set that property and stays blank for other events.
      FileTarget fileTarget = new FileTarget
      {
        Name = "applicationTraceLogFileTarget",
        FileName = loggingBase + "/" + fileNameBase,
        Layout = "${date:format=yy-MM-dd HH\\:mm\\:ss.fff} | ${threadid:padding=3} | ${level:uppercase=true:fixedLength=True:padding=5:padCharacter= } | ${event-properties:item=UciCallId:uppercase=true:fixedLength=True:padding=8:padCharacter= } | ${logger:fixedLength=True:padding=-20:padCharacter= } | ${callsite:className=false:fileName=false:includeSourcePath=false:methodName=true:includeNamespace=false:cleanNamesOfAnonymousDelegates=true:fixedLength=true:padding=-30:padCharacter= } | ${message} ${onexception: | EXCEPTION\\:${newline}${newline}${newline}${exception:format=tostring:maxInnerExceptionLevel=20}${newline}${newline}}",
        ArchiveEvery = FileArchivePeriod.Day,
        ArchiveFileName = loggingBase + "/bak/{#####}.log",
        ArchiveNumbering = ArchiveNumberingMode.Date,
        MaxArchiveFiles = maxCountArchiveFiles
      };

      config.AddTarget("tracelogfile", fileTarget);
      config.LoggingRules.Add(new LoggingRule("*", LogLevel.Trace, fileTarget));
    }

    public static string GetLoggingBase(string projectName, bool logToUsersTemp)
    {
      string assemblyCompany = AssemblyCompany;

      if (string.IsNullOrEmpty(projectName))
      {
        projectName = Assembly.GetExecutingAssembly().GetName().Name;
      }

      // The root is the machine-wide common application data folder, or the user's temp folder
      // when logToUsersTemp is set.
      string rootAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
      if (logToUsersTemp)
      {
        rootAppDataPath = Path.GetTempPath();
      }
      // The result uses forward slashes with no trailing slash, for example
      // "C:/Users/x/AppData/Local/Temp/<company>/Cyteren.OutlookAddIn/logs".
      // RenameLoggingDirectory depends on this shape.
      return Path.Combine(rootAppDataPath, assemblyCompany, projectName, "logs").Replace("\\", "/").TrimEnd('/');
    }

    /// <summary>
    /// Same shape as GetLoggingBase but without the "logs" segment and always under common
    /// application data; the roaming and local variants below differ only in their root folder.
    /// </summary>
    public static string GetApplicationCommonAppDataBase(string projectName)
    {
      string assemblyCompany = AssemblyCompany;

      if (string.IsNullOrEmpty(projectName))
      {
        projectName = Assembly.GetExecutingAssembly().GetName().Name;
      }
      return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), assemblyCompany, projectName).Replace("\\", "/").TrimEnd('/');
    }

    public static string GetApplicationRoamingAppDataBase(string projectName)
    {
      string assemblyCompany = AssemblyCompany;

      if (string.IsNullOrEmpty(projectName))
      {
        projectName = Assembly.GetExecutingAssembly().GetName().Name;
      }

      return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), assemblyCompany, projectName).Replace("\\", "/").TrimEnd('/');
    }

    public static string GetApplicationLocalAppDataBase(string projectName)
    {
      string assemblyCompany = AssemblyCompany;

      if (string.IsNullOrEmpty(projectName))
      {
        projectName = Assembly.GetExecutingAssembly().GetName().Name;
      }

      return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), assemblyCompany, projectName).Replace("\\", "/").TrimEnd('/');
    }

    public static string AssemblyCompany
    {
      get
      {
        Assembly assembly = Assembly.GetExecutingAssembly();
        // Read by reflection on every access. Without an AssemblyCompanyAttribute, the company
        // segment becomes "CYTEREN".
        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
        if (attributes.Length == 0)
          return "CYTEREN";

        return ((AssemblyCompanyAttribute)attributes[0]).Company;
      }
    }

    #endregion


  }
}
