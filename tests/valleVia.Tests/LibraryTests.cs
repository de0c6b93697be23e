/*
 * Checks three things. Opening a book records it in the library file, extracts it into a numbered
 * folder and fills the status bar. The Library menu lists the entered books and reloads the chosen
 * one. A book whose manifest has no cover item is rejected with a message and leaves the library
 * unchanged.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

public class LibraryTests : UiTest
{
    private XmlDocument Library()
    {
        XmlDocument xlib = new XmlDocument();
        xlib.Load(Path.Combine(lib, "lib.xml"));
        return xlib;
    }

    private string Status()
    {
        ToolStripItemCollection items = form.Controls.OfType<StatusStrip>().First().Items;
        // The labels are joined as title|author|pages, so one string comparison covers all three.
        return items["lb_booktitle"].Text + "|" + items["lb_author"].Text + "|" + items["lb_pages"].Text;
    }

    [Fact]
    public void Open_book_enters_it_in_the_library_and_loads_it()
    {
        Assert.Equal("blank|page0.xhtml", Open("First Book", 3));

        Assert.Equal(new[] { "First Book|Ann Author" }, listed);
        XmlDocument xlib = Library();
        Assert.Equal("1", xlib.DocumentElement["uid"].InnerText);
        XmlElement book = (XmlElement)xlib.GetElementsByTagName("book").Cast<XmlNode>().Single();
        // The attributes are compared in document order: id, title, author, publisher, then cover
        // path.
        Assert.Equal("1|First Book|Ann Author|telteRo|images/cover.jpg", string.Join("|", book.Attributes.Cast<XmlAttribute>().Select(a => a.Value)));
        Assert.True(File.Exists(Path.Combine(lib, "1/OEBPS/content.opf")));
        Assert.False(Directory.Exists(Path.Combine(lib, "FirstBook")));
        Assert.False(File.Exists(Path.Combine(lib, "FirstBook.zip")));
        Assert.Equal("First Book|Ann Author|3", Status());
    }

    [Fact]
    public void Library_loads_the_book_chosen()
    {
        Open("First Book", 3);
        Open("Second Book", 5);
        Assert.Equal("Second Book|Ann Author|5", Status());
        // Clearing drops the rows recorded while the two books were being opened, so only the
        // Library menu's listing is checked.
        listed.Clear();

        Answering("First Book", () => Menu("&Library").PerformClick());

        Assert.Equal(new[] { "First Book|Ann Author", "Second Book|Ann Author" }, listed);
        Assert.Equal("First Book|Ann Author|3", Status());
    }

    [Fact]
    public void Book_whose_opf_names_no_cover_is_refused()
    {
        string file = Book.Write("NoCover", "No Cover", 3, false);

        // No row is chosen because the refused book should raise only a message box.
        Answering(null, () => form.open_epub(file));

        Assert.Equal(new[] { "Invalid file : cover image path not found" }, messages);
        Assert.Equal("0", Library().DocumentElement["uid"].InnerText);
        Assert.Empty(Library().GetElementsByTagName("book"));
    }
}
