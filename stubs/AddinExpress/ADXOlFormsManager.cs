// Stand-in for Add-in Express: the Outlook forms manager and its items (AddinExpress.OL). An item
// creates the form named by FormClassName by reflection when the host applies it to an explorer or
// opens an inspector of a matching item type.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using AddinExpress.MSO;

namespace AddinExpress.OL
{
  public enum ADXOlCachingStrategy { None, OneInstanceForAllFolders }
  public enum ADXOlExplorerAllowedDropRegions { None, ADXOlExplorerAllowedDropAll }
  public enum ADXOlInspectorAllowedDropRegions { None, ADXOlInspectorAllowedDropBody }
  public enum ADXOlInspectorLayout { None, ADXOlInspectorPanel }
  public enum ADXOlInspectorMode { None, ADXOlInspectorExplorerAware }

  [Flags]
  public enum ADXOlExplorerItemTypes { None = 0, ADXOlExplorerMail = 1, ADXOlExplorerUnknown = 2 }

  [Flags]
  public enum ADXOlInspectorItemTypes { None = 0, ADXOlInspectorMail = 1, ADXOlInspectorContact = 2 }

  [Flags]
  public enum ADXOlExplorerLayout
  {
    None = 0,
    ADXOlExplorerLayoutBottom = 1,
    ADXOlExplorerLayoutSquare = 2,
    ADXOlExplorerLayoutResize = 4,
    ADXOlExplorerLayoutArrange = 8
  }

  public class ADXOlFormsManager : Component
  {
    public delegate void OnComponentInitialize_EventHandler();

    // Set by the add-in through reflection; nothing here reads it.
#pragma warning disable 169
    private int currentViewID;
#pragma warning restore 169

    public ADXOlFormsManager(IContainer container)
    {
      container.Add(this);
    }

    public List<ADXOlFormsCollectionItem> Items { get; } = new List<ADXOlFormsCollectionItem>();

    public event OnComponentInitialize_EventHandler OnInitialize;

    /// <summary>OnInitialize is raised when the owner connects to its host.</summary>
    public void SetOwner(ADXAddinModule owner)
    {
      owner.AddinInitialize += (sender, e) => OnInitialize?.Invoke();
    }

    public void OpenInspector(object inspector, ADXOlInspectorItemTypes itemType)
    {
      foreach (var item in Items.Where(i => (i.InspectorItemTypes & itemType) != 0))
      {
        item.ShowForm(null, inspector);
      }
    }

    public void CloseExplorer(object explorer)
    {
      foreach (var item in Items)
      {
        item.CloseForms(explorer);
      }
    }
  }

  public class ADXOlFormsCollectionItem : Component
  {
    private readonly List<ADXOlForm> m_forms = new List<ADXOlForm>();

    public ADXOlFormsCollectionItem(IContainer container)
    {
      container.Add(this);
    }

    /// <summary>
    /// These layout settings are only stored. ShowForm reads just Enabled and DefaultRegionState
    /// and shows the form as a separate window, whereas Add-in Express docks the form into the
    /// Outlook region that ExplorerLayout or InspectorLayout names.
    /// </summary>
    public bool AlwaysShowHeader { get; set; }
    public ADXOlCachingStrategy Cached { get; set; }
    public bool CloseButton { get; set; }
    public ADXOlExplorerAllowedDropRegions ExplorerAllowedDropRegions { get; set; }
    public ADXOlExplorerItemTypes ExplorerItemTypes { get; set; }
    public ADXOlExplorerLayout ExplorerLayout { get; set; }
    public string FormClassName { get; set; }
    public bool IsDragDropAllowed { get; set; }
    public bool UseOfficeThemeForBackground { get; set; }
    public ADXOlInspectorAllowedDropRegions InspectorAllowedDropRegions { get; set; }
    public ADXOlInspectorItemTypes InspectorItemTypes { get; set; }
    public ADXOlInspectorLayout InspectorLayout { get; set; }
    public ADXOlInspectorMode InspectorMode { get; set; }
    public bool Enabled { get; set; } = true;
    public ADXRegionState DefaultRegionState { get; set; }

    public void ApplyTo(object explorer)
    {
      ShowForm(explorer, null);
    }

    /// <summary>The form shown last, or null.</summary>
    public ADXOlForm GetCurrentForm()
    {
      // This is the form created last, not the one shown last, because showing an explorer's
      // existing form again leaves it in place in m_forms. Add-in Express instead returns the form
      // of the active Outlook window.
      return m_forms.LastOrDefault();
    }

    internal void ShowForm(object explorer, object inspector)
    {
      if (!Enabled)
        return;
      var form = explorer == null ? null : m_forms.FirstOrDefault(f => f.ExplorerObj == explorer);
      if (form == null)
      {
        form = CreateForm();
        form.AddinModule = ADXAddinModule.CurrentInstance;
        form.ExplorerObj = explorer;
        form.InspectorObj = inspector;
        form.RegionState = DefaultRegionState;
        m_forms.Add(form);
      }
      form.RaiseBeforeFormShow();
      form.Show();
    }

    internal void CloseForms(object explorer)
    {
      foreach (var form in m_forms.Where(f => f.ExplorerObj == explorer).ToList())
      {
        m_forms.Remove(form);
        form.Close();
      }
    }

    // Errors from the form's constructor reach the caller unwrapped.
    private ADXOlForm CreateForm()
    {
      var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(FormClassName)).FirstOrDefault(t => t != null);
      if (type == null)
        throw new TypeLoadException("Form class not found: " + FormClassName);
      try
      {
        return (ADXOlForm)Activator.CreateInstance(type);
      }
      catch (TargetInvocationException ex)
      {
        ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
        throw;
      }
    }
  }
}
