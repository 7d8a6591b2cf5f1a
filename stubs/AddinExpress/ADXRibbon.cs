// Stand-in for Add-in Express: ribbon controls (AddinExpress.MSO). They are Components in the module's
// container; the host raises a click with RaiseClick().
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
  public interface IRibbonControl
  {
    string Id { get; }
  }

  public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

  public enum ADXRibbons
  {
    msrOutlookExplorer
  }

  public enum ADXRibbonXControlSize
  {
    Regular,
    Large
  }

  public abstract class ADXRibbonControl : Component, IRibbonControl
  {
    protected ADXRibbonControl(IContainer container)
    {
      container.Add(this);
    }

    public string Caption { get; set; }
    public string Id { get; set; }
    public List<ADXRibbonControl> Controls { get; } = new List<ADXRibbonControl>();
    public ADXRibbons Ribbons { get; set; }
    public Color ImageTransparentColor { get; set; }
    public ImageList ImageList { get; set; }
    public int Image { get; set; } = -1;
    public ADXRibbonXControlSize Size { get; set; }
    public bool ShowCaption { get; set; } = true;

    public event ADXRibbonOnAction_EventHandler OnClick;

    /// <summary>
    /// Pressed is always false here, and the control is passed as both sender and IRibbonControl.
    /// In Add-in Express, pressed carries the state of a toggle button.
    /// </summary>
    public void RaiseClick()
    {
      OnClick?.Invoke(this, this, false);
    }
  }

  public class ADXRibbonTab : ADXRibbonControl
  {
    public ADXRibbonTab(IContainer container) : base(container) { }
  }

  public class ADXRibbonGroup : ADXRibbonControl
  {
    public ADXRibbonGroup(IContainer container) : base(container) { }
  }

  public class ADXRibbonSplitButton : ADXRibbonControl
  {
    public ADXRibbonSplitButton(IContainer container) : base(container) { }
  }

  public class ADXRibbonMenu : ADXRibbonControl
  {
    public ADXRibbonMenu(IContainer container) : base(container) { }
  }

  public class ADXRibbonButton : ADXRibbonControl
  {
    public ADXRibbonButton(IContainer container) : base(container) { }
  }
}
