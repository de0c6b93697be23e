using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using valleVia;

// Drives the program as a user would: a fresh library, the main window, and the
// dialogs it opens answered from a timer on the UI thread.
public abstract class UiTest : IDisposable
{
    protected readonly string lib = Path.Combine(Application.StartupPath, "Lib");
    protected readonly MForm form;

    protected UiTest()
    {
        foreach (string dir in Directory.GetDirectories(lib)) { Directory.Delete(dir, true); }
        File.WriteAllText(Path.Combine(lib, "lib.xml"), "<library><uid>0</uid><books /></library>");
        gCls.cur_bookid = "";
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
        return (T)form.Controls.Find(name, true)[0];
    }
}
