/////////////////////////////////////////////////////////////////////////////////
//
//				SPRITE PROPERITES CLASS
//
//	Trojan Goo Space Invaders Game
//	Class to hold most game sprite data.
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
	/// Holds a sprite's position, size and velocity as two separate sets, integer and float, that
	/// are never synced. Cursor, Splat and Turret use the integer set. Invader and Projectile use
	/// the float set, and Game1 reads Projectile's fX and fY to place goo.
	/// </summary>
	class SpriteProperties
	{
		#region Variables
		private int mX;
		private int mY;
		private int mWidth;
		private int mHeight;
		private int mVX;
		private int mVY;

		private float mfX;
		private float mfY;
		private float mfWidth;
		private float mfHeight;
		private float mfVX;
		private float mfVY;

		/// <summary>
		/// Every shown sprite class checks this before drawing. Game1 uses it to tell active pooled
		/// objects from idle ones, so new objects start inactive.
		/// </summary>
		public Boolean Visible;
		/// <summary>
		/// Invader, Projectile, Splat and Turret keep their image here. Cursor holds its own two
		/// textures and leaves this unset.
		/// </summary>
		public Texture2D Texture;
		#endregion

		#region Public Properties
		public int X
		{
			get { return mX; }
			set { mX = value; }
		}
		public int Y
		{
			get { return mY; }
			set { mY = value; }
		}
		public int Width
		{
			get { return mWidth; }
			set { mWidth = value; }
		}
		public int Height
		{
			get { return mHeight; }
			set { mHeight = value; }
		}
		public int VX
		{
			get { return mVX; }
			set { mVX = value; }
		}
		public int VY
		{
			get { return mVY; }
			set { mVY = value; }
		}
		public float fX
		{
			get { return mfX; }
			set { mfX = value; }
		}
		public float fY
		{
			get { return mfY; }
			set { mfY = value; }
		}
		public float fWidth
		{
			get { return mfWidth; }
			set { mfWidth = value; }
		}
		public float fHeight
		{
			get { return mfHeight; }
			set { mfHeight = value; }
		}
		public float fVX
		{
			get { return mfVX; }
			set { mfVX = value; }
		}
		public float fVY
		{
			get { return mfVY; }
			set { mfVY = value; }
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Every coordinate, size and velocity starts at 0 and the sprite starts hidden.
		/// </summary>
		public SpriteProperties()
		{
			mX = 0;
			mY = 0;
			mWidth = 0;
			mHeight = 0;
			mVX = 0;
			mVY = 0;

			mfX = 0;
			mfY = 0;
			mfWidth = 0;
			mfHeight = 0;
			mfVX = 0;
			mfVY = 0;

			Visible = false;
		}
		#endregion
	}
}
