/*
 * An options menu that holds a single entry, the music on/off toggle, created in LoadContent with
 * the armyFONT font and a padding of 22.
 */
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using BaseDataTypes;
using Base;

namespace Bomber
{
	class OptionsMenuScreen : MenuScreen
    {

        MusicMenuEntry musicMenuEntry;

        public OptionsMenuScreen(IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
		{

		}

		public override void LoadContent()
		{
            // base.LoadContent runs before Content is used below.
            base.LoadContent();
			// Create our menu entries.
			musicMenuEntry = new MusicMenuEntry(Content.Load<SpriteFont>("armyFONT"), 22);

			// Add entries to the menu.
			MenuEntries.Add(musicMenuEntry);
		}
	}
}
