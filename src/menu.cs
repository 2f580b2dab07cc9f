/*
 * Draws a bordered menu panel with a title tab, and either a paged two-column list of MenuObject
 * entries or one centred image, plus a row of button-hint labels along the bottom edge. Entries
 * are added through addMenuObject or itemArray. These advance count and page so that each entry
 * gets a screen position and a slot in menuItems. Draw reads curPage and current, which are set
 * from outside, to choose which entries to draw and where selPos goes. setAsImage switches Draw
 * from the list to a single image centred in the box.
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
using Microsoft.Xna.Framework.Storage;

namespace mduel {
    class menu {
        public string Title;
        public Vector2 topLeft, bottomRight;
        public bool active;
        public string back;
        public int disMax = 20, disMin;
        public string xfunc, yfunc;
        /// <summary>
        /// page is how many pages addMenuObject has filled so far; curPage is the page Draw shows,
        /// and it starts on the first.
        /// </summary>
        public int page = 1, curPage = 1;
        public string aText, bText, xText, yText;
        /// <summary>
        /// items is the length of menuItems and the figure shown as "Total Found"; count is the
        /// 1-based slot on the current page where the next entry goes.
        /// </summary>
        public int items, count;
        /// <summary>
        /// When true, Draw recomputes selPos from current on every call.
        /// </summary>
        public bool selector;
        bool isImage;
        /// <summary>
        /// Draw only computes this position; nothing in this class draws anything at it.
        /// </summary>
        public Vector2 selPos;
        public MenuObject[] menuItems;
        public Texture2D tex2D, itemsTex;
        Texture2D backgroundTex;
        int spriteWidth, spriteHeight;
        /// <summary>
        /// Row of the highlighted entry on the shown page, 0 to 19: values below 10 fall in the
        /// left column, 10 and up in the right.
        /// </summary>
        public int current;
        public Color col;
        string topText;

        public menu() {
        }

        /// <summary>
        /// Width and height are the corner differences, so bottomRight must lie below and right of
        /// topLeft to give a positive size; e.g. corners (100,50) and (700,450) give
        /// Rectangle(100,50,600,400).
        /// </summary>
        public Rectangle Box {
            get {
                return new Rectangle(
                    (int)topLeft.X,
                    (int)topLeft.Y,
                    (int)(bottomRight.X - topLeft.X),
                    (int)(bottomRight.Y - topLeft.Y));
            }
        }
        /// <summary>
        /// Sizes menuItems once to items. It starts count at 1 because the slot and row maths in
        /// addMenuObject is 1-based, and uses LimeGreen for the hint text.
        /// </summary>
        public menu(string title, Vector2 TopLeft, Vector2 BottomRight, string back, int items, Texture2D tex) {
            Title = title;
            topLeft = TopLeft;
            bottomRight = BottomRight;
            active = false;
            this.back = back;
            this.items = items;
            tex2D = tex;
            current = 0;
            menuItems = new MenuObject[items];
            count = 1;
            selector = true;
            col = Color.LimeGreen;
        }
        public void setX(string x) {
            xfunc = x;
        }
        public void setY(string y) {
            yfunc = y;
        }
        public void setAtext(string atextin) {
            aText = atextin;
        }
        public void setBtext(string btextin) {
            bText = btextin;
        }
        public void setXtext(string xtextin) {
            xText = xtextin;
        }
        public void setYtext(string ytextin) {
            yText = ytextin;
        }
        public void message(string textIn) {
            topText = textIn;
        }
        /// <summary>
        /// Each string becomes an entry with action "togBubble" and an id equal to its array index.
        /// Skipped "none" or null strings still use up an id, so later ids keep their original
        /// indexes.
        /// </summary>
        public void itemArray(string[] arrayIn) {
            for (int i = 0; i < arrayIn.Length; i++) {
                addMenuObject(arrayIn[i], "togBubble", i);
            }
        }
        public void addTexture(Texture2D itemsIn, int widthIn, int heightIn) {
            itemsTex = itemsIn;
            spriteWidth = widthIn;
            spriteHeight = heightIn;
        }
        public void setAsImage(Texture2D texIn) {
            isImage = true;
            backgroundTex = texIn;
        }
        /// <summary>
        /// Places an entry on the current page, in the left column for slots 1–10 and the right
        /// column for 11–20, then stores it at a flat index across pages.
        /// </summary>
        public void addMenuObject(String title, string afunc, int id) {
            // Ignored titles do not advance count, so they leave no gap in the layout.
            if (title != "none" && title != null) {
                // Once 20 entries fill a page, the next one starts a new page: with count 21, page
                // goes from 1 to 2 and count back to 1.
                if (count > 20) {
                    page++;
                    count = 1;
                }

                // Left-column rows sit 30 px apart, starting 60 px below the top; count 1 lands at
                // (topLeft.X+45, topLeft.Y+60).
                if (count <= 10) {
                    MenuObject objec = new MenuObject(title, new Vector2(topLeft.X + 45, topLeft.Y + 30 + 30 * count), 1.0f, afunc, id, page);
                    // Flat index is slot minus one plus 20 per earlier page; page 2, count 3 gives
                    // index 22.
                    menuItems.SetValue(objec, count - 1 + (20 * (page - 1)));
                } else {
                    // Slots 11–20 reuse the same row heights in a column 300 px further right, so
                    // count 11 sits beside count 1.
                    MenuObject objec = new MenuObject(title, new Vector2(topLeft.X + 345, topLeft.Y + 30 + 30 * (count - 10)), 1.0f, afunc, id, page);
                    menuItems.SetValue(objec, count - 1 + (20 * (page - 1)));
                }

                count++;
            }
        }
        /// <summary>
        /// Greedy word wrap of one entry's title to the box width minus 80. A word moves to a new
        /// line once the measured line plus that word is too long. Length() is the magnitude of the
        /// measured Vector2, so text height also counts towards the limit. Each word keeps a
        /// trailing space.
        /// </summary>
        public void wrapText(SpriteFont font, int item) {
            String line = String.Empty;
            string returnString = String.Empty;
            string[] wordArray = menuItems[item].title.Split(' ');

            foreach (string word in wordArray) {
                if (font.MeasureString(line + word).Length() > bottomRight.X - topLeft.X - 80) {
                    returnString = returnString + line + '\n';
                    line = String.Empty;
                }

                line = line + word + ' ';
            }

            // The title is overwritten in place with the wrapped text.
            menuItems[item].title = returnString + line;
        }
        public void background(Texture2D texIn) {
            backgroundTex = texIn;
        }
        /// <summary>
        /// Layers from back to front: a LimeGreen box, a black box 3 px inside it that leaves a
        /// green border, an optional background texture, and a translucent black fill that dims
        /// that texture. Then come the title tab, the list or image, the paging hints and the
        /// button hints.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont font) {
            Color newC = new Color(0, 0, 0, 170);
            spriteBatch.Draw(tex2D, new Rectangle((int)topLeft.X, (int)topLeft.Y, (int)(bottomRight.X - topLeft.X), (int)(bottomRight.Y - topLeft.Y)), Color.LimeGreen);
            spriteBatch.Draw(tex2D, new Rectangle((int)topLeft.X + 3, (int)topLeft.Y + 3, (int)(bottomRight.X - topLeft.X) - 6, (int)(bottomRight.Y - topLeft.Y) - 6), Color.Black);
            if (backgroundTex != null) {
                // Centred by the texture's own width and height but drawn at a fixed 440×100.
                spriteBatch.Draw(backgroundTex, new Rectangle((int)((bottomRight.X - topLeft.X) / 2 - backgroundTex.Width / 2 + topLeft.X), (int)((bottomRight.Y - topLeft.Y) / 2 - backgroundTex.Height / 2 + topLeft.Y), 440, 100), Color.White);
            }
            // Alpha 170 of 255 darkens whatever was drawn beneath it inside the border.
            spriteBatch.Draw(tex2D, new Rectangle((int)topLeft.X + 3, (int)topLeft.Y + 3, (int)(bottomRight.X - topLeft.X) - 6, (int)(bottomRight.Y - topLeft.Y) - 6), newC);

            Vector2 fontSize = font.MeasureString(Title);
            // The size is scaled by 1.25 to match the scale the title is drawn with below, so the
            // tab fits the drawn text.
            fontSize.X = fontSize.X * 1.25f;
            fontSize.Y = fontSize.Y * 1.25f;
            float titX = ((bottomRight.X - topLeft.X) / 2) - fontSize.X / 2 + topLeft.X - 10;
            // The tab is 20 px larger than the text and is centred on the box's top edge, so about
            // half of it sits above the box.
            float titY = topLeft.Y - fontSize.Y / 2 - 10;
            spriteBatch.Draw(tex2D, new Rectangle((int)titX, (int)titY, (int)fontSize.X + 20, (int)fontSize.Y + 20), Color.LimeGreen);
            spriteBatch.DrawString(font, Title, new Vector2(titX + 10, titY + 10), Color.Black, 0, new Vector2(0, 0), 1.25f, SpriteEffects.None, 0);

            int temp = 0;
            if (!isImage) {
                for (int i = 0; i < items; i++) {
                    // Empty slots are skipped, and only entries tagged with the shown page are
                    // drawn.
                    if (menuItems[i] != null && menuItems[i].pageNum == curPage) {
                        menuItems[i].Draw(spriteBatch, font);
                        temp++;
                    }
                }

                if (selector) {
                    // Follows the row layout, 15 px left of the entry and 7 px lower. current 0
                    // gives (topLeft.X+30, topLeft.Y+67); current 10 gives the first row of the
                    // right column at X+330.
                    if (current < 10) {
                        selPos = new Vector2(topLeft.X + 30, topLeft.Y + 37 + 30 * (current + 1));
                    } else {
                        selPos = new Vector2(topLeft.X + 330, topLeft.Y + 37 + 30 * (current - 10 + 1));
                    }
                }
            } else {
                // Image mode draws backgroundTex at its own size, centred in the box. It needs a
                // texture, which setAsImage supplies together with the flag.
                int titX2 = (int)((bottomRight.X - topLeft.X) / 2 + topLeft.X) - backgroundTex.Width / 2;
                int titY2 = (int)((bottomRight.Y - topLeft.Y) / 2 + topLeft.Y) - backgroundTex.Height / 2;
                spriteBatch.Draw(backgroundTex, new Rectangle(titX2, titY2, backgroundTex.Width, backgroundTex.Height), Color.White);
            }

            // Paging hints appear only when there is more than one page. Next is hidden on the
            // last page, Prev on the first.
            if (page > 1) {
                // Sits 20 px above the button-hint row.
                spriteBatch.DrawString(font, "Total Found:" + items, new Vector2(topLeft.X + 10, bottomRight.Y - fontSize.Y - 25), Color.LimeGreen);
                if (curPage != page) {
                    spriteBatch.DrawString(font, "RB:Next", new Vector2(bottomRight.X - font.MeasureString("RB:Next").X - 10, topLeft.Y + 10), Color.LimeGreen);
                }
                if (curPage != 1) {
                    spriteBatch.DrawString(font, "LB:Prev", new Vector2(topLeft.X + 10, topLeft.Y + 10), Color.LimeGreen);
                }
            }

            // The hint labels share one row above the bottom edge, in the order a, b, x, y. Each
            // label starts at X+10, plus the measured widths of the earlier labels that are set,
            // plus 22 for each of them. With a 50 px aText, bText starts at X+72.
            if (aText != null) {
                spriteBatch.DrawString(font, aText, new Vector2(topLeft.X + 10, bottomRight.Y - fontSize.Y - 5), col);
            }

            if (bText != null) {
                if (aText != null) {
                    spriteBatch.DrawString(font, bText, new Vector2(topLeft.X + 22 + font.MeasureString(aText).X, bottomRight.Y - fontSize.Y - 5), col);
                } else {
                    spriteBatch.DrawString(font, bText, new Vector2(topLeft.X + 10, bottomRight.Y - fontSize.Y - 5), col);
                }
            }

            // The third label is offset by whichever of aText and bText are set. With aText 50 px
            // and bText 40 px, it starts at X+134.
            if (xText != null) {
                if (aText != null) {
                    if (bText != null) {
                        spriteBatch.DrawString(font, xText, new Vector2(topLeft.X + 44 + font.MeasureString(aText).X + font.MeasureString(bText).X, bottomRight.Y - fontSize.Y - 5), col);
                    } else {
                        spriteBatch.DrawString(font, xText, new Vector2(topLeft.X + 22 + font.MeasureString(aText).X, bottomRight.Y - fontSize.Y - 5), col);
                    }
                } else {
                    if (bText != null) {
                        spriteBatch.DrawString(font, xText, new Vector2(topLeft.X + 22 + font.MeasureString(bText).X, bottomRight.Y - fontSize.Y - 5), col);
                    } else {
                        spriteBatch.DrawString(font, xText, new Vector2(topLeft.X + 10, bottomRight.Y - fontSize.Y - 5), col);
                    }
                }
            }
            // Eight cases cover every mix of aText, bText and xText being set; each set one adds
            // its width plus 22 to the offset from X.
            if (yText != null) {
                if (aText != null) {
                    if (bText != null) {
                        if (xText != null) {
                            spriteBatch.DrawString(font, yText, new Vector2(topLeft.X + 66 + font.MeasureString(aText).X + font.MeasureString(bText).X + font.MeasureString(xText).X, bottomRight.Y - fontSize.Y - 5), col);
                        } else {
                            spriteBatch.DrawString(font, yText, new Vector2(topLeft.X + 44 + font.MeasureString(aText).X + font.MeasureString(bText).X, bottomRight.Y - fontSize.Y - 5), col);
                        }
                    } else {
                        if (xText != null) {
                            spriteBatch.DrawString(font, yText, new Vector2(topLeft.X + 44 + font.MeasureString(aText).X + font.MeasureString(xText).X, bottomRight.Y - fontSize.Y - 5), col);
                        } else {
                            spriteBatch.DrawString(font, yText, new Vector2(topLeft.X + 22 + font.MeasureString(aText).X, bottomRight.Y - fontSize.Y - 5), col);
                        }
                    }
                } else {
                    if (bText != null) {
                        if (xText != null) {
                            spriteBatch.DrawString(font, yText, new Vector2(topLeft.X + 44 + font.MeasureString(xText).X + font.MeasureString(bText).X, bottomRight.Y - fontSize.Y - 5), col);
                        } else {
                            spriteBatch.DrawString(font, yText, new Vector2(topLeft.X + 22 + font.MeasureString(bText).X, bottomRight.Y - fontSize.Y - 5), col);
                        }
                    } else {
                        if (xText != null) {
                            spriteBatch.DrawString(font, yText, new Vector2(topLeft.X + 22 + font.MeasureString(xText).X, bottomRight.Y - fontSize.Y - 5), col);
                        } else {
                            spriteBatch.DrawString(font, yText, new Vector2(topLeft.X + 10, bottomRight.Y - fontSize.Y - 5), col);
                        }
                    }
                }
            }
        }
    }
}
