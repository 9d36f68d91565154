/*
 * Tracks a timed goo sprite. Fire places it, shows it and sets its lifetime from the level. Each
 * Update while it is visible counts that lifetime down by one and hides it at zero, and Draw
 * renders it only while it is visible.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace StickyGame
{
    class StickyGoo
    {
        private const int MAX_LIFE = 3000;
        private const int LEVEL_LIFE_MODIFIER = 200;
        
        private int mLife;
        
        public int Life {
            get { return mLife;}
            set { mLife = value;}
        }
        public SpriteProperties Properties = new SpriteProperties();
        
        public BoundingBox BoundingBox = new BoundingBox();
        
        public StickyGoo(GraphicsDevice theGraphicsDevice, ContentManager theContentManager)
        {
            Properties.Width = 24;
            Properties.Height = 24;
            
            Properties.Texture = theContentManager.Load<Texture2D>("./Images/StickyGoo");
        }
        
        public void Update()
        {
            if (Properties.Visible)
            {
                mLife -= 1;
            }
            
            // This check also runs while hidden, so a goo never fired (life 0) stays hidden.
            if (mLife <= 0)
            {
                Properties.Visible = false;
            }
        }
        
        public void Draw(SpriteBatch theSpriteBatch)
        {
            if (Properties.Visible)
            {
                theSpriteBatch.Draw(Properties.Texture, new Rectangle(Properties.X, Properties.Y, Properties.Width, Properties.Height), Color.White);
            }
        }
        
        public void Fire(int startx, int starty, int level)
        {
            Properties.Visible = true;
            Properties.X = startx;
            Properties.Y = starty;
            
            // Lifetime in Update calls shrinks by 200 per level. Level 5 gives 3000 - 1000 = 2000;
            // level 15 or higher gives zero or less, so the next Update hides it.
            mLife = MAX_LIFE - (level * LEVEL_LIFE_MODIFIER);
            
            // The box spans the 24x24 sprite at z = 0. For example, start (100, 50) gives (100,
            // 50) to (124, 74).
            BoundingBox.Min = new Vector3(Properties.X, Properties.Y, 0);
            BoundingBox.Max = new Vector3(Properties.X + Properties.Width, Properties.Y + Properties.Height, 0);
        }
    }
}
