namespace Cyteren.OutlookAddIn
{
  partial class AddInModule
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.adxOlFormsManager1 = new AddinExpress.OL.ADXOlFormsManager(this.components);
        this.mainControl = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
        this.mailInspector = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
        this.contactInspector = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
        this.adxRibbonTab2 = new AddinExpress.MSO.ADXRibbonTab(this.components);
        this.adxRibbonGroup2 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
        this.adxRibbonSplitButton1 = new AddinExpress.MSO.ADXRibbonSplitButton(this.components);
        this.adxRibbonMenu1 = new AddinExpress.MSO.ADXRibbonMenu(this.components);
        this.adxRibbonButtonShowPanel = new AddinExpress.MSO.ADXRibbonButton(this.components);
        // 
        // adxOlFormsManager1
        // 
        this.adxOlFormsManager1.Items.Add(this.mainControl);
        this.adxOlFormsManager1.Items.Add(this.mailInspector);
        this.adxOlFormsManager1.Items.Add(this.contactInspector);
        this.adxOlFormsManager1.SetOwner(this);
        // 
        // mainControl
        // 
        this.mainControl.AlwaysShowHeader = true;
        this.mainControl.Cached = AddinExpress.OL.ADXOlCachingStrategy.OneInstanceForAllFolders;
        this.mainControl.CloseButton = true;
        this.mainControl.ExplorerAllowedDropRegions = AddinExpress.OL.ADXOlExplorerAllowedDropRegions.ADXOlExplorerAllowedDropAll;
        this.mainControl.ExplorerItemTypes = AddinExpress.OL.ADXOlExplorerItemTypes.ADXOlExplorerMail | AddinExpress.OL.ADXOlExplorerItemTypes.ADXOlExplorerUnknown;
        this.mainControl.ExplorerLayout = AddinExpress.OL.ADXOlExplorerLayout.ADXOlExplorerLayoutBottom | AddinExpress.OL.ADXOlExplorerLayout.ADXOlExplorerLayoutSquare | AddinExpress.OL.ADXOlExplorerLayout.ADXOlExplorerLayoutResize | AddinExpress.OL.ADXOlExplorerLayout.ADXOlExplorerLayoutArrange;
        this.mainControl.FormClassName = "Cyteren.OutlookAddIn.CyterenForm";
        this.mainControl.IsDragDropAllowed = true;
        this.mainControl.UseOfficeThemeForBackground = true;
        // 
        // mailInspector
        // 
        this.mailInspector.AlwaysShowHeader = true;
        this.mailInspector.FormClassName = "Cyteren.OutlookAddIn.InspectorForm";
        this.mailInspector.InspectorAllowedDropRegions = AddinExpress.OL.ADXOlInspectorAllowedDropRegions.ADXOlInspectorAllowedDropBody;
        this.mailInspector.InspectorItemTypes = AddinExpress.OL.ADXOlInspectorItemTypes.ADXOlInspectorMail;
        this.mailInspector.InspectorLayout = AddinExpress.OL.ADXOlInspectorLayout.ADXOlInspectorPanel;
        this.mailInspector.InspectorMode = AddinExpress.OL.ADXOlInspectorMode.ADXOlInspectorExplorerAware;
        this.mailInspector.UseOfficeThemeForBackground = true;
        // 
        // contactInspector
        // 
        this.contactInspector.AlwaysShowHeader = true;
        this.contactInspector.FormClassName = "Cyteren.OutlookAddIn.InspectorForm";
        this.contactInspector.InspectorAllowedDropRegions = AddinExpress.OL.ADXOlInspectorAllowedDropRegions.ADXOlInspectorAllowedDropBody;
        this.contactInspector.InspectorItemTypes = AddinExpress.OL.ADXOlInspectorItemTypes.ADXOlInspectorContact;
        this.contactInspector.InspectorLayout = AddinExpress.OL.ADXOlInspectorLayout.ADXOlInspectorPanel;
        this.contactInspector.UseOfficeThemeForBackground = true;
        // 
        // adxRibbonTab2
        // 
        this.adxRibbonTab2.Caption = "CYTEREN";
        this.adxRibbonTab2.Controls.Add(this.adxRibbonGroup2);
        this.adxRibbonTab2.Id = "adxRibbonTab_f2840e777a874c1c87a0f92dbc51136d";
        this.adxRibbonTab2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
        // 
        // adxRibbonGroup2
        // 
        this.adxRibbonGroup2.Controls.Add(this.adxRibbonSplitButton1);
        this.adxRibbonGroup2.Id = "adxRibbonGroup_10f1fd56a3974a78ac48afdfe37bb513";
        this.adxRibbonGroup2.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.adxRibbonGroup2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
        // 
        // adxRibbonSplitButton1
        // 
        this.adxRibbonSplitButton1.Caption = "CYTEREN";
        this.adxRibbonSplitButton1.Controls.Add(this.adxRibbonMenu1);
        this.adxRibbonSplitButton1.Id = "adxRibbonSplitButton_5c71c5de88944d5c97bde0c526045b00";
        this.adxRibbonSplitButton1.ImageList = m_imageList;
        this.adxRibbonSplitButton1.Image = 0;
        this.adxRibbonSplitButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.adxRibbonSplitButton1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
        this.adxRibbonSplitButton1.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
        this.adxRibbonSplitButton1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonSplitButton1_OnClick);
        // 
        // adxRibbonMenu1
        // 
        this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonShowPanel);
        this.adxRibbonMenu1.Id = "adxRibbonMenu_81794473e93241918f31d8fc6c712a92";
        this.adxRibbonMenu1.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.adxRibbonMenu1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
        this.adxRibbonMenu1.ShowCaption = false;
        // 
        // adxRibbonButtonShowPanel
        // 
        this.adxRibbonButtonShowPanel.Caption = "Show Panel";
        this.adxRibbonButtonShowPanel.Id = "adxRibbonButton_8d3a0e46475641a895b363a21f9de25f";
        this.adxRibbonButtonShowPanel.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.adxRibbonButtonShowPanel.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
        this.adxRibbonButtonShowPanel.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonShowPanel_OnClick);
        // 
        // AddInModule
        // 
        this.AddinName = "Cyteren.OutlookAddIn";
        this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
        this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
    }

    #endregion
  }
}
