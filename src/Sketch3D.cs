using System;
using System.Collections.Generic;
using System.Drawing;

namespace DraviLix
{
	/// <summary>
	/// Draws a Graphics3DData as a wireframe fitted into a box of the screen, moved and zoomed by
	/// the user.
	/// </summary>
	public class Sketch3D
	{
		// One key press moves the drawing by this part of the box, or zooms by this factor.
		private const float MoveStep = 0.05f;
		private const float ZoomStep = 1.2f;

		private Graphics3DData m_Data3D;
		private RectangleF m_DisplayBBox;
		private float m_fZoom = 1.0f;
		private PointF m_Offset = new PointF(0, 0);

		public event UpdateViewDelegate UpdateViewEvent;

		public Sketch3D(Graphics3DData _Data3D)
		{
			Data3D = _Data3D;
		}

		public Graphics3DData Data3D
		{
			get { return m_Data3D; }
			set
			{
				if (m_Data3D != null)
				{
					m_Data3D.UpdateViewEvent -= OnUpdateView;
				}
				m_Data3D = value;
				if (m_Data3D != null)
				{
					m_Data3D.UpdateViewEvent += OnUpdateView;
				}
				OnUpdateView();
			}
		}

		public RectangleF DisplayBBox
		{
			get { return m_DisplayBBox; }
			set
			{
				m_DisplayBBox = value;
				OnUpdateView();
			}
		}

		public void MoveX(bool _bLeft)
		{
			m_Offset.X += (_bLeft ? -MoveStep : MoveStep) * m_DisplayBBox.Width;
			OnUpdateView();
		}

		public void MoveY(bool _bDown)
		{
			m_Offset.Y += (_bDown ? MoveStep : -MoveStep) * m_DisplayBBox.Height;
			OnUpdateView();
		}

		public void Zoom(bool _bIn)
		{
			m_fZoom = _bIn ? m_fZoom * ZoomStep : m_fZoom / ZoomStep;
			OnUpdateView();
		}

		/// <summary>
		/// Draws the lines so that the whole drawing fills the box (less a margin) at zoom 1.
		/// </summary>
		public void Draw(Graphics _Graphics)
		{
			List<PointF[]> lines = m_Data3D.ProjectedLines();
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach (PointF[] line in lines)
			{
				foreach (PointF p in line)
				{
					minX = Math.Min(minX, p.X); maxX = Math.Max(maxX, p.X);
					minY = Math.Min(minY, p.Y); maxY = Math.Max(maxY, p.Y);
				}
			}
			if (minX > maxX || m_DisplayBBox.Width <= 0 || m_DisplayBBox.Height <= 0)
			{
				return;
			}

			float width = Math.Max(maxX - minX, 1e-6f), height = Math.Max(maxY - minY, 1e-6f);
			float scale = 0.9f * Math.Min(m_DisplayBBox.Width / width, m_DisplayBBox.Height / height) * m_fZoom;
			float centerX = m_DisplayBBox.X + m_DisplayBBox.Width / 2 + m_Offset.X;
			float centerY = m_DisplayBBox.Y + m_DisplayBBox.Height / 2 + m_Offset.Y;
			float midX = (minX + maxX) / 2, midY = (minY + maxY) / 2;

			foreach (PointF[] line in lines)
			{
				if (line.Length < 2)
				{
					continue;
				}
				PointF[] screen = new PointF[line.Length];
				for (int nIdx = 0; nIdx < line.Length; nIdx++)
				{
					// the screen's y goes down
					screen[nIdx] = new PointF(centerX + (line[nIdx].X - midX) * scale, centerY - (line[nIdx].Y - midY) * scale);
				}
				_Graphics.DrawLines(Pens.Black, screen);
			}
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
