/*
 * Pairs one topography surface container with a list of project points, and wraps a surface
 * container with a display name so it can be shown as a list item.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
namespace DraviLix
{
    public class ProjectPointsTopoSurfaceContainer
    {
        private TopographySurfaceContainer m_TopographySurfaceContainer;
        private List<Eps_Point> m_ProjectPoints;

        public ProjectPointsTopoSurfaceContainer(TopographySurfaceContainer _TopographySurfaceContainer)
        {
            m_TopographySurfaceContainer = _TopographySurfaceContainer;
            m_ProjectPoints = new List<Eps_Point>();
        }
        /// <summary>
        /// Works like the one-argument constructor but starts the list with one point. A null point
        /// is added as it is.
        /// </summary>
        public ProjectPointsTopoSurfaceContainer(TopographySurfaceContainer _TopographySurfaceContainer, Eps_Point _CurPoint)
        {
            m_TopographySurfaceContainer = _TopographySurfaceContainer;
            m_ProjectPoints = new List<Eps_Point>();
            m_ProjectPoints.Add(_CurPoint);
        }

        public TopographySurfaceContainer TopographySurfaceContainer
        {
            get { return m_TopographySurfaceContainer; }
        }

        public List<Eps_Point> ProjectPoints
        {
            get { return m_ProjectPoints; }
            // The setter swaps the whole list, so code that holds the old list no longer sees
            // later changes.
            set { m_ProjectPoints = value; }
        }       
    }

    public class ToposurfaceItem
    {
        public string Name;
        public TopographySurfaceContainer Value;

        public ToposurfaceItem(string name, TopographySurfaceContainer value)
        {
            Name = name;
            Value = value;
        }
        /// <summary>
        /// Controls that display items through ToString show only Name. The container stays
        /// reachable through Value.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
