/*
 * Opens generated books and drives the page buttons. It checks which page files each view shows,
 * and that the shown page and its stylesheets are rewritten to the current view size.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using valleVia;

public class PageTests : UiTest
{
    [Fact]
    public void Next_and_Previous_turn_spreads_and_stop_at_either_end()
    {
        string turns = Open("Five Pages", 5);
        Button next = Find<Button>("btn_next"), previous = Find<Button>("btn_previous");

        Answering(null, () =>
        {
            foreach (Button button in new[] { next, next, next, previous, previous, previous })
            {
                button.PerformClick();
                turns += " " + Shown();
            }
        });

        // Trace: the opening spread is blank|page0. Two Next clicks reach page3|page4, and the
        // third changes nothing. Previous steps back the same way and stops at blank|page0, with
        // no message raised at either end.
        Assert.Equal("blank|page0.xhtml page1.xhtml|page2.xhtml page3.xhtml|page4.xhtml page3.xhtml|page4.xhtml"
            + " page1.xhtml|page2.xhtml blank|page0.xhtml blank|page0.xhtml", turns);
        Assert.Empty(messages);
    }

    [Fact]
    public void Shown_page_is_rewritten_to_the_view_size_each_time_it_changes()
    {
        string page = Path.Combine(lib, "1/OEBPS/page0.xhtml"), styles = Path.Combine(lib, "1/OEBPS/styles/");
        form.Size = new Size(900, 700);
        Open("Fitted", 3);
        foreach (Size size in new[] { new Size(900, 700), new Size(1100, 800) })
        {
            form.Size = size;
            // Turning forward and back reloads page0, so it is rewritten at the new size.
            Answering(null, () => { Find<Button>("btn_next").PerformClick(); Find<Button>("btn_previous").PerformClick(); });
            int w = gCls.cur_Width, h = gCls.cur_Height;

            string html = File.ReadAllText(page);
            // Parsing fails if the rewrite left the page as malformed XML.
            XDocument.Parse(html);
            Assert.Contains("content=\"width=" + w + ", height=" + h + "\"", html);
            // Widths scale by w/470 with integer division: for w = 705, 235 becomes 352 and 141
            // becomes 211.
            Assert.Contains("width:" + 235 * w / 470 + "px", html);
            Assert.Contains("width:" + 141 * w / 470 + "px", html);
            Assert.Contains("width:" + w + "px;height:" + h + "px", File.ReadAllText(styles + "page.css"));
            Assert.EndsWith("/*[" + w + "," + h + "]*/\n", File.ReadAllText(styles + "style.css"));
            Assert.Contains("p{margin:0}", File.ReadAllText(styles + "style.css"));
        }
        Assert.Empty(messages);
    }
}
