namespace XNALibrary
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// Keyboard and gamepad state of this frame and the last. A key or button is pressed when it
    /// is down now and was up last frame. Thumbstick Y is reported with up negative, as on screen.
    /// </summary>
    public class InputManager
    {
        /// <summary>
        /// How long a thumbstick must stay pushed before a timed move repeats.
        /// </summary>
        private static readonly TimeSpan RepeatTime = TimeSpan.FromSeconds(0.25);

        private KeyboardState keys, prevKeys;
        private GamePadState[] pads = new GamePadState[4];
        private GamePadState[] prevPads = new GamePadState[4];
        private DateTime[,] lastTimedMove = new DateTime[4, 4];

        public void Update()
        {
            prevKeys = keys;
            keys = Keyboard.GetState();
            for (int i = 0; i < 4; i++)
            {
                prevPads[i] = pads[i];
                pads[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        public bool KeyPressed(Keys key)
        {
            return keys.IsKeyDown(key) && prevKeys.IsKeyUp(key);
        }

        public bool IsHoldingKey(Keys key)
        {
            return keys.IsKeyDown(key);
        }

        public bool ButtonPressed(PlayerIndex index, Buttons button)
        {
            return pads[(int)index].IsButtonDown(button) && prevPads[(int)index].IsButtonUp(button);
        }

        public bool IsButtonDown(PlayerIndex index, Buttons button)
        {
            return pads[(int)index].IsButtonDown(button);
        }

        public float ThumbStickPositionX(PlayerIndex index, bool rightStick)
        {
            return Stick(pads[(int)index], rightStick).X;
        }

        public float ThumbStickPositionY(PlayerIndex index, bool rightStick)
        {
            return -Stick(pads[(int)index], rightStick).Y;
        }

        public float PrevThumbStickPositionX(PlayerIndex index, bool rightStick)
        {
            return Stick(prevPads[(int)index], rightStick).X;
        }

        public bool ThumbStickTimedUp(PlayerIndex index, bool rightStick)
        {
            return TimedMove(index, 0, -ThumbStickPositionY(index, rightStick));
        }

        public bool ThumbStickTimedDown(PlayerIndex index, bool rightStick)
        {
            return TimedMove(index, 1, ThumbStickPositionY(index, rightStick));
        }

        public bool ThumbStickTimedLeft(PlayerIndex index, bool rightStick)
        {
            return TimedMove(index, 2, -ThumbStickPositionX(index, rightStick));
        }

        public bool ThumbStickTimedRight(PlayerIndex index, bool rightStick)
        {
            return TimedMove(index, 3, ThumbStickPositionX(index, rightStick));
        }

        private static Vector2 Stick(GamePadState pad, bool rightStick)
        {
            return rightStick ? pad.ThumbSticks.Right : pad.ThumbSticks.Left;
        }

        /// <summary>
        /// True once when the stick is pushed past half way in a direction, then again every
        /// RepeatTime while it stays there.
        /// </summary>
        private bool TimedMove(PlayerIndex index, int direction, float amount)
        {
            if (amount < 0.5f)
            {
                lastTimedMove[(int)index, direction] = DateTime.MinValue;
                return false;
            }
            if (DateTime.Now - lastTimedMove[(int)index, direction] < RepeatTime)
                return false;
            lastTimedMove[(int)index, direction] = DateTime.Now;
            return true;
        }
    }
}
