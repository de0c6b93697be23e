/*
 * Imports packaged EPUB books into a Lib folder beside the executable and shows them as two-page
 * spreads in two WebKit views, with optional narration from SMIL media overlays. open_epub unzips
 * a chosen file, adds it to lib.xml under a new numeric id and opens the library dialog. load_book
 * then parses the chosen book's package into the shared gCls page lists, which gotopage, goto_next
 * and goto_previous index through gCls.cur_pagenum. resize_html first rewrites each shown page on
 * disk to the size MForm_Resize stored. start_read and read_smil play a page's audio, sl_timer
 * highlights the spoken spans, and the stop handler continues reading.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;
using NAudio;
using NAudio.Wave;
using NAudio.Dsp;
using ComponentFactory.Krypton.Toolkit;

namespace valleVia
{
    public partial class MForm : Form
    {
        public MForm()
        {
            InitializeComponent();
        }

        

        private void MForm_Load(object sender, EventArgs e)
        {
            // Appends the running product version to the caption set in the designer.
            this.Text = this.Text + " " + Application.ProductVersion;
        }

        private void MForm_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Minimized;
            }
            else
            {
                this.WindowState = FormWindowState.Maximized;

                // Each view is 689/836 of the window height, and its width keeps a 750:1088 page
                // ratio. For example, a window 836 high gives ch = 689 and cw = 689*750/1088 = 474
                // under integer division.
                int ch = this.Height * 689 / 836;
                int cw = ch * 750 / 1088;
                

                // These slightly smaller sizes are what resize_html writes into page viewports and
                // stylesheets, so pages are laid out just inside the views. With cw 474 and ch 689
                // they are 469 and 682.
                gCls.cur_Width = cw - 5;
                gCls.cur_Height = ch - 7;

                LView.Width = cw;
                RView.Width = cw;
                LView.Height = ch;
                RView.Height = ch;

                // tmp_left is where the left view would start if the two views met exactly at the
                // window centre. It is used only to place the navigation group.
                int tmp_left = this.Width / 2 - cw;
                Point pt;
                pt = new Point();
                // The left view starts cw + 5 left of the centre, and the right view starts at its
                // left edge plus cw - 5, so the views overlap by 5 pixels. With width 1000 and cw
                // 474, the left view starts at x = 21 and the right view at x = 490.
                pt.X = this.Width / 2 - (cw + 5);
                pt.Y = 13;

                int tmp2 = pt.X + cw - 5;
                LView.Location = pt;

                pt.X = tmp2;
                pt.Y = 13;
                RView.Location = pt;

                // This right-aligns the page buttons 10 pixels inside the right view's edge. With
                // width 1000, cw 474 and the group's 195 width: 26 + 948 - 195 - 10 = 769. Both
                // button groups sit 125 pixels above the window's bottom edge.
                pt.X = tmp_left + LView.Width + RView.Width - this.nav_group.Width - 10;
                pt.Y = this.Height - 125;
                this.nav_group.Location = pt;

                // The audio controls line up with the left view's left edge.
                pt.X = this.Width / 2 - (cw + 5);
                pt.Y = this.Height-125;
                this.audio_nav.Location = pt;
            }
        }

        private void openBookToolStripMenuItem_Click(object sender, EventArgs e)
        {
            open_book();
        }

        public void open_book()
        {
            try
            {
                OpenFileDialog op = new OpenFileDialog();
                op.Title = "Select telteRo File";
                op.Filter = "telteRo File (*.teltero)|*.teltero";
                // A cancelled dialog leaves FileName empty, so nothing further happens.
                op.ShowDialog();
                if (op.FileName != "")
                {
                    // The extension is compared ordinally with the exact lower-case text, so any
                    // other spelling is rejected before anything is copied or unpacked.
                    if (Path.GetExtension(op.FileName) != ".teltero")
                    {
                        gCls.show_error("Invalid file format");
                        return;
                    }

                    // process epub file
                    open_epub(op.FileName);
                }
            }
            catch (Exception ep) { gCls.show_error(ep.Message.ToString()); }
        }

        public void load_book()
        {
            try
            {
                // Returns quietly while no book id is set. Otherwise the id names a folder under
                // Lib that open_epub created and renamed.
                if (gCls.cur_bookid == "") { return; }
                string epub_dir = Application.StartupPath + "/Lib/" + gCls.cur_bookid;
                // resize_html later reaches the book's stylesheets through cur_epubFolder.
                gCls.cur_epubFolder = epub_dir;

                if (!File.Exists(epub_dir + "/META-INF/container.xml")) { gCls.show_error("Invalid epub file : container.xml file not found"); return; }

                string xml = File.ReadAllText(epub_dir + "/META-INF/container.xml");

                // The package file's location is the first full-path attribute in container.xml,
                // found with a regex rather than an XML parse.
                if (!Regex.Match(xml, "full-path=\"(.+?)\"", RegexOptions.IgnoreCase).Success) { gCls.show_error("Invalid epub file : check container.xml"); return; }

                string opf_path = Regex.Match(xml, "full-path=\"(.+?)\"", RegexOptions.IgnoreCase).Groups[1].Value;
                // For example, full-path "OEBPS/content.opf" gives oeb_dir "<book>/OEBPS" and
                // opf_path "<book>/OEBPS/content.opf". Page hrefs from the package are later
                // resolved against oeb_dir.
                string oeb_dir = epub_dir + "/" + opf_path.Split('/')[0];
                opf_path = epub_dir + "/" + opf_path;

                gCls.cur_oebDir = oeb_dir;

                XmlDocument xdoc = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities that the
                // package file refers to.
                xdoc.XmlResolver = null;
                string xmlc = System.IO.File.ReadAllText(opf_path);
                StringReader sr = new StringReader(xmlc);
                xdoc.Load(sr);
                sr.Close();

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xdoc.NameTable);
                nsmgr.AddNamespace("", "http://www.idpf.org/2007/opf");
                nsmgr.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
                nsmgr.AddNamespace("opf", "http://www.idpf.org/2007/opf");

                // The cover id comes from a meta element whose name attribute is cover, and the
                // last such meta wins. An exception inside the loop ends the scan with whatever
                // has been found so far.
                string def_cover = "";
                XmlNodeList nlist = xdoc.DocumentElement.GetElementsByTagName("meta");
                try
                {
                    foreach (XmlNode mnode in nlist)
                    {
                        if (mnode.Attributes.Count > 0)
                        {
                            if (mnode.Attributes["name"]?.Value == "cover")
                            {
                                def_cover = mnode.Attributes["content"].Value;
                            }
                        }
                    }
                }
                catch { }

                string cover_path = "";
                // The manifest item whose id equals the cover id supplies the cover href. An item
                // without an id attribute throws and stops the scan early.
                nlist = xdoc.DocumentElement.GetElementsByTagName("item");
                try
                {
                    foreach (XmlNode itnode in nlist)
                    {
                        if (itnode.Attributes.Count > 0)
                        {
                            if (itnode.Attributes["id"].Value == def_cover)
                            {
                                cover_path = itnode.Attributes["href"].Value;
                            }
                        }
                    }
                }
                catch { }

                string BookTitle = "";
                // GetElementsByTagName matches the qualified name, so these lookups depend on the
                // package using the dc prefix. When several elements match, the last title or
                // creator is kept.
                nlist = xdoc.DocumentElement.GetElementsByTagName("dc:title");
                try
                {
                    foreach (XmlNode mnode in nlist)
                    {
                        BookTitle = mnode.InnerText;
                    }
                }
                catch { }

                string BookAuthor = "";
                nlist = xdoc.DocumentElement.GetElementsByTagName("dc:creator");
                try
                {
                    foreach (XmlNode mnode in nlist)
                    {
                        BookAuthor = mnode.InnerText;
                    }
                }
                catch { }

                bool BookPublishR = false;
                string pubName = "";
                nlist = xdoc.DocumentElement.GetElementsByTagName("dc:publisher");
                try
                {
                    foreach (XmlNode mnode in nlist)
                    {
                        pubName = mnode.InnerText;
                        if (mnode.InnerText == "telteRo")
                        {
                            BookPublishR = true;
                        }
                    }
                }
                catch { }
                // A book without a resolvable cover is rejected before any label or page list
                // changes, so the previous book stays loaded.
                if (cover_path == "") { gCls.show_error("Invalid file : cover image path not found"); return; }

                this.lb_booktitle.Text = BookTitle;
                this.lb_author.Text = BookAuthor;

                nlist = xdoc.DocumentElement.GetElementsByTagName("itemref");
                // The page count shown is the number of spine itemref entries.
                this.lb_pages.Text = nlist.Count.ToString();
               

                

                // The three lists are cleared together because they move in step. pageid_list
                // holds spine ids in order, while html_pages and smil_pages are parallel lists
                // indexed by page number.
                gCls.html_pages.Clear();
                gCls.smil_pages.Clear();
                gCls.pageid_list.Clear();

                foreach (XmlNode xx in nlist)
                {
                    try
                    {
                        // An itemref without an idref attribute is skipped.
                        gCls.pageid_list.Add(xx.Attributes["idref"].InnerText);
                    }
                    catch { }
                }

                nlist = xdoc.DocumentElement.GetElementsByTagName("item");
                // Manifest items are sorted into spine order by the position of their id in
                // pageid_list. Items outside the spine get -1 and sort first, but the loop below
                // adds nothing for them. OrderBy is stable, so items tied at -1 keep their
                // manifest order.
                foreach (XmlNode xx in nlist.Cast<XmlNode>().OrderBy(n => gCls.pageid_list.IndexOf(n.Attributes["id"].InnerText)))
                {
                    string id = xx.Attributes["id"].InnerText;
                    string href = xx.Attributes["href"].InnerText;
                    string smil = "";
                    try
                    {
                        // media-overlay holds the manifest id of the page's SMIL file, and its
                        // href is looked up among all items. A page without this attribute throws
                        // here and keeps an empty smil entry, and gotopage uses that empty entry
                        // to hide the audio controls.
                        string v_media = xx.Attributes["media-overlay"].InnerText;
                        XmlNodeList xlist = xdoc.DocumentElement.GetElementsByTagName("item");
                        foreach (XmlNode tox in xlist)
                        {
                            string id_tox = tox.Attributes["id"].InnerText;
                            string href_tox = tox.Attributes["href"].InnerText;
                            if (id_tox == v_media)
                            {
                                smil = href_tox;
                            }
                        }
                    }
                    catch { }

                    // Adding one entry per matching spine reference keeps html_pages and
                    // smil_pages equal in length and in spine order. The page arithmetic in
                    // gotopage, start_read and the stop handler depends on that.
                    for (int i = 0; i < gCls.pageid_list.Count; i++)
                    {
                        if (gCls.pageid_list[i].ToString() == id)
                        {
                            gCls.html_pages.Add(href);
                            gCls.smil_pages.Add(smil);
                        }
                    }
                }
                // Loading a book always starts at page 0, the cover.
                gCls.cur_pagenum = 0;
                gotopage(gCls.cur_pagenum);
            }
            catch (Exception me) { gCls.show_error(me.Message.ToString()); }
        }

        public void resize_html(ArrayList htmlFiles)
        {
            try
            {
                for (int i = 0; i < htmlFiles.Count; i++)
                {
                    string c_file = System.IO.File.ReadAllText(htmlFiles[i].ToString());

                    // An exact cover image tag gets a fixed 470 by 682 size. If the file is
                    // rescaled below, that size is overwritten with the current page size like any
                    // other width and height attribute.
                    if (c_file.IndexOf("<img src=\"../images/cover.jpg\" alt=\"\" />") != -1)
                    {
                        c_file = c_file.Replace("<img src=\"../images/cover.jpg\" alt=\"\" />", "<img src=\"../images/cover.jpg\" width=\"470\" height=\"682\" alt=\"\" />");
                    }

                    // Only files carrying a fixed viewport meta of the form width=W, height=H are
                    // rewritten. That W and H are the base for every proportional change in the
                    // file.
                    Regex r = new Regex("<meta\\sname=\"viewport\"\\scontent=\"width=(\\d+),\\sheight=(\\d+)\"/>", RegexOptions.IgnoreCase);
                    if (r.Match(c_file).Success)
                    {
                        string old_w = r.Match(c_file).Groups[1].Value;
                        string old_h = r.Match(c_file).Groups[2].Value;

                        // A file whose viewport already matches the current size is skipped
                        // entirely, stylesheets included, so revisiting pages at the same window
                        // size writes nothing.
                        if (old_w != gCls.cur_Width.ToString() || old_h != gCls.cur_Height.ToString())
                        {
                            // Sets the viewport and every quoted width and height attribute to the
                            // current page size outright. The CSS-style values below are scaled
                            // instead.
                            c_file = Regex.Replace(c_file, "width=(\\d+),\\sheight=(\\d+)\"", "width=" + gCls.cur_Width.ToString() + ", height=" + gCls.cur_Height.ToString() + "\"");
                            c_file = Regex.Replace(c_file, "width=\"(\\d+)\"", "width=\"" + gCls.cur_Width.ToString() + "\"");
                            c_file = Regex.Replace(c_file, "height=\"(\\d+)\"", "height=\"" + gCls.cur_Height.ToString() + "\"");

                            Regex g = new Regex("left:\\s*(\\d+)", RegexOptions.IgnoreCase);
                            if (g.Match(c_file).Success)
                            {
                                // Each left value is scaled by cur_Width over the old width, using
                                // integer math. For example, with old width 600 and cur_Width 469,
                                // left: 120 becomes 120*469/600 = 93.
                                c_file = g.Replace(c_file, m => "left: " + (int.Parse(m.Groups[1].Value) * gCls.cur_Width / int.Parse(old_w)).ToString());
                            }

                            g = new Regex("top:\\s*(\\d+)", RegexOptions.IgnoreCase);
                            if (g.Match(c_file).Success)
                            {
                                // top values use the height ratio instead, e.g. old height 870 and
                                // cur_Height 682 turn top: 200 into 156.
                                c_file = g.Replace(c_file, m => "top: " + (int.Parse(m.Groups[1].Value) * gCls.cur_Height / int.Parse(old_h)).ToString());
                            }

                            g = new Regex("width:\\s*(\\d+)px", RegexOptions.IgnoreCase);
                            if (g.Match(c_file).Success)
                            {
                                // Pixel widths and heights use the same width and height ratios.
                                // The rewritten value has no space after the colon, so it matches
                                // these patterns again on the next change.
                                c_file = g.Replace(c_file, m => "width:" + (int.Parse(m.Groups[1].Value) * gCls.cur_Width / int.Parse(old_w)).ToString() + "px");
                            }

                            g = new Regex("height:\\s*(\\d+)px", RegexOptions.IgnoreCase);
                            if (g.Match(c_file).Success)
                            {
                                c_file = g.Replace(c_file, m => "height:" + (int.Parse(m.Groups[1].Value) * gCls.cur_Height / int.Parse(old_h)).ToString() + "px");
                            }

                            g = new Regex("font-size:\\s*(\\d+)", RegexOptions.IgnoreCase);
                            if (g.Match(c_file).Success)
                            {
                                // Font sizes follow the width ratio only, so text size tracks page
                                // width.
                                c_file = g.Replace(c_file, m => "font-size: " + (int.Parse(m.Groups[1].Value) * gCls.cur_Width / int.Parse(old_w)).ToString());
                            }

                            // Removes every href attribute that points to an http address, so such
                            // links in the page no longer have a target.
                            c_file = Regex.Replace(c_file, "href=\"http:(.+?)\"", "");
                            // The rewritten page is saved before it is shown. Because the new
                            // viewport now matches, later visits at this size skip the file.
                            System.IO.File.WriteAllText(htmlFiles[i].ToString(), c_file);

                            // page.css is set to absolute values rather than scaled ones: the
                            // current page width and height, and a font size of 17 at a 470 width,
                            // scaled linearly. For example, cur_Width 469 gives 469*17/470 = 16.
                            // The path is always OEBPS/styles under the book folder.
                            string css1 = System.IO.File.ReadAllText(gCls.cur_epubFolder + "/OEBPS/styles/page.css");
                            css1 = Regex.Replace(css1, "width:\\s*(\\d+)", "width:" + gCls.cur_Width.ToString());
                            css1 = Regex.Replace(css1, "height:\\s*(\\d+)", "height:" + gCls.cur_Height.ToString());

                            int cs_val = gCls.cur_Width * 17 / 470;
                            css1 = Regex.Replace(css1, "font-size:\\s*(\\d+)", "font-size:" + cs_val.ToString());

                            System.IO.File.WriteAllText(gCls.cur_epubFolder + "/OEBPS/styles/page.css", css1);

                            string css2 = System.IO.File.ReadAllText(gCls.cur_epubFolder + "/OEBPS/styles/style.css");
                            // Line breaks are removed so the rule patterns below, which stop at
                            // the first closing brace, can match rules written over several lines.
                            css2 = css2.Replace("\r", "");
                            css2 = css2.Replace("\n", "");
                            r = new Regex("/\\*\\[(\\d+),(\\d+)\\]\\*/", RegexOptions.IgnoreCase);
                            if (!r.Match(css2).Success)
                            {
                                css2 = css2 + "/*[" + old_w + "," + old_h + "]*/";
                            }
                            if (r.Match(css2).Success)
                            {
                                string old_css_w = r.Match(css2).Groups[1].Value;
                                string old_css_h = r.Match(css2).Groups[2].Value;
                                // Rules are rescaled only when the marker differs from the current
                                // size. Because scaling starts from the last recorded size rather
                                // than the original, repeated window changes do not compound.
                                if (gCls.cur_Width.ToString() != old_css_w || gCls.cur_Height.ToString() != old_css_h)
                                {
                                    // mc captures class rules of the form .name{...}. _mc captures
                                    // at-rules that contain one nested block and so end in two
                                    // closing braces.
                                    MatchCollection mc = Regex.Matches(css2, "\\.(.+?)\\{(.+?)\\}", RegexOptions.IgnoreCase);
                                    MatchCollection _mc = Regex.Matches(css2, "\\@(.+?)\\{(.+?)\\}\\}", RegexOptions.IgnoreCase);
                                    // The old marker is removed from the working copy, and a new
                                    // one is appended after scaling.
                                    string css_new = r.Replace(css2, "");
                                    foreach (Match xm in mc)
                                    {
                                        string xml_val = xm.Value;

                                        g = new Regex("top:\\s*(\\d+)", RegexOptions.IgnoreCase);
                                        if (g.Match(xml_val).Success)
                                        {
                                            // Values here scale from the marker's size. For
                                            // example, with a marker of 600 by 870 and a current
                                            // size of 469 by 682, top:200 becomes 200*682/870 =
                                            // 156.
                                            xml_val = g.Replace(xml_val, m => "top:" + (int.Parse(m.Groups[1].Value) * gCls.cur_Height / int.Parse(old_css_h)).ToString());
                                        }

                                        g = new Regex("left:\\s*(\\d+)", RegexOptions.IgnoreCase);
                                        if (g.Match(xml_val).Success)
                                        {
                                            xml_val = g.Replace(xml_val, m => "left:" + (int.Parse(m.Groups[1].Value) * gCls.cur_Width / int.Parse(old_css_w)).ToString());
                                        }

                                        g = new Regex("width:\\s*(\\d+)", RegexOptions.IgnoreCase);
                                        if (g.Match(xml_val).Success)
                                        {
                                            xml_val = g.Replace(xml_val, m => "width:" + (int.Parse(m.Groups[1].Value) * gCls.cur_Width / int.Parse(old_css_w)).ToString());
                                        }

                                        g = new Regex("height:\\s*(\\d+)", RegexOptions.IgnoreCase);
                                        if (g.Match(xml_val).Success)
                                        {
                                            xml_val = g.Replace(xml_val, m => "height:" + (int.Parse(m.Groups[1].Value) * gCls.cur_Height / int.Parse(old_css_h)).ToString());
                                        }


                                        // Replacing the matched text across the whole stylesheet
                                        // updates every identical copy of a rule at once. A later
                                        // identical match then finds nothing left to replace.
                                        css_new = css_new.Replace(xm.Value, xml_val);
                                    }
                                    // At-rule blocks get the same four scalings, using the
                                    // marker's size as the base.
                                    foreach (Match xm in _mc)
                                    {
                                        string xml_val = xm.Value;

                                        g = new Regex("top:\\s*(\\d+)", RegexOptions.IgnoreCase);
                                        if (g.Match(xml_val).Success)
                                        {
                                            xml_val = g.Replace(xml_val, m => "top:" + (int.Parse(m.Groups[1].Value) * gCls.cur_Height / int.Parse(old_css_h)).ToString());
                                        }

                                        g = new Regex("left:\\s*(\\d+)", RegexOptions.IgnoreCase);
                                        if (g.Match(xml_val).Success)
                                        {
                                            xml_val = g.Replace(xml_val, m => "left:" + (int.Parse(m.Groups[1].Value) * gCls.cur_Width / int.Parse(old_css_w)).ToString());
                                        }

                                        g = new Regex("width:\\s*(\\d+)", RegexOptions.IgnoreCase);
                                        if (g.Match(xml_val).Success)
                                        {
                                            xml_val = g.Replace(xml_val, m => "width:" + (int.Parse(m.Groups[1].Value) * gCls.cur_Width / int.Parse(old_css_w)).ToString());
                                        }

                                        g = new Regex("height:\\s*(\\d+)", RegexOptions.IgnoreCase);
                                        if (g.Match(xml_val).Success)
                                        {
                                            xml_val = g.Replace(xml_val, m => "height:" + (int.Parse(m.Groups[1].Value) * gCls.cur_Height / int.Parse(old_css_h)).ToString());
                                        }


                                        css_new = css_new.Replace(xm.Value, xml_val);
                                    }


                                    // Writing the current size into the marker makes the next call
                                    // scale from here.
                                    css_new = css_new + "/*[" + gCls.cur_Width.ToString() + "," + gCls.cur_Height.ToString() + "]*/\n";
                                    System.IO.File.WriteAllText(gCls.cur_epubFolder + "/OEBPS/styles/style.css", css_new);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception pe) { gCls.show_error(pe.Message.ToString()); }

        }

        public void gotopage(int pageNum)
        {
            try
            {
                // An index outside html_pages is ignored, leaving the current spread on screen.
                if (pageNum < 0 || pageNum > gCls.html_pages.Count - 1) { return; }
                // Both views are blanked first, so a view with no page in the new spread keeps
                // nothing from the old one. On the cover, for example, the left view stays empty.
                this.LView.Navigate("about:blank");
                this.RView.Navigate("about:blank");

                // Only the left page's SMIL entry decides whether the audio controls show for the
                // spread.
                if (gCls.smil_pages[pageNum].ToString() == "")
                {
                    audio_nav.Visible = false;
                }
                else { audio_nav.Visible = true; }
                ArrayList htmlFiles = new ArrayList();
                // Page 0 is the cover and appears alone in the right view. After it, spreads are
                // (1,2), (3,4) and so on, with the odd index on the left; goto_next and
                // goto_previous keep to that pattern.
                if (pageNum == 0)
                {
                    htmlFiles.Add(gCls.cur_oebDir + "/" + gCls.html_pages[0].ToString());
                    resize_html(htmlFiles);

                    string url = gCls.cur_oebDir.Replace("\\", "/");
                    url = System.Text.RegularExpressions.Regex.Replace(url, "\\s", "%20");
                    url = url + "/" + gCls.html_pages[0].ToString();
                    url = "file:///" + url;
                    this.RView.Navigate(url);
                    // While reading mode is on, every page change restarts narration for the newly
                    // shown spread, which is how reading continues across turns.
                    if (gCls.start_read)
                    {
                        start_read();
                    }
                    return;
                }
                int pgnumL = pageNum;
                int pgnumR = pageNum + 1;

                string lPage = gCls.html_pages[pgnumL].ToString();
                htmlFiles.Add(gCls.cur_oebDir + "/" + gCls.html_pages[pgnumL].ToString());

                // When the last page has an odd index it has no right partner, so only the left
                // file is resized and the right view stays blank.
                if (pgnumR <= gCls.html_pages.Count - 1)
                {
                    htmlFiles.Add(gCls.cur_oebDir + "/" + gCls.html_pages[pgnumR].ToString());
                }

                resize_html(htmlFiles);

                string lurl = gCls.cur_oebDir.Replace("\\", "/");
                lurl = System.Text.RegularExpressions.Regex.Replace(lurl, "\\s", "%20");
                lurl = lurl + "/" + lPage;
                lurl = "file:///" + lurl;
                this.LView.Navigate(lurl);

                if (pgnumR <= gCls.html_pages.Count - 1)
                {
                    string rPage = gCls.html_pages[pgnumR].ToString();
                    string rurl = gCls.cur_oebDir.Replace("\\", "/");
                    rurl = System.Text.RegularExpressions.Regex.Replace(rurl, "\\s", "%20");
                    rurl = rurl + "/" + rPage;
                    rurl = "file:///" + rurl;
                    this.RView.Navigate(rurl);
                }
                if (gCls.start_read)
                {
                    start_read();
                }
            }
            catch (Exception pe) { gCls.show_error(pe.Message.ToString()); }
        }

        public void open_epub(string epubFilePath)
        {
            try
            {
                // The file name without its extension names a working folder under Lib. If that
                // folder already exists, it is deleted and recreated only after the user agrees.
                string fileName = Path.GetFileNameWithoutExtension(epubFilePath);
                string epub_dir = Application.StartupPath + "/Lib/" + fileName;
                if (Directory.Exists(epub_dir))
                {
                    DialogResult dr = MessageBox.Show("File already existed in library, Do you want override?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.No)
                    {
                        return;
                    }

                    Directory.Delete(epub_dir, true);
                    Directory.CreateDirectory(epub_dir);
                }


                // The package is copied into Lib as a .zip and opened from there with DotNetZip.
                // The copy is deleted once the book folder has been renamed.
                File.Copy(epubFilePath, Application.StartupPath + "/Lib/" + fileName + ".zip", true);

                ZipFile zfile = ZipFile.Read(Application.StartupPath + "/Lib/" + fileName + ".zip");
                // base_dir ends with a separator so that the prefix test cannot accept a sibling
                // folder whose name merely begins the same way, such as Lib/book2 next to
                // Lib/book.
                string base_dir = Path.GetFullPath(epub_dir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                foreach (ZipEntry zen in zfile)
                {
                    string target = Path.GetFullPath(Path.Combine(base_dir, zen.FileName));
                    // An entry whose combined path resolves outside the book folder, for example
                    // one whose name climbs with .., is skipped and not extracted.
                    if (!target.StartsWith(base_dir, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    zen.Extract(epub_dir, ExtractExistingFileAction.OverwriteSilently);
                }
                zfile.Dispose();

                // The package is parsed as in load_book, but here only to collect the title,
                // author, publisher text and cover href for the library entry. A book without a
                // cover stops here, leaving its files extracted under the file name.
                if (!File.Exists(epub_dir + "/META-INF/container.xml")) { gCls.show_error("Invalid epub file : container.xml file not found"); return; }

                string xml = File.ReadAllText(epub_dir + "/META-INF/container.xml");

                if (!Regex.Match(xml, "full-path=\"(.+?)\"", RegexOptions.IgnoreCase).Success) { gCls.show_error("Invalid epub file : check container.xml"); return; }

                string opf_path = Regex.Match(xml, "full-path=\"(.+?)\"", RegexOptions.IgnoreCase).Groups[1].Value;
                string oeb_dir = epub_dir + "/" + opf_path.Split('/')[0];
                opf_path = epub_dir + "/" + opf_path;
                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                string xmlc = System.IO.File.ReadAllText(opf_path);
                StringReader sr = new StringReader(xmlc);
                xdoc.Load(sr);
                sr.Close();

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xdoc.NameTable);
                nsmgr.AddNamespace("", "http://www.idpf.org/2007/opf");
                nsmgr.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
                nsmgr.AddNamespace("opf", "http://www.idpf.org/2007/opf");

                string def_cover = "";
                XmlNodeList nlist = xdoc.DocumentElement.GetElementsByTagName("meta");
                try
                {
                    foreach (XmlNode mnode in nlist)
                    {
                        if (mnode.Attributes.Count > 0)
                        {
                            if (mnode.Attributes["name"]?.Value == "cover")
                            {
                                def_cover = mnode.Attributes["content"].Value;
                            }
                        }
                    }
                }
                catch { }

                string cover_path = "";
                nlist = xdoc.DocumentElement.GetElementsByTagName("item");
                try
                {
                    foreach (XmlNode itnode in nlist)
                    {
                        if (itnode.Attributes.Count > 0)
                        {
                            if (itnode.Attributes["id"].Value == def_cover)
                            {
                                cover_path = itnode.Attributes["href"].Value;
                            }
                        }
                    }
                }
                catch { }

                string BookTitle = "";
                nlist = xdoc.DocumentElement.GetElementsByTagName("dc:title");
                try
                {
                    foreach (XmlNode mnode in nlist)
                    {
                        BookTitle = mnode.InnerText;
                    }
                }
                catch { }

                string BookAuthor = "";
                nlist = xdoc.DocumentElement.GetElementsByTagName("dc:creator");
                try
                {
                    foreach (XmlNode mnode in nlist)
                    {
                        BookAuthor = mnode.InnerText;
                    }
                }
                catch { }

                bool BookPublishR = false;
                string pubName = "";
                nlist = xdoc.DocumentElement.GetElementsByTagName("dc:publisher");
                try
                {
                    foreach (XmlNode mnode in nlist)
                    {
                        pubName = mnode.InnerText;
                        if (mnode.InnerText == "telteRo")
                        {
                            BookPublishR = true;
                        }
                    }
                }
                catch { }
                if (cover_path == "") { gCls.show_error("Invalid file : cover image path not found"); return; }

                XmlDocument xlib = new XmlDocument();
                string xmlc_lib = System.IO.File.ReadAllText(Application.StartupPath + "/Lib/lib.xml");
                StringReader srlib = new StringReader(xmlc_lib);
                xlib.Load(srlib);
                srlib.Close();

                // The uid element in lib.xml is a counter. Its value plus one becomes the new
                // book's id and is written back, so successive imports get 1, 2, 3 and so on. If
                // parsing fails, iuid keeps its last value.
                int iuid = 0;
                nlist = xlib.DocumentElement.GetElementsByTagName("uid");
                try
                {
                    foreach (XmlNode mnode in nlist)
                    {
                        iuid = int.Parse(mnode.InnerText) + 1;
                        mnode.InnerText = iuid.ToString();
                    }
                }
                catch { }

                nlist = xlib.DocumentElement.GetElementsByTagName("books");
                try
                {
                    // A book element is appended under each books element. It carries the new id
                    // and the name, author and cover attributes that FLib reads when it lists
                    // books.
                    foreach (XmlNode mnode in nlist)
                    {
                        XmlElement xetag = xlib.CreateElement("book");
                        XmlAttribute _uid = xlib.CreateAttribute("id");
                        _uid.Value = iuid.ToString();
                        XmlAttribute _Name = xlib.CreateAttribute("name");
                        _Name.Value = BookTitle;
                        XmlAttribute _author = xlib.CreateAttribute("author");
                        _author.Value = BookAuthor;
                        XmlAttribute _pubR = xlib.CreateAttribute("publisher");
                        _pubR.Value = pubName;
                        XmlAttribute _cover = xlib.CreateAttribute("cover");
                        _cover.Value = cover_path;

                        xetag.Attributes.Append(_uid);
                        xetag.Attributes.Append(_Name);
                        xetag.Attributes.Append(_author);
                        xetag.Attributes.Append(_pubR);
                        xetag.Attributes.Append(_cover);

                        mnode.AppendChild(xetag);
                    }
                }
                catch { }

                // The index is saved before the folder is renamed, so the new entry points at
                // Lib/<id> once the move succeeds. Directory.Move throws if that folder already
                // exists.
                xlib.Save(Application.StartupPath + "/Lib/lib.xml");

                Directory.Move(epub_dir, Application.StartupPath + "/Lib/" + iuid);

                try { File.Delete(Application.StartupPath + "/Lib/" + fileName + ".zip"); }
                catch { }

                // After import, the library dialog opens modally so the user can choose a book.
                // load_book then opens whatever cur_bookid holds, which need not be the book just
                // imported.
                FLib frm = new FLib();
                frm.ShowDialog();
                // load new book
                this.load_book();

            }
            catch (Exception er) { gCls.show_error("Invalid File : " + er.Message.ToString()); }
        } // open_epub

        private void btn_next_Click(object sender, EventArgs e)
        {
            goto_next();
        }

        public void goto_next()
        {
            try
            {
                // From the cover, the next spread starts at page 1; after that each step moves two
                // pages. With pages 0 to 4, the order is 0, 1, 3, and from 3 the step to 5 is
                // refused, so (3,4) is the last spread.
                if (gCls.cur_pagenum == 0)
                {
                    gCls.cur_pagenum = gCls.cur_pagenum + 1;
                    gotopage(gCls.cur_pagenum);
                }
                else
                {
                    // A step is refused when the next left page would lie past the last page, so
                    // cur_pagenum never leaves the range that gotopage accepts.
                    if (gCls.cur_pagenum + 2 > gCls.html_pages.Count - 1) { return; }
                    gCls.cur_pagenum = gCls.cur_pagenum + 2;
                    gotopage(gCls.cur_pagenum);
                }
            }
            catch (Exception pe) { gCls.show_error(pe.Message.ToString()); }
        }

        private void btn_previous_Click(object sender, EventArgs e)
        {
            goto_previous();
        }

        public void goto_previous()
        {
            try
            {
                // Page 1 goes back to the cover; any other page steps back two, and steps below 0
                // are refused. For example, 5 goes to 3, then 1, then 0.
                if (gCls.cur_pagenum == 1)
                {
                    gCls.cur_pagenum = 0;
                    gotopage(gCls.cur_pagenum);
                }
                else
                {
                    if (gCls.cur_pagenum - 2 < 0) { return; }
                    gCls.cur_pagenum = gCls.cur_pagenum - 2;
                    gotopage(gCls.cur_pagenum);
                }
            }
            catch (Exception pe) { gCls.show_error(pe.Message.ToString()); }
        }

        private void libraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Whatever id is in cur_bookid after the dialog closes is reloaded from the cover.
            // Closing without a choice therefore reopens the current book at page 0.
            FLib frm = new FLib();
            frm.ShowDialog();
            // load current book
            load_book(); 
        }

        private void MForm_DoubleClick(object sender, EventArgs e)
        {
            
        }

        public void read_smil(string sm_Page)
        {
            try
            {
                // If the SMIL file is missing and auto turn is on, the spread is skipped so that
                // reading moves on. Without auto turn, nothing happens.
                if (!File.Exists(sm_Page) && chk_autoturn.Checked) { goto_next(); return; }
                if (!File.Exists(sm_Page)) { return; }
                string sm_text = System.IO.File.ReadAllText(sm_Page);
                // Line breaks are removed so that entries written across lines can match the
                // single-line patterns below.
                sm_text = sm_text.Replace("\r", "");
                sm_text = sm_text.Replace("\n", "");

                // The audio file name comes from the first ../audio/ source reference, and every
                // clip on the page is timed against that one file under oeb_dir/audio.
                Regex r = new Regex("src=\"../audio/(.+?)\"", RegexOptions.IgnoreCase);
                string sm_File = "";
                if (r.Match(sm_text).Success)
                {
                    sm_File = r.Match(sm_text).Groups[1].Value;
                }
                if (sm_File != "")
                {
                    gCls.smil_col.Clear();
                    // Each text/audio pair becomes "fragment|begin|end" with the trailing s
                    // dropped. For example, <text src="p1.xhtml#w3"/><audio src="../audio/p1.mp3"
                    // clipBegin="1.5s" clipEnd="2.25s"/> gives "w3|1.5|2.25". The text element
                    // must be followed directly by its audio element, and clipBegin must come
                    // before clipEnd.
                    r = new Regex("<text\\ssrc=\"(.+?)\\#(.+?)\"\\s*/><audio\\s(.+?)clipBegin=\"(.+?)s\"\\sclipEnd=\"(.+?)s\"", RegexOptions.IgnoreCase);
                    MatchCollection mcol = r.Matches(sm_text);
                    foreach (Match m in mcol)
                    {
                        string _id = m.Groups[2].Value;
                        string _begin = m.Groups[4].Value;
                        string _end = m.Groups[5].Value;
                        gCls.smil_col.Add(_id + "|" + _begin + "|" + _end);
                    }
                    

                    // The previous device and stream are released first, so only one device plays
                    // at a time.
                    try { CloseWaveOut(); }
                    catch { }

                    waveOutDevice = new WaveOut();
                    mainOutputStream = CreateInputStream(gCls.cur_oebDir + "/audio/" + sm_File);
                    waveOutDevice.Init(mainOutputStream);
                    // The handler is attached to this device only, and it ignores stops from any
                    // earlier device that CloseWaveOut ended.
                    waveOutDevice.PlaybackStopped += new EventHandler<StoppedEventArgs>(waveOutDevice_PlaybackStopped);

                    // The timer is started with playback so sl_timer_Tick can move the highlight
                    // every 300 milliseconds.
                    sl_timer.Enabled = true;
                    waveOutDevice.Play(); 
                }
            }
            catch (Exception pe) { gCls.show_error(pe.Message.ToString()); }
        }

        public void waveOutDevice_PlaybackStopped(object sender, EventArgs e)
        {
            try
            {
                // Stops from a replaced device, or any stop after reading was switched off, return
                // at once. Otherwise the Stop Reading button's own CloseWaveOut would trigger a
                // page turn.
                if (sender != waveOutDevice || !gCls.start_read) { return; }
                CloseWaveOut();
                clear_highlight();
                sl_timer.Enabled = false;

                // a_play_next is set when start_read began with the left page. The same spread's
                // right page, at cur_pagenum + 1, is read next, with highlighting switched to the
                // right view.
                if (gCls.a_play_next)
                {
                    gCls.a_play_next = false;
                    gCls.cur_p_side = "right";
                    // A half-second pause separates pages. Setting a_play_next to false first
                    // means that, when the right page ends, the next branch applies.
                    System.Threading.Thread.Sleep(500);
                    read_smil(gCls.cur_oebDir + "/" + gCls.smil_pages[gCls.cur_pagenum + 1].ToString());

                }
                else if (chk_autoturn.Checked)
                {
                    // Once the last page of the spread has played, auto turn moves on. goto_next
                    // calls gotopage, which restarts reading because start_read is still set.
                    System.Threading.Thread.Sleep(500);
                    goto_next();
                }
            }
            catch { }
        }

        private WaveStream CreateInputStream(string fileName)
        {
            // Only names ending in .mp3, compared case-sensitively, are accepted. The returned
            // stream is the WaveChannel32 also kept in volumeStream, so mainOutputStream and
            // volumeStream end up referring to the same object.
            if (fileName.EndsWith(".mp3"))
            {
                WaveStream mp3Reader = new Mp3FileReader(fileName);
                volumeStream = new WaveChannel32(mp3Reader);
            }
            else
            {
                throw new InvalidOperationException("Unsupported extension");
            }
            return volumeStream;
        }

        private void CloseWaveOut()
        {
            try
            {
                if (waveOutDevice != null)
                {
                    // The device is stopped before the stream is closed so that it stops reading
                    // from the stream first. Each field is set to null, so later calls find
                    // nothing to close.
                    waveOutDevice.Stop();
                }
                if (mainOutputStream != null)
                {
                    volumeStream.Close();
                    volumeStream = null;
                    mainOutputStream.Close();
                    mainOutputStream = null;
                }
                if (waveOutDevice != null)
                {
                    waveOutDevice.Dispose();
                    waveOutDevice = null;
                }
            }
            catch { }
        }

        public void start_read()
        {
            try
            {
                int tpage = gCls.cur_pagenum;
                string sm_page = "";
                // On the cover only the right view shows a page, so that page is read alone with
                // no follow-on.
                if (tpage == 0 && gCls.smil_pages[0].ToString() != "")
                {
                    sm_page = gCls.cur_oebDir + "/" + gCls.smil_pages[0].ToString();
                    gCls.a_play_next = false;
                    gCls.cur_p_side = "right";
                    this.read_smil(sm_page);
                    return;
                }
                else
                {
                    // On a spread, the left page is read first with a_play_next set so the stop
                    // handler continues with the right page. If the left page has no SMIL entry,
                    // nothing is read for the spread.
                    if (gCls.smil_pages[tpage].ToString() == "") { return; }
                    sm_page = gCls.cur_oebDir + "/" + gCls.smil_pages[tpage].ToString();
                    gCls.a_play_next = true;
                    gCls.cur_p_side = "left";
                    this.read_smil(sm_page);
                }
            }
            catch (Exception pe) { gCls.show_error(pe.Message.ToString()); }
        }

        private void btn_read_Click(object sender, EventArgs e)
        {
            // The button's text holds the reading state. Starting goes through gotopage so the
            // spread is reloaded and gotopage itself calls start_read.
            if (btn_read.Text == "Start Reading")
            {
                gCls.start_read = true;
                btn_read.Text = "Stop Reading";
                btn_read.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Black;
                gotopage(gCls.cur_pagenum);
            }
            else
            {
                // start_read is cleared before CloseWaveOut so that the stop event this causes is
                // ignored by the handler.
                gCls.start_read = false;
                btn_read.Text = "Start Reading";
                btn_read.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
                CloseWaveOut();
                clear_highlight();
            }
        }

        public void clear_highlight()
        {
            try
            {
                WebKit.DOM.NodeList lst;
                // Only the view currently being read is cleared, as chosen by cur_p_side. Each
                // span's whole style attribute is replaced, so any other inline style on a span is
                // lost.
                if (gCls.cur_p_side == "left")
                {
                    lst = this.LView.Document.GetElementsByTagName("span");
                }
                else
                {
                    lst = this.RView.Document.GetElementsByTagName("span");
                }

                foreach (WebKit.DOM.Node n in lst)
                {
                    WebKit.DOM.Element ch = (WebKit.DOM.Element)n;
                    ch.SetAttribute("style", "background-color:white");
                }
            }
            catch { }
        }

        /// <summary>
        /// On each tick all highlights are cleared, then every span whose clip strictly contains
        /// the current time turns yellow. At 1.8 s the entry w3|1.5|2.25 highlights element w3, but
        /// at exactly 1.5 s it does not. Times are parsed with the invariant culture so a decimal
        /// point reads the same in every locale.
        /// </summary>
        private void sl_timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (mainOutputStream.Position > mainOutputStream.Length)
                {
                    waveOutDevice.Stop();
                    return;
                }
                // Any failure from here on, such as a fragment id missing from the page or no open
                // stream, ends the tick silently and is retried on the next tick.
                double cur_sec = mainOutputStream.CurrentTime.TotalSeconds;
                
                this.clear_highlight();
                for (int i = 0; i < gCls.smil_col.Count; i++)
                {
                    string[] data = gCls.smil_col[i].ToString().Split('|');
                    string owords = data[0];
                    double ins = Convert.ToDouble(data[1], System.Globalization.CultureInfo.InvariantCulture);
                    double outs = Convert.ToDouble(data[2], System.Globalization.CultureInfo.InvariantCulture);

                    if (cur_sec > ins && cur_sec < outs)
                    {

                        if (gCls.cur_p_side == "left")
                        {
                            LView.Document.GetElementById(owords).SetAttribute("style", "background-color:yellow");
                        }
                        else
                        {
                            RView.Document.GetElementById(owords).SetAttribute("style", "background-color:yellow");
                        }
                    }
                }
            }
            catch { }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            show_about();
        }

        public void show_about()
        {
            // Shows the product version and contact text through gCls.show_msg.
            gCls.show_msg("telteRo Player v" + Application.ProductVersion + "\n\nCopyrights 2012 telteRo\n\nSend your feedbacks to feedback@books.example\n\nGet Free Books from http://books.example");
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void MForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the form stops playback and releases the audio device and stream.
            try { CloseWaveOut(); }
            catch { }
        }
    }
}
