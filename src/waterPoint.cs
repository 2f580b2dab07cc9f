/*
 * One point of a water surface, moved as a damped spring towards tHeight and pushed by a sine wave
 * along the surface. The wave phase comes from the point's index and a frame count, and countIn/3
 * uses integer division, so the phase steps once every third count.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace mduel {
    class waterPoint {
        public Vector2 Pos;
        public Vector2 Vel;
        public float Spread = 0.25f;
        float fric;
        float tension;
        int tHeight;

        public waterPoint(Vector2 PosIn, int heightIn, int tensionIn) {
            Pos = PosIn;
            fric = 0.05f;
            tension = .015f;
            tHeight = heightIn;
            Vel = new Vector2(0, 2);
        }

        public void update(int countIn, int iIn) {
            double ix = iIn + (countIn / 3);
            double val = Math.Sin(ix / 5);

            Vel.Y += (float)val / 4;
            float displace = tHeight - Pos.Y;
            Vel.Y += tension * displace - Vel.Y * fric;
            Pos.Y += Vel.Y;
        }
    }
}
