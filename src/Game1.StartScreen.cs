/*
 * Shows the start screen by setting splash01 active and then calling backgroundMusic with the name
 * "MenuOn", so the splash stays active even if that call fails.
 */
using System.Collections.Concurrent;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace mduel
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        public void StartScreen()
        {
            splash01.active = true;
            backgroundMusic("MenuOn");
        }
    }
}
