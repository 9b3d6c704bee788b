using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    /// <summary>
    /// Maps world rectangles to a window on the screen: the window shows the world from a camera
    /// point, scaled by the current zoom value.
    /// </summary>
    public class DisplayWindow
    {
        private Viewport m_viewport;
        private float[] m_zoomValues;
        private int m_zoomIndex;
        private Point m_size;
        private Point m_origin;
        private int m_worldWidth;
        private int m_worldHeight;
        private float m_followRatioX;
        private float m_followRatioY;
        private Vector2 m_camera;

        /// <summary>
        /// a_size and a_origin are the window's size and top-left corner on the screen. AutoCenter
        /// lets the point move freely in the middle a_followRatioX by a_followRatioY part of the
        /// window before the view follows it.
        /// </summary>
        public DisplayWindow(Viewport a_viewport, float[] a_zoomValues, int a_zoomIndex, Point a_size, Point a_origin,
            int a_worldWidth, int a_worldHeight, float a_followRatioX, float a_followRatioY)
        {
            m_viewport = a_viewport;
            m_zoomValues = a_zoomValues;
            m_zoomIndex = a_zoomIndex;
            m_size = a_size;
            m_origin = a_origin;
            m_worldWidth = a_worldWidth;
            m_worldHeight = a_worldHeight;
            m_followRatioX = a_followRatioX;
            m_followRatioY = a_followRatioY;
            m_camera = Vector2.Zero;
        }

        /// <summary>
        /// a_fixed keeps the rectangle off the camera: it is only scaled and put in the window.
        /// </summary>
        public void TransformSpriteRectangle(Rectangle a_world, out Rectangle a_screen, bool a_fixed)
        {
            float zoom = m_zoomValues[m_zoomIndex];
            Vector2 camera = a_fixed ? Vector2.Zero : m_camera;
            int left = (int)Math.Round((a_world.Left - camera.X) * zoom);
            int top = (int)Math.Round((a_world.Top - camera.Y) * zoom);
            int right = (int)Math.Round((a_world.Right - camera.X) * zoom);
            int bottom = (int)Math.Round((a_world.Bottom - camera.Y) * zoom);
            a_screen = new Rectangle(m_origin.X + left, m_origin.Y + top, right - left, bottom - top);
        }

        public void ZoomIn()
        {
            if (m_zoomIndex < m_zoomValues.Length - 1)
            {
                m_zoomIndex++;
            }
        }

        public void ZoomOut()
        {
            if (m_zoomIndex > 0)
            {
                m_zoomIndex--;
            }
        }

        /// <summary>
        /// Moves the view so the point stays in it, the view kept inside the world; a view larger
        /// than the world is centred on it.
        /// </summary>
        public void AutoCenter(Vector2 a_point)
        {
            float zoom = m_zoomValues[m_zoomIndex];
            m_camera.X = Follow(m_camera.X, a_point.X, m_size.X / zoom, m_followRatioX, m_worldWidth);
            m_camera.Y = Follow(m_camera.Y, a_point.Y, m_size.Y / zoom, m_followRatioY, m_worldHeight);
        }

        private static float Follow(float a_camera, float a_point, float a_visible, float a_ratio, int a_world)
        {
            if (a_visible >= a_world)
            {
                return (a_world - a_visible) / 2;
            }
            float margin = a_visible * (1.0f - a_ratio) / 2;
            if (a_point < a_camera + margin)
            {
                a_camera = a_point - margin;
            }
            else if (a_point > a_camera + a_visible - margin)
            {
                a_camera = a_point - a_visible + margin;
            }
            return MathHelper.Clamp(a_camera, 0, a_world - a_visible);
        }

        public float[] ZoomValues
        {
            get { return m_zoomValues; }
        }

        public int ZoomIndex
        {
            get { return m_zoomIndex; }
        }
    }
}
