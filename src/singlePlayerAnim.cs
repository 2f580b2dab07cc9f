/*
 * An animation that follows a player: Update moves it to the given position, and the rest comes
 * from singleAnim.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace mduel {
    class singlePlayerAnim : singleAnim {
        public singlePlayerAnim(string name, string power, Texture2D texture, float scale, Vector2 pos, int width, int height)
            : base(name, power, texture, scale, pos, width, height) {
        }
        public void Update(Vector2 playerPos) {
            Pos = playerPos;
        }
    }
}
