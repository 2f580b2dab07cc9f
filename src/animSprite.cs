/*
 * Animates a horizontal strip of equal-width frames on top of GameObject. Each
 * handleSpriteMovement call cuts the current frame's source rectangle, centres the draw origin on
 * it and advances the frame on a timer, and Draw renders that frame rotated and tinted. Scale is
 * either the uniform float Scalef or, when Scalef is zero, the Vector2 Scale, and both colBox and
 * Draw branch on that same test. handleSpriteMovement must run before Draw so that sourceRec and
 * origin are set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace mduel
{
    class animSprite:GameObject
    {
        public string power;
        public float interval=200, Scalef;
        public int spriteWidth = 28, spriteHeight=48;
        public float frames, speed,timer;
        public Color color = Color.White;
        public int currentFrame;
        public float rotAngle;
        public Vector2 colScale;
        public Vector2 origin;
        public Rectangle sourceRec;
        public Rectangle sourceRect
        {
            get
            {
                return sourceRec;
            }
            set
            {
                sourceRec = value;
            }
        }

       /// <summary>
       /// Hides GameObject.colBox. The box is shifted up and left from Pos by a quarter of the
       /// frame size, and its size is half the frame times the scale, with integer division done
       /// first. For example, a 28x48 frame at Pos (100, 100) with Scalef 2 gives a 28x48 box at
       /// (93, 88).
       /// </summary>
       new public Rectangle colBox
        {
            get
            {
                if (Scalef != 0)
                {
                    return new Rectangle((int)(Pos.X - (spriteWidth/4)), (int)(Pos.Y - (spriteHeight/4)), (int)(Scalef * (spriteWidth / 2)), (int)(Scalef * (spriteHeight / 2)));
                }
                return new Rectangle((int)(Pos.X - (spriteWidth / 4)), (int)(Pos.Y - (spriteHeight / 4)), (int)(Scale.X * (spriteWidth / 2)), (int)(Scale.Y * (spriteHeight / 2)));
            }
            // Moves Pos so the box's top-left corner lands at the value's X and Y, and ignores the
            // value's width and height.
            set
            {
                Pos = new Vector2(value.X + (spriteWidth / 4), value.Y + (spriteHeight / 4));
            }
        }

        public int counter;
        /// <summary>
        /// Scale stays zero here, so the Scalef branches apply. Passing 0 falls through to the
        /// Scale branches, where Scale is also zero.
        /// </summary>
        public animSprite(string name, string power, Texture2D texture,float scale, Vector2 pos, int width, int height)
        {
            this.name = name;
            this.texture = texture;
            this.Scalef = scale;
            this.Pos = pos;
            this.spriteWidth = width;
            this.spriteHeight = height;
            this.power = power;

          
        }
        /// <summary>
        /// Copies the vector into both Scale and colScale and forces Scalef to 0, so colBox and
        /// Draw use the Vector2 branches.
        /// </summary>
        public animSprite(string name, string power, Texture2D texture, Vector2 scale, Vector2 pos, int width, int height)
        {
            this.name = name;
            this.texture = texture;
            this.colScale = scale;
            this.Pos = pos;
            this.spriteWidth = width;
            this.spriteHeight = height;
            this.power = power;
            Scalef = 0;
            Scale = scale;
    

        }

        public animSprite()
        {
        }
        public void setRotation(float angle)
        {
            rotAngle = angle;
        }
        public void setColor(Color colorIn)
        {
            color = colorIn;
        }
        /// <summary>
        /// interval becomes speed times 100 milliseconds, so speed 2 gives a new frame every 200
        /// ms. frames acts as the last frame index rather than a count: with frames 3, currentFrame
        /// cycles through 0 to 3.
        /// </summary>
        public void setAnimProp(int frames, float speed)
        {
            this.frames = frames;
            this.speed = speed;
            this.interval = speed * 100;
        }
        public void handleSpriteMovement(GameTime gt)
        {

           // All frames sit in row 0, so frame n starts at x = n * spriteWidth.
           sourceRec = new Rectangle(currentFrame * spriteWidth, 0, spriteWidth, spriteHeight);
            origin = new Vector2(sourceRect.Width / 2, sourceRect.Height / 2);
            animate(gt);
        }

         void animate(GameTime gt)
        {
            // Resetting timer to 0 instead of subtracting interval drops any leftover time, so one
            // call advances at most one frame.
            timer += (float)gt.ElapsedGameTime.TotalMilliseconds;
            if (timer > interval)
            {
                currentFrame++;
                if (currentFrame > frames)
                {
                    currentFrame = 0;
                }
                timer = 0;

            }
        }


        new public void Draw(SpriteBatch batch)
            {
                if(Scalef == 0)
                {
                    batch.Draw(texture, Pos, sourceRec, color, rotAngle, origin, Scale, SpriteEffects.None, 0f);
                }
                else
                {
                    // A float scale is drawn at two thirds of its value, so Scalef 1.5 draws at
                    // 1.0.
                    batch.Draw(texture, Pos, sourceRec, color, rotAngle, origin, Scalef/1.5f, SpriteEffects.None, 0f);
                }
                
            }

        
    }
}
