namespace Controls
{
    /// <summary>
    /// A control that holds other controls.
    /// </summary>
    public class PanelControl : Control
    {
        public void AddChild(Control a_child)
        {
            AddChildControl(a_child);
        }

        public void RemoveChild(Control a_child)
        {
            RemoveChildControl(a_child);
        }
    }
}
