using System;
using TeldaVikClient.Utilities;

namespace TeldaVik
{
    class KeyboardHandler
    {
        public static void KeyPressed(string keys)
        {
            throw new NotImplementedException();
        }

        public static void KeyStrokes(ushort modifiers, ushort keyCode1, ushort keyCode2, ushort keyCode3)
        {
            throw new NotImplementedException();
        }

        public static void KeyDown(ushort modifiers, ushort keyCode1, ushort keyCode2, ushort keyCode3)
        {
            throw new NotImplementedException();
        }

        public static void KeyUp(ushort modifiers, ushort keyCode1, ushort keyCode2, ushort keyCode3)
        {
            throw new NotImplementedException();
        }
    }
}
