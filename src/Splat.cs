/////////////////////////////////////////////////////////////////////////////////
//
//				SPLAT CLASS
//
//	Trojan Goo Space Invaders Game
//	Class to control the gooey splats that remain somewhat after the Martian invader has exploded on the embassy.
//
/////////////////////////////////////////////////////////////////////////////////
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace StickyGame
{
	/// <summary>
	/// One of three reusable goo marks left where an invader hits the embassy. Game1 cycles Spawn
	/// through slots 0, 1 and 2, so a fourth hit reuses the oldest mark.
	/// </summary>
	class Splat
	{
		#region Variables
		public SpriteProperties Properties = new SpriteProperties();
		public int Life;
		#endregion

		#region Initialize Method
		public Splat( GraphicsDevice theGraphicsDevice, ContentManager theContentManager )
		{
			// Splats use the integer position and size, not the float ones.
			Properties.Width = 44;
			Properties.Height = 48;
			Properties.Texture = theContentManager.Load<Texture2D>("./Images/StickySplat");
			// Visible starts false, so the splat stays hidden until Spawn, even though Life is
			// already 100.
			Life = 100; // lasts for 100 turns
		}
		#endregion

		#region Update Method
		public void Update()
		{
			if (Properties.Visible)
			{
				// Life only counts down while the splat is shown. With Game1 calling Update once
				// per gameplay frame, a splat lasts about 100 frames.
				Life--;
			}
			if (Life <= 0)
			{
				Properties.Visible = false;		
			}
		}
		#endregion

		#region Draw Method
		public void Draw(SpriteBatch theSpriteBatch)
		{
			if (Properties.Visible)
			{
				theSpriteBatch.Draw(Properties.Texture, new Rectangle(this.Properties.X, this.Properties.Y, this.Properties.Width, this.Properties.Height), Color.White);
			}
		}
		#endregion

		#region SpawnMethod
		public void Spawn(int startx, int starty)
		{
			Properties.Visible = true;
			Properties.X = startx;
			Properties.Y = starty;
			// Life is reset so that a reused slot shows for the full count again.
			Life = 100;
		}
		#endregion
	}
}
