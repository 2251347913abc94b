// Stand-in for the host's API: dynamic model updaters (the add-in's updater classes implement IUpdater).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum ChangePriority
    {
        GridsLevelsReferencePlanes,
        Annotations,
        Views,
        FloorsRoofsStructuralWalls,
        DoorsOpeningsWindows,
        FreeStandingComponents,
        MEPAccessoriesFittingsSegmentsWires,
        MEPFixtures,
        MEPSystems,
        Structure,
        MassingAndRooms,
        RoomsSpacesZones,
    }

    /// <summary>The id of an add-in (its GUID in the manifest).</summary>
    public class AddInId
    {
        private readonly Guid m_Guid;

        public AddInId(Guid val) { m_Guid = val; }

        public Guid GetGUID() => m_Guid;
    }

    public class UpdaterId
    {
        private readonly AddInId m_AddInId;
        private readonly Guid m_Guid;

        public UpdaterId(AddInId id, Guid guid)
        {
            m_AddInId = id;
            m_Guid = guid;
        }

        internal AddInId GetAddInId() => m_AddInId;
        public Guid GetGUID() => m_Guid;
    }

    /// <summary>What an updater is given: the document and the elements added, changed and deleted.</summary>
    public class UpdaterData
    {
        private readonly Document m_Document;
        private readonly ICollection<ElementId> m_Added, m_Modified, m_Deleted;

        internal UpdaterData(Document document, ICollection<ElementId> added, ICollection<ElementId> modified, ICollection<ElementId> deleted)
        {
            m_Document = document;
            m_Added = added;
            m_Modified = modified;
            m_Deleted = deleted;
        }

        public Document GetDocument() => m_Document;
        public ICollection<ElementId> GetAddedElementIds() => m_Added;
        public ICollection<ElementId> GetModifiedElementIds() => m_Modified;
        public ICollection<ElementId> GetDeletedElementIds() => m_Deleted;
    }

    /// <summary>The kind of change a trigger answers (made by Element.GetChangeType...).</summary>
    public class ChangeType
    {
        internal enum Kind { Addition, Deletion, Geometry }

        internal readonly Kind m_Kind;

        internal ChangeType(Kind kind) { m_Kind = kind; }
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }
}
