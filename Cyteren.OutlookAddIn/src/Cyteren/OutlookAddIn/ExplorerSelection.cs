using Outlook = Microsoft.Office.Interop.Outlook;

namespace Cyteren.OutlookAddIn
{
   internal static class ExplorerSelection
   {
      /// <summary>
      /// Subscribes the handler to the active explorer's SelectionChange, or unsubscribes it from the explorer it
      /// observes; false while there is no explorer yet.
      /// </summary>
      internal static bool Observe(bool observe, ref bool observing, ref Outlook.Explorer explorer, Outlook.ExplorerEvents_10_SelectionChangeEventHandler handler)
      {
         if (observe == observing)
         {
            return true;
         }
         if (observe)
         {
            explorer = AddInModule.CurrentInstance.OutlookApp?.ActiveExplorer();
            if (explorer == null)
            {
               return false;
            }
            explorer.SelectionChange += handler;
         }
         else
         {
            explorer.SelectionChange -= handler;
         }
         observing = observe;
         return true;
      }
   }
}
