/////////////////////////////////////////////////////////////////////////////////
//
//				INVADER CLASS
//
//	Trojan Goo Space Invaders Game
//	Class to control the invader that move across the screen towards the Sticky Embassy.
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
	/// One reusable enemy out of the 250 that Game1 creates at startup. Spawn places and starts it,
	/// Update moves it left each frame, and when fX drops to 130 or less Game1 calls DamageEmbassy,
	/// which hides it for later reuse.
	/// </summary>
	class Invader
	{
		#region Private Variables
		/// <summary>
		/// A negative speed moves the invader left by that many pixels on each Update call.
		/// </summary>
		private const float SPEED = -0.4f;
		private const float SLOW_SPEED = -0.1f;
		private const float LEVEL_SPEED_MODIFIER = -0.05f;
		/// <summary>
		/// Restored on every Spawn. Update hides the invader once mLife reaches 0, and only the
		/// Life setter lowers it.
		/// </summary>
		private const int MAX_LIFE = 50;
		private int mLife;
		#endregion

		#region Public Properties
		public int Life
		{
			get { return mLife; }
			set { mLife = value; }
		}
		#endregion

		#region Variables
		public SpriteProperties Properties = new SpriteProperties();
		public BoundingBox BoundingBox = new BoundingBox();
		#endregion

		#region Initialize Method
		public Invader( GraphicsDevice theGraphicsDevice, ContentManager theContentManager )
		{
			Properties.fWidth = 32;
			Properties.fHeight = 48;
			Properties.Visible = false;
			Properties.Texture = theContentManager.Load<Texture2D>("./Images/StickyMartian");
			mLife = MAX_LIFE;
		}
		#endregion

		#region Update Method
		public void Update()
		{
			// The invader doesn't move backwards
			if (Properties.fVX > 0)
			{
				// Each goo the invader overlaps adds 0.0008 to fVX per frame in Game1. This clamp
				// makes a fully slowed invader stop rather than move right. Starting from -0.4, it
				// takes 500 such goo-frames to stop.
				Properties.fVX = 0;
			}

			Properties.fX += Properties.fVX;
			Properties.fY += Properties.fVY;

			if (mLife <= 0)
			{
				Properties.Visible = false;
			}

			// The box is only refreshed while the invader is visible. Game1 tests collisions only
			// for visible invaders, so a stale box is never checked.
			if (Properties.Visible)
			{
				// Min.Y sits 32 pixels below the top, so only the bottom 16 rows of the 48-pixel
				// sprite can touch goo.
				BoundingBox.Min = new Vector3(Properties.fX, Properties.fY + 32, 0);
				BoundingBox.Max = new Vector3(Properties.fX + Properties.fWidth, Properties.fY + Properties.fHeight, 0);
			}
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

		#region Spawn Method
		public void Spawn(int startx, int starty)
		{
			Properties.fX = startx;
			Properties.fY = starty;
			Properties.Visible = true;
			Properties.fVX = SPEED;
			Properties.fVY = 0;
			mLife = MAX_LIFE;
		}
		#endregion

		#region ChangeSpeed Method
		public void ChangeSpeed(Boolean fast)
		{
			if (fast)
			{
				Properties.fVX = SPEED;
			}
			else
			{
				Properties.fVX = SLOW_SPEED;
			}
		}
		#endregion

		#region DamageEmbassy Method
		public int DamageEmbassy()
		{
			// invader has reached the embassy and has exploded
			Properties.Visible = false;
			// Damage grows with speed and is truncated. At the full -0.4 it is 10. A goo-slowed
			// -0.1 gives 2.5, which truncates to 2.
			return Math.Abs((int)(Properties.fVX * 25));
		}
		#endregion
	}
}
