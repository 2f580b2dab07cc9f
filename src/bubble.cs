/*
 * A bouncing pickup bubble. spawn picks a sprite-sheet row from the name and activates the bubble,
 * Update moves it and reflects it off the screen edges, and handleSpriteMovement animates along
 * the chosen row. Once the bubble has bounced more than eight times, Update renames it "none", and
 * setStaticOn freezes its animation frame. handleSpriteMovement and animate hide the base versions
 * rather than override them, so calls made through an animSprite reference run the base code,
 * which reads row 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace mduel
{
    class bubble:animSprite
    {
        /// <summary>
        /// Counts edge bounces since the last spawn.
        /// </summary>
        public int wallhits;
        /// <summary>
        /// Row index into the sprite sheet, so the source Y is bubbleNum * spriteHeight.
        /// </summary>
        int bubbleNum = 1;
        bool isStatic=false;
        /// <summary>
        /// Only the float scale is set, so Scale stays zero, and Update subtracts Scalef as the
        /// bubble's extent at the right and bottom edges.
        /// </summary>
        public bubble(string name, string power, Texture2D texture1, float scale, Vector2 pos, int width, int height)
        {
            this.name = name;
            this.texture = texture1;
            this.Scalef= scale;
            this.Pos = pos;
            this.spriteWidth = width;
            this.spriteHeight = height;
            this.power = power;
            
        }
        /// <summary>
        /// Names match case-sensitively. Unlisted names keep the previous bubbleNum (1 at first),
        /// and several names share row 7.
        /// </summary>
        public void spawn()
        {
            wallhits = 0;
            if (name == "gun")
            {
                bubbleNum = 10;
            }
            else if (name == "grenade")
            {
                bubbleNum = 14;
            }
            else if (name == "lightning")
            {
                bubbleNum = 12;
            }
            else if (name == "pMine")
            {
                bubbleNum = 13;
            }
            else if (name == "sPuck")
            {
                bubbleNum = 15;
            }
            else if (name == "aStrike")
            {
                bubbleNum = 8;
            }
            else if (name == "tnt")
            {
                bubbleNum = 9;
            }
            else if (name == "kam")
            {
                bubbleNum = 11;
            }
            else if (name == "grapple")
            {
                bubbleNum = 7;
            }
            else if (name == "parachute")
            {
                bubbleNum = 3;
            }
            else if (name == "rope")
            {
                bubbleNum = 7;
            }
            else if (name == "pShield")
            {
                bubbleNum = 4;
            }
            else if (name == "transport")
            {
                bubbleNum = 5;
            }
            else if (name == "invisible")
            {
                bubbleNum = 1;
            }
            else if (name == "abilitykill")
            {
                bubbleNum = 0;
            }
            else if (name == "jumpboots")
            {
                bubbleNum = 2;
            }
            else if (name == "platkill")
            {
                bubbleNum = 20;
            }
            else if (name == "nuke")
            {
                bubbleNum = 17;
            }
            else if (name == "skull")
            {
                bubbleNum = 18;
            }
            else if (name == "freeze")
            {
                bubbleNum = 16;
            }
            else if (name == "fillin")
            {
                bubbleNum = 7;
            }
            else if (name == "swap")
            {
                bubbleNum = 19;
            }
            else if (name == "random")
            {
                bubbleNum = 7;
            }
            else if (name == "gravity")
            {
                bubbleNum = 7;
            }
            else if (name == "VertKill")
            {
                bubbleNum = 6;
            }
            active = true;
        }
        public void setStaticOn()
        {
            isStatic = true;
        }
        public void Update(int screenW, int screenH,bool marsh)
        {
            // Moves by half of Vel each call, but a bounce adds the full reflected Vel, which
            // pushes the bubble back inside before the next check.
            Pos += Vel/2f;
            // The right limit is screenW minus Scalef, so with screenW 800 and Scalef 32 the
            // bubble bounces at X >= 768.
            if (Pos.X >= screenW - Scalef || Pos.X < 0)
            {
                Vel.X *= -1;
                Pos += Vel;
                wallhits++;
            }

            // When marsh is false, the floor sits at seven eighths of the height using integer
            // division, so screenH 480 gives 420 minus Scalef. When marsh is true, the floor is 10
            // pixels above the bottom minus Scalef.
            if(marsh == false)
            {
                if (Pos.Y > (screenH / 8) * 7 - Scalef || Pos.Y < 0)
                {
                    Vel.Y *= -1;
                    Pos += Vel;
                    wallhits++;
                }
            } else if(marsh == true)
            {
                if (Pos.Y > screenH-10 - Scalef || Pos.Y < 0)
                {
                    Vel.Y *= -1;
                    Pos += Vel;
                    wallhits++;
                }
            }

              // More than eight bounces renames the bubble to "none", while active is left as it
              // was.
              if (wallhits > 8)
              {
                  name = "none";
              }
        }

        new public void handleSpriteMovement(GameTime gt)
        {

            // Unlike the base version, this picks the row from bubbleNum instead of row 0.
            sourceRec = new Rectangle(currentFrame * spriteWidth, bubbleNum * spriteHeight, spriteWidth, spriteHeight);
            origin = new Vector2(sourceRect.Width / 2, sourceRect.Height / 2);
            animate(gt);
        }

        void animate(GameTime gt)
        {
            // When static, the timer stops accumulating, so currentFrame stays where it was.
            if(isStatic == false)
            {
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
        }



    }
}
