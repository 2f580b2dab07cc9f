/*
 * Shows a block of white text centred on the screen and lifted 100 px. The constructor wraps the
 * text to the screen width minus 100, then centres it. The center field holds the screen size
 * until CenterText replaces it with the draw position, so the wrap must run before the centring.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace mduel {
    class timedScreen : menu {
        Vector2 center;
        public string text;
        /// <summary>
        /// Only the parameterless menu constructor runs, so none of the panel or list state is set
        /// up.
        /// </summary>
        public timedScreen(string textIn, int screenW, int screenH, SpriteFont font) {
            this.text = textIn;
            center.X = screenW;
            center.Y = screenH;
            wrapText(font);
        }

        private void wrapText(SpriteFont font) {
            String line = String.Empty;
            string returnString = String.Empty;
            string[] wordArray = text.Split(' ');

            foreach (string word in wordArray) {
                // Here center.X still holds the screen width passed to the constructor.
                if (font.MeasureString(line + word).Length() > center.X - 100) {
                    returnString = returnString + line + '\n';
                    line = String.Empty;
                }

                line = line + word + ' ';
            }

            text = returnString + line;
            CenterText(font);
        }

        /// <summary>
        /// Turns the stored screen size into the top-left corner for the text. A 1280×720 screen
        /// and 400×60 text give (440, 230).
        /// </summary>
        private void CenterText(SpriteFont font) {
            int ScreenWidth = (int)center.X, screenHeight = (int)center.Y;
            int messageWidth = (int)font.MeasureString(text).X;
            int messageHeight = (int)font.MeasureString(text).Y;
            center.X = (ScreenWidth / 2) - (messageWidth / 2);
            center.Y = (screenHeight / 2) - (messageHeight / 2) - 100;
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font) {
            spriteBatch.DrawString(font, text, center, Color.White);
        }
    }
}
