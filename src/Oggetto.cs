/*
 * Holds a sprite's state (texture, position, rotation origin, tint, rotation angle and several
 * flags), draws it, and wraps its position to the opposite screen edge once it leaves the screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Melbebex
{
    public class Oggetto
    {
        public Texture2D texture = null;
        public Vector2 posizione = Vector2.Zero;
        public Vector2 distanza = Vector2.Zero;
        public Vector2 origine = Vector2.Zero;
        public Color colore = Color.GhostWhite;
        public Rectangle rectangle = new Rectangle();
        public bool vivo = true;
        public int type = 0;
        public bool v1 = true;
        public bool v2 = false;
        public bool o1 = false;
        public bool o2 = false;
        public float inc;
        
        public void disegna(SpriteBatch mySprite)
        {
            // The texture must be set first, since its width and height size the destination; this
            // local rectangle hides the field of the same name, which stays unchanged.
            Rectangle rectangle = new Rectangle((int)posizione.X,(int)posizione.Y,texture.Width, texture.Height);
            // inc is the rotation in radians around origine, and the layer depth is 1.
            mySprite.Draw(texture, rectangle, null, colore, inc, origine, SpriteEffects.None, 1);
        }

        /// <summary>
        /// Height comes before width; with w1 = 800, X = -3 becomes 800 and true is returned, while
        /// X = 800 is left as it is.
        /// </summary>
        public bool inSchermo(int h1, int w1)
        {
            bool flag = false;
            if (posizione.X < 0)
            { flag = true; posizione.X = w1; }
            if (posizione.Y < 0)
            { flag = true; posizione.Y = h1; }
            if (posizione.X > w1)
            { flag = true; posizione.X = 0; }
            if (posizione.Y > h1)
            { flag = true; posizione.Y = 0;
            }

            return flag;
        }

    }
}
