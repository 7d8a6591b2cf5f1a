using System;
using System.Diagnostics;

using NLog;

namespace UccNlog
{

  public static class NLogExtensions
  {
    #region Extensions with Level Characterisation
    //
    // TraceMethod
    //-------------
    //
    public static void TraceMethod(this Logger logger)
    {
      logger.TraceMethodInternal("entered", null);
    }

    public static void TraceMethod(this Logger logger, string message)
    {
      logger.TraceMethodInternal(message, null);
    }

    public static void TraceMethodException(this Logger logger, string message, Exception exception)
    {
      logger.TraceMethodInternal(message, exception);
    }

    public static void TraceMethod(this Logger logger, string message, params object[] args)
    {
      logger.TraceMethodInternal(message, null, args);
    }

    public static void TraceMethodException(this Logger logger, string message, Exception exception, params object[] args)
    {
      logger.TraceMethodInternal(message, exception, args);
    }

    public static void LogWithUciCallId(this Logger logger, LogLevel logLevel, string uciCallId, string message, params object[] args)
    {
      // only continue if we need to log the message
      if (!logger.IsEnabled(logLevel)) { return; }

      // The event is built only once the level check passes, so disabled levels cost no allocation
      // or stack walk.
      var info = new LogEventInfo(logLevel, logger.Name, null, message, args);

      try
      {
        // very dirty but ok
        string shortenedCallId = string.IsNullOrEmpty(uciCallId) ? string.Empty : uciCallId.Substring(0, Math.Min(8, uciCallId.Length));
        info.Properties["UciCallId"] = shortenedCallId;
        // Skips one frame so the callsite column shows the caller of this extension, not the
        // extension itself.
        info.SetStackTrace(new StackTrace(1, true), 0);
      }
      catch (Exception)
      {
        // if the Assembly does not match the exact signature required, we just catch
        // ignoring the Caller information - always better then crashing
      }

      logger.Log(info);
    }

    public static void LogExceptionWithUciCallId(this Logger logger, LogLevel logLevel, string uciCallId, string message, Exception ex)
    {
      // only continue if we need to log the message
      if (!logger.IsEnabled(logLevel)) { return; }

      var info = new LogEventInfo(logLevel, logger.Name, null, message, null, ex);

      try
      {
        // very dirty but ok
        string shortenedCallId = string.IsNullOrEmpty(uciCallId) ? string.Empty : uciCallId.Substring(0, Math.Min(8, uciCallId.Length));
        info.Properties["UciCallId"] = shortenedCallId;
        // Skips one frame so the callsite column shows the caller of this extension, not the
        // extension itself.
        info.SetStackTrace(new StackTrace(1, true), 0);
      }
      catch (Exception)
      {
        // if the Assembly does not match the exact signature required, we just catch
        // ignoring the Caller information - always better then crashing
      }

      logger.Log(info);
    }
    #endregion

    #region Internal TraceMethod

    private static void TraceMethodInternal(this Logger logger, string message, Exception exception = null, params object[] args)
    {
      // Frame 2 skips this method and the public TraceMethod overload, so the reported method is
      // the caller's.
      TraceMethodInternal(logger, new StackFrame(2, true), message, exception, false, args);
    }

    private static void TraceMethodInternal(this Logger logger, StackFrame callersFrame, string message, Exception exception = null, bool showTypeName = false, params object[] args)
    {
      string typeName = string.Empty;

      if (showTypeName)
      {
        Type type = callersFrame.GetMethod().DeclaringType;
        if (type != null)
          typeName = type.FullName;
      }

      string methodName = callersFrame.GetMethod().Name;
      // Line numbers are 0 when no PDB symbols are available.
      int lineNum = callersFrame.GetFileLineNumber();

      // Format the extra message
      string formattedMessage = string.Format(message, args);

      // Format the entire message
      string fullMessage = string.Format("{0}{1}{2} at line {3}: {4}", typeName, showTypeName ? "." : string.Empty, methodName, lineNum, formattedMessage);

      if (exception == null)
        logger.Trace(fullMessage);
      else
        logger.TraceException(fullMessage, exception);
    }

    #endregion
  }
}
