namespace valleVia
{
    partial class FLib
    {
        private System.Windows.Forms.ListView lv_books;
        private System.Windows.Forms.ColumnHeader col_name;
        private System.Windows.Forms.ColumnHeader col_author;
        private System.Windows.Forms.ImageList img_covers;
        private System.Windows.Forms.Button btn_open;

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
            this.lv_books = new System.Windows.Forms.ListView();
            this.col_name = new System.Windows.Forms.ColumnHeader();
            this.col_author = new System.Windows.Forms.ColumnHeader();
            this.img_covers = new System.Windows.Forms.ImageList(this.components);
            this.btn_open = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lv_books
            // 
            this.lv_books.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_name,
            this.col_author});
            this.lv_books.FullRowSelect = true;
            this.lv_books.HideSelection = false;
            this.lv_books.Location = new System.Drawing.Point(12, 12);
            this.lv_books.MultiSelect = false;
            this.lv_books.Name = "lv_books";
            this.lv_books.Size = new System.Drawing.Size(460, 300);
            this.lv_books.SmallImageList = this.img_covers;
            this.lv_books.TabIndex = 0;
            this.lv_books.UseCompatibleStateImageBehavior = false;
            this.lv_books.View = System.Windows.Forms.View.Details;
            this.lv_books.DoubleClick += new System.EventHandler(this.lv_books_DoubleClick);
            // 
            // col_name
            // 
            this.col_name.Text = "Name";
            this.col_name.Width = 280;
            // 
            // col_author
            // 
            this.col_author.Text = "Author";
            this.col_author.Width = 170;
            // 
            // img_covers
            // 
            this.img_covers.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.img_covers.ImageSize = new System.Drawing.Size(33, 48);
            this.img_covers.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btn_open
            // 
            this.btn_open.Location = new System.Drawing.Point(397, 320);
            this.btn_open.Name = "btn_open";
            this.btn_open.Size = new System.Drawing.Size(75, 29);
            this.btn_open.TabIndex = 1;
            this.btn_open.Text = "&Open";
            this.btn_open.UseVisualStyleBackColor = true;
            this.btn_open.Click += new System.EventHandler(this.btn_open_Click);
            // 
            // FLib
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.btn_open);
            this.Controls.Add(this.lv_books);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FLib";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Library";
            this.Load += new System.EventHandler(this.FLib_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
    }
}
