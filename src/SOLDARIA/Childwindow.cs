using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using calleRen_SCAN_VIEWER;

namespace SOLDARIA
{
    /// <summary>
    /// MDI child showing one workspace: a tile for each page file N.png, in N order, with the
    /// thumbnail N.thumb beside it. The tiles' order in flowLayoutPanel1 and in listOfusercntl is
    /// always the same.
    /// </summary>
    public class Childwindow : Form
    {
        /// <summary>
        /// Static, so one value is shared by every open workspace; DeletePage clears it so it never
        /// points at a disposed tile.
        /// </summary>
        public static Picboxwitlabelcontrol pictureBoxusercntlSelected;  //Tile last pressed or clicked
        public static int index;  //Ctrl+click count
        public static bool isDragged;  //A tile drag is under way

        public int numOfUserCtrl;  //Tiles counted against the page cap
        public bool bException;  //Set when the last tile was refused by the cap
        public bool selectallfromchild;
        public bool selectallpasteover;
        public bool mouseEvent;
        public bool formevent;
        public bool multiselect;
        public bool imageselectedvar;
        public int firstClickIndex;  //Anchor of Shift+click ranges
        public int LastkeyClickIndex;
        public List<Picboxwitlabelcontrol> selectedControls = new List<Picboxwitlabelcontrol>();
        public List<Picboxwitlabelcontrol> listOfusercntl = new List<Picboxwitlabelcontrol>();
        public Picboxwitlabelcontrol SelectionPictureBoxusercntl;
        public FlowLayoutPanel flowLayoutPanel1;
        public ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem previewToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;

        private string m_sWorkspacePath;

