using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// A gamepad for screens that pause without one: SDL's virtual joystick, attached inside the
    /// test process after the game has started, so MonoGame's GamePad sees player one connected.
    /// GameFixture runs frames without MonoGame's SDL event loop, so the pad is handed to GamePad
    /// the way that loop hands over a newly added controller, and SDL's joystick state is brought
    /// up to date after each change. Buttons are numbered in SDL's game-controller order.
    /// </summary>
    public sealed class VirtualPad : IDisposable
    {
        const string Sdl = "libSDL2-2.0.so.0";

        [StructLayout(LayoutKind.Sequential)]
        struct Desc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor, product, padding;
            public uint buttonMask, axisMask;
            public IntPtr name, userdata, update, setPlayerIndex, rumble, rumbleTriggers, setLed, sendEffect;
        }

        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtualEx(ref Desc desc);
        [DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int index);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int index);
        [DllImport(Sdl)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(Sdl)] static extern int SDL_JoystickInstanceID(IntPtr joystick);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern void SDL_JoystickUpdate();

        public const int A = 0, Start = 6;
        readonly int index;
        readonly IntPtr joystick, name = Marshal.StringToHGlobalAnsi("Test pad");

        public VirtualPad()
        {
            Desc desc = new Desc { version = 1, type = 1, naxes = 6, nbuttons = 15, name = name };
            index = SDL_JoystickAttachVirtualEx(ref desc);
            joystick = SDL_JoystickOpen(index);
            Device("AddDevice", index);
        }

        static void Device(string method, int id)
        {
            typeof(GamePad).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { id });
        }

        public void Button(int button, bool down)
        {
            SDL_JoystickSetVirtualButton(joystick, button, (byte)(down ? 1 : 0));
            SDL_JoystickUpdate();
        }

        /// <summary>
        /// Holds the button down for one frame, then lets it go for one.
        /// </summary>
        public void Press(GameFixture fixture, int button)
        {
            Button(button, true);
            fixture.Frames(1);
            Button(button, false);
            fixture.Frames(1);
        }

        public void Dispose()
        {
            Device("RemoveDevice", SDL_JoystickInstanceID(joystick));
            SDL_JoystickClose(joystick);
            SDL_JoystickDetachVirtual(index);
            Marshal.FreeHGlobal(name);
        }
    }
}
