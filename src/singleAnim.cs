/*
 * Plays one run of frames from one row of a sprite sheet, chosen by modelNum, and switches the
 * sprite off when the run ends. Each call to handleSpriteMovementSingle sets the source rectangle
 * for the current frame, then advances the frame timer. A "shield" replays the run while counter
 * is above zero, and a "TNT" also stops moving.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace mduel {
    class singleAnim : animSprite {
        public int modelNum = 1;

        public singleAnim(string name, string power, Texture2D texture, float scale, Vector2 pos, int width, int height) {
            this.name = name;
            this.texture = texture;
            Scalef = scale;
            Pos = pos;
            spriteWidth = width;
            spriteHeight = height;
            this.power = power;

        }
        public singleAnim() {
        }

        public void setModelNum(int modelIn) {
            modelNum = modelIn;
        }
        public void handleSpriteMovementSingle(GameTime gt) {
            // Column is currentFrame and row is modelNum − 1, so modelNum 1 is the top row; frame
            // 3 with 32 px frames reads from x = 96.
            sourceRec = new Rectangle(currentFrame * spriteWidth, spriteHeight * (modelNum - 1), spriteWidth, spriteHeight);
            origin = new Vector2(sourceRect.Width / 2, sourceRect.Height / 2);
            animate(gt);
        }

        private void animate(GameTime gt) {
            // Time accumulates in milliseconds across calls and is compared with interval to
            // decide when to step a frame.
            timer += (float)gt.ElapsedGameTime.TotalMilliseconds;

            if (timer > interval) {
                currentFrame++;
                // The frame index runs from 0 up to and including frames before wrapping, so
                // frames = 4 shows five frames per run.
                if (currentFrame > frames) {
                    currentFrame = 0;

                    if (name == "shield") {
                        // A shield replays its run counter more times, decrementing once per run,
                        // and goes inactive on the run that ends with counter at 0.
                        if (counter > 0) {
                            counter--;
                        } else {
                            active = false;
                        }
                    } else if (name == "TNT") {
                        Vel.X = 0;
                        Vel.Y = 0;
                        active = false;
                    } else {
                        active = false;
                    }
                }
                // Any time beyond interval is dropped, so frame pace depends on how often this is
                // called.
                timer = 0f;
            }
        }
    }
}
