/*
 * Registers a Revit add-in. OnStartup initializes shared settings through ApplicationUtility,
 * subscribes to document, view, dialog and application events, and builds a ribbon tab of command
 * buttons; OnShutdown removes the same subscriptions. m_DocumentViewContainerList holds one entry
 * per project document, added when the document is opened, created or first seen on view
 * activation. Each entry grows as views are activated, so site components are hidden in each newly
 * seen view, and the entry is dropped on closing. Save As copies the document's settings section
 * to the new path, closing flushes INI information, and application closing unloads the helper and
 * returns the license. Initialization must succeed and both shared objects must exist before any
 * handler is subscribed, because the handlers use them without null checks.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using DraviLix;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using UIFramework;

namespace SITES;

/// <summary>
/// Revit reads these attributes when it loads the application: manual regeneration, and journaling
/// that records no command data.
/// </summary>
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.NoCommandData)]
public class ExternalApplication : IExternalApplication
{
    /// <summary>
    /// Name of the INI file for ApplicationUtility.Initialize. OnStartup passes the same text as a
    /// literal, so editing this constant alone does not change what Initialize receives.
    /// </summary>
    private const string m_strSitesINIFilename = "SitesRevit.ini";

    /// <summary>
    /// Help file name for Initialize. As with the INI name, OnStartup passes its own literal rather
    /// than this constant.
    /// </summary>
    private const string m_strSitesHelpFilename = "Site Designer for Revit.chm";

    /// <summary>
    /// Created in OnStartup after a successful Initialize and used at shutdown by
    /// ApplicationClosingHandler. It stays null if Initialize fails, but in that case no handler is
    /// subscribed, so that handler never sees the null.
    /// </summary>
    private static RunCommands m_RunCommands = null;

    /// <summary>
    /// Built by the static initializer from ApplicationUtility.RevitVersion when the type is first
    /// used, so each Revit version reads and writes its own key path. OnStartup passes it to
    /// Initialize.
    /// </summary>
    private static string m_strCurUserSitesRegistryKey = $"Software\\Autodesk\\Siteworks for Revit\\Siteworks for Revit {ApplicationUtility.RevitVersion}";

    /// <summary>
    /// One DocumentViewContainer per registered non-family document, holding the document and the
    /// views seen so far. It is created in OnStartup before any handler that reads it is
    /// subscribed. Entries are added through AddDocumentViewContainerToList, views are appended by
    /// ViewActivatedHandler, and entries are removed in DocumentClosingHandler.
    /// </summary>
    private DocumentViewContainerList m_DocumentViewContainerList;

    /// <summary>
    /// Overload bound to DocumentSaving in OnStartup. Its body is empty, so a save to the same path
    /// makes no settings change here.
    /// </summary>
    private void DocumentExitHandler([In] object sender, DocumentSavingEventArgs args)
    {
    }

    /// <summary>
    /// Bound to DocumentSavingAs. When the target path differs from the current one, every setting
    /// stored under the old path's section is written again under the new path, so the renamed file
    /// starts with the same settings; the old section stays in place. Example: saving A.rvt as
    /// B.rvt with two entries under A.rvt gives two eplSetE_SetSettingWithAbbreviation calls keyed
    /// by B.rvt.
    /// </summary>
    private void DocumentExitHandler([In] object sender, DocumentSavingAsEventArgs args)
    {
        Document document = args.Document;
        // Family documents are skipped. A CompareFileNames result of 0 is treated as the same
        // file, which leaves nothing to copy.
        if (document != null && !document.IsFamilyDocument && RevitUtility.CompareFileNames(args.PathName, document.PathName) != 0)
        {
            // The section is read by the document's current path, before the save moves it, so the
            // values come from the old name.
            List<KeyValuePair<string, string>> list = ApplicationUtility.Settings.eplSetE_GetSectionValuesAsList(document.PathName);
            // A null or empty list means the old path has no stored values, and no writes happen.
            if (list != null && list.Count > 0)
            {
                // Each key and value is written unchanged; only the section path changes from the
                // old name to the new one.
                foreach (KeyValuePair<string, string> item in list)
                {
                    ApplicationUtility.Settings.eplSetE_SetSettingWithAbbreviation(args.PathName, item.Key, item.Value);
                }
            }
        }
    }

    /// <summary>
    /// Overload bound to DocumentPrinting; its body is empty.
    /// </summary>
    private void DocumentExitHandler([In] object sender, DocumentPrintingEventArgs args)
    {
    }

    /// <summary>
    /// Runs on each view activation in a project document. It makes sure the document has a
    /// container. The first time a given view is found missing from that container, it hides all
    /// site components in the view and records it. The hide therefore runs once per view until the
    /// document is closed and its entry is dropped.
    /// </summary>
    private void ViewActivatedHandler([In] object sender, ViewActivatedEventArgs args)
    {
    // AddIxnelixRibbonIfNotPresent returns true, so this gate depends only on whether the document
    // is a family document; family documents never get containers.
    if (AddIxnelixRibbonIfNotPresent() && !args.Document.IsFamilyDocument)
	{
		int num = m_DocumentViewContainerList.FindIndexDocument(args.Document);
		// A result of -1 means the document was not registered by the opened or created events. It
		// is registered here, which seeds it with its current views, and the index is looked up
		// again.
		if (num == -1)
		{
			Document document = args.Document;
			AddDocumentViewContainerToList(args.Document);
			num = m_DocumentViewContainerList.FindIndexDocument(args.Document);
		}
		// Registration seeds the container with the views present at that moment. Whether this
		// activation triggers hiding therefore depends on ContainsView finding the view among
		// those and the views appended here. The num >= 0 test keeps the list index valid.
		if (num >= 0 && !m_DocumentViewContainerList.ContainsView(num, args.CurrentActiveView))
		{
			// Hiding runs before the view is recorded. If HideAllSiteComponents throws, the view
			// stays unrecorded and the next activation of it tries again.
			RevitUtility.HideAllSiteComponents(args.Document, args.CurrentActiveView);
			m_DocumentViewContainerList.DocumentViewList[num].ViewList.Add(args.CurrentActiveView);
		}
	}
    }

    /// <summary>
    /// Registers a project document once. FindIndexDocument returning -1 is the only path to
    /// adding, so repeated open, create and activation events for one document produce a single
    /// entry. The document's View elements are collected and deduplicated by name, ignoring case;
    /// the first view met with each name is kept, in collector order.
    /// </summary>
    private void AddDocumentViewContainerToList(Document _Document)
    {
        if (!_Document.IsFamilyDocument && m_DocumentViewContainerList.FindIndexDocument(_Document) == -1)
        {
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(_Document);
            // OfClass(typeof(View)) limits the collector to View elements, so the conditional cast
            // below yields a View for every item.
            IList<Element> list = filteredElementCollector.OfClass(typeof(View)).ToElements();
            List<View> list2 = new List<View>();
            // flag records whether the current view's name is already in list2. It is reset after
            // each duplicate so that the next item starts from false.
            bool flag = false;
            foreach (Element item in list)
            {
                View val = (View)(object)((item is View) ? item : null);
                // Linear scan over the names kept so far, which makes the whole pass quadratic in
                // the number of views. Example: views named Level 1, LEVEL 1 and Site leave Level
                // 1 and Site, and the second view is dropped.
                for (int i = 0; i < list2.Count; i++)
                {
                    if (string.Compare(((Element)list2[i]).Name, ((Element)val).Name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        flag = true;
                        break;
                    }
                }
                // Only views with a name not yet seen are added; a duplicate just clears the flag
                // for the next pass.
                if (!flag)
                {
                    list2.Add(val);
                }
                else
                {
                    flag = false;
                }
            }
            // An entry is added even when the document has no views, so later activations find the
            // document and only append views to it.
            m_DocumentViewContainerList.DocumentViewList.Add(new DocumentViewContainer(_Document, list2));
        }
    }

    /// <summary>
    /// Bound to DocumentCreated. A null document is ignored; AddDocumentViewContainerToList itself
    /// skips family documents and documents already registered.
    /// </summary>
    private void DocumentCreatedHandler([In] object sender, DocumentCreatedEventArgs args)
    {
        Document document = args.Document;
        if (document != null)
        {
            AddDocumentViewContainerToList(document);
        }
    }

    /// <summary>
    /// Bound to DocumentOpened, with the same registration path as DocumentCreatedHandler.
    /// </summary>
    private void DocumentOpenedHandler([In] object sender, DocumentOpenedEventArgs args)
    {
        Document document = args.Document;
        if (document != null)
        {
            AddDocumentViewContainerToList(document);
        }
    }

    /// <summary>
    /// Bound to DocumentClosing. It flushes INI information for the document's path, then drops the
    /// document's container, so a reopened document is registered afresh and its views are treated
    /// as unseen. Any exception is caught and discarded, so this handler never interrupts the
    /// close.
    /// </summary>
    private void DocumentClosingHandler([In] object sender, DocumentClosingEventArgs args)
    {
        try
        {
            Document document = args.Document;
            if (document != null && !document.IsFamilyDocument)
            {
                // Runs before the container is removed. Both steps share one try block, so an
                // exception here skips the removal as well.
                ApplicationUtility.Settings.eplSetE_UpdateIniInformation(document.PathName);
                int num = m_DocumentViewContainerList.FindIndexDocument(document);
                // The bounds check guards RemoveAt. A document that was never registered yields -1
                // and leaves the list unchanged.
                if (num >= 0 && num < m_DocumentViewContainerList.DocumentViewList.Count)
                {
                    m_DocumentViewContainerList.DocumentViewList.RemoveAt(num);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Bound to ApplicationClosing. It unloads the helper, passing the install bitness from
    /// ApplicationUtility, and then calls EPShared.eplLicM_ReturnLicense. Neither call is wrapped
    /// in a try, so an exception from the unload propagates and the license call is skipped.
    /// </summary>
    private void ApplicationClosingHandler([In] object sender, ApplicationClosingEventArgs args)
    {
        m_RunCommands.epl_UnloadHelper(ApplicationUtility.Is64BitInstall);
        EPShared.eplLicM_ReturnLicense();
    }

    /// <summary>
    /// Answers one specific dialog: a task dialog with id TaskDialog_Missing_Third_Party_Updater
    /// whose message names the IXNELIXApplication Symbol Placement Updater. For that case
    /// OverrideResult is given 1001, which closes the dialog with that result instead of waiting
    /// for the user. Every other dialog is left to Revit.
    /// </summary>
    private void DialogBoxShowingHandler([In] object sender, DialogBoxShowingEventArgs args)
    {
        Type type = args.GetType();
        // The conditions short-circuit left to right, so DialogId and Message are read only after
        // the type-name test and the pattern match have both succeeded.
        if (string.Compare(type.Name, "TaskDialogShowingEventArgs", StringComparison.OrdinalIgnoreCase) == 0 && args is TaskDialogShowingEventArgs taskDialogShowingEventArgs && string.Compare(((DialogBoxShowingEventArgs)(object)taskDialogShowingEventArgs).DialogId, "TaskDialog_Missing_Third_Party_Updater", StringComparison.OrdinalIgnoreCase) == 0 && ((TaskDialogShowingEventArgs)(object)taskDialogShowingEventArgs).Message.Contains("IXNELIXApplication : Symbol Placement Updater"))
        {
            ((DialogBoxShowingEventArgs)(object)taskDialogShowingEventArgs).OverrideResult(1001);
        }
    }

    /// <summary>
    /// Called by Revit once when loading the add-in, and the order of steps matters. Initialize
    /// must succeed first; otherwise the method returns -1, Revit's Result.Failed, before any
    /// object is created or any event is subscribed. Next, m_RunCommands and
    /// m_DocumentViewContainerList are created, because the handlers attached afterwards
    /// dereference them. The ribbon is built last, and returning 0 is Result.Succeeded.
    /// </summary>
    public Result OnStartup(UIControlledApplication application)
    {
        IntPtr mainWindowHandle = default(IntPtr);
        mainWindowHandle = application.MainWindowHandle;
        // Initialize receives the version-specific key, the INI and help file names, the main
        // window handle and the product value in a single call.
        if (!ApplicationUtility.Initialize(application.ControlledApplication, m_strCurUserSitesRegistryKey, "SitesRevit.ini", "Site Designer for Revit.chm", mainWindowHandle, RevitProduct.SITES))
        {
            return (Result)(-1);
        }
        m_RunCommands = new RunCommands();
        // Must exist before ViewActivatedHandler and the document handlers are attached below.
        m_DocumentViewContainerList = new DocumentViewContainerList();
        // Passes the fixed RevitVersion.Revit2011 value together with
        // ApplicationUtility.Is64BitInstall.
        m_RunCommands.epl_SetRevitVersion(RevitVersion.Revit2011, ApplicationUtility.Is64BitInstall);
        // The three DocumentExitHandler overloads bind by event argument type:
        // DocumentSavingEventArgs, DocumentPrintingEventArgs and DocumentSavingAsEventArgs.
        // OnShutdown removes each of these nine subscriptions.
        application.ControlledApplication.DocumentOpened += DocumentOpenedHandler;
        application.ControlledApplication.DocumentSaving += DocumentExitHandler;
        application.ControlledApplication.DocumentPrinting += DocumentExitHandler;
        application.ControlledApplication.DocumentSavingAs += DocumentExitHandler;
        application.ControlledApplication.DocumentClosing += DocumentClosingHandler;
        application.ControlledApplication.DocumentCreated += DocumentCreatedHandler;
        application.DialogBoxShowing += DialogBoxShowingHandler;
        application.ViewActivated += ViewActivatedHandler;
        application.ApplicationClosing += ApplicationClosingHandler;
        // Built after the handlers are attached. The ribbon code returns early on a null panel
        // without reporting it, so OnStartup still returns success in that case.
        AddRibbonItems(application);
        return (Result)0;
    }

    /// <summary>
    /// Reorders ribbon tabs by id. It finds the Sites tab, the tab named by the IxnelixRibbonTab
    /// resource and the Add-Ins tab, then moves tabs according to which of them exist. If
    /// RevitRibbonControl.RibbonControl throws TypeInitializationException, the method returns
    /// without touching any tab.
    /// </summary>
    private void SetTabsRight()
    {
        Autodesk.Windows.RibbonControl ribbonControl = null;
        try
        {
            ribbonControl = RevitRibbonControl.RibbonControl;
        }
        catch (TypeInitializationException)
        {
            return;
        }
        Autodesk.Windows.RibbonTab ribbonTab = null;
        // Each index stays -1 until its tab is found. The loop does not stop early, so if an id
        // occurs more than once, the last match wins.
        int num = -1;
        int num2 = -1;
        int num3 = -1;
        for (int i = 0; i < ((IList<Autodesk.Windows.RibbonTab>)ribbonControl.Tabs).Count; i++)
        {
            ribbonTab = ((IList<Autodesk.Windows.RibbonTab>)ribbonControl.Tabs)[i];
            // Tab ids are matched ignoring case against resource strings, so the ids must equal
            // the resource text used when the tab was created.
            if (string.Compare(ribbonTab.Id, EPShared.LocalRM.GetString("IxnelixSitesRibbonTab"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                num = i;
            }
            else if (string.Compare(ribbonTab.Id, EPShared.LocalRM.GetString("IxnelixRibbonTab"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                num2 = i;
            }
            else if (string.Compare(ribbonTab.Id, "Add-Ins", StringComparison.OrdinalIgnoreCase) == 0)
            {
                num3 = i;
            }
        }
        if (num3 != -1)
        {
            // With Add-Ins at index 4 and the Sites tab at 9, Move(9, 5) places Sites directly
            // after Add-Ins. ObservableCollection.Move takes the current index and the target
            // index and shifts the tabs in between.
            if (num != -1)
            {
                ((ObservableCollection<Autodesk.Windows.RibbonTab>)ribbonControl.Tabs).Move(num, num3 + 1);
            }
            if (num2 != -1)
            {
                ((ObservableCollection<Autodesk.Windows.RibbonTab>)ribbonControl.Tabs).Move(num, num3 + 2);
            }
        }
        else if (num != -1 && num2 != -1 && num2 > num)
        {
            ((ObservableCollection<Autodesk.Windows.RibbonTab>)ribbonControl.Tabs).Move(num, num2);
        }
    }

    /// <summary>
    /// Single entry from OnStartup into ribbon construction.
    /// </summary>
    private void AddRibbonItems(UIControlledApplication application)
    {
        CreateSitesRibbon(application);
    }

    /// <summary>
    /// Forwards to the full overload with -1 as the index argument.
    /// </summary>
    private void CreateSitesRibbon(UIControlledApplication application)
    {
        CreateSitesRibbon(application, -1);
    }

    /// <summary>
    /// Builds the whole tab. Each PushButtonData takes its internal name and display text from
    /// resources, plus this assembly's path and a command class's full name, which Revit uses to
    /// run the command when the button is clicked. Each button also gets a tooltip, a help topic id
    /// and an image from a bitmap resource. Panels are created in order: ImportExport, Convert,
    /// Locate, Modify, Report, FamilyManager and Setting. A null panel stops the method and leaves
    /// the remaining panels out.
    /// </summary>
    private void CreateSitesRibbon(UIControlledApplication application, int _nIxnelixRibbonIndex)
    {
        // Path of the running assembly, shared by every button so that all command classes are
        // looked up in this same file.
        string location = Assembly.GetExecutingAssembly().Location;
        // The tab must exist before CreateRibbonPanel can target it by name, and every panel below
        // reuses this resource string as its tab.
        application.CreateRibbonTab(EPShared.LocalRM.GetString("IxnelixSitesRibbonTab"));
        RibbonPanel ribbonPanel = null;
        ribbonPanel = application.CreateRibbonPanel(EPShared.LocalRM.GetString("IxnelixSitesRibbonTab"), EPShared.LocalRM.GetString("ImportExportRibbonPanel"));
        if (ribbonPanel == null)
        {
            return;
        }
        // Image pattern used throughout: GetHbitmap turns the resource bitmap into a GDI handle,
        // and CreateBitmapSourceFromHBitmap builds from it the WPF ImageSource that the button
        // image properties take.
        PushButtonData val = new PushButtonData(EPShared.LocalRM.GetString("ImportLandXMLRibbonButton"), EPShared.LocalRM.GetString("ImportLandXMLRibbonButton"), location, typeof(ImportLandXMLCommand).FullName);
        ((RibbonItemData)val).ToolTip = EPShared.LocalRM.GetString("ImportLandXMLRibbonToolTip");
        ((RibbonItemData)val).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDimportLandXML"));
        ((ButtonData)val).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ImportLandXML).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        // Export button, the second half of the import/export stack.
        PushButtonData val2 = new PushButtonData(EPShared.LocalRM.GetString("ExportLandXMLRibbonButton"), EPShared.LocalRM.GetString("ExportLandXMLRibbonButton"), location, typeof(ExportLandXMLCommand).FullName);
        ((RibbonItemData)val2).ToolTip = EPShared.LocalRM.GetString("ExportLandXMLRibbonToolTip");
        ((RibbonItemData)val2).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDexportLandXML"));
        ((ButtonData)val2).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ExportLandXML).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        // AddStackedItems accepts stacks of two or three items, and each panel below groups its
        // buttons that way.
        ribbonPanel.AddStackedItems((RibbonItemData)(object)val, (RibbonItemData)val2);
        // The Convert panel holds the base toposurface and object-to-toposurface conversion
        // buttons, stacked as a pair.
        ribbonPanel = application.CreateRibbonPanel(EPShared.LocalRM.GetString("IxnelixSitesRibbonTab"), EPShared.LocalRM.GetString("ConvertRibbonPanel"));
        PushButtonData val3 = new PushButtonData(EPShared.LocalRM.GetString("SetBaseTopoSurfaceRibbonButton"), EPShared.LocalRM.GetString("SetBaseTopoSurfaceRibbonButton"), location, typeof(SetBaseToposurfaceCommand).FullName);
        ((RibbonItemData)val3).ToolTip = EPShared.LocalRM.GetString("SetBaseTopoSurfaceRibbonToolTip");
        ((RibbonItemData)val3).LongDescription = EPShared.LocalRM.GetString("SetBaseTopoSurfaceRibbonToolTipLongDescription");
        ((RibbonItemData)val3).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDsetBaseTopo"));
        ((ButtonData)val3).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.SetBaseToposurface).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        // This button's name comes from ToposurfaceConversionRibbonButton, while its tooltip keys
        // use the ConvertObjectToToposurface prefix.
        PushButtonData val4 = new PushButtonData(EPShared.LocalRM.GetString("ToposurfaceConversionRibbonButton"), EPShared.LocalRM.GetString("ToposurfaceConversionRibbonButton"), location, typeof(ConvertObjectToToposurfaceCommand).FullName);
        ((RibbonItemData)val4).ToolTip = EPShared.LocalRM.GetString("ConvertObjectToToposurfaceRibbonToolTip");
        ((RibbonItemData)val4).LongDescription = EPShared.LocalRM.GetString("ConvertObjectToToposurfaceRibbonToolTipLongDescription");
        ((RibbonItemData)val4).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDtopoConversion"));
        ((ButtonData)val4).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ToposurfaceConversion).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ribbonPanel.AddStackedItems((RibbonItemData)(object)val3, (RibbonItemData)val4);
        ribbonPanel = application.CreateRibbonPanel(EPShared.LocalRM.GetString("IxnelixSitesRibbonTab"), EPShared.LocalRM.GetString("LocateRibbonPanel"));
        if (ribbonPanel == null)
        {
            return;
        }
        // Locate buttons also set ToolTipImage, a second bitmap shown in the expanded tooltip.
        PushButtonData val5 = new PushButtonData(EPShared.LocalRM.GetString("LocateSoftTerrainRibbonButton"), EPShared.LocalRM.GetString("LocateSoftTerrainRibbonButton"), location, typeof(LocateSoftTerrainCommand).FullName);
        ((RibbonItemData)val5).ToolTip = EPShared.LocalRM.GetString("LocateSoftTerrainRibbonToolTip");
        ((RibbonItemData)val5).ToolTipImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.tooltip_soft_terrain).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ((RibbonItemData)val5).LongDescription = EPShared.LocalRM.GetString("LocateSoftTerrainRibbonToolTipLongDescription");
        ((RibbonItemData)val5).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDsoftTerrainCreate"));
        ((ButtonData)val5).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.LocateSoftTerrain).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        // The feature line and point wipeout buttons reuse their resource keys for both name and
        // text here and again on the Modify panel. The two sets sit on different panels and point
        // at different command classes.
        PushButtonData val6 = new PushButtonData(EPShared.LocalRM.GetString("FeatureLineRibbonButton"), EPShared.LocalRM.GetString("FeatureLineRibbonButton"), location, typeof(LocateFeatureLineCommand).FullName);
        ((RibbonItemData)val6).ToolTip = EPShared.LocalRM.GetString("LocateFeatureLineRibbonToolTip");
        ((RibbonItemData)val6).ToolTipImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.tooltip_feature_line).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ((RibbonItemData)val6).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDfeatureLineCreate"));
        ((ButtonData)val6).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.LocateFeatureLine).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val7 = new PushButtonData(EPShared.LocalRM.GetString("PointWipeoutRibbonButton"), EPShared.LocalRM.GetString("PointWipeoutRibbonButton"), location, typeof(LocatePointWipeoutCommand).FullName);
        ((RibbonItemData)val7).ToolTip = EPShared.LocalRM.GetString("LocatePointWipeoutRibbonToolTip");
        ((RibbonItemData)val7).ToolTipImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.tooltip_point_wipeout).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ((RibbonItemData)val7).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDpointWipeoutCreate"));
        ((ButtonData)val7).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.LocatePointWipeout).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        // First stack of three on the Locate panel. Street and retaining wall follow as a pair,
        // then sidewalk, parking lot and curb as another three.
        ribbonPanel.AddStackedItems((RibbonItemData)(object)val5, (RibbonItemData)val6, (RibbonItemData)val7);
        PushButtonData val8 = new PushButtonData(EPShared.LocalRM.GetString("LocateStreetRibbonButton"), EPShared.LocalRM.GetString("LocateStreetRibbonButton"), location, typeof(LocateStreetCommand).FullName);
        ((RibbonItemData)val8).ToolTip = EPShared.LocalRM.GetString("LocateStreetRibbonToolTip");
        ((RibbonItemData)val8).ToolTipImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.tooltip_street).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ((RibbonItemData)val8).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDstreetCreate"));
        ((ButtonData)val8).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.LocateStreet).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val9 = new PushButtonData(EPShared.LocalRM.GetString("LocateRetainingWallRibbonButton"), EPShared.LocalRM.GetString("LocateRetainingWallRibbonButton"), location, typeof(LocateRetainingWallCommand).FullName);
        ((RibbonItemData)val9).ToolTip = EPShared.LocalRM.GetString("LocateRetainingWallRibbonToolTip");
        ((RibbonItemData)val9).ToolTipImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.tooltip_retaining_wall).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ((RibbonItemData)val9).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDretainingWallCreate"));
        ((ButtonData)val9).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.LocateRetainingWall).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ribbonPanel.AddStackedItems((RibbonItemData)(object)val8, (RibbonItemData)val9);
        // Sidewalk, parking lot and curb also carry long descriptions in addition to tooltip
        // images.
        PushButtonData val10 = new PushButtonData(EPShared.LocalRM.GetString("LocateSidewalkRibbonButton"), EPShared.LocalRM.GetString("LocateSidewalkRibbonButton"), location, typeof(LocateSideWalkCommand).FullName);
        ((RibbonItemData)val10).ToolTip = EPShared.LocalRM.GetString("LocateSidewalkRibbonToolTip");
        ((RibbonItemData)val10).ToolTipImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.tooltip_sidewalk).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ((RibbonItemData)val10).LongDescription = EPShared.LocalRM.GetString("LocateSidewalkRibbonToolTipLongDescription");
        ((RibbonItemData)val10).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDsidewalkCreate"));
        ((ButtonData)val10).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.LocateSidewalk).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val11 = new PushButtonData(EPShared.LocalRM.GetString("LocateParkingLotRibbonButton"), EPShared.LocalRM.GetString("LocateParkingLotRibbonButton"), location, typeof(LocateParkingLotCommand).FullName);
        ((RibbonItemData)val11).ToolTip = EPShared.LocalRM.GetString("LocateParkingLotRibbonToolTip");
        ((RibbonItemData)val11).ToolTipImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.tooltip_parking_lot).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ((RibbonItemData)val11).LongDescription = EPShared.LocalRM.GetString("LocateParkingLotRibbonToolTipLongDescription");
        ((RibbonItemData)val11).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDparkinglotCreate"));
        ((ButtonData)val11).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.LocateParkingLot).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val12 = new PushButtonData(EPShared.LocalRM.GetString("LocateCurbRibbonButton"), EPShared.LocalRM.GetString("LocateCurbRibbonButton"), location, typeof(LocateCurbCommand).FullName);
        ((RibbonItemData)val12).ToolTip = EPShared.LocalRM.GetString("LocateCurbRibbonToolTip");
        ((RibbonItemData)val12).ToolTipImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.tooltip_curb).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ((RibbonItemData)val12).LongDescription = EPShared.LocalRM.GetString("LocateCurbRibbonToolTipLongDescription");
        ((RibbonItemData)val12).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDcurbCreate"));
        ((ButtonData)val12).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.LocateCurb).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ribbonPanel.AddStackedItems((RibbonItemData)(object)val10, (RibbonItemData)val11, (RibbonItemData)val12);
        // Created even though earlier panels exist; a null here drops the Modify, Report,
        // FamilyManager and Setting panels.
        ribbonPanel = application.CreateRibbonPanel(EPShared.LocalRM.GetString("IxnelixSitesRibbonTab"), EPShared.LocalRM.GetString("ModifyRibbonPanel"));
        if (ribbonPanel == null)
        {
            return;
        }
        // Modify buttons mirror the Locate buttons one for one, each pointing at the Modify
        // command class for the same element type, with long descriptions and no tooltip images.
        PushButtonData val13 = new PushButtonData(EPShared.LocalRM.GetString("ModifySoftTerrainRibbonButton"), EPShared.LocalRM.GetString("ModifySoftTerrainRibbonButton"), location, typeof(ModifySoftTerrainCommand).FullName);
        ((RibbonItemData)val13).ToolTip = EPShared.LocalRM.GetString("ModifySoftTerrainRibbonToolTip");
        ((RibbonItemData)val13).LongDescription = EPShared.LocalRM.GetString("ModifySoftTerrainRibbonToolTipLongDescription");
        ((RibbonItemData)val13).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDsoftTerrainModify"));
        ((ButtonData)val13).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ModifySoftTerrain).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val14 = new PushButtonData(EPShared.LocalRM.GetString("FeatureLineRibbonButton"), EPShared.LocalRM.GetString("FeatureLineRibbonButton"), location, typeof(ModifyFeatureLineCommand).FullName);
        ((RibbonItemData)val14).ToolTip = EPShared.LocalRM.GetString("ModifyFeatureLineRibbonToolTip");
        ((RibbonItemData)val14).LongDescription = EPShared.LocalRM.GetString("ModifyFeatureLineRibbonToolTipLongDescription");
        ((RibbonItemData)val14).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDfeatureLineModify"));
        ((ButtonData)val14).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ModifyFeatureLine).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val15 = new PushButtonData(EPShared.LocalRM.GetString("PointWipeoutRibbonButton"), EPShared.LocalRM.GetString("PointWipeoutRibbonButton"), location, typeof(ModifyPointWipeoutCommand).FullName);
        ((RibbonItemData)val15).ToolTip = EPShared.LocalRM.GetString("ModifyPointWipeoutRibbonToolTip");
        ((RibbonItemData)val15).LongDescription = EPShared.LocalRM.GetString("ModifyPointWipeoutRibbonToolTipLongDescription");
        ((RibbonItemData)val15).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDpointWipeoutModify"));
        ((ButtonData)val15).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ModifyPointWipeout).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ribbonPanel.AddStackedItems((RibbonItemData)(object)val13, (RibbonItemData)val14, (RibbonItemData)val15);
        // Street and retaining wall again form a pair, matching the Locate panel layout.
        PushButtonData val16 = new PushButtonData(EPShared.LocalRM.GetString("ModifyStreetRibbonButton"), EPShared.LocalRM.GetString("ModifyStreetRibbonButton"), location, typeof(ModifyStreetCommand).FullName);
        ((RibbonItemData)val16).ToolTip = EPShared.LocalRM.GetString("ModifyStreetRibbonToolTip");
        ((RibbonItemData)val16).LongDescription = EPShared.LocalRM.GetString("ModifyStreetRibbonToolTipLongDescription");
        ((RibbonItemData)val16).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDstreetModify"));
        ((ButtonData)val16).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ModifyStreet).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val17 = new PushButtonData(EPShared.LocalRM.GetString("ModifyRetainingWallRibbonButton"), EPShared.LocalRM.GetString("ModifyRetainingWallRibbonButton"), location, typeof(ModifyRetainingWallCommand).FullName);
        ((RibbonItemData)val17).ToolTip = EPShared.LocalRM.GetString("ModifyRetainingWallRibbonToolTip");
        ((RibbonItemData)val17).LongDescription = EPShared.LocalRM.GetString("ModifyRetainingWallRibbonToolTipLongDescription");
        ((RibbonItemData)val17).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDretainingWallModify"));
        ((ButtonData)val17).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ModifyRetainingWall).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ribbonPanel.AddStackedItems((RibbonItemData)(object)val16, (RibbonItemData)val17);
        // Last Modify stack: sidewalk, parking lot and curb.
        PushButtonData val18 = new PushButtonData(EPShared.LocalRM.GetString("ModifySidewalkRibbonButton"), EPShared.LocalRM.GetString("ModifySidewalkRibbonButton"), location, typeof(ModifySidewalkCommand).FullName);
        ((RibbonItemData)val18).ToolTip = EPShared.LocalRM.GetString("ModifySidewalkRibbonToolTip");
        ((RibbonItemData)val18).LongDescription = EPShared.LocalRM.GetString("ModifySidewalkRibbonToolTipLongDescription");
        ((RibbonItemData)val18).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDsidewalkModify"));
        ((ButtonData)val18).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ModifySidewalk).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val19 = new PushButtonData(EPShared.LocalRM.GetString("ModifyParkingLotRibbonButton"), EPShared.LocalRM.GetString("ModifyParkingLotRibbonButton"), location, typeof(ModifyParkingLotCommand).FullName);
        ((RibbonItemData)val19).ToolTip = EPShared.LocalRM.GetString("ModifyParkingLotRibbonToolTip");
        ((RibbonItemData)val19).LongDescription = EPShared.LocalRM.GetString("ModifyParkingLotRibbonToolTipLongDescription");
        ((RibbonItemData)val19).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDparkinglotModify"));
        ((ButtonData)val19).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ModifyParkingLot).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val20 = new PushButtonData(EPShared.LocalRM.GetString("ModifyCurbRibbonButton"), EPShared.LocalRM.GetString("ModifyCurbRibbonButton"), location, typeof(ModifyCurbCommand).FullName);
        ((RibbonItemData)val20).ToolTip = EPShared.LocalRM.GetString("ModifyCurbRibbonToolTip");
        ((RibbonItemData)val20).LongDescription = EPShared.LocalRM.GetString("ModifyCurbRibbonToolTipLongDescription");
        ((RibbonItemData)val20).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDcurbModify"));
        ((ButtonData)val20).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ModifyCurb).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ribbonPanel.AddStackedItems((RibbonItemData)(object)val18, (RibbonItemData)val19, (RibbonItemData)val20);
        // The Report panel stacks the annotate button and the report button as a pair.
        ribbonPanel = application.CreateRibbonPanel(EPShared.LocalRM.GetString("IxnelixSitesRibbonTab"), EPShared.LocalRM.GetString("ReportRibbonPanel"));
        if (ribbonPanel == null)
        {
            return;
        }
        PushButtonData val21 = new PushButtonData(EPShared.LocalRM.GetString("AnnotateRibbonButton"), EPShared.LocalRM.GetString("AnnotateRibbonButton"), location, typeof(AnnotateCommand).FullName);
        ((RibbonItemData)val21).ToolTip = EPShared.LocalRM.GetString("AnnotateRibbonToolTip");
        ((RibbonItemData)val21).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDannotate"));
        ((ButtonData)val21).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.Annotate).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val22 = new PushButtonData(EPShared.LocalRM.GetString("SitesReportRibbonButton"), EPShared.LocalRM.GetString("SitesReportRibbonButton"), location, typeof(SitesReportCommand).FullName);
        ((RibbonItemData)val22).ToolTip = EPShared.LocalRM.GetString("SitesReportRibbonToolTip");
        ((RibbonItemData)val22).LongDescription = EPShared.LocalRM.GetString("SitesReportRibbonToolTipLongDescription");
        ((RibbonItemData)val22).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDreports"));
        ((ButtonData)val22).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.Report).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        ribbonPanel.AddStackedItems((RibbonItemData)(object)val21, (RibbonItemData)val22);
        ribbonPanel = application.CreateRibbonPanel(EPShared.LocalRM.GetString("IxnelixSitesRibbonTab"), EPShared.LocalRM.GetString("FamilyManagerRibbonPanel"));
        if (ribbonPanel == null)
        {
            return;
        }
        // A pulldown groups six family manager commands under one large button. Its name and text
        // both come from the panel-name resource, and its large image is the same bitmap used by
        // the street family manager entry.
        PulldownButtonData val23 = new PulldownButtonData(EPShared.LocalRM.GetString("FamilyManagerRibbonPanel"), EPShared.LocalRM.GetString("FamilyManagerRibbonPanel"));
        ((RibbonItemData)val23).ToolTip = EPShared.LocalRM.GetString("SiteComponentFamilyManagerToolTip");
        ((RibbonItemData)val23).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDtipFamilyManagers"));
        ((ButtonData)val23).LargeImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.StreetFamilyManager).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        // AddItem returns a RibbonItem, and the as cast yields the PulldownButton that receives
        // the entries below.
        PulldownButton val24 = ribbonPanel.AddItem((RibbonItemData)(object)val23) as PulldownButton;
        // Pulldown entries set LargeImage rather than Image.
        PushButtonData val25 = new PushButtonData(EPShared.LocalRM.GetString("SoftTerrainFamilyManagerRibbonButton"), EPShared.LocalRM.GetString("SoftTerrainFamilyManagerRibbonButton"), location, typeof(SoftTerrainFamilyManagerCommand).FullName);
        ((RibbonItemData)val25).ToolTip = EPShared.LocalRM.GetString("SoftTerrainFamilyManagerRibbonToolTip");
        ((RibbonItemData)val25).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDfamilyMgrSoftTerrain"));
        ((ButtonData)val25).LargeImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.SoftTerrainManager).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        // Entries appear in the pulldown in the order they are added: soft terrain, street,
        // retaining wall, sidewalk, parking lot, curb.
        val24.AddPushButton(val25);
        PushButtonData val26 = new PushButtonData(EPShared.LocalRM.GetString("StreetFamilyManagerRibbonButton"), EPShared.LocalRM.GetString("StreetFamilyManagerRibbonButton"), location, typeof(StreetsFamilyManagerCommand).FullName);
        ((RibbonItemData)val26).ToolTip = EPShared.LocalRM.GetString("StreetFamilyManagerToolTip");
        ((RibbonItemData)val26).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDfamilyMgrStreet"));
        ((ButtonData)val26).LargeImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.StreetFamilyManager).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        val24.AddPushButton(val26);
        PushButtonData val27 = new PushButtonData(EPShared.LocalRM.GetString("RetainingWallFamilyManagerRibbonButton"), EPShared.LocalRM.GetString("RetainingWallFamilyManagerRibbonButton"), location, typeof(RetainingWallFamilyManagerCommand).FullName);
        ((RibbonItemData)val27).ToolTip = EPShared.LocalRM.GetString("RetainingWallFamilyManagerToolTip");
        ((RibbonItemData)val27).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDfamilyMgrRetainingWall"));
        ((ButtonData)val27).LargeImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.RetainingWallFamilyManager).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        val24.AddPushButton(val27);
        PushButtonData val28 = new PushButtonData(EPShared.LocalRM.GetString("SidewalkFamilyManagerRibbonButton"), EPShared.LocalRM.GetString("SidewalkFamilyManagerRibbonButton"), location, typeof(SidewalkFamilyManagerCommand).FullName);
        ((RibbonItemData)val28).ToolTip = EPShared.LocalRM.GetString("SidewalkFamilyManagerToolTip");
        ((RibbonItemData)val28).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDfamilyMgrSidewalk"));
        ((ButtonData)val28).LargeImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.SidewalkFamilyManager).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        val24.AddPushButton(val28);
        PushButtonData val29 = new PushButtonData(EPShared.LocalRM.GetString("ParkingLotFamilyManagerRibbonButton"), EPShared.LocalRM.GetString("ParkingLotFamilyManagerRibbonButton"), location, typeof(ParkingLotFamilyManagerCommand).FullName);
        ((RibbonItemData)val29).ToolTip = EPShared.LocalRM.GetString("ParkingLotFamilyManagerToolTip");
        ((RibbonItemData)val29).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDfamilyMgrParkinglot"));
        ((ButtonData)val29).LargeImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.ParkingLotFamilyManager).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        val24.AddPushButton(val29);
        PushButtonData val30 = new PushButtonData(EPShared.LocalRM.GetString("CurbFamilyManagerRibbonButton"), EPShared.LocalRM.GetString("CurbFamilyManagerRibbonButton"), location, typeof(CurbFamilyManagerCommand).FullName);
        ((RibbonItemData)val30).ToolTip = EPShared.LocalRM.GetString("CurbFamilyManagerToolTip");
        ((RibbonItemData)val30).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDfamilyMgrCurb"));
        ((ButtonData)val30).LargeImage = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.CurbFamilyManager).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        val24.AddPushButton(val30);
        // The settings panel takes its title from the SettingRibbonButton resource.
        ribbonPanel = application.CreateRibbonPanel(EPShared.LocalRM.GetString("IxnelixSitesRibbonTab"), EPShared.LocalRM.GetString("SettingRibbonButton"));
        if (ribbonPanel == null)
        {
            return;
        }
        // The About and Settings button names are prefixed with the tab name and a space, while
        // the displayed text is the bare resource string.
        PushButtonData val31 = new PushButtonData(EPShared.LocalRM.GetString("IxnelixSitesRibbonTab") + " " + EPShared.LocalRM.GetString("AboutRibbonButton"), EPShared.LocalRM.GetString("AboutRibbonButton"), location, typeof(SitesAboutCommand).FullName);
        ((RibbonItemData)val31).ToolTip = EPShared.LocalRM.GetString("AboutSiteworksRibbonToolTip");
        ((RibbonItemData)val31).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDabout"));
        ((ButtonData)val31).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.About).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        PushButtonData val32 = new PushButtonData(EPShared.LocalRM.GetString("IxnelixSitesRibbonTab") + " " + EPShared.LocalRM.GetString("SettingRibbonButton"), EPShared.LocalRM.GetString("SettingRibbonButton"), location, typeof(SitesSettingsCommand).FullName);
        ((RibbonItemData)val32).ToolTip = EPShared.LocalRM.GetString("SettingRibbonToolTip");
        ((RibbonItemData)val32).SetContextualHelp(new ContextualHelp((ContextualHelpType)1, "HID_SDsettings"));
        ((ButtonData)val32).Image = (System.Windows.Media.ImageSource)(object)Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)SITES.Sites_Core.Resources.Settings).GetHbitmap(), IntPtr.Zero, global::System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        // Settings is passed first, so it sits above About in the stack.
        ribbonPanel.AddStackedItems((RibbonItemData)(object)val32, (RibbonItemData)val31);
    }

    /// <summary>
    /// Returns true, so ViewActivatedHandler's first condition always holds.
    /// </summary>
    private bool AddIxnelixRibbonIfNotPresent()
    {
        return true;
    }

    /// <summary>
    /// Called by Revit when unloading. It detaches the nine subscriptions made in OnStartup, so the
    /// handlers and the shared list stop receiving events, and returning 0 is Result.Succeeded.
    /// </summary>
    public Result OnShutdown(UIControlledApplication application)
    {
        application.ControlledApplication.DocumentOpened -= DocumentOpenedHandler;
        application.ControlledApplication.DocumentSaving -= DocumentExitHandler;
        application.ControlledApplication.DocumentPrinting -= DocumentExitHandler;
        application.ControlledApplication.DocumentSavingAs -= DocumentExitHandler;
        application.ControlledApplication.DocumentClosing -= DocumentClosingHandler;
        application.ControlledApplication.DocumentCreated -= DocumentCreatedHandler;
        application.DialogBoxShowing -= DialogBoxShowingHandler;
        application.ViewActivated -= ViewActivatedHandler;
        application.ApplicationClosing -= ApplicationClosingHandler;
        return (Result)0;
    }
}
