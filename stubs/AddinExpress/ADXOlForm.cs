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
    public event EventHandler<ADXCloseButtonClickEventArgs> ADXCloseButtonClick;
    public event EventHandler<ADXDPIChangedEventArgs> ADXDPIChanged;

    internal void RaiseBeforeFormShow()
    {
      ADXBeforeFormShow?.Invoke();
    }

    /// <summary>The region's close button: handlers run, then the form is hidden.</summary>
    public void RaiseCloseButtonClick()
    {
      ADXCloseButtonClick?.Invoke(this, new ADXCloseButtonClickEventArgs());
      Hide();
    }

    public void RaiseDPIChanged(double factor)
    {
      ADXDPIChanged?.Invoke(this, new ADXDPIChangedEventArgs { DPIFactor = factor });
    }
  }
}
