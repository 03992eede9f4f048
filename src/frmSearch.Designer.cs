namespace GMusicBox
{
    partial class frmSearch
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearch));
            this.txtKeyWord = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Musics = new System.Windows.Forms.DataGridView();
            this.MusicsCheckBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.MusicsName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MusicsArtist = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MusicsAlbum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MusicTryListen = new System.Windows.Forms.DataGridViewImageColumn();
            this.MusicAddToList = new System.Windows.Forms.DataGridViewImageColumn();
            this.MusicDownload = new System.Windows.Forms.DataGridViewImageColumn();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.mnuAddToCurrentList = new System.Windows.Forms.MenuItem();
            this.mnuAddTo = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuTryListen = new System.Windows.Forms.MenuItem();
            this.mnuDownload = new System.Windows.Forms.MenuItem();
            this.mnuRing = new System.Windows.Forms.MenuItem();
            this.mnuSearchMusic = new System.Windows.Forms.MenuItem();
            this.btnAddTo = new GButton();
            this.btnDownload = new GButton();
            this.btnTryListen = new GButton();
            this.btnSearch = new ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.Musics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // txtKeyWord
            // 
            this.txtKeyWord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKeyWord.Location = new System.Drawing.Point(71, 12);
            this.txtKeyWord.Name = "txtKeyWord";
            this.txtKeyWord.Size = new System.Drawing.Size(451, 21);
            this.txtKeyWord.TabIndex = 0;
            this.txtKeyWord.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKeyWord_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "关键字：";
            // 
            // Musics
            // 
            this.Musics.AllowUserToAddRows = false;
            this.Musics.AllowUserToDeleteRows = false;
            this.Musics.AllowUserToResizeRows = false;
            this.Musics.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Musics.BackgroundColor = System.Drawing.Color.White;
            this.Musics.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Musics.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.Musics.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.Musics.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Musics.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Musics.ColumnHeadersHeight = 24;
            this.Musics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Musics.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MusicsCheckBox,
            this.MusicsName,
            this.MusicsArtist,
            this.MusicsAlbum,
            this.MusicTryListen,
            this.MusicAddToList,
            this.MusicDownload});
            this.Musics.Location = new System.Drawing.Point(14, 39);
            this.Musics.Name = "Musics";
            this.Musics.RowHeadersVisible = false;
            this.Musics.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.Musics.RowTemplate.Height = 23;
            this.Musics.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Musics.Size = new System.Drawing.Size(508, 329);
            this.Musics.TabIndex = 58;
            this.Musics.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.Musics_CellBeginEdit);
            this.Musics.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Musics_CellMouseDoubleClick);
            this.Musics.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Musics_CellMouseDown);
            // 
            // MusicsCheckBox
            // 
            this.MusicsCheckBox.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MusicsCheckBox.FalseValue = "0";
            this.MusicsCheckBox.Frozen = true;
            this.MusicsCheckBox.HeaderText = "";
            this.MusicsCheckBox.Name = "MusicsCheckBox";
            this.MusicsCheckBox.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.MusicsCheckBox.TrueValue = "1";
            this.MusicsCheckBox.Width = 23;
            // 
            // MusicsName
            // 
            this.MusicsName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MusicsName.Frozen = true;
            this.MusicsName.HeaderText = "歌曲名";
            this.MusicsName.Name = "MusicsName";
            this.MusicsName.Width = 146;
            // 
            // MusicsArtist
            // 
            this.MusicsArtist.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MusicsArtist.Frozen = true;
            this.MusicsArtist.HeaderText = "艺术家";
            this.MusicsArtist.Name = "MusicsArtist";
            this.MusicsArtist.Width = 123;
            // 
            // MusicsAlbum
            // 
            this.MusicsAlbum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MusicsAlbum.Frozen = true;
            this.MusicsAlbum.HeaderText = "专辑";
            this.MusicsAlbum.Name = "MusicsAlbum";
            this.MusicsAlbum.Width = 123;
            // 
            // MusicTryListen
            // 
            this.MusicTryListen.Frozen = true;
            this.MusicTryListen.HeaderText = "";
            this.MusicTryListen.Name = "MusicTryListen";
            this.MusicTryListen.ReadOnly = true;
            this.MusicTryListen.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.MusicTryListen.Width = 23;
            // 
            // MusicAddToList
            // 
            this.MusicAddToList.Frozen = true;
            this.MusicAddToList.HeaderText = "";
            this.MusicAddToList.Name = "MusicAddToList";
            this.MusicAddToList.ReadOnly = true;
            this.MusicAddToList.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.MusicAddToList.Width = 23;
            // 
            // MusicDownload
            // 
            this.MusicDownload.Frozen = true;
            this.MusicDownload.HeaderText = "";
            this.MusicDownload.Name = "MusicDownload";
            this.MusicDownload.ReadOnly = true;
            this.MusicDownload.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.MusicDownload.Width = 23;
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(14, 381);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(48, 16);
            this.chkSelectAll.TabIndex = 62;
            this.chkSelectAll.Text = "全选";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(315, 377);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(207, 23);
            this.panel1.TabIndex = 63;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(12, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(510, 329);
            this.label2.TabIndex = 64;
            this.label2.Text = "加载中，请稍候...";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bgw
            // 
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAddToCurrentList,
            this.mnuAddTo,
            this.menuItem4,
            this.mnuTryListen,
            this.mnuDownload,
            this.mnuRing,
            this.mnuSearchMusic});
            this.contextMenu1.Popup += new System.EventHandler(this.mnuAddTo_Popup);
            // 
            // mnuAddToCurrentList
            // 
            this.mnuAddToCurrentList.Index = 0;
            this.mnuAddToCurrentList.Text = "添加到当前列表(&A)";
            this.mnuAddToCurrentList.Click += new System.EventHandler(this.mnuAddToCurrentList_Click);
            // 
            // mnuAddTo
            // 
            this.mnuAddTo.Index = 1;
            this.mnuAddTo.Text = "添加到";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "-";
            // 
            // mnuTryListen
            // 
            this.mnuTryListen.Index = 3;
            this.mnuTryListen.Text = "试听(&T)";
            this.mnuTryListen.Click += new System.EventHandler(this.mnuTryListen_Click);
            // 
            // mnuDownload
            // 
            this.mnuDownload.Index = 4;
            this.mnuDownload.Text = "下载(&D)";
            this.mnuDownload.Click += new System.EventHandler(this.mnuDownload_Click);
            // 
            // mnuRing
            // 
            this.mnuRing.Index = 5;
            this.mnuRing.Text = "彩铃(&R)";
            this.mnuRing.Click += new System.EventHandler(this.mnuRing_Click);
            // 
            // mnuSearchMusic
            // 
            this.mnuSearchMusic.Index = 6;
            this.mnuSearchMusic.Text = "搜索“”(&S)...";
            this.mnuSearchMusic.Click += new System.EventHandler(this.mnuSearchMusic_Click);
            // 
            // btnAddTo
            // 
            this.btnAddTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddTo.Image = null;
            this.btnAddTo.Location = new System.Drawing.Point(215, 377);
            this.btnAddTo.Name = "btnAddTo";
            this.btnAddTo.ShowArrow = true;
            this.btnAddTo.Size = new System.Drawing.Size(65, 23);
            this.btnAddTo.TabIndex = 61;
            this.btnAddTo.TextOffset = new System.Drawing.Point(-3, 0);
            this.btnAddTo.Click += new System.EventHandler(this.btnAddTo_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDownload.Image = null;
            this.btnDownload.Location = new System.Drawing.Point(159, 377);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.ShowArrow = false;
            this.btnDownload.Size = new System.Drawing.Size(50, 23);
            this.btnDownload.TabIndex = 60;
            this.btnDownload.TextOffset = new System.Drawing.Point(0, 0);
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnTryListen
            // 
            this.btnTryListen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnTryListen.Image = null;
            this.btnTryListen.Location = new System.Drawing.Point(68, 377);
            this.btnTryListen.Name = "btnTryListen";
            this.btnTryListen.ShowArrow = false;
            this.btnTryListen.Size = new System.Drawing.Size(85, 23);
            this.btnTryListen.TabIndex = 59;
            this.btnTryListen.TextOffset = new System.Drawing.Point(0, 0);
            this.btnTryListen.Click += new System.EventHandler(this.btnTryListen_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.BackgroundImage")));
            this.btnSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSearch.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.DowningImage")));
            this.btnSearch.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.EnterImage")));
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.Location = new System.Drawing.Point(503, 16);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.NormalImage")));
            this.btnSearch.Size = new System.Drawing.Size(13, 13);
            this.btnSearch.TabIndex = 7;
            this.btnSearch.TabStop = false;
            this.btnSearch.Text = "buttonX2";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // frmSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(534, 409);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.btnAddTo);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnTryListen);
            this.Controls.Add(this.Musics);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtKeyWord);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSearch";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "与“”有关的搜索结果";
            ((System.ComponentModel.ISupportInitialize)(this.Musics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView Musics;
        private System.Windows.Forms.DataGridViewCheckBoxColumn MusicsCheckBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn MusicsName;
        private System.Windows.Forms.DataGridViewTextBoxColumn MusicsArtist;
        private System.Windows.Forms.DataGridViewTextBoxColumn MusicsAlbum;
        private System.Windows.Forms.DataGridViewImageColumn MusicTryListen;
        private System.Windows.Forms.DataGridViewImageColumn MusicAddToList;
        private System.Windows.Forms.DataGridViewImageColumn MusicDownload;
        private GButton btnTryListen;
        private GButton btnDownload;
        private GButton btnAddTo;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.BackgroundWorker bgw;
        internal System.Windows.Forms.TextBox txtKeyWord;
        internal ButtonX btnSearch;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem mnuAddToCurrentList;
        private System.Windows.Forms.MenuItem mnuAddTo;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem mnuTryListen;
        private System.Windows.Forms.MenuItem mnuDownload;
        private System.Windows.Forms.MenuItem mnuRing;
        private System.Windows.Forms.MenuItem mnuSearchMusic;
    }
}
