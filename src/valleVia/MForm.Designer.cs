namespace valleVia
{
    partial class MForm
    {
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openBookToolStripMenuItem;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private WebKit.WebKitBrowser LView;
        private WebKit.WebKitBrowser RView;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btn_previous;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btn_next;
        private System.Windows.Forms.GroupBox nav_group;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel lb_booktitle;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel lb_author;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        private System.Windows.Forms.ToolStripStatusLabel lb_pages;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem libraryToolStripMenuItem;
        private System.Windows.Forms.GroupBox audio_nav;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btn_read;
        private System.Windows.Forms.Timer sl_timer;
        private System.Windows.Forms.CheckBox chk_autoturn;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

        private NAudio.Wave.IWavePlayer waveOutDevice;
        private NAudio.Wave.WaveStream mainOutputStream;
        private NAudio.Wave.WaveChannel32 volumeStream;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openBookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.libraryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.audio_nav = new System.Windows.Forms.GroupBox();
            this.chk_autoturn = new System.Windows.Forms.CheckBox();
            this.btn_read = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.nav_group = new System.Windows.Forms.GroupBox();
            this.btn_next = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btn_previous = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.RView = new WebKit.WebKitBrowser();
            this.LView = new WebKit.WebKitBrowser();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lb_booktitle = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lb_author = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lb_pages = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.sl_timer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.audio_nav.SuspendLayout();
            this.nav_group.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(568, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openBookToolStripMenuItem,
            this.libraryToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openBookToolStripMenuItem
            // 
            this.openBookToolStripMenuItem.Name = "openBookToolStripMenuItem";
            this.openBookToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.openBookToolStripMenuItem.Text = "&Open Book";
            this.openBookToolStripMenuItem.Click += new System.EventHandler(this.openBookToolStripMenuItem_Click);
            // 
            // libraryToolStripMenuItem
            // 
            this.libraryToolStripMenuItem.Name = "libraryToolStripMenuItem";
            this.libraryToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.libraryToolStripMenuItem.Text = "&Library";
            this.libraryToolStripMenuItem.Click += new System.EventHandler(this.libraryToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.audio_nav);
            this.kryptonPanel1.Controls.Add(this.nav_group);
            this.kryptonPanel1.Controls.Add(this.RView);
            this.kryptonPanel1.Controls.Add(this.LView);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 24);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(568, 332);
            this.kryptonPanel1.TabIndex = 3;
            // 
            // audio_nav
            // 
            this.audio_nav.BackColor = System.Drawing.Color.Transparent;
            this.audio_nav.Controls.Add(this.chk_autoturn);
            this.audio_nav.Controls.Add(this.btn_read);
            this.audio_nav.Location = new System.Drawing.Point(38, 237);
            this.audio_nav.Name = "audio_nav";
            this.audio_nav.Size = new System.Drawing.Size(238, 48);
            this.audio_nav.TabIndex = 6;
            this.audio_nav.TabStop = false;
            this.audio_nav.Visible = false;
            // 
            // chk_autoturn
            // 
            this.chk_autoturn.AutoSize = true;
            this.chk_autoturn.Location = new System.Drawing.Point(122, 19);
            this.chk_autoturn.Name = "chk_autoturn";
            this.chk_autoturn.Size = new System.Drawing.Size(92, 17);
            this.chk_autoturn.TabIndex = 5;
            this.chk_autoturn.Text = "Auto Turn ON";
            this.chk_autoturn.UseVisualStyleBackColor = true;
            // 
            // btn_read
            // 
            this.btn_read.Location = new System.Drawing.Point(6, 13);
            this.btn_read.Name = "btn_read";
            this.btn_read.Size = new System.Drawing.Size(95, 29);
            this.btn_read.TabIndex = 4;
            this.btn_read.Values.Text = "Start Reading";
            this.btn_read.Click += new System.EventHandler(this.btn_read_Click);
            // 
            // nav_group
            // 
            this.nav_group.BackColor = System.Drawing.Color.Transparent;
            this.nav_group.Controls.Add(this.btn_next);
            this.nav_group.Controls.Add(this.btn_previous);
            this.nav_group.Location = new System.Drawing.Point(282, 227);
            this.nav_group.Name = "nav_group";
            this.nav_group.Size = new System.Drawing.Size(195, 44);
            this.nav_group.TabIndex = 5;
            this.nav_group.TabStop = false;
            // 
            // btn_next
            // 
            this.btn_next.Location = new System.Drawing.Point(100, 10);
            this.btn_next.Name = "btn_next";
            this.btn_next.Size = new System.Drawing.Size(88, 29);
            this.btn_next.TabIndex = 2;
            this.btn_next.Values.Text = "&Next - >";
            this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
            // 
            // btn_previous
            // 
            this.btn_previous.Location = new System.Drawing.Point(6, 10);
            this.btn_previous.Name = "btn_previous";
            this.btn_previous.Size = new System.Drawing.Size(88, 29);
            this.btn_previous.TabIndex = 3;
            this.btn_previous.Values.Text = "< - &Previous";
            this.btn_previous.Click += new System.EventHandler(this.btn_previous_Click);
            // 
            // RView
            // 
            this.RView.BackColor = System.Drawing.Color.White;
            this.RView.IsWebBrowserContextMenuEnabled = false;
            this.RView.Location = new System.Drawing.Point(248, 17);
            this.RView.Name = "RView";
            this.RView.Size = new System.Drawing.Size(146, 143);
            this.RView.TabIndex = 1;
            this.RView.Url = null;
            // 
            // LView
            // 
            this.LView.BackColor = System.Drawing.Color.White;
            this.LView.IsWebBrowserContextMenuEnabled = false;
            this.LView.Location = new System.Drawing.Point(77, 17);
            this.LView.Name = "LView";
            this.LView.Size = new System.Drawing.Size(155, 143);
            this.LView.TabIndex = 0;
            this.LView.Url = null;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(69, 17);
            this.toolStripStatusLabel1.Text = "Book Title : ";
            // 
            // lb_booktitle
            // 
            this.lb_booktitle.Name = "lb_booktitle";
            this.lb_booktitle.Size = new System.Drawing.Size(30, 17);
            this.lb_booktitle.Text = "Title";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(22, 17);
            this.toolStripStatusLabel2.Text = "  |  ";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(53, 17);
            this.toolStripStatusLabel3.Text = "Author : ";
            // 
            // lb_author
            // 
            this.lb_author.Name = "lb_author";
            this.lb_author.Size = new System.Drawing.Size(44, 17);
            this.lb_author.Text = "Author";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(22, 17);
            this.toolStripStatusLabel4.Text = "  |  ";
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Size = new System.Drawing.Size(47, 17);
            this.toolStripStatusLabel5.Text = "Pages : ";
            // 
            // lb_pages
            // 
            this.lb_pages.Name = "lb_pages";
            this.lb_pages.Size = new System.Drawing.Size(38, 17);
            this.lb_pages.Text = "Pages";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.lb_booktitle,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3,
            this.lb_author,
            this.toolStripStatusLabel4,
            this.toolStripStatusLabel5,
            this.lb_pages});
            this.statusStrip1.Location = new System.Drawing.Point(0, 356);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(568, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // sl_timer
            // 
            this.sl_timer.Interval = 300;
            this.sl_timer.Tick += new System.EventHandler(this.sl_timer_Tick);
            // 
            // MForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(568, 378);
            this.Controls.Add(this.kryptonPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "telteRo Player";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MForm_FormClosed);
            this.Load += new System.EventHandler(this.MForm_Load);
            this.DoubleClick += new System.EventHandler(this.MForm_DoubleClick);
            this.Resize += new System.EventHandler(this.MForm_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.audio_nav.ResumeLayout(false);
            this.audio_nav.PerformLayout();
            this.nav_group.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
    }
}
