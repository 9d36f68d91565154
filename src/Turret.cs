/////////////////////////////////////////////////////////////////////////////////
//
//				TURRET CLASS
//
//	Trojan Goo Space Invaders Game
//	Class to control the Trojan Goo Turret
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
	/// Points the launcher at a target. Game1 calls Update each frame with the cursor's centre,
	/// then reads RotationAngle and X, Y as the start of each shot.
	/// </summary>
	class Turret
	{
		#region Private variables
		private float mRotationAngle = 0;
		#endregion

		#region Public Properties
		public float RotationAngle
		{
			get { return mRotationAngle; }
			set { mRotationAngle = value; }
		}
		#endregion

		#region Variables
		public SpriteProperties Properties = new SpriteProperties();
		#endregion

		#region Initialize Method
		public Turret( GraphicsDevice theGraphicsDevice, ContentManager theContentManager )
		{
			Properties.Width = 96;
			Properties.Height = 64;
			// (48, 312) is the centre of the sprite, not its corner. Draw uses origin (48, 32),
			// half of 96 by 64, so the image is centred on this point and rotates around it.
			Properties.X = Properties.Width/2;
			Properties.Y = 280 + Properties.Height /2;
			Properties.Visible = true;
			Properties.Texture = theContentManager.Load<Texture2D>("./Images/StickyTurret");
		}
		#endregion

		#region Update Method
		public void Update(Vector2 target)
		{
			// The angle is in radians, and because screen Y grows downward, positive values point
			// below. A target at (148, 312) gives 0. A target at (48, 412) gives π/2.
			mRotationAngle = AngleToFace(new Vector2(Properties.X, Properties.Y), target);
		}
		#endregion

		#region Draw Method
		public void Draw(SpriteBatch theSpriteBatch)
		{
			if (Properties.Visible)
			{
				theSpriteBatch.Draw(Properties.Texture, new Rectangle(Properties.X, Properties.Y, Properties.Width, Properties.Height), null, Color.White, mRotationAngle, new Vector2(48,32), SpriteEffects.None, 0);
			}
		}
		#endregion

		#region AngleToFace Method
		float AngleToFace(Vector2 sprite1, Vector2 sprite2)
		{
			//IF THE TWO SPRITES ARE AT THE EXACT SAME LOCATION, RETURN ZERO

			float distanceX = sprite2.X - sprite1.X;
			float distanceY = sprite2.Y - sprite1.Y;
			// Atan2 covers all four quadrants and a zero distanceX without any division.
			// Math.Atan2(0, 0) returns 0.
			return (float)Math.Atan2(distanceY, distanceX);
		}
		#endregion
	}
}
