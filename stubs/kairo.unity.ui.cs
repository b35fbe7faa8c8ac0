// Replacement of the maker's framework (kairo.unity.ui): the current application, key input, a
// stand-in for the device's browser, and a stand-in for the renderer that records what it is asked to draw.
// The art is missing, so images are blank placeholders.
namespace kairo.unity.ui
{
    using System.Collections.Generic;
    using UnityEngine;

    public interface IApplication
    {
        private static IApplication current_;

        string GetPackageName();

        static IApplication GetCurrentApp()
        {
            return current_;
        }

        static void SetCurrentApp(IApplication app)
        {
            current_ = app;
        }
    }

    public class Canvas
    {
        public const int KEY_UP = 1;
        public const int KEY_DOWN = 2;
        public const int KEY_SOFT1 = 4;
        public const int KEY_SOFT2 = 8;
        public const int KEY_SELECT = 1048576;

        /// <summary>
        /// The url that the browser was last asked to open.
        /// </summary>
        public static string lastUrl_;

        public static void OpenBrowser(string url)
        {
            lastUrl_ = url;
            Debug.Log("OpenBrowser " + url);
        }

        private int keyPulse_;

        /// <summary>
        /// The keys pressed in this frame, set by the host before each frame.
        /// </summary>
        public void SetKeyPulse(int keys)
        {
            keyPulse_ = keys;
        }

        public bool CheckKeyPulse(int key)
        {
            return (keyPulse_ & key) != 0;
        }
    }

    public class Image
    {
    }

    public class Graphics
    {
        /// <summary>
        /// Each DrawImage call, in order.
        /// </summary>
        public readonly List<(Image img, int x, int y, int w, int h, int sx, int sy)> calls_ = new();

        public void DrawImage(Image img, int x, int y, int w, int h, int sx, int sy)
        {
            calls_.Add((img, x, y, w, h, sx, sy));
        }
    }

    /// <summary>
    /// Sprite frames. A part is 8 ints: image index, swap id, width, height, source x, source y,
    /// x, y (the PARTS_ constants of Character).
    /// </summary>
    public class Seb
    {
        private readonly int[][][] frames_;

        private int curFrame_;

        public Seb(int[][][] frames)
        {
            frames_ = frames;
        }

        public int GetMaxFrame()
        {
            return frames_.Length;
        }

        public int[][] GetSprites(int frame)
        {
            return frames_[frame];
        }

        public void SetCurFrame(int frame)
        {
            curFrame_ = frame;
        }
    }

    public class ResourceManager
    {
        public Seb[] seb;

        public Image[] img;

        /// <summary>
        /// Blank placeholders: that many one-frame sebs with no parts, and as many blank images.
        /// </summary>
        public ResourceManager(int sebNum)
        {
            seb = new Seb[sebNum];
            img = new Image[sebNum];
            for (int i = 0; i < sebNum; i++)
            {
                seb[i] = new Seb(new int[][][] { new int[0][] });
                img[i] = new Image();
            }
        }

        public void DrawSeb(Graphics g, int x, int y, int id, int frame)
        {
            foreach (int[] part in seb[id].GetSprites(frame))
            {
                g.DrawImage(img[part[0]], x + part[6], y + part[7], part[2], part[3], part[4], part[5]);
            }
        }
    }
}
