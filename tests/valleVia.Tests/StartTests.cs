/*
 * Checks the window title and that the two equal page views sit side by side, with the shared view
 * size taken from the left view.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using valleVia;

[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly)]

public class StartTests : UiTest
{
    [Fact]
    public void Start_shows_titled_window_with_two_page_views_side_by_side()
    {
        // Xvfb has no window manager to maximize the window: size it as one would.
        form.Size = new Size(900, 700);
        Control left = Find<Control>("LView"), right = Find<Control>("RView");

        Assert.Equal("telteRo Player " + Application.ProductVersion, form.Text);
        Assert.Equal(left.Size, right.Size);
        Assert.Equal(left.Top, right.Top);
        Assert.Equal(left.Right - 5, right.Left);
        Assert.Equal(new Size(left.Width - 5, left.Height - 7), new Size(gCls.cur_Width, gCls.cur_Height));
    }
}
