/*
 * Answers each image request of the toolbar, menus and date pickers by name. Each property builds
 * a fresh image through Blank on every read.
 */
using System.Drawing;

namespace LMView.Properties
{
    /// <summary>
    /// The images of the toolbar, menus and date pickers: blank placeholder images of toolbar size.
    /// </summary>
    internal static class Resources
    {
        public static Image Calculator { get { return Blank(); } }
        public static Image Calendar { get { return Blank(); } }
        public static Image Clock { get { return Blank(); } }
        public static Image Download { get { return Blank(); } }
        public static Image excel { get { return Blank(); } }
        public static Image Exit { get { return Blank(); } }
        public static Image filter { get { return Blank(); } }
        public static Image Graph { get { return Blank(); } }
        public static Image Help { get { return Blank(); } }
        public static Image Loading { get { return Blank(); } }
        public static Image Offline { get { return Blank(); } }
        public static Image OpenFile { get { return Blank(); } }
        public static Image Pdf { get { return Blank(); } }
        public static Image Portable_Device { get { return Blank(); } }
        public static Image setupLM1 { get { return Blank(); } }
        public static Image setupLM2 { get { return Blank(); } }
        public static Image Stop1 { get { return Blank(); } }
        public static Image StopBatch { get { return Blank(); } }
        public static Image thermometer { get { return Blank(); } }

        /// <summary>
        /// Each call makes a new 32 by 32 bitmap, so two reads of one property return two distinct
        /// objects, and disposing one leaves the others intact.
        /// </summary>
        private static Image Blank()
        {
            return new Bitmap(32, 32);
        }
    }
}
