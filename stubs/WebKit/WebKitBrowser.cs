// Stand-in for WebKit.NET's WebKitBrowser, a native browser control that is not here:
// it loads an XHTML page into an XmlDocument, gives its elements to WebKit.DOM,
// and paints the page's text wrapped to its width, on the background colour that
// an element's style attribute sets.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace WebKit
{
    public class WebKitBrowser : Control
    {
        private XmlDocument page;

        /// <summary>
        /// Stored but never read in this stub, whereas WebKit.NET uses it to turn the page's
        /// context menu on or off.
        /// </summary>
        public bool IsWebBrowserContextMenuEnabled { get; set; }

        // The page last navigated to.
        public Uri Url { get; set; }

        public DOM.Document Document
        {
            get { return page == null ? null : new DOM.Document(this, page); }
        }

        public void Navigate(string url)
        {
            page = null;
            Url = new Uri(url);
            if (url.StartsWith("file:///"))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Uri.UnescapeDataString(url.Substring("file:///".Length)));
                page = doc;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            XmlNode body = page == null ? null : page.GetElementsByTagName("body")[0];
            if (body == null) { return; }
            float lineHeight = Font.GetHeight(e.Graphics);
            float space = e.Graphics.MeasureString(" ", Font).Width;
            float x = 0, y = 0;
            foreach (XmlNode text in body.SelectNodes(".//text()"))
            {
                Color back = BackgroundOf(text.ParentNode);
                foreach (string word in text.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                {
                    SizeF size = e.Graphics.MeasureString(word, Font);
                    if (x > 0 && x + size.Width > Width) { x = 0; y += lineHeight; }
                    if (!back.IsEmpty)
                    {
                        using (Brush brush = new SolidBrush(back)) { e.Graphics.FillRectangle(brush, x, y, size.Width, lineHeight); }
                    }
                    e.Graphics.DrawString(word, Font, Brushes.Black, x, y);
                    x += size.Width + space;
                }
            }
        }

        private static Color BackgroundOf(XmlNode node)
        {
            for (; node is XmlElement; node = node.ParentNode)
            {
                Match m = Regex.Match(((XmlElement)node).GetAttribute("style"), "background-color:\\s*([#\\w]+)", RegexOptions.IgnoreCase);
                if (m.Success) { return ColorTranslator.FromHtml(m.Groups[1].Value); }
            }
            return Color.Empty;
        }
    }
}
