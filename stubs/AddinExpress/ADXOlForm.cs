// Stand-in for Add-in Express: the Outlook region form (AddinExpress.OL), a plain WinForms Form.
using System;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.OL
{
  public enum ADXRegionState
  {
    Normal,
    Hidden,
    Top,
    Both
  }

  public delegate void ADXBeforeFormShow_EventHandler();

  public class ADXOlForm : Form
  {
    public class ADXCloseButtonClickEventArgs : EventArgs
    {
    }

    public class ADXDPIChangedEventArgs : EventArgs
    {
      public double DPIFactor { get; set; }
    }

    public ADXAddinModule AddinModule { get; set; }
    public object ExplorerObj { get; set; }
    public object InspectorObj { get; set; }
    public ADXRegionState RegionState { get; set; }

    public event ADXBeforeFormShow_EventHandler ADXBeforeFormShow;
    // Nothing in the stand-in raises these; the forms only subscribe.
#pragma warning disable 67
    public event EventHandler<ADXCloseButtonClickEventArgs> ADXCloseButtonClick;
    public event EventHandler<ADXDPIChangedEventArgs> ADXDPIChanged;
#pragma warning restore 67

    internal void RaiseBeforeFormShow()
    {
      ADXBeforeFormShow?.Invoke();
    }
  }
}
