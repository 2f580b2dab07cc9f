// Stand-in for Xbox 360 gamepads, which these machines do not have (no /dev/input, no uinput).
// Each VirtualPad is an SDL2 virtual joystick in this process, plugged in after new Game1()
// (where MonoGame initialises SDL): MonoGame's own GamePad then reports it as PlayerIndex One, Two, ...
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;

namespace Pads
{
    public class VirtualPad
    {
        const string SDL = "libSDL2-2.0.so.0";
        const int GameControllerType = 1, Axes = 6, ButtonCount = 15;

        [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(SDL)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(SDL)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(SDL)] static extern int SDL_JoystickInstanceID(IntPtr joystick);
        [DllImport(SDL)] static extern int SDL_NumJoysticks();
        [DllImport(SDL)] static extern int SDL_JoystickGetDeviceInstanceID(int deviceIndex);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        IntPtr joystick;

        public VirtualPad()
        {
            PlugIn();
        }

        public void PlugIn()
        {
            joystick = SDL_JoystickOpen(SDL_JoystickAttachVirtual(GameControllerType, Axes, ButtonCount, 0));
        }

        // The game sees the pad as disconnected, as when an Xbox pad loses its connection.
        public void Unplug()
        {
            int instance = SDL_JoystickInstanceID(joystick);
            SDL_JoystickClose(joystick);
            for (int i = 0; i < SDL_NumJoysticks(); i++)
            {
                if (SDL_JoystickGetDeviceInstanceID(i) == instance)
                {
                    SDL_JoystickDetachVirtual(i);
                }
            }
        }

        public void Press(Buttons button) => Set(button, true);

        public void Release(Buttons button) => Set(button, false);

        /// <summary>
        /// Only the eleven buttons in SdlButton can be set and the six axes are never moved, unlike
        /// a real Xbox 360 pad.
        /// </summary>
        public void Set(Buttons button, bool down)
        {
            SDL_JoystickSetVirtualButton(joystick, SdlButton(button), (byte)(down ? 1 : 0));
        }

        // Button numbers of SDL_GameControllerButton.
        static int SdlButton(Buttons button)
        {
            switch (button)
            {
                case Buttons.A: return 0;
                case Buttons.B: return 1;
                case Buttons.X: return 2;
                case Buttons.Y: return 3;
                case Buttons.Start: return 6;
                case Buttons.LeftShoulder: return 9;
                case Buttons.RightShoulder: return 10;
                case Buttons.DPadUp: return 11;
                case Buttons.DPadDown: return 12;
                case Buttons.DPadLeft: return 13;
                case Buttons.DPadRight: return 14;
                default: throw new ArgumentException("The game reads no " + button + " button.");
            }
        }
    }
}
