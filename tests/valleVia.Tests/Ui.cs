/*
 * Each test gets a reset library folder, reset static reading state and a shown main window, which
 * is closed again on dispose. Actions that may open modal dialogs run under a timer whose ticks
 * pick the requested library row or dismiss message boxes, recording what each showed. Other
 * helpers find controls and menu items, open generated books and poll conditions while pumping
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using valleVia;

// Drives the program as a user would: a fresh library and shared state as at a start,
// the main window, and the dialogs it opens answered from a timer on the UI thread.
public abstract class UiTest : IDisposable
{
    protected readonly string lib = Path.Combine(Application.StartupPath, "Lib");
    protected readonly List<string> messages = new List<string>();
    protected readonly List<string> listed = new List<string>();
    protected readonly MForm form;

    protected UiTest()
    {
        // Extracted books live in subfolders, so deleting them and rewriting lib.xml with uid 0
        // and no books gives every test an empty library.
        foreach (string dir in Directory.GetDirectories(lib)) { Directory.Delete(dir, true); }
        File.WriteAllText(Path.Combine(lib, "lib.xml"), "<library><uid>0</uid><books /></library>");
        // This static state outlives each form, so it is reset before the new window is made.
        gCls.cur_bookid = "";
        gCls.start_read = false;
        form = new MForm();
        form.Show();
        Application.DoEvents();
    }

    public void Dispose()
    {
        form.Close();
    }

    protected T Find<T>(string name) where T : Control
    {
        // The search is recursive, and indexing the first match throws when no control has the
        // name.
        return (T)form.Controls.Find(name, true)[0];
    }

    protected ToolStripItem Menu(string text)
    {
        // Only items inside the top-level menus are searched, matched on exact text including the
        // ampersand.
        return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).First(i => i.Text == text);
    }

    // Runs action; the Library dialog is answered by choosing `choose` (rows it listed kept
    // in `listed`), a message box by OK (its text kept in `messages`).
    protected void Answering(string choose, Action action)
    {
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
        {
            timer.Interval = 100;
            // Timer ticks run on the UI thread. A modal dialog opened by the action runs its own
            // message loop, so the ticks still fire while the action waits.
            timer.Tick += delegate
            {
                // A copy is iterated because closing a dialog changes the open-forms collection.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (dialog is FLib)
                    {
                        ListView books = (ListView)dialog.Controls.Find("lv_books", true)[0];
                        listed.AddRange(books.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text));
                        books.Items.Cast<ListViewItem>().First(i => i.Text == choose).Selected = true;
                        ((Button)dialog.Controls.Find("btn_open", true)[0]).PerformClick();
                    }
                    else if (dialog.GetType().Name == "MessageBoxForm")
                    {
                        // The message text is read by reflection from the message box form's
                        // non-public msgbox_text field.
                        messages.Add((string)dialog.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog));
                        dialog.Close();
                    }
                }
            };
            timer.Start();
            action();
        }
    }

    protected string Open(string title, int pages, bool audio = false)
    {
        Answering(title, () => form.open_epub(Book.Write(title.Replace(" ", ""), title, pages, true, audio)));
        return Shown();
    }

    // The page files in the left and right views: "blank" where a view is empty.
    protected string Shown()
    {
        return Find<WebKit.WebKitBrowser>("LView").Url.Segments.Last() + "|" + Find<WebKit.WebKitBrowser>("RView").Url.Segments.Last();
    }

    protected static bool WaitFor(Func<bool> condition, int seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        // The condition is tested before any waiting, and messages are pumped between polls. A
        // false result means the deadline passed with the condition still unmet.
        while (!condition())
        {
            if (DateTime.Now > end) { return false; }
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return true;
    }
}
