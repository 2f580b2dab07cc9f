/*
 * Holds an object's texture, position, velocity and size, and draws it stretched over a rectangle
 * built from position and size. The constructors that take arguments leave the object inactive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace mduel
{
    class GameObject
    {
        public Texture2D texture;
        public Vector2 Pos, Vel;
        public Vector2 Scale;
        /// <summary>
        /// Rebuilt on each read, with Pos as the top-left corner and Scale as width and height in
        /// pixels, truncated to int. For example, Pos (10.7, 5) with Scale (32, 16) gives a 32x16
        /// box at (10, 5).
        /// </summary>
        public Rectangle colBox
        {
            get
            {
                return new Rectangle((int)Pos.X, (int)Pos.Y, (int)Scale.X, (int)Scale.Y);
            }
        }
        public string name;
        public bool active;


        public GameObject()
        {
        }

        public GameObject(string name, Texture2D texture, Vector2 scale, Vector2 pos)
        {
            this.name = name;
            this.texture = texture;
            this.Scale = scale;
            this.Pos = pos;
            this.active = false;

        }
        public GameObject(string name, Texture2D texture, Vector2 scale, Vector2 pos, Vector2 vel)
        {
            this.name = name;
            this.texture = texture;
            this.Scale = scale;
            this.Pos = pos;
            this.Vel = vel;
            this.active = false;
        }




        /// <summary>
        /// The whole texture is drawn untinted into colBox, so it is stretched to Scale.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
             spriteBatch.Draw(texture, colBox, Color.White);
        }
    }
}
