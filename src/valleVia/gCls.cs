/*
 * Public static fields that any code can read or overwrite, with no locking, plus two helpers that
 * show a modal OK message box captioned with the application's product name, one with an error
 * icon and one with an information icon. The lists start empty, cur_bookid as an empty string, the
 * other strings as null, the numbers as zero and the flags as false.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace valleVia
{
    // State shared by the main window and the library dialog.
    public static class gCls
    {
        public static int cur_Width;
        public static int cur_Height;
        public static int cur_pagenum;

        public static string cur_bookid = "";
        public static string cur_epubFolder;
        public static string cur_oebDir;
        public static string cur_p_side;

        /// <summary>
        /// These are untyped lists, so each element comes back as object and must be cast when
        /// read.
        /// </summary>
        public static ArrayList html_pages = new ArrayList();
        public static ArrayList smil_pages = new ArrayList();
        public static ArrayList pageid_list = new ArrayList();
        public static ArrayList smil_col = new ArrayList();

        public static bool a_play_next;
        public static bool start_read;

        /// <summary>
        /// MessageBox.Show blocks the calling thread until the user closes the box.
        /// </summary>
        public static void show_error(string msg)
        {
            MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void show_msg(string msg)
        {
            MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
