// Stand-in for the phone's GamerServices Guide: the store's trial flag, answering unpaid, and the
// system message box, shown here as a real dialog through SDL_ShowMessageBox (MonoGame loads SDL).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None
    }

    public static class Guide
    {
        /// <summary>
        /// True: the game is not bought. Only a test's own call may set it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// True while a message box is shown: the touch screen does not reach the game under it.
        /// </summary>
        internal static bool IsVisible { get; private set; } = false;

        /// <summary>
        /// Shows the box while the game goes on, and calls the callback with the result once a button
        /// is pressed or the box is closed.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            string[] names = buttons.ToArray();
            IsVisible = true;
            var task = new Task<int?>(s => Show(title, text, names, focusButton), state, TaskCreationOptions.LongRunning);
            task.ContinueWith(t =>
            {
                IsVisible = false;
                callback(t);
            });
            task.Start();
            return task;
        }

        /// <summary>
        /// The index of the pressed button, null when the box was closed without one.
        /// </summary>
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Task<int?>)result).Result;
        }

        const uint SDL_MESSAGEBOX_INFORMATION = 0x40;
        const uint SDL_MESSAGEBOX_BUTTONS_LEFT_TO_RIGHT = 0x80;
        const uint SDL_MESSAGEBOX_BUTTON_RETURNKEY_DEFAULT = 0x1;

        [StructLayout(LayoutKind.Sequential)]
        struct MessageBoxButtonData
        {
            public uint flags;
            public int buttonid;
            public IntPtr text;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct MessageBoxData
        {
            public uint flags;
            public IntPtr window;
            public IntPtr title;
            public IntPtr message;
            public int numbuttons;
            public IntPtr buttons;
            public IntPtr colorScheme;
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_ShowMessageBox(ref MessageBoxData data, out int buttonid);

        static int? Show(string title, string text, string[] buttons, int focusButton)
        {
            var strings = new List<IntPtr>();
            int size = Marshal.SizeOf<MessageBoxButtonData>();
            IntPtr array = Marshal.AllocHGlobal(size * buttons.Length);
            try
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    strings.Add(Marshal.StringToCoTaskMemUTF8(buttons[i]));
                    var button = new MessageBoxButtonData
                    {
                        flags = i == focusButton ? SDL_MESSAGEBOX_BUTTON_RETURNKEY_DEFAULT : 0,
                        buttonid = i,
                        text = strings[i]
                    };
                    Marshal.StructureToPtr(button, array + i * size, false);
                }
                strings.Add(Marshal.StringToCoTaskMemUTF8(title));
                strings.Add(Marshal.StringToCoTaskMemUTF8(text));
                var data = new MessageBoxData
                {
                    flags = SDL_MESSAGEBOX_INFORMATION | SDL_MESSAGEBOX_BUTTONS_LEFT_TO_RIGHT,
                    title = strings[buttons.Length],
                    message = strings[buttons.Length + 1],
                    numbuttons = buttons.Length,
                    buttons = array
                };
                if (SDL_ShowMessageBox(ref data, out int pressed) < 0 || pressed < 0)
                    return null;
                return pressed;
            }
            finally
            {
                strings.ForEach(Marshal.FreeCoTaskMem);
                Marshal.FreeHGlobal(array);
            }
        }
    }
}
