using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using DraviLix;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXNELIX;

/// <summary>
/// The companion application (plants, plant mixes and patio walks, fences, components, parking
/// stalls). It shares the DraviLix library with the site application and has no ribbon. Its start
/// registers the two updaters that keep placed symbols and mix regions in step with the model.
/// </summary>
[Regeneration(RegenerationOption.Manual)]
[Journaling(JournalingMode.NoCommandData)]
public class ExternalApplication : IExternalApplication
{
    private const string m_strIxnelixINIFilename = "IxnelixRevit.ini";

    private const string m_strIxnelixHelpFilename = "IXNELIX for Revit.chm";

    private static string m_strCurUserIxnelixRegistryKey = $"Software\\Autodesk\\IXNELIX for Revit\\IXNELIX for Revit {ApplicationUtility.RevitVersion}";

    // The updaters are kept by the class, not the instance: TopographySurfaceManagement reaches
    // UpdateGenericModelElementList through a new instance made by reflection.
    private static SymbolPlacementUpdater m_SymbolPlacementUpdater = null;

    private static PlantMixPatioWalkUpdater m_PlantMixPatioWalkUpdater = null;

    private void DocumentOpenedHandler([In] object sender, DocumentOpenedEventArgs args)
    {
        Document document = args.Document;
        if (document != null)
        {
            m_SymbolPlacementUpdater.AddElements(document);
            m_PlantMixPatioWalkUpdater.AddElements(document);
        }
    }

    private void DocumentCreatedHandler([In] object sender, DocumentCreatedEventArgs args)
    {
        Document document = args.Document;
        if (document != null)
        {
            m_SymbolPlacementUpdater.AddElements(document);
            m_PlantMixPatioWalkUpdater.AddElements(document);
        }
    }

    private void DocumentClosingHandler([In] object sender, DocumentClosingEventArgs args)
    {
        Document document = args.Document;
        if (document != null)
        {
            m_SymbolPlacementUpdater.RemoveElements(document);
            m_PlantMixPatioWalkUpdater.RemoveElements(document);
        }
    }

    /// <summary>
    /// The shared utilities are set up here only when the site application has not set them up:
    /// both applications live in one library, and a second set-up would move the site
    /// application's settings file.
    /// </summary>
    public Result OnStartup(UIControlledApplication application)
    {
        IntPtr mainWindowHandle = application.MainWindowHandle;
        if (ApplicationUtility.Settings == null && !ApplicationUtility.Initialize(application.ControlledApplication, m_strCurUserIxnelixRegistryKey, m_strIxnelixINIFilename, m_strIxnelixHelpFilename, mainWindowHandle, RevitProduct.IXNELIX))
        {
            return (Result)(-1);
        }
        // Placed plants, components, fences and stalls are re-placed when their lines move or are
        // deleted; markers and placed items are indexed when added.
        m_SymbolPlacementUpdater = new SymbolPlacementUpdater();
        UpdaterRegistry.RegisterUpdater(m_SymbolPlacementUpdater);
        List<ElementFilter> placedFilters = new List<ElementFilter>();
        foreach (BuiltInCategory category in new BuiltInCategory[] { BuiltInCategory.OST_Planting, BuiltInCategory.OST_Parking, BuiltInCategory.OST_Site, BuiltInCategory.OST_Entourage, BuiltInCategory.OST_Furniture, BuiltInCategory.OST_ElectricalEquipment, BuiltInCategory.OST_GenericModel, BuiltInCategory.OST_LightingFixtures, BuiltInCategory.OST_Columns })
        {
            placedFilters.Add(new ElementCategoryFilter(category));
        }
        ElementFilter linesFilter = new ElementCategoryFilter(BuiltInCategory.OST_Lines);
        UpdaterRegistry.AddTrigger(m_SymbolPlacementUpdater.GetUpdaterId(), new LogicalOrFilter(placedFilters), Element.GetChangeTypeElementAddition());
        UpdaterRegistry.AddTrigger(m_SymbolPlacementUpdater.GetUpdaterId(), new LogicalOrFilter(new List<ElementFilter>(placedFilters) { linesFilter }), Element.GetChangeTypeElementDeletion());
        UpdaterRegistry.AddTrigger(m_SymbolPlacementUpdater.GetUpdaterId(), linesFilter, Element.GetChangeTypeGeometry());
        // Plant mix and patio walk models are tied to their regions when added, and deleted with
        // them.
        m_PlantMixPatioWalkUpdater = new PlantMixPatioWalkUpdater();
        UpdaterRegistry.RegisterUpdater(m_PlantMixPatioWalkUpdater);
        UpdaterRegistry.AddTrigger(m_PlantMixPatioWalkUpdater.GetUpdaterId(), new ElementCategoryFilter(BuiltInCategory.OST_GenericModel), Element.GetChangeTypeElementAddition());
        UpdaterRegistry.AddTrigger(m_PlantMixPatioWalkUpdater.GetUpdaterId(), new LogicalOrFilter(new List<ElementFilter> { new ElementCategoryFilter(BuiltInCategory.OST_Topography), new ElementCategoryFilter(BuiltInCategory.OST_DetailComponents) }), Element.GetChangeTypeElementDeletion());
        application.ControlledApplication.DocumentOpened += DocumentOpenedHandler;
        application.ControlledApplication.DocumentCreated += DocumentCreatedHandler;
        application.ControlledApplication.DocumentClosing += DocumentClosingHandler;
        return (Result)0;
    }

    /// <summary>
    /// Unsubscribes the document handlers and unregisters both updaters.
    /// </summary>
    public Result OnShutdown(UIControlledApplication application)
    {
        application.ControlledApplication.DocumentOpened -= DocumentOpenedHandler;
        application.ControlledApplication.DocumentCreated -= DocumentCreatedHandler;
        application.ControlledApplication.DocumentClosing -= DocumentClosingHandler;
        UpdaterRegistry.UnregisterUpdater(m_SymbolPlacementUpdater.GetUpdaterId());
        UpdaterRegistry.UnregisterUpdater(m_PlantMixPatioWalkUpdater.GetUpdaterId());
        return (Result)0;
    }

    /// <summary>
    /// Called when a toposurface is replaced: the symbol placement updater moves what stood on the
    /// old surface to the new one. Before the application has started there is nothing to move.
    /// </summary>
    public void UpdateGenericModelElementList(string _strCurrentToposurfaceID, string _strNewToposurfaceID, Document _CurrentDocument)
    {
        m_SymbolPlacementUpdater?.UpdateGenericModelElementList(_strCurrentToposurfaceID, _strNewToposurfaceID, _CurrentDocument);
    }
}
