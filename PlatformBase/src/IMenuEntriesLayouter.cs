using Microsoft.Xna.Framework;

namespace Base
{
    /// <summary>
    /// Places a menu's entries (in the virtual resolution) and says where each direction moves
    /// the selection.
    /// </summary>
    public interface IMenuEntriesLayouter
    {
        Vector2 GetEntryPosition(int a_index);

        int Left(int a_selectedEntry, int a_entryCount);
        int Right(int a_selectedEntry, int a_entryCount);
        int Up(int a_selectedEntry, int a_entryCount);
        int Down(int a_selectedEntry, int a_entryCount);
    }
}
