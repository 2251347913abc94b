/*
 * Builds geometry options from the view, flattens the element's geometry into polylines by
 * recursing through instances and nested geometry elements, and hands the list to a new
 * Graphics3DData, which starts in the top view. A null element gives a preview with no lines.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DraviLix
{
	/// <summary>
	/// Reads an element's geometry as seen in a view (curves, the edges of solids and meshes, the
	/// geometry of instances) into the line lists a Graphics3DData draws.
	/// </summary>
	public class GeometryData
	{
		private Graphics3DData m_Data3D;

		public GeometryData(Autodesk.Revit.ApplicationServices.Application _Application, Element _Element, View _View)
			: this(_Application, _Element, ViewDetailLevel.Undefined, _View)
		{
		}

		public GeometryData(Autodesk.Revit.ApplicationServices.Application _Application, Element _Element, ViewDetailLevel _DetailLevel, View _View)
		{
			Options options = _Application.Create.NewGeometryOptions();
			options.View = _View;
			// The view decides the detail level unless one is asked for.
			if (_DetailLevel != ViewDetailLevel.Undefined)
			{
				options.DetailLevel = _DetailLevel;
			}

			List<XYZ[]> lines = new List<XYZ[]>();
			// With no element the list stays empty, so Data3D is still set and draws nothing.
			if (_Element != null)
			{
				AddGeometry(_Element.get_Geometry(options), lines);
			}
			m_Data3D = new Graphics3DData(lines);
		}

		public Graphics3DData Data3D
		{
			get { return m_Data3D; }
		}

		private static void AddGeometry(IEnumerable<GeometryObject> _Geometry, List<XYZ[]> _Lines)
		{
			// Null geometry adds nothing, so this is also where a recursive call on an empty
			// instance stops.
			if (_Geometry == null)
			{
				return;
			}
			foreach (GeometryObject geometryObject in _Geometry)
			{
				if (geometryObject is Curve)
				{
					_Lines.Add(ToArray(((Curve)geometryObject).Tessellate()));
				}
				else if (geometryObject is Solid)
				{
					foreach (Edge edge in ((Solid)geometryObject).Edges)
					{
						_Lines.Add(ToArray(edge.Tessellate()));
					}
				}
				else if (geometryObject is Mesh)
				{
					Mesh mesh = (Mesh)geometryObject;
					for (int nIdx = 0; nIdx < mesh.NumTriangles; nIdx++)
					{
						MeshTriangle triangle = mesh.get_Triangle(nIdx);
						// Each triangle becomes a closed polyline of four points, the first vertex
						// repeated, so all three edges are drawn; an edge shared by two triangles
						// is drawn twice.
						_Lines.Add(new XYZ[] { triangle.get_Vertex(0), triangle.get_Vertex(1), triangle.get_Vertex(2), triangle.get_Vertex(0) });
					}
				}
				else if (geometryObject is GeometryInstance)
				{
					// GetInstanceGeometry gives the instance's geometry already placed by its
					// transform, so these points are in model coordinates like the rest.
					AddGeometry(((GeometryInstance)geometryObject).GetInstanceGeometry(), _Lines);
				}
				else if (geometryObject is GeometryElement)
				{
					AddGeometry((GeometryElement)geometryObject, _Lines);
				}
			}
		}

		/// <summary>
		/// Tessellated points come as a list; each polyline is stored as an array.
		/// </summary>
		private static XYZ[] ToArray(IList<XYZ> _Points)
		{
			XYZ[] points = new XYZ[_Points.Count];
			_Points.CopyTo(points, 0);
			return points;
		}
	}
}
