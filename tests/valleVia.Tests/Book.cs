/*
 * Builds a small EPUB-shaped zip for the tests and returns its path. It holds page files, optional
 * SMIL overlay files, the container and package documents, two stylesheets, a cover image and,
 * optionally, an audio file. Each loop pass adds one page's manifest item, spine entry and zip
 * entries. The fixed entries follow, and the archive is saved to the temp folder.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Ionic.Zip;

// Writes a small .teltero book: a cover page and numbered pages, each with two words;
// with audio, pages 1 and 2 are read aloud from words.mp3 ("one two three", 1.4 s).
// The manifest lists the pages in the reverse of their reading order, the spine's.
static class Book
{
    public static string Write(string name, string title, int pages, bool cover = true, bool audio = false)
    {
        // The cover item starts the manifest and every page item is put in front of it, so for
        // three pages the manifest ends as p2, p1, p0, cover.
        string manifest = cover ? "<item id=\"cover\" href=\"images/cover.jpg\"/>" : "";
        string spine = "";
        using (ZipFile zip = new ZipFile())
        {
            for (int i = 0; i < pages; i++)
            {
                string page = "page" + i + ".xhtml";
                // Only pages 1 and 2 get overlays, and these are the two pages of the spread
                // reached by one Next from the opening spread.
                bool read = audio && (i == 1 || i == 2);
                manifest = "<item id=\"p" + i + "\" href=\"" + page + "\"" + (read ? " media-overlay=\"s" + i + "\"/><item id=\"s" + i + "\" href=\"smil/" + i + ".smil\"/>" : "/>") + manifest;
                spine += "<itemref idref=\"p" + i + "\"/>";
                // The spans w1 and w2 are the fragments the SMIL text elements point at. The two
                // div widths, measured against the 470-wide viewport, are the values the
                // page-fitting test expects to see rescaled.
                zip.AddEntry("OEBPS/" + page, "<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta name=\"viewport\" content=\"width=470, height=682\"/></head>"
                    + "<body><div style=\"left: 47px; width:235px\"><span id=\"w1\">Page" + i + "</span> <span id=\"w2\">two</span></div><div style=\"left: 94px; width:141px\"/></body></html>");
                if (read)
                {
                    zip.AddEntry("OEBPS/smil/" + i + ".smil", "<smil><body>"
                        + "<par><text src=\"../" + page + "#w1\"/><audio src=\"../audio/words.mp3\" clipBegin=\"0.0s\" clipEnd=\"0.7s\"/></par>"
                        + "<par><text src=\"../" + page + "#w2\"/><audio src=\"../audio/words.mp3\" clipBegin=\"0.7s\" clipEnd=\"1.4s\"/></par></body></smil>");
                }
            }
            zip.AddEntry("META-INF/container.xml", "<container><rootfiles><rootfile full-path=\"OEBPS/content.opf\"/></rootfiles></container>");
            zip.AddEntry("OEBPS/content.opf", "<package xmlns=\"http://www.idpf.org/2007/opf\"><metadata xmlns:dc=\"http://purl.org/dc/elements/1.1/\">"
                + "<dc:title>" + title + "</dc:title><dc:creator>Ann Author</dc:creator><dc:publisher>telteRo</dc:publisher><meta property=\"dcterms:modified\">2012-01-01T00:00:00Z</meta><meta name=\"cover\" content=\"cover\"/></metadata>"
                + "<manifest>" + manifest + "</manifest><spine>" + spine + "</spine></package>");
            zip.AddEntry("OEBPS/styles/page.css", ".page{width:470px;height:682px;font-size:17px}");
            zip.AddEntry("OEBPS/styles/style.css", "p{margin:0}\n.w1{top:10px;left:20px;width:100px;height:30px}");
            // A blank 4-by-6 bitmap is encoded as PNG bytes and stored at the path the cover item
            // names.
            using (Bitmap image = new Bitmap(4, 6))
            using (MemoryStream png = new MemoryStream())
            {
                image.Save(png, ImageFormat.Png);
                zip.AddEntry("OEBPS/images/cover.jpg", png.ToArray());
            }
            // AddFile places words.mp3 under OEBPS/audio, where the SMIL clips reach it as
            // ../audio/words.mp3. The source path is taken relative to the working directory.
            if (audio) { zip.AddFile("data/words.mp3", "OEBPS/audio"); }
            // A book written under the same name replaces the earlier file.
            string file = Path.Combine(Path.GetTempPath(), name + ".teltero");
            zip.Save(file);
            return file;
        }
    }
}
