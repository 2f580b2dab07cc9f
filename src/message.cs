/*
 * Shows a fixed message panel: a border in a chosen colour, a title tab, body text wrapped to the
 * box, and up to three hint labels along the bottom. messageText stores new body text and clears
 * the wrapped flag. The next Draw then wraps it once against the font and keeps the result for
 * later frames. menu.Draw is not virtual, so this Draw runs only when it is called through a
 * message-typed reference.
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
    class message : menu {
        int type;
        string text;
        /// <summary>
        /// Set once the body text has been wrapped, so later Draws do not wrap it again;
        /// messageText clears it.
        /// </summary>
        bool wraped;

        /// <summary>
        /// Only the parameterless base constructor runs, so menuItems stays null and items stays 0.
        /// The list machinery is unused, and selector is off so no selection position is computed.
        /// </summary>
        public message(string title, Vector2 TopLeft, Vector2 BottomRight, string back, int typeIn, Texture2D tex, Color colIn) {
            Title = title;
            topLeft = TopLeft;
            bottomRight = BottomRight;
            active = false;
            this.back = back;
            tex2D = tex;
            current = 0;
            count = 0;
            selector = false;
            type = typeIn;
            col = colIn;
        }
        /// <summary>
        /// Swapping the text resets the wrap flag, so new text is wrapped on the next Draw, when a
        /// font is at hand.
        /// </summary>
        public void messageText(string textIn, string afunc) {
            text = textIn;
            wraped = false;
        }
        /// <summary>
        /// Greedy word wrap to the box width minus 40 (narrower margins than menu's 80). The
        /// magnitude of the measured size is compared, and each word keeps a trailing space.
        /// </summary>
        private void wrapText(SpriteFont font) {
            if (!wraped) {
                String line = String.Empty;
                string returnString = String.Empty;
                string[] wordArray = text.Split(' ');

                foreach (string word in wordArray) {
                    if (font.MeasureString(line + word).Length() > bottomRight.X - topLeft.X - 40) {
                        returnString = returnString + line + '\n';
                        line = String.Empty;
                    }

                    line = line + word + ' ';
                }

                // Replaces the raw text with the wrapped form; together with the flag, this means
                // each text is wrapped only once.
                text = returnString + line;
                wraped = true;
            }
        }
        public void Draw(SpriteBatch spriteBatch, SpriteFont font) {
            // Same border-and-inset framing as menu, but the border and the title tab use col,
            // with no dimming layer.
            spriteBatch.Draw(tex2D, new Rectangle((int)topLeft.X, (int)topLeft.Y, (int)(bottomRight.X - topLeft.X), (int)(bottomRight.Y - topLeft.Y)), col);
            spriteBatch.Draw(tex2D, new Rectangle((int)topLeft.X + 3, (int)topLeft.Y + 3, (int)(bottomRight.X - topLeft.X) - 6, (int)(bottomRight.Y - topLeft.Y) - 6), Color.Black);

            Vector2 fontSize = font.MeasureString(Title);
            fontSize.X = fontSize.X * 1.25f;
            fontSize.Y = fontSize.Y * 1.25f;

            float titX = ((bottomRight.X - topLeft.X) / 2) - fontSize.X / 2 + topLeft.X - 10;
            float titY = topLeft.Y - fontSize.Y / 2 - 10;
            spriteBatch.Draw(tex2D, new Rectangle((int)titX, (int)titY, (int)fontSize.X + 20, (int)fontSize.Y + 20), col);

            spriteBatch.DrawString(font, Title, new Vector2(titX + 10, titY + 10), Color.Black, 0, new Vector2(0, 0), 1.25f, SpriteEffects.None, 0);

            // Runs before drawing the body so the first frame already shows wrapped text.
            wrapText(font);
            // The body starts 20 px in and 40 px down, below the part of the title tab that
            // overlaps the box.
            spriteBatch.DrawString(font, text, new Vector2(topLeft.X + 20, topLeft.Y + 40), col);


            if (aText != null) {
                spriteBatch.DrawString(font, aText, new Vector2(topLeft.X + 10, bottomRight.Y - fontSize.Y - 5), col);
            }

            // Spacing here differs from menu: bText after aText gets a 10 px gap (X+20 plus its
            // width), and bText alone starts at X+22.
            if (bText != null) {
                if (aText != null) {
                    spriteBatch.DrawString(font, bText, new Vector2(topLeft.X + 20 + font.MeasureString(aText).X, bottomRight.Y - fontSize.Y - 5), col);
                } else {
                    spriteBatch.DrawString(font, bText, new Vector2(topLeft.X + 22, bottomRight.Y - fontSize.Y - 5), col);
                }
            }

            // xText is offset by the set earlier labels. With only bText it starts at X+44 plus
            // bText's width; with neither it starts at X+10.
            if (xText != null) {
                if (aText != null) {
                    if (bText != null) {
                        spriteBatch.DrawString(font, xText, new Vector2(topLeft.X + 44 + font.MeasureString(aText).X + font.MeasureString(bText).X, bottomRight.Y - fontSize.Y - 5), col);
                    } else {
                        spriteBatch.DrawString(font, xText, new Vector2(topLeft.X + 22 + font.MeasureString(aText).X, bottomRight.Y - fontSize.Y - 5), col);
                    }
                } else {
                    if (bText != null) {
                        spriteBatch.DrawString(font, xText, new Vector2(topLeft.X + 44 + font.MeasureString(bText).X, bottomRight.Y - fontSize.Y - 5), col);
                    } else {
                        spriteBatch.DrawString(font, xText, new Vector2(topLeft.X + 10, bottomRight.Y - fontSize.Y - 5), col);
                    }
                }
            }
        }
    }
}
