/*
 * Lists the books recorded in Lib/lib.xml with cover thumbnails and records which one the user
 * picks. On load, each book element adds its cover image under the book id as the image key, plus
 * a row whose Name is that same id. A double-click or the Open button then copies the selected
 * row's Name into gCls.cur_bookid and closes the dialog, so whoever showed it can load that book.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace valleVia
{
    public partial class FLib : Form
    {
        public FLib()
        {
            InitializeComponent();
        }

        private void FLib_Load(object sender, EventArgs e)
        {
            try
            {
                string lib_dir = Application.StartupPath + "/Lib/";
                XmlDocument xlib = new XmlDocument();
                xlib.Load(lib_dir + "lib.xml");
                foreach (XmlElement book in xlib.DocumentElement.GetElementsByTagName("book"))
                {
                    string id = book.GetAttribute("id");
                    // The cover path is the book's id folder, then the fixed OEBPS folder, then
                    // the cover attribute. A book whose cover file is missing still gets a row,
                    // just without an image.
                    string cover = lib_dir + id + "/OEBPS/" + book.GetAttribute("cover");
                    if (File.Exists(cover))
                    {
                        // Copying into a new Bitmap lets the using block release the image file
                        // while the list keeps its own copy.
                        using (Image cover_image = Image.FromFile(cover)) { img_covers.Images.Add(id, new Bitmap(cover_image)); }
                    }
                    ListViewItem item = new ListViewItem(new string[] { book.GetAttribute("name"), book.GetAttribute("author") }, id);
                    item.Name = id;
                    lv_books.Items.Add(item);
                }
            }
            catch (Exception le) { gCls.show_error(le.Message.ToString()); }
        }

        private void choose_book()
        {
            // With nothing selected the dialog stays open and cur_bookid keeps its earlier value.
            if (lv_books.SelectedItems.Count == 0) { return; }
            gCls.cur_bookid = lv_books.SelectedItems[0].Name;
            this.Close();
        }

        private void lv_books_DoubleClick(object sender, EventArgs e)
        {
            choose_book();
        }

        private void btn_open_Click(object sender, EventArgs e)
        {
            choose_book();
        }
    }
}
