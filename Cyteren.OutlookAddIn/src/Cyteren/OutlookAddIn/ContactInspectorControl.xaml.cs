/*
 * A WPF user control that, once loaded, switches the window hosting it to software-only rendering
 * through that window's HwndSource.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

namespace Cyteren.OutlookAddIn {
  public partial class ContactInspectorControl : UserControl {
    public ContactInspectorControl()
    {
      this.InitializeComponent();
      Loaded += UserControl_Loaded;
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      var presentationSource = PresentationSource.FromVisual(this) as HwndSource;
      presentationSource.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
    }
  }
}
