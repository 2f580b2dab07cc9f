// Start of Marshmallow Duel for a machine without gamepads: two virtual pads (VirtualPad),
// each driven from its own block of keys every frame. The keys are listed in the README.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Pads
{
    class KeyboardPads : GameComponent
    {
        static readonly Dictionary<Keys, Buttons> pad1Keys = new Dictionary<Keys, Buttons>
        {
            { Keys.W, Buttons.DPadUp }, { Keys.S, Buttons.DPadDown }, { Keys.A, Buttons.DPadLeft }, { Keys.D, Buttons.DPadRight },
            { Keys.J, Buttons.A }, { Keys.K, Buttons.B }, { Keys.U, Buttons.X }, { Keys.I, Buttons.Y },
            { Keys.Q, Buttons.LeftShoulder }, { Keys.E, Buttons.RightShoulder }, { Keys.Space, Buttons.Start },
        };

        static readonly Dictionary<Keys, Buttons> pad2Keys = new Dictionary<Keys, Buttons>
        {
            { Keys.Up, Buttons.DPadUp }, { Keys.Down, Buttons.DPadDown }, { Keys.Left, Buttons.DPadLeft }, { Keys.Right, Buttons.DPadRight },
            { Keys.End, Buttons.A }, { Keys.PageDown, Buttons.B }, { Keys.Delete, Buttons.X }, { Keys.Home, Buttons.Y },
            { Keys.Insert, Buttons.LeftShoulder }, { Keys.PageUp, Buttons.RightShoulder }, { Keys.Enter, Buttons.Start },
        };

        readonly VirtualPad pad1 = new VirtualPad();
        readonly VirtualPad pad2 = new VirtualPad();

        public KeyboardPads(Game game) : base(game) { }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            foreach (KeyValuePair<Keys, Buttons> key in pad1Keys)
            {
                pad1.Set(key.Value, keys.IsKeyDown(key.Key));
            }
            foreach (KeyValuePair<Keys, Buttons> key in pad2Keys)
            {
                pad2.Set(key.Value, keys.IsKeyDown(key.Key));
            }
        }
    }

    static class Program
    {
        static void Main()
        {
            using (mduel.Game1 game = new mduel.Game1())
            {
                game.Components.Add(new KeyboardPads(game));
                game.Run();
            }
        }
    }
}