        public Childwindow(string sWorkspacePath)
        {
            InitializeComponent();
            // GetFullPath first, so a relative path still yields the folder's own name for the
            // title.
            m_sWorkspacePath = Path.GetFullPath(sWorkspacePath);
            // Trims a trailing separator because GetFileName of a path ending in one returns an
            // empty string.
            this.Text = Path.GetFileName(m_sWorkspacePath.TrimEnd(Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Sized once it is an MDI child, so that FormResizer scales it to the screen; the tiles
        /// come after, at their own size, which their thumbnails fit.
        /// </summary>
        private void Childwindow_Load(object sender, EventArgs e)
        {
            // Scales the 1366-wide layout to the screen. For example, on a 1024-wide screen the
            // 760-wide panel becomes 570.
            new FormResizer().ResizeForm(this, 768, 1366);
            LoadPages();
            UpdateContextMenuStripDetails();
        }

        /// <summary>
        /// Adds a tile for each page; the tile that the page cap refuses ends the list, and its
        /// message is shown once.
        /// </summary>
        private void LoadPages()
        {
            // Keyed by the parsed number so that 10.png follows 2.png; the file-name order from
            // GetFiles would put 10 before 2.
            SortedDictionary<int, string> pages = new SortedDictionary<int, string>();
            foreach (string sPage in Directory.GetFiles(m_sWorkspacePath, "*.png"))
            {
                int nPage;
                // The round-trip check keeps only names that are exactly the number. This skips
                // "03.png", which TryParse reads as 3, so each N maps to one file and N.thumb sits
                // beside it.
                if (int.TryParse(Path.GetFileNameWithoutExtension(sPage), out nPage) && nPage.ToString() == Path.GetFileNameWithoutExtension(sPage))
                {
                    pages[nPage] = sPage;
                }
            }

            // Lays the panel out once after all tiles are added, rather than after each Add.
            flowLayoutPanel1.SuspendLayout();
            foreach (string sPage in pages.Values)
            {
                Picboxwitlabelcontrol tile;
                // The constructor throws ScanAppException when the page cap refuses the tile.
                // Breaking here shows the message once and loads no later pages; 151 pages give
                // 150 tiles.
                try
                {
                    tile = new Picboxwitlabelcontrol(this);
                }
                catch (ScanAppException ex)
                {
                    MessageBox.Show(this, ex.Message, "Scan Editor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                }
                string sThumb = Path.ChangeExtension(sPage, ".thumb");
                // An existing thumbnail is reused. Otherwise one is built from the full page and
                // written by way of a ".tmp" path.
                if (File.Exists(sThumb))
                {
                    ImageHandler.ShowThumbnail(tile, sThumb);
                }
                else
                {
                    ImageHandler imageHandler = new ImageHandler();
                    imageHandler.CurrentBitmap = (Bitmap)ImageHandler.LoadImage(sPage);
                    imageHandler.Savethumbimage(sThumb, sThumb + ".tmp", tile);
                    // The full-size page is not kept once its thumbnail is saved.
                    imageHandler.CurrentBitmap.Dispose();
                }
                // Other methods get the page path from this by replacing ".thumb" with ".png", so
                // it must stay the thumbnail path.
                tile.picbox.ImageLocation = sThumb;
                // Labels count positions, not file numbers. With pages 1, 2, 3 and 10, the tile
                // for 10.png reads "4".
                tile.labelpageno.Text = (listOfusercntl.Count + 1).ToString();
                tile.ContextMenuStrip = contextMenuStrip1;
                // Added to the panel and to the list in the same step, which keeps the two orders
                // equal.
                flowLayoutPanel1.Controls.Add(tile);
                listOfusercntl.Add(tile);
            }
            flowLayoutPanel1.ResumeLayout();
        }

        /// <summary>
        /// The tiles in the flow panel's order.
        /// </summary>
        public List<Picboxwitlabelcontrol> GetElementsOfFlowLayout()
        {
            List<Picboxwitlabelcontrol> tiles = new List<Picboxwitlabelcontrol>();
            foreach (Control control in flowLayoutPanel1.Controls)
            {
                // Casts every child, so the panel must hold nothing but tiles.
                tiles.Add((Picboxwitlabelcontrol)control);
            }
            return tiles;
        }

        /// <summary>
        /// Preview needs exactly one selected page, Delete at least one.
        /// </summary>
        public void UpdateContextMenuStripDetails()
        {
            previewToolStripMenuItem.Enabled = (selectedControls.Count == 1);
            deleteToolStripMenuItem.Enabled = (selectedControls.Count > 0);
        }

        /// <summary>
        /// Opens the preview on the page of the tile (or its picture box or label) that sent the
        /// double-click.
        /// </summary>
        public void GetImagePreview(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            // The sender must be a tile or lie inside one; the loop climbs through Parent until it
            // reaches the tile.
            while (!(control is Picboxwitlabelcontrol))
            {
                control = control.Parent;
            }
            Picboxwitlabelcontrol tile = (Picboxwitlabelcontrol)control;

            ImagePreview preview = new ImagePreview();
            // The position is one-based, which gives titles such as "[Page 2 of 3]".
            preview.WorkSpaceDetails(m_sWorkspacePath, listOfusercntl.IndexOf(tile) + 1, Text, listOfusercntl);
            preview.SetPreviewImage(tile.picbox.ImageLocation.Replace(".thumb", ".png"));
            // ReloadThumbnails may be raised off the UI thread, so it marshals itself.
            preview.ModifyNextPrevImage += new EventHandler(ReloadThumbnails);
            preview.DataAvailable += new EventHandler(ReloadThumbnails);
            preview.DeleteEvent += new EventHandler(DeleteShownPage);
            preview.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            preview.Dispose();
        }

        public void PreviewSelectedPage()
        {
            if (selectedControls.Count == 1)
            {
                GetImagePreview(selectedControls[0], EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reloads every tile's thumbnail from its file; the preview may have rewritten any of
        /// them, from its own or from the editor's watcher thread.
        /// </summary>
        private void ReloadThumbnails(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the reload on the UI thread without waiting for it.
                BeginInvoke(new EventHandler(ReloadThumbnails), sender, e);
                return;
            }
            foreach (Picboxwitlabelcontrol tile in listOfusercntl)
            {
                // Tiles whose thumbnail file is gone keep the image they show.
                if (File.Exists(tile.picbox.ImageLocation))
                {
                    ImageHandler.ShowThumbnail(tile, tile.picbox.ImageLocation);
                }
            }
        }

        private void DeleteShownPage(object sender, EventArgs e)
        {
            ImagePreview preview = (ImagePreview)sender;
            // Deletes the preview's m_lSelectionPictureBoxusercntl tile.
            DeletePage(preview.m_lSelectionPictureBoxusercntl);
            // Renumbers before the list goes back to the preview, so its "Page n of m" matches the
            // tiles.
            RenumberPages();
            preview.UpdateImageListInformation(listOfusercntl);
        }

        /// <summary>
        /// Asks once, then deletes every selected page.
        /// </summary>
        public void DeleteSelectedPages()
        {
            // With nothing selected, no question is asked.
            if (selectedControls.Count == 0)
            {
                return;
            }
            InitINIFile objInitINIValues = new InitINIFile();
            // The text comes from the strings file; the English text is used when the key is
            // missing.
            string sLocVal = objInitINIValues.IniReadValue("STRINGS", "IDS_IP_DELETE_PAGE", "Are you sure you want to delete this page?");
            // Any answer but Yes leaves every page in place.
            if (MessageBox.Show(this, sLocVal, "Scan Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }
            // Iterates over a copy because DeletePage removes from selectedControls, and changing
            // a list while enumerating it throws.
            foreach (Picboxwitlabelcontrol tile in selectedControls.ToArray())
            {
                DeletePage(tile);
            }
            // Renumbering runs once, after all deletions.
            RenumberPages();
        }

        /// <summary>
        /// Deletes the page's files and its tile. The tile is disposed while still in the window,
        /// so it is taken off the page count.
        /// </summary>
        private void DeletePage(Picboxwitlabelcontrol tile)
        {
            string sThumb = tile.picbox.ImageLocation;
            // The page is deleted before its thumbnail. Both paths come from ImageLocation, and
            // File.Delete does not throw for a missing file.
            File.Delete(sThumb.Replace(".thumb", ".png"));
            File.Delete(sThumb);
            // Every reference to the tile is dropped before it is disposed.
            listOfusercntl.Remove(tile);
            selectedControls.Remove(tile);
            if (SelectionPictureBoxusercntl == tile)
            {
                SelectionPictureBoxusercntl = null;
            }
            if (pictureBoxusercntlSelected == tile)
            {
                pictureBoxusercntlSelected = null;
            }
            tile.Dispose();
        }

        private void RenumberPages()
        {
            for (int i = 0; i < listOfusercntl.Count; i++)
            {
                listOfusercntl[i].labelpageno.Text = (i + 1).ToString();
            }
            foreach (Picboxwitlabelcontrol tile in selectedControls)
            {
                // Redraws each selected badge for its new number, whose digit count sets the badge
                // width: 33 px for "10", 28 px for "9".
                tile.SelLabelCtrl(tile.labelpageno);
            }
            UpdateContextMenuStripDetails();
            ((ScanApplication)MdiParent).updatemainEditmenu();
        }

        /// <summary>
        /// Drags the page with the given number, or the whole selection when that page is in it.
        /// </summary>
        public void startDragEvent(string pageNo)
        {
            // pageNo is the one-based label text, so page "1" is list index 0.
            Picboxwitlabelcontrol tile = listOfusercntl[Convert.ToInt32(pageNo) - 1];
            // DoDragDrop returns only when the drag ends, whether by drop or cancel, so isDragged
            // is reset either way.
            flowLayoutPanel1.DoDragDrop(tile, DragDropEffects.Move);
            isDragged = false;
        }

        private void flowLayoutPanel1_DragOver(object sender, DragEventArgs e)
        {
            // Only a dragged tile is accepted; any other data shows no drop effect.
            e.Effect = e.Data.GetDataPresent(typeof(Picboxwitlabelcontrol)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void flowLayoutPanel1_DragDrop(object sender, DragEventArgs e)
        {
            Picboxwitlabelcontrol dragged = (Picboxwitlabelcontrol)e.Data.GetData(typeof(Picboxwitlabelcontrol));
            // e.X and e.Y are screen coordinates. A drop on a gap between tiles finds no tile and
            // moves nothing.
            Control target = flowLayoutPanel1.GetChildAtPoint(flowLayoutPanel1.PointToClient(new Point(e.X, e.Y)));
            if (dragged != null && target is Picboxwitlabelcontrol)
            {
                MovePages(dragged, (Picboxwitlabelcontrol)target);
            }
            isDragged = false;
        }

        /// <summary>
        /// Moves the dragged page, or the selection holding it, in order, to the place of the
        /// target tile. For example, page 1 dropped on page 4 of 5 gives 2 3 4 1 5.
        /// </summary>
        private void MovePages(Picboxwitlabelcontrol dragged, Picboxwitlabelcontrol target)
        {
            List<Picboxwitlabelcontrol> moved = new List<Picboxwitlabelcontrol>();
            foreach (Picboxwitlabelcontrol tile in listOfusercntl)
            {
                // Collected in list order, so a moved selection keeps its relative order.
                if (tile == dragged || (selectedControls.Contains(dragged) && selectedControls.Contains(tile)))
                {
                    moved.Add(tile);
                }
            }
            // Dropping onto a tile that is itself being moved changes nothing.
            if (moved.Contains(target))
            {
                return;
            }
            // Taken before removal, so moving forward lands after the target and moving back lands
            // before it. For example, 1 onto 4 of 5: index 3, list 2 3 4 5, insert gives 2 3 4 1
            // 5.
            int nTargetIndex = listOfusercntl.IndexOf(target);
            listOfusercntl.RemoveAll(moved.Contains);
            // Min clamps an index past the shortened end. For example, two pages dropped on index
            // 4 of 5 leave 3 tiles, so they go at 3, the end.
            listOfusercntl.InsertRange(Math.Min(nTargetIndex, listOfusercntl.Count), moved);
            for (int i = 0; i < listOfusercntl.Count; i++)
            {
                // Puts the panel in list order so the two stay equal.
                flowLayoutPanel1.Controls.SetChildIndex(listOfusercntl[i], i);
            }
            RenumberPages();
            // Uses Picboxwitlabelcontrol's own comparison, and runs after the labels are
            // renumbered.
            selectedControls.Sort();
        }

        private void previewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PreviewSelectedPage();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedPages();
        }

        /// <summary>
        /// AllowDrop on the panel is what lets its DragOver and DragDrop handlers run.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.contextMenuStrip1 = new ContextMenuStrip();
            this.previewToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AllowDrop = true;
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(760, 400);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.DragOver += new DragEventHandler(this.flowLayoutPanel1_DragOver);
            this.flowLayoutPanel1.DragDrop += new DragEventHandler(this.flowLayoutPanel1_DragDrop);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.previewToolStripMenuItem, this.deleteToolStripMenuItem });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // previewToolStripMenuItem
            // 
            this.previewToolStripMenuItem.Name = "previewToolStripMenuItem";
            this.previewToolStripMenuItem.Text = "Preview";
            this.previewToolStripMenuItem.Click += new EventHandler(this.previewToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // Childwindow
            // 
            this.ClientSize = new Size(760, 400);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "Childwindow";
            this.Load += new EventHandler(this.Childwindow_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
