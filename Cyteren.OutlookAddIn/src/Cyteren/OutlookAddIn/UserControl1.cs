/*
 * Empty Windows Forms user control exposed to COM under a fixed GUID and ProgId, with only
 * designer initialization.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Cyteren.OutlookAddIn
{
  [ComVisible(true)]
  [Guid("9E834F6F-BF48-46C5-820C-833B05104A8C")]
  [ProgId("ADXXServicePane.ProgID")]
  public partial class UserControl1 : UserControl
  {
    public UserControl1()
    {
      InitializeComponent();
    }
  }
}
