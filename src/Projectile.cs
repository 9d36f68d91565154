/////////////////////////////////////////////////////////////////////////////////
//
//				PROJECTILE CLASS
//
//	Trojan Goo Space Invaders Game
//	Class to control the projectile/ Trojan Goo Splats.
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
	/// The single goo shot. Game1 calls Fire on a click while FiringMode is true, and Update moves
	/// the shot each frame. The next click drops a StickyGoo at fX, fY, hides the shot and turns
	/// firing mode back on.
	/// </summary>
	class Projectile
	{
		#region Private Variables
		private Boolean mFiringMode;
		#endregion

		#region Public Properties
		public Boolean FiringMode
		{
			get { return mFiringMode; }
			set { mFiringMode = value; }
		}
		#endregion

		#region Variables
		public SpriteProperties Properties = new SpriteProperties();
		#endregion

		#region Initialize Method
		public Projectile( GraphicsDevice theGraphicsDevice, ContentManager theContentManager )
		{
			Properties.fWidth = 18;
			Properties.fHeight = 16;
			Properties.Visible = false;
			Properties.Texture = theContentManager.Load<Texture2D>("./Images/StickyProjectile");
			// When true the next click fires. When false the next click drops the goo where the
			// shot is.
			mFiringMode = true; // firing mode is on -- another way to fire is as a splat or goo
		}
		#endregion

		#region Update Method
		public void Update()
		{
			// There is no bounds check here. The shot keeps moving, even off screen, until the
			// next click hides it.
			Properties.fX += Properties.fVX;
			Properties.fY += Properties.fVY;
		}
		#endregion

		#region Draw Method
		public void Draw(SpriteBatch theSpriteBatch)
		{
			if (Properties.Visible)
			{
				theSpriteBatch.Draw(Properties.Texture, new Rectangle((int)Properties.fX, (int)Properties.fY, (int)Properties.fWidth, (int)Properties.fHeight), Color.White);
			}
		}
		#endregion

		#region Fire Method
		public void Fire(int startx, int starty, float angle, float speed)
		{
			// The turret's X and Y are its rotation point, so the shot starts at the turret's
			// centre.
			Properties.fX = startx;
			Properties.fY = starty;
			Properties.Visible = true;
			// The speed is scaled by 90 / π, about 28.65. With Game1's 0.3 the shot moves about
			// 8.59 pixels per frame. At angle 0 that is fVX ≈ 8.59 and fVY = 0.
			Properties.fVX = (float)(Math.Cos(angle) * 90 / Math.PI) * speed;
			Properties.fVY = (float)(Math.Sin(angle) * 90 / Math.PI) * speed;
		}
		#endregion
	}
}
