using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.Revit.DB;

namespace DraviLix
{
	/// <summary>
	/// The lines of a preview in model coordinates and the coordinate system (UCS) they are seen
	/// in: a rotation whose rows are the screen's right, up and out-of-screen directions in model
	/// coordinates.
	/// </summary>
	public class Graphics3DData
	{
		/// <summary>
		/// The order is the order of the view direction combo box.
		/// </summary>
		public enum ViewDirections
		{
			Top,
			Front,
			Left,
			Right,
			Bottom,
			Back,
			IsoMetric
		}

		// One key press turns the view by this angle.
		private const double RotateStep = Math.PI / 36.0;

		private List<XYZ[]> m_Lines;
		private double[,] m_CurrentUCS;

		/// <summary>
		/// Raised when the view turns, so that the sketch showing it is drawn again.
		/// </summary>
		internal event UpdateViewDelegate UpdateViewEvent;

		public Graphics3DData(List<XYZ[]> _Lines)
		{
			m_Lines = _Lines;
			SetViewDirection(ViewDirections.Top);
		}

		public double[,] CurrentUCS
		{
			get { return m_CurrentUCS; }
			set
			{
				m_CurrentUCS = value;
				OnUpdateView();
			}
		}

		public void RotateX(bool _bPositive)
		{
			Rotate(0, _bPositive);
		}

		public void RotateY(bool _bPositive)
		{
			Rotate(1, _bPositive);
		}

		public void RotateZ(bool _bPositive)
		{
			Rotate(2, _bPositive);
		}

		public void SetViewDirection(ViewDirections _Direction)
		{
			switch (_Direction)
			{
				case ViewDirections.Front:
					m_CurrentUCS = new double[,] { { 1, 0, 0 }, { 0, 0, 1 }, { 0, -1, 0 } };
					break;
				case ViewDirections.Left:
					m_CurrentUCS = new double[,] { { 0, -1, 0 }, { 0, 0, 1 }, { -1, 0, 0 } };
					break;
				case ViewDirections.Right:
					m_CurrentUCS = new double[,] { { 0, 1, 0 }, { 0, 0, 1 }, { 1, 0, 0 } };
					break;
				case ViewDirections.Bottom:
					m_CurrentUCS = new double[,] { { 1, 0, 0 }, { 0, -1, 0 }, { 0, 0, -1 } };
					break;
				case ViewDirections.Back:
					m_CurrentUCS = new double[,] { { -1, 0, 0 }, { 0, 0, 1 }, { 0, 1, 0 } };
					break;
				case ViewDirections.IsoMetric:
					// seen from the front right above: out of the screen is (1, -1, 1)
					double a = 1.0 / Math.Sqrt(2.0), b = 1.0 / Math.Sqrt(6.0), c = 1.0 / Math.Sqrt(3.0);
					m_CurrentUCS = new double[,] { { a, a, 0 }, { -b, b, 2 * b }, { c, -c, c } };
					break;
				default:
					m_CurrentUCS = new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
					break;
			}
			OnUpdateView();
		}

		/// <summary>
		/// The lines seen in the current coordinate system: x to the right, y up (in model units).
		/// </summary>
		internal List<PointF[]> ProjectedLines()
		{
			List<PointF[]> projected = new List<PointF[]>();
			foreach (XYZ[] line in m_Lines)
			{
				PointF[] points = new PointF[line.Length];
				for (int nIdx = 0; nIdx < line.Length; nIdx++)
				{
					XYZ p = line[nIdx];
					points[nIdx] = new PointF((float)(m_CurrentUCS[0, 0] * p.X + m_CurrentUCS[0, 1] * p.Y + m_CurrentUCS[0, 2] * p.Z),
											  (float)(m_CurrentUCS[1, 0] * p.X + m_CurrentUCS[1, 1] * p.Y + m_CurrentUCS[1, 2] * p.Z));
				}
				projected.Add(points);
			}
			return projected;
		}

		/// <summary>
		/// Turns the view about one of the screen's axes (0 right, 1 up, 2 out of the screen).
		/// </summary>
		private void Rotate(int _nAxis, bool _bPositive)
		{
			double angle = _bPositive ? RotateStep : -RotateStep;
			double cos = Math.Cos(angle), sin = Math.Sin(angle);
			int i = (_nAxis + 1) % 3, j = (_nAxis + 2) % 3;
			double[,] ucs = (double[,])m_CurrentUCS.Clone();
			for (int k = 0; k < 3; k++)
			{
				ucs[i, k] = cos * m_CurrentUCS[i, k] - sin * m_CurrentUCS[j, k];
				ucs[j, k] = sin * m_CurrentUCS[i, k] + cos * m_CurrentUCS[j, k];
			}
			CurrentUCS = ucs;
		}

		private void OnUpdateView()
		{
			if (UpdateViewEvent != null)
			{
				UpdateViewEvent();
			}
		}
	}
}
