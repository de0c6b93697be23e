/*
 * Plays the read-aloud spread of a five-page book with audio and watches the screen for yellow
 * highlighting. It checks that reading moves from the left page to the right and then turns the
 * spread. It also checks that stopping clears the highlight and halts everything, and that
 * highlighting still works under a locale that writes decimals with a comma.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Xunit;

public class ReadingTests : UiTest
{
    private readonly Control left, right;
    private readonly Button read;

    public ReadingTests()
    {
        left = Find<Control>("LView");
        right = Find<Control>("RView");
        read = Find<Button>("btn_read");
        Open("Read Aloud", 5, true);
    }

    // A highlighted word in the first line of a view, as the screen shows it.
    private static bool Highlighted(Control view)
    {
        // Only the top 30 pixel rows of the view are copied from the screen, and the first exact
        // yellow pixel ends the scan, so the window must be visible and uncovered.
        Rectangle rect = view.RectangleToScreen(view.ClientRectangle);
        using (Bitmap shot = new Bitmap(rect.Width, 30))
        using (Graphics graphics = Graphics.FromImage(shot))
        {
            graphics.CopyFromScreen(rect.Location, Point.Empty, shot.Size);
            for (int x = 0; x < shot.Width; x++)
            {
                for (int y = 0; y < shot.Height; y++)
                {
                    if (shot.GetPixel(x, y).ToArgb() == Color.Yellow.ToArgb()) { return true; }
                }
            }
        }
        return false;
    }

    // Spread 1|2 of the book, whose pages 1 and 2 are read aloud; Auto Turn ON, Start Reading.
    private void StartReading()
    {
        Find<Button>("btn_next").PerformClick();
        // Checks that this spread offers audio controls before reading starts.
        Assert.True(Find<Control>("audio_nav").Visible);
        Find<CheckBox>("chk_autoturn").Checked = true;
        read.PerformClick();
        Assert.Equal("Stop Reading", read.Text);
        Assert.True(WaitFor(() => Highlighted(left), 5));
    }

    [Fact]
    public void Reading_highlights_the_left_page_then_the_right_then_turns_the_spread()
    {
        Answering(null, () =>
        {
            StartReading();
            Assert.False(Highlighted(right));
            // The right page is not lit while the left one is, so its later highlight shows that
            // reading moved on.
            Assert.True(WaitFor(() => Highlighted(right), 5));
            Assert.True(WaitFor(() => Shown() == "page3.xhtml|page4.xhtml", 5));
            read.PerformClick();
        });
        Assert.Empty(messages);
    }

    [Fact]
    public void Stop_reading_clears_the_highlight_and_reads_no_more()
    {
        Answering(null, () =>
        {
            StartReading();
            read.PerformClick();

            Assert.Equal("Start Reading", read.Text);
            Assert.True(WaitFor(() => !Highlighted(left), 2));
            // A false result means that, for four seconds, no highlight appeared and the spread
            // stayed at 1|2.
            Assert.False(WaitFor(() => Highlighted(left) || Highlighted(right) || Shown() != "page1.xhtml|page2.xhtml", 4));
        });
        Assert.Empty(messages);
    }

    [Fact]
    public void Reading_highlights_words_where_the_locale_writes_decimals_with_a_comma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The SMIL clip times are written with a point, so this checks they are still read under a
        // comma-decimal culture. The finally block restores the culture for the tests that follow.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        try { Answering(null, () => { StartReading(); read.PerformClick(); }); }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Empty(messages);
    }
}
