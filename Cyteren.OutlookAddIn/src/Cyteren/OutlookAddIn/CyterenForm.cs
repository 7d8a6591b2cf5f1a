/*
 * Hosts the WPF MainControl in an Add-in Express Outlook form through an ElementHost, and passes
 * DPI changes and close-button clicks to the add-in module's view model and panel switch.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using AddinExpress.OL;

namespace Cyteren.OutlookAddIn
{
  public partial class CyterenForm : ADXOlForm
  {
    public CyterenForm()
    {
      InitializeComponent();
      // Detaching and re-attaching the child on every resize makes the ElementHost attach the WPF
      // control again.
      this.Resize += (sender, e) =>
      {
        this.elementHost1.Child = null;
        this.elementHost1.Child = this.mainControl1;
      };

      this.ADXCloseButtonClick += CyterenForm_ADXCloseButtonClick;

      this.ADXDPIChanged += CyterenForm_ADXDPIChanged;
    }

    private void CyterenForm_ADXDPIChanged(object sender, ADXOlForm.ADXDPIChangedEventArgs eventArgs)
    {
      (this.AddinModule as AddInModule)?.MainControlViewModel.ApplyDpiScaleFactor(eventArgs.DPIFactor);
    }

    private void CyterenForm_ADXCloseButtonClick(object sender, ADXOlForm.ADXCloseButtonClickEventArgs e)
    {
      (this.AddinModule as AddInModule)?.EnablePanel(false);
    }
  }
}
