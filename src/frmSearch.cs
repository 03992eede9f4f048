/*
 * Shows a search window for songs. A keyword or a pager click starts the BackgroundWorker, which
 * reads searchedKeyWord and currentPage and writes totalPages. On completion, RefreshPages redraws
 * the nine-label pager in panel1 and fills the grid, storing each Song in its row's Tag. The grid
 * handlers, context menu and bottom buttons read those Tags back to add songs to fm's lists in
 * group 0, start playback, queue downloads through Program.AddTask or open a ringtone link. Every
 * search path sets its state and disables panel1 before RunWorkerAsync, so a second run never
 * starts while one is busy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GMusicBox.Core;
using System.Diagnostics;

namespace GMusicBox
{
    public partial class frmSearch : Form
    {
        /// <summary>
        /// Results of the page last loaded, in server order; null after a failed load.
        /// </summary>
        internal Song[] ss;
        frmMain fm;
        /// <summary>
        /// Zero-based page index; the pager shows it plus one.
        /// </summary>
        int currentPage = 0;
        /// <summary>
        /// Holds the raw out value from Song.Search until DoWork converts it to a page count.
        /// </summary>
        int totalPages = 0;
        /// <summary>
        /// Pager label index the user clicked, kept so RefreshPages highlights it, then reset to
        /// -1.
        /// </summary>
        int clickedIndex = -1;
        /// <summary>
        /// The keyword of the last search started, which the pages are fetched for.
        /// </summary>
        string searchedKeyWord = "";
        public frmSearch(frmMain fm)
        {
            InitializeComponent();
            // Creates ten pager labels 23 pixels apart. A label whose Tag is null is inactive and
            // ignores the mouse; otherwise Tag is the zero-based page it loads. RefreshPages only
            // uses labels 0 to 8.
            for (int j = 0; j < 10; j++)
            {
                Label l = new Label();
                l.AutoSize = false;
                l.BackColor = Color.White;
                l.Location = new Point(23 * j, 0);
                l.Size = new Size(23, 23);
                l.Text = "";
                l.TextAlign = ContentAlignment.MiddleCenter;
                l.MouseEnter += (sender, e) =>
                    {
                        if (((Control)sender).Tag != null)
                            ((Control)sender).BackColor = Color.FromArgb(235, 235, 235);
                    };
                l.MouseLeave += (sender, e) =>
                    {
                        // On leave, the label stays grey only if its page is the current one.
                        if (((Control)sender).Tag != null)
                            ((Control)sender).BackColor = ((int)((Control)sender).Tag == currentPage ? Color.FromArgb(235, 235, 235) : Color.White);
                    };
                l.Click += (sender, e) =>
                    {
                        if (((Control)sender).Tag != null)
                        {
                            currentPage = (int)((Control)sender).Tag;
                            // Disabling panel1 keeps further clicks from calling RunWorkerAsync
                            // while the worker is busy; bgw_RunWorkerCompleted re-enables it only
                            // on success.
                            clickedIndex = panel1.Controls.IndexOf((Control)sender);
                            panel1.Enabled = false;
                            label2.Visible = true;
                            bgw.RunWorkerAsync();
                        }
                    };
                panel1.Controls.Add(l);
            }
            btnAddTo.Text = "添加到";
            btnDownload.Text = "下载";
            btnTryListen.Text = "试听选中歌曲";
            this.fm = fm;
            TopMost = Core.Setting.StandardSetting.TopMost;
        }

        /// <summary>
        /// Fills in the keyword and runs the search at once, going through the same busy and empty
        /// checks as the button.
        /// </summary>
        public frmSearch(frmMain fm, string keyWord)
            : this(fm)
        {
            txtKeyWord.Text = keyWord;
            btnSearch_Click(btnSearch, null);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // RunWorkerAsync throws on a busy worker, so a running search is reported and the
            // request dropped. Each message falls back to MessageBox when the task dialog can't be
            // used.
            if (bgw.IsBusy)
            {
                if (VTaskDialog.CanUseTaskDialog())
                    VTaskDialog.ShowTaskDialog(
                    "当前正在执行另一项搜索，请等待当前搜索任务完成后再执行搜索操作。",
                    "谷歌音乐盒", "无法执行搜索",
                    VTaskDialog.TaskDialogButton.OK, VTaskDialog.TaskDialogIcon.Warning);
                else
                    MessageBox.Show("当前正在执行另一项搜索，请等待当前搜索任务完成后再执行搜索操作。", "谷歌音乐盒", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (txtKeyWord.Text == "")
            {
                if (VTaskDialog.CanUseTaskDialog())
                    VTaskDialog.ShowTaskDialog(
                    "请先输入搜索关键字再进行搜索。",
                    "提示", "无法进行搜索",
                    VTaskDialog.TaskDialogButton.OK, VTaskDialog.TaskDialogIcon.Warning);
                else
                    MessageBox.Show(
                    "请先输入搜索关键字再进行搜索。",
                    "无法进行搜索",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // A new keyword always starts from the first page, and the pager waits for it.
                currentPage = 0;
                // Copied here because the worker and later pager clicks must keep using this
                // keyword even if the text box changes.
                searchedKeyWord = txtKeyWord.Text;
                panel1.Enabled = false;
                this.Text = "与“" + txtKeyWord.Text + "”有关的搜索结果";
                Musics.Rows.Clear();
                label2.Text = "加载中，请稍候...";
                label2.Visible = true;
                bgw.RunWorkerAsync();
            }
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The out value is divided by 20, rounding up, to get a page count, for example 45
            // gives 3. This runs on the worker thread, and RunWorkerCompleted reads totalPages
            // afterwards on the UI thread.
            e.Result = Song.Search(searchedKeyWord, currentPage, out totalPages);
            totalPages = (totalPages + 19) / 20;
        }

        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ss = (Song[])e.Result;
            // On a null result the overlay stays up with the error text and panel1 stays disabled,
            // so only a new search recovers.
            if (ss == null)
                label2.Text = "加载时出现网络错误，请重试。";
            else
            {
                RefreshPages();
                label2.Visible = false;
                panel1.Enabled = true;
            }
        }

        /// <summary>
        /// Redraws the pager from currentPage and totalPages, then rebuilds the grid from ss. It
        /// needs ss to be non-null.
        /// </summary>
        private void RefreshPages()
        {
            // An empty result still shows one page.
            if (totalPages == 0) totalPages = 1;
            // With fewer than nine pages the labels are filled right to left, so the pages sit at
            // the right end. For 3 pages, labels 8, 7 and 6 get pages 2, 1 and 0 (shown "3", "2",
            // "1"), and labels 0 to 5 are cleared.
            if (totalPages < 9)
            {
                for (int i = 8; i >= 0; i--)
                {
                    if ((8 - i) < totalPages)
                    {
                        panel1.Controls[i].BackColor = (currentPage == totalPages + i - 9 ? Color.FromArgb(235, 235, 235) : Color.White);
                        panel1.Controls[i].Tag = totalPages + i - 9;
                        panel1.Controls[i].Text = (totalPages + i - 8).ToString();
                    }
                    else
                    {
                        panel1.Controls[i].BackColor = Color.White;
                        panel1.Controls[i].Tag = null;
                        panel1.Controls[i].Text = "";
                    }
                }
            }
            else
            {
                // With nine or more pages, a window of nine pages around currentPage is shown,
                // pinned at either end. For 20 pages: page 0 shows 0–8, page 10 shows 6–14, and
                // pages 15 or more show 11–19.
                int i = currentPage > totalPages - 5 ? Math.Max(0, totalPages - 9) : Math.Max(0, currentPage - 4);
                int j = 0;
                for (; i < Math.Min(Math.Max(9, 5 + currentPage), totalPages); i++, j++)
                {
                    panel1.Controls[j].BackColor = ((currentPage == i || clickedIndex == j) ? Color.FromArgb(235, 235, 235) : Color.White);
                    panel1.Controls[j].Tag = i;
                    panel1.Controls[j].Text = (i + 1).ToString();
                }
            }
            clickedIndex = -1;
            // When pages exist before the window, the two leftmost labels are drawn faded as a
            // hint.
            if (currentPage > 4 && totalPages >= 10)
            {
                panel1.Controls[0].ForeColor = Color.Silver;
                panel1.Controls[1].ForeColor = Color.Gray;
            }
            else
            {
                panel1.Controls[0].ForeColor = Color.Black;
                panel1.Controls[1].ForeColor = Color.Black;
            }
            // Likewise, the two rightmost used labels fade when more pages follow the window.
            if (totalPages >= 10 && totalPages - 5 > currentPage)
            {
                panel1.Controls[8].ForeColor = Color.Silver;
                panel1.Controls[7].ForeColor = Color.Gray;
            }
            else
            {
                panel1.Controls[8].ForeColor = Color.Black;
                panel1.Controls[7].ForeColor = Color.Black;
            }
            // Switching the sorted column to NotSortable and back drops the current sort, so the
            // refilled rows keep the order of ss.
            DataGridViewColumn c = Musics.SortedColumn;
            if (c != null)
            {
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                c.SortMode = DataGridViewColumnSortMode.Automatic;
            }
            Musics.Rows.Clear();
            for (int i = 0; i < ss.Length; i++)
            {
                // Cells are added in the grid's column order (check, name, artist, album,
                // try-listen, add, download). Handlers elsewhere index cells 0 and 4–6 by that
                // order.
                DataGridViewRow row = new DataGridViewRow();
                row.Cells.Add(new DataGridViewCheckBoxCell());
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = ss[i].Name });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = ss[i].Artist.ToString() });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = ss[i].Album.ToString() });
                row.Cells.Add(new DataGridViewImageCell() { Value = res.trylisten });
                row.Cells.Add(new DataGridViewImageCell() { Value = res.addtolist });
                row.Cells.Add(new DataGridViewImageCell() { Value = (ss[i].CanBeDownloaded ? res.download : res.nodownload) });
                // The Song in Tag is what every action handler reads back.
                row.Tag = ss[i];
                Musics.Rows.Add(row);
            }
        }

        private void Musics_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click on an unselected row selects only that row, so the menu acts on
                // the row under the mouse.
                if (e.RowIndex >= 0 && !Musics.Rows[e.RowIndex].Selected)
                {
                    Musics.ClearSelection();
                    Musics.Rows[e.RowIndex].Selected = true;
                }
            }
            // Clicks on the header row (index -1) do nothing further.
            if (e.RowIndex == -1) return;
            if (e.Button == MouseButtons.Left)
            {
                if (e.ColumnIndex == 4 || e.ColumnIndex == 5)
                {
                    // The target list is the one shown in fm when group 0 is displayed; otherwise
                    // list 0. The row's Song object itself is added, while the bulk handlers add
                    // Song.Create copies.
                    int index = fm.selected[1];
                    if (fm.selected[0] != 0) index = 0;
                    fm.songs[0][index].Songs.Add((Song)Musics.Rows[e.RowIndex].Tag);
                    fm.SaveList(index);
                    fm.ShowMsg("成功添加1首歌曲");
                    // fm's song view is updated only when it shows group 0; column 4 then plays
                    // the song just appended at the list's end.
                    if (fm.selected[0] == 0) fm.AddItemToMusic(fm.songs[0][index][fm.songs[0][index].Songs.Count - 1]);
                    if (e.ColumnIndex == 4) fm.SetPlaying(0, index, fm.songs[0][index].Songs.Count - 1);
                }
                else if (e.ColumnIndex == 6)
                {
                    Program.AddTask(new Song[] { (Song)Musics.Rows[e.RowIndex].Tag });
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // e.X and e.Y are relative to the cell, so the cell's display rectangle is added
                // to place the menu in grid coordinates.
                DataGridViewCell mouseOverCell = Musics[e.ColumnIndex, e.RowIndex];
                // The search item appears only for text cells, never for the image columns, and
                // its Tag keeps the text for mnuSearchMusic_Click.
                mnuSearchMusic.Visible = mouseOverCell.Value != null && !(mouseOverCell.Value is Image);
                if (mnuSearchMusic.Visible)
                {
                    mnuSearchMusic.Text = "搜索“" + mouseOverCell.Value.ToString() + "”";
                    mnuSearchMusic.Tag = mouseOverCell.Value.ToString();
                }
                Rectangle display = Musics.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                contextMenu1.Show(Musics, new Point(e.X + display.X, e.Y + display.Y));
            }
        }

        private void Musics_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A double click is replayed as a click on column 5 (add to list) for that row, with
            // the original button, and then the window closes.
            Musics_CellMouseDown(Musics, new DataGridViewCellMouseEventArgs(5, e.RowIndex, e.X, e.Y, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta)));
            Close();
        }

        private void btnAddTo_Click(object sender, EventArgs e)
        {
            ContextMenu context = new ContextMenu();
            // Menu items are added in list order, so a clicked item's Index equals the list's
            // position in fm.songs[0].
            for (int i = 0; i < fm.songs[0].Count; i++)
            {
                MenuItem submenu = new MenuItem();
                submenu.Text = fm.songs[0][i].Name;
                submenu.Click += (owner, args) =>
                    {
                        int index = ((MenuItem)owner).Index;
                        int cnt = 0;
                        for (int j = 0; j < Musics.Rows.Count; j++)
                        {
                            // A checkbox value is null until the cell is set, so unset rows count
                            // as unchecked.
                            if (Musics.Rows[j].Cells[0].Value != null && (bool)Musics.Rows[j].Cells[0].Value)
                            {
                                Song s = (Song)Musics.Rows[j].Tag;
                                Song s2 = Song.Create(s.Id, s.Name, s.Artist, s.Album, s.Duration, s.CanBeDownloaded, s.HasFullLyrics, s.RingtoneUrl);
                                fm.songs[0][index].Songs.Add(s2);
                                if (fm.selected[0] == 0 && fm.selected[1] == index) fm.AddItemToMusic(fm.songs[0][index][fm.songs[0][index].Songs.Count - 1]);
                                cnt++;
                            }
                        }
                        // The list is saved and the message shown even when no row was checked (0
                        // songs).
                        fm.SaveList(index);
                        fm.ShowMsg("成功添加" + cnt.ToString() + "首歌曲");
                    };
                context.MenuItems.Add(submenu);
            }
            context.Show(btnAddTo, new Point(0, btnAddTo.Height));
        }

        private void btnTryListen_Click(object sender, EventArgs e)
        {
            int selIndex = -1;
            int selList = fm.selected[1];
            int cnt = 0;
            // Uses the same target list rule as the grid's try-listen column.
            if (fm.selected[0] != 0) selList = 0;
            for (int j = 0; j < Musics.Rows.Count; j++)
            {
                if (Musics.Rows[j].Cells[0].Value != null && (bool)Musics.Rows[j].Cells[0].Value)
                {
                    Song s = (Song)Musics.Rows[j].Tag;
                    Song s2 = Song.Create(s.Id, s.Name, s.Artist, s.Album, s.Duration, s.CanBeDownloaded, s.HasFullLyrics, s.RingtoneUrl);
                    fm.songs[0][selList].Songs.Add(s2);
                    if (fm.selected[0] == 0 && fm.selected[1] == selList) fm.AddItemToMusic(fm.songs[0][selList][fm.songs[0][selList].Songs.Count - 1]);
                    // Remembers the position of the first added song, which becomes the one
                    // played.
                    if (selIndex == -1)
                        selIndex = fm.songs[0][selList].Songs.Count - 1;
                    cnt++;
                }
            }
            // With no checked rows nothing is saved or played.
            if (selIndex != -1)
            {
                fm.SaveList(selList);
                fm.SetPlaying(0, selList, selIndex);
                fm.ShowMsg("成功添加" + cnt.ToString() + "首歌曲");
            }
        }

        private void txtKeyWord_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnSearch_Click(btnSearch, null);
            }
        }

        private void Musics_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Only the checkbox column (index 0) can be edited.
            if (e.ColumnIndex > 0) e.Cancel = true;
        }

        private void mnuAddToCurrentList_Click(object sender, EventArgs e)
        {
            // Each selected row is replayed as a column 5 click, so each one is saved and reported
            // separately.
            for (int i = 0; i < Musics.SelectedRows.Count; i++)
            {
                Musics_CellMouseDown(Musics, new DataGridViewCellMouseEventArgs(5, Musics.SelectedRows[i].Index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            }
        }

        /// <summary>
        /// Rebuilt each time the context menu opens, so the submenu matches fm's lists at that
        /// moment.
        /// </summary>
        private void mnuAddTo_Popup(object sender, EventArgs e)
        {
            mnuAddTo.MenuItems.Clear();
            for (int i = 0; i < fm.songs[0].Count; i++)
            {
                MenuItem submenu = new MenuItem();
                submenu.Text = fm.songs[0][i].Name;
                submenu.Click += (owner, args) =>
                {
                    int index = ((MenuItem)owner).Index;
                    int cnt = 0;
                    // Choosing the list currently shown in group 0 adds nothing; that list is
                    // reached through "add to current list".
                    if (fm.selected[0] == 0 && fm.selected[1] == index) return;
                    for (int j = 0; j < Musics.Rows.Count; j++)
                    {
                        // Unlike the button version, this acts on selected rows, not checked ones.
                        if (Musics.Rows[j].Selected)
                        {
                            Song s = (Song)Musics.Rows[j].Tag;
                            Song s2 = Song.Create(s.Id, s.Name, s.Artist, s.Album, s.Duration, s.CanBeDownloaded, s.HasFullLyrics, s.RingtoneUrl);
                            fm.songs[0][index].Songs.Add(s2);
                            cnt++;
                        }
                    }
                    fm.SaveList(index);
                    fm.ShowMsg("成功添加" + cnt.ToString() + "首歌曲");
                };
                mnuAddTo.MenuItems.Add(submenu);
            }
        }

        private void mnuTryListen_Click(object sender, EventArgs e)
        {
            // Plays the first selected row through the grid's column 4 path; a right click has
            // already selected a row.
            Musics_CellMouseDown(Musics, new DataGridViewCellMouseEventArgs(4, Musics.SelectedRows[0].Index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            List<Song> l = new List<Song>();
            for (int i = 0; i < Musics.Rows.Count; i++)
                if (Musics.Rows[i].Cells[0].Value != null && (bool)Musics.Rows[i].Cells[0].Value)
                    l.Add((Song)Musics.Rows[i].Tag);
            // The array holds checked rows and may be empty.
            Program.AddTask(l.ToArray());
        }

        private void mnuDownload_Click(object sender, EventArgs e)
        {
            List<Song> l = new List<Song>();
            for (int i = 0; i < Musics.Rows.Count; i++)
                if (Musics.Rows[i].Selected)
                    l.Add((Song)Musics.Rows[i].Tag);
            Program.AddTask(l.ToArray());
        }

        private void mnuRing_Click(object sender, EventArgs e)
        {
            if (Musics.SelectedRows.Count > 0)
            {
                Song s = (Song)Musics.SelectedRows[0].Tag;
                // Only the first selected row is used. A blank link gives a message; only http or
                // https links are opened, and any other value does nothing.
                if (s.RingtoneUrl == null || s.RingtoneUrl.Trim() == "")
                {
                    if (VTaskDialog.CanUseTaskDialog())
                        VTaskDialog.ShowTaskDialog(
                        "对不起，无法找到歌曲“" + s.ToString() + "”的彩铃，您可以尝试从其他网站中寻找。",
                        "提示", "不存在彩铃",
                        VTaskDialog.TaskDialogButton.OK, VTaskDialog.TaskDialogIcon.Warning);
                    else
                        MessageBox.Show(
                        "对不起，无法找到歌曲“" + s.ToString() + "”的彩铃，您可以尝试从其他网站中寻找。",
                        "不存在彩铃", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else if (s.RingtoneUrl.Trim().StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                    || s.RingtoneUrl.Trim().StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    Helper.OpenWithShell(s.RingtoneUrl);
                }
            }
        }

        private void mnuSearchMusic_Click(object sender, EventArgs e)
        {
            // The Tag was set from the right-clicked cell text in Musics_CellMouseDown.
            txtKeyWord.Text = ((MenuItem)sender).Tag.ToString();
            btnSearch_Click(btnSearch, null);
        }

        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < Musics.Rows.Count; i++)
            {
                // Stores a bool, matching the (bool) casts that read cell 0 elsewhere.
                Musics.Rows[i].Cells[0].Value = chkSelectAll.Checked;
            }
        }
    }
}
