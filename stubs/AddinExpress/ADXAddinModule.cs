// Stand-in for Add-in Express: the add-in module base class (AddinExpress.MSO) and the empty
// Microsoft.Office.Core namespace. Only what the add-in uses; the host (Outlook's part) connects it.
using System;
using System.ComponentModel;

namespace AddinExpress.MSO
{
  public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
  public delegate void ADXError_EventHandler(ADXErrorEventArgs e);

  public class ADXErrorEventArgs : EventArgs
  {
    public Exception ADXError { get; set; }
  }

  public enum ADXOfficeHostApp
  {
    ohaOutlook
  }

  public class ADXAddinModule : Component
  {
    public ADXAddinModule()
    {
      CurrentInstance = this;
    }

    public static ADXAddinModule CurrentInstance { get; private set; }
    public object HostApplication { get; private set; }
    public string AddinName { get; set; }
    public ADXOfficeHostApp SupportedApps { get; set; }
    public bool RegisterForAllUsers { get; set; }

    public event ADXEvents_EventHandler AddinInitialize;
    public event ADXEvents_EventHandler AddinBeginShutdown;
    // Nothing in the stand-in raises errors through it; the add-in only subscribes.
#pragma warning disable 67
    public event ADXError_EventHandler OnError;
#pragma warning restore 67

    public virtual IContainer GetContainer()
    {
      return null;
    }

    public virtual void UninstallControls()
    {
    }

    // No COM registry here: registration does nothing.
    public static void ADXRegister(Type t)
    {
    }

    public static void ADXUnregister(Type t)
    {
    }

    /// <summary>What the host does when it loads the add-in.</summary>
    public void ConnectToHost(object application)
    {
      CurrentInstance = this;
      HostApplication = application;
      AddinInitialize?.Invoke(this, EventArgs.Empty);
    }

    public void DisconnectFromHost()
    {
      AddinBeginShutdown?.Invoke(this, EventArgs.Empty);
    }
  }
}

namespace Microsoft.Office.Core
{
  // The add-in imports this namespace but uses none of its types; a namespace needs one type to exist.
  internal static class NamespacePlaceholder
  {
  }
}
