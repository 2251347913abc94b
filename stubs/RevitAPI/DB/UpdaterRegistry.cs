// Stand-in for the host's API: the registry of dynamic model updaters and their triggers; the host calls each
// registered updater's Execute when a transaction commits changes to elements its triggers match.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class UpdaterRegistry
    {
        private class Registration
        {
            internal IUpdater Updater;
            internal readonly List<KeyValuePair<ElementFilter, ChangeType>> Triggers = new List<KeyValuePair<ElementFilter, ChangeType>>();
        }

        // The updaters of the session, in the order registered (a new session of the host starts with none).
        private static readonly List<Registration> s_Registrations = new List<Registration>();

        internal static void Clear() => s_Registrations.Clear();

        private static Registration Find(UpdaterId id) =>
            s_Registrations.FirstOrDefault(r => r.Updater.GetUpdaterId().GetGUID() == id.GetGUID());

        public static void RegisterUpdater(IUpdater updater)
        {
            if (Find(updater.GetUpdaterId()) != null)
                throw new Exceptions.ArgumentException("The updater \"" + updater.GetUpdaterName() + "\" is already registered.");
            s_Registrations.Add(new Registration { Updater = updater });
        }

        public static void UnregisterUpdater(UpdaterId id)
        {
            Registration registration = Find(id);
            if (registration == null)
                throw new Exceptions.ArgumentException("The updater is not registered.");
            s_Registrations.Remove(registration);
        }

        /// <summary>The updater is executed for the changes of that type to the elements the filter passes.</summary>
        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change)
        {
            Registration registration = Find(id);
            if (registration == null)
                throw new Exceptions.ArgumentException("The updater is not registered.");
            registration.Triggers.Add(new KeyValuePair<ElementFilter, ChangeType>(filter, change));
        }

        /// <summary>
        /// Called by a committing transaction while it is still open: each updater, by its change priority, is given
        /// the elements added, deleted and changed in the transaction that its triggers match, and may change the
        /// model in the same transaction. An updater that throws is reported and the commit goes on.
        /// </summary>
        internal static void ExecuteUpdaters(Document document)
        {
            if (s_Registrations.Count == 0)
                return;
            var addedIds = new HashSet<int>(document.m_Added.Select(e => e.Id.IntegerValue));
            List<Element> added = document.m_Added.Where(e => e.IsValidObject).Distinct().ToList();
            List<Element> deleted = document.m_Removed.Where(e => !e.IsValidObject && !addedIds.Contains(e.Id.IntegerValue)).Distinct().ToList();
            List<Element> changed = document.m_GeometryChanged.Where(id => !addedIds.Contains(id)).Select(id => document.GetElement(new ElementId(id)))
                                            .Where(e => e != null).ToList();
            foreach (Registration registration in s_Registrations.OrderBy(r => r.Updater.GetChangePriority()).ToList())
            {
                Func<ChangeType.Kind, Element, bool> matches = (kind, e) => registration.Triggers.Any(t => t.Value.m_Kind == kind && t.Key.Passes(e));
                ICollection<ElementId> addedMatched = added.Where(e => matches(ChangeType.Kind.Addition, e)).Select(e => e.Id).ToList();
                ICollection<ElementId> deletedMatched = deleted.Where(e => PassesDeleted(e, x => matches(ChangeType.Kind.Deletion, x))).Select(e => e.Id).ToList();
                ICollection<ElementId> changedMatched = changed.Where(e => matches(ChangeType.Kind.Geometry, e)).Select(e => e.Id).ToList();
                if (addedMatched.Count == 0 && deletedMatched.Count == 0 && changedMatched.Count == 0)
                    continue;
                try
                {
                    registration.Updater.Execute(new UpdaterData(document, addedMatched, changedMatched, deletedMatched));
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Warning: the updater \"" + registration.Updater.GetUpdaterName() + "\" threw an exception: " + ex.GetType().Name + ": " + ex.Message);
                }
            }
        }

        /// <summary>A deleted element is matched as it was before its deletion.</summary>
        private static bool PassesDeleted(Element e, Func<Element, bool> passes)
        {
            e.m_Deleted = false;
            try { return passes(e); }
            finally { e.m_Deleted = true; }
        }
    }
}
