using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Base;

namespace Controls
{
    /// <summary>
    /// A UI element placed at Position inside its parent; its children are drawn at their own
    /// positions from its origin. Its size is computed when first asked after a change.
    /// </summary>
    public class Control
    {
        Vector2 m_position;
        Vector2? m_size;
        Control m_parent;
        protected List<Control> m_children = new List<Control>();

        public Vector2 Position
        {
            get { return m_position; }
            set
            {
                m_position = value;
                if (m_parent != null)
                    m_parent.InvalidateAutoSize();
            }
        }

        public Control Parent
        {
            get { return m_parent; }
        }

        /// <summary>
        /// The size ComputeSize gives, kept until InvalidateAutoSize.
        /// </summary>
        public Vector2 Size
        {
            get
            {
                if (!m_size.HasValue)
                    m_size = ComputeSize();
                return m_size.Value;
            }
        }

        /// <summary>
        /// Drops the kept size of this control and of its parents.
        /// </summary>
        public void InvalidateAutoSize()
        {
            m_size = null;
            if (m_parent != null)
                m_parent.InvalidateAutoSize();
        }

        /// <summary>
        /// The box holding every child.
        /// </summary>
        public virtual Vector2 ComputeSize()
        {
            Vector2 size = Vector2.Zero;
            foreach (Control child in m_children)
            {
                size = Vector2.Max(size, child.Position + child.Size);
            }
            return size;
        }

        /// <summary>
        /// Draws the children; context.DrawOffset is this control's place on screen.
        /// </summary>
        public virtual void Draw(DrawContext context)
        {
            Vector2 origin = context.DrawOffset;
            foreach (Control child in m_children)
            {
                context.DrawOffset = origin + child.Position;
                child.Draw(context);
            }
            context.DrawOffset = origin;
        }

        public virtual void HandleInput(InputState a_input, PlayerIndex? a_controllingPlayer)
        {
            foreach (Control child in m_children)
            {
                child.HandleInput(a_input, a_controllingPlayer);
            }
        }

        protected void AddChildControl(Control a_child)
        {
            if (a_child.m_parent != null)
                a_child.m_parent.RemoveChildControl(a_child);
            a_child.m_parent = this;
            m_children.Add(a_child);
            InvalidateAutoSize();
        }

        protected void RemoveChildControl(Control a_child)
        {
            if (m_children.Remove(a_child))
            {
                a_child.m_parent = null;
                InvalidateAutoSize();
            }
        }
    }
}
