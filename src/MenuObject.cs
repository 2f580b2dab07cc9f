/*
 * Holds one menu entry's text, position, selection flag, id, action string and page, and draws it
 * as lime green text at the scale it was given.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace mduel {
    class MenuObject {
        public string title, title2;
        public Vector2 pos;
        public bool selected;
        public int id;
        public string aFunc;
        public int pageNum;
        float scale;

        public MenuObject(string title, Vector2 pos, float scale, string afunc, int id, int page) {
            this.title = title;
            this.pos = pos;
            this.scale = scale;
            aFunc = afunc;
            this.id = id;
            pageNum = page;
        }
        public void Draw(SpriteBatch spriteBatch, SpriteFont font) {
            // title2 starts as null, which string concatenation treats as empty, so an entry with
            // no title2 draws its title alone.
            spriteBatch.DrawString(font, title + title2, pos, Color.LimeGreen, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }
    }
}
