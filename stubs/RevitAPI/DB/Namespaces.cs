// Stand-in for the host's API: namespaces the add-in's files name in using lines but call nothing from.
// A namespace exists only with a type in it, so each holds one internal marker.
namespace Autodesk.Revit.DB.ExtensibleStorage { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Analysis { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Electrical { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Visual { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.IFC { internal static class NamespaceMarker { } }
