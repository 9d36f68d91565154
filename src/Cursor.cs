/////////////////////////////////////////////////////////////////////////////////
//
//				CURSOR CLASS
//
//	Trojan Goo Space Invaders Game
//	Class to control the game cursor when using the mouse.
//
///////////////////////////////////////////////////////////////////////////////// 
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace StickyGame
{
	/// <summary>
	/// Tracks the mouse and draws one of two 58 by 58 cursor images. Game1 passes in the mouse
	/// state each frame, and after every click it calls ChangeFiringMode with the projectile's new
	/// mode.
	/// </summary>
	class Cursor
	{
		#region Variables
		private Texture2D FiringTexture;
		private Texture2D SplatTexture;
		public SpriteProperties Properties = new SpriteProperties();
		/// <summary>
		/// While true the firing image is drawn. Game1 passes Projectile.FiringMode, so after a
		/// shot the splat image shows until the goo is dropped.
		/// </summary>
		private Boolean onFiringMode = true;
		#endregion

		#region Initialize Method
		public Cursor( GraphicsDevice theGraphicsDevice, ContentManager theContentManager )
		{
			Properties.Width = 58;
			Properties.Height = 58;
			Properties.Visible = true;

			FiringTexture = theContentManager.Load<Texture2D>("./Images/StickyFiringModeCursor");
			SplatTexture = theContentManager.Load<Texture2D>("./Images/StickySplatModeCursor");
		}
		#endregion

		#region Update Method
		public void Update(MouseState mousestate)
		{
			// The mouse point becomes the top-left corner of the image, not its middle. Game1 aims
			// the turret at X + 29, Y + 24, so a mouse at (100, 200) aims at (129, 224).
			Properties.X = mousestate.X;
			Properties.Y = mousestate.Y;
		}
		#endregion

		#region ChangeFiringMode
		public void ChangeFiringMode(Boolean firingmode)
		{
			onFiringMode = firingmode;
		}
		#endregion

		#region Draw Mode
		public void Draw(SpriteBatch theSpriteBatch)
		{
			if (Properties.Visible)
			{
				if (onFiringMode)
				{
					theSpriteBatch.Draw(FiringTexture, new Rectangle(Properties.X, Properties.Y, Properties.Width, Properties.Height), Color.White);
				}
				else
				{
					theSpriteBatch.Draw(SplatTexture, new Rectangle(Properties.X, Properties.Y, Properties.Width, Properties.Height), Color.White);
				}
			}
		}
		#endregion
	}
}
