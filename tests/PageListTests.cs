/*
 * Drives the page list of the main window through Workspace. Each test writes PNG pages into a
 * temporary folder and opens it. It then clicks, drops or uses menus on the tiles and checks
 * labels, selection, badge colours, files and window sizes. Workspace owns the folder, the open
 * windows and the timers that answer message boxes, so each test keeps it in a using block and
 * reaches every window through it. Pages and the strings file are written before Open, because the
 * asserted effects depend on what exists when the list is built.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SOLDARIA.Tests
{
    public class PageListTests
    {
        /// <summary>
        /// Portrait, landscape and square pages reused by several tests; Workspace gives each page
        /// its own colour block.
        /// </summary>
        static readonly Size[] ThreePages = { new Size(300, 400), new Size(400, 300), new Size(200, 200) };

        /// <summary>
        /// Samples pixel 2,2 of the page-number badge image, which tells a selected badge from an
        /// unselected one.
        /// </summary>
        static Color BadgeColour(Picboxwitlabelcontrol tile)
        {
            return ((Bitmap)tile.labelpageno.Image).GetPixel(2, 2);
        }

        [Fact]
        public void OpeningAWorkspaceShowsATileForEachPageInNumberOrder()
        {
            using (Workspace ws = new Workspace(ThreePages))
            {
                // A stray 3_.png plus a page 10 after a gap: the expected labels 1 to 4 show that
                // the stray file gets no tile and that pages are ordered by number, with page 10
                // last.
                File.WriteAllText(Path.Combine(ws.Folder, "3_.png"), "left over");
                ws.WritePage(10, new Size(100, 100), Color.Red);
                ws.Open();
                Assert.Equal(new[] { "1", "2", "3", "4" }, ws.Labels);
                // The tile shows the .thumb file written next to the page, and its image has that
                // file's size.
                Assert.Equal(Path.Combine(ws.Folder, "10.thumb"), ws.Tiles[3].picbox.ImageLocation);
                Assert.Equal(ws.Tiles[0].picbox.Image.Size, Workspace.SizeOf(Path.Combine(ws.Folder, "1.thumb")));
                Assert.Equal(new Size(109, 146), ws.Tiles[0].picbox.Image.Size);
                // All tiles share the child window's context menu, and the child's title starts
                // with the folder's ws_ prefix.
                Assert.Same(ws.Child.contextMenuStrip1, ws.Tiles[2].ContextMenuStrip);
                Assert.StartsWith("ws_", ws.Child.Text);
            }
        }

        [Fact]
        public void The151stPageIsRefusedWithTheMessageFromTheStringsFile()
        {
            using (Workspace ws = new Workspace(Enumerable.Repeat(new Size(4, 4), 151).ToArray()))
            {
                // The strings file must exist before Open. The refusal text comes from its
                // IDS_MAX_PAGES entry, and only the first 150 of the 151 pages become tiles.
                Workspace.WriteStrings("[STRINGS]\nIDS_MAX_PAGES=No more than 150 pages\n");
                ws.Open();
                Assert.Equal(new[] { "No more than 150 pages" }, ws.Messages);
                Assert.Equal(150, ws.Tiles.Count);
                Assert.Equal(150, ws.Child.numOfUserCtrl);
                // Tile 150 has a three-digit label, so its badge is the wide 39-pixel one.
                Assert.Equal(39, ws.Tiles[149].labelpageno.Width);
            }
        }

        [Fact]
        public void ClickCtrlClickAndShiftClickSelectPagesAndColourTheirBadges()
        {
            using (Workspace ws = new Workspace(ThreePages.Concat(ThreePages).ToArray()).Open())
            {
                // A plain click selects page 2 and Ctrl+click adds page 4. A selected badge is
                // painted in the system highlight colour, an unselected one in grey 128,128,128.
                ws.Click(2);
                ws.Click(4, MouseButtons.Left, Keys.Control);
                Assert.Equal(new[] { "2", "4" }, ws.Child.selectedControls.Select(t => t.labelpageno.Text));
                Assert.Equal(SystemColors.Highlight.ToArgb(), BadgeColour(ws.Tiles[3]).ToArgb());
                Assert.Equal(Color.FromArgb(128, 128, 128).ToArgb(), BadgeColour(ws.Tiles[2]).ToArgb());

                // A second Ctrl+click on a selected page drops it from the selection and greys its
                // badge again.
                ws.Click(4, MouseButtons.Left, Keys.Control);
                Assert.Equal(new[] { "2" }, ws.Child.selectedControls.Select(t => t.labelpageno.Text));
                Assert.Equal(Color.FromArgb(128, 128, 128).ToArgb(), BadgeColour(ws.Tiles[3]).ToArgb());

                // Shift+click selects from the last plain or Ctrl click, here page 4 even though
                // that click deselected it, to the clicked page: 4 to 6. The next Shift+click on
                // page 1 keeps 4 as the anchor, replaces the range with 1 to 4 and greys page 5.
                ws.Click(6, MouseButtons.Left, Keys.Shift);
                Assert.Equal(new[] { "4", "5", "6" }, ws.Child.selectedControls.Select(t => t.labelpageno.Text));
                ws.Click(1, MouseButtons.Left, Keys.Shift);
                Assert.Equal(new[] { "1", "2", "3", "4" }, ws.Child.selectedControls.Select(t => t.labelpageno.Text));
                Assert.Equal(Color.FromArgb(128, 128, 128).ToArgb(), BadgeColour(ws.Tiles[4]).ToArgb());
            }
        }

        [Fact]
        public void RightClickKeepsASelectionHoldingThePageAndElseSelectsThePageAlone()
        {
            using (Workspace ws = new Workspace(ThreePages).Open())
            {
                // With pages 1 and 2 selected, right-clicking page 2 keeps both selected.
                // Right-clicking page 3, outside the selection, selects it alone and restores page
                // 1's picture box back colour.
                ws.Click(1);
                ws.Click(2, MouseButtons.Left, Keys.Control);
                ws.Click(2, MouseButtons.Right);
                Assert.Equal(2, ws.Child.selectedControls.Count);
                ws.Click(3, MouseButtons.Right);
                Assert.Equal(new[] { ws.Tiles[2] }, ws.Child.selectedControls);
                Assert.Equal(SystemColors.Control, ws.Tiles[0].picbox.BackColor);
            }
        }

        [Fact]
        public void BadgesWidenForTwoAndThreeDigits()
        {
            using (Workspace ws = new Workspace(ThreePages).Open())
            {
                Picboxwitlabelcontrol tile = ws.Tiles[0];
                // Setting the label text redraws the badge at a width set by the digit count: 28
                // for one digit, 33 for two, 39 for three. Selecting the tile changes only its
                // colour, not its size.
                tile.labelpageno.Text = "12";
                Assert.Equal(new Size(33, 16), tile.labelpageno.Image.Size);
                tile.labelpageno.Text = "123";
                Assert.Equal(new Size(39, 16), tile.labelpageno.Image.Size);
                ws.Click(1);
                Assert.Equal(new Size(39, 16), tile.labelpageno.Image.Size);
                Assert.Equal(SystemColors.Highlight.ToArgb(), BadgeColour(tile).ToArgb());
            }
        }

        [Fact]
        public void DeletingPageOneOfTenGivesTheLastTileANarrowBadge()
        {
            using (Workspace ws = new Workspace(Enumerable.Repeat(new Size(20, 20), 10).ToArray()).Open())
            {
                // With ten pages, tile 10 has a two-digit 33-pixel badge. Deleting page 1 through
                // the second context item, with the default Yes answer, relabels that tile 9 and
                // narrows it to 28.
                Assert.Equal(33, ws.Tiles[9].labelpageno.Width);
                ws.Click(1);
                ws.Child.contextMenuStrip1.Items[1].PerformClick();
                Assert.Equal("9", ws.Tiles[8].labelpageno.Text);
                Assert.Equal(28, ws.Tiles[8].labelpageno.Width);
            }
        }

        [Fact]
        public void TheMenusActOnTheSelection()
        {
            using (Workspace ws = new Workspace(ThreePages).Open())
            {
                // Index 0 of both menus opens the preview and index 1 deletes. With nothing
                // selected all four items are disabled; with two pages selected only delete is
                // enabled.
                ToolStripItemCollection context = ws.Child.contextMenuStrip1.Items;
                ToolStripItemCollection edit = ((ToolStripMenuItem)ws.Main.menuStrip1.Items[0]).DropDownItems;
                Assert.False(context[0].Enabled || context[1].Enabled || edit[0].Enabled || edit[1].Enabled);

                ws.Click(1);
                ws.Click(3, MouseButtons.Left, Keys.Control);
                Assert.False(context[0].Enabled || edit[0].Enabled);
                Assert.True(context[1].Enabled && edit[1].Enabled);

                // Answering No keeps all three tiles. Answering Yes deletes both selected pages
                // with their .png and .thumb files and relabels the remaining page 2 as 1. The
                // same question is asked each time.
                ws.Answer = DialogResult.No;
                edit[1].PerformClick();
                Assert.Equal(3, ws.Tiles.Count);
                ws.Answer = DialogResult.Yes;
                edit[1].PerformClick();
                Assert.Equal(new[] { "Are you sure you want to delete this page?", "Are you sure you want to delete this page?" }, ws.Messages);
                Assert.Equal(new[] { "1" }, ws.Labels);
                Assert.Equal(new[] { "2.png", "2.thumb" }, Directory.GetFiles(ws.Folder).Select(Path.GetFileName).OrderBy(f => f));
                Assert.Equal(1, ws.Child.numOfUserCtrl);
                Assert.False(context[1].Enabled || edit[1].Enabled);

                // With the single remaining page selected, the preview item opens it titled page 1
                // of 1.
                ws.Click(1);
                string sTitle = null;
                ws.Preview(() => edit[0].PerformClick(), preview => sTitle = preview.Text);
                Assert.EndsWith("[Page 1 of 1]", sTitle);
            }
        }

        [Fact]
        public void DroppingATileMovesThePageOrTheSelectionHoldingItToThatPlace()
        {
            using (Workspace ws = new Workspace(Enumerable.Repeat(new Size(20, 20), 5).ToArray()).Open())
            {
                // Thumbnail file names in the original page order, used to follow each page
                // through the drops.
                string[] pages = ws.Tiles.Select(t => Path.GetFileName(t.picbox.ImageLocation)).ToArray();
                ws.Click(1);
                // Dropping the lone selected tile 1 on tile 4 moves it to place 4 and shifts the
                // others left. The tile list then matches the flow panel order, labels run 1 to 5
                // again, and the moved tile stays selected.
                ws.Drop(1, 4);
                Assert.Equal(new[] { pages[1], pages[2], pages[3], pages[0], pages[4] }, ws.Tiles.Select(t => Path.GetFileName(t.picbox.ImageLocation)));
                Assert.Equal(ws.Tiles, ws.Child.GetElementsOfFlowLayout());
                Assert.Equal(new[] { "1", "2", "3", "4", "5" }, ws.Labels);
                Assert.Equal(new[] { ws.Tiles[3] }, ws.Child.selectedControls);

                // With tiles 1 and 2 selected, dropping tile 1 on tile 5 moves both, in order, to
                // the end. Order [p1,p2,p3,p0,p4] becomes [p3,p0,p4,p1,p2]; they stay selected as
                // pages 4 and 5, and the drag flag ends cleared.
                ws.Click(1);
                ws.Click(2, MouseButtons.Left, Keys.Control);
                ws.Drop(1, 5);
                Assert.Equal(new[] { pages[3], pages[0], pages[4], pages[1], pages[2] }, ws.Tiles.Select(t => Path.GetFileName(t.picbox.ImageLocation)));
                Assert.Equal(new[] { "4", "5" }, ws.Child.selectedControls.Select(t => t.labelpageno.Text));
                Assert.False(Childwindow.isDragged);

                string sTitle = null;
                // After the moves, the preview title takes the tile's new place.
                ws.DoubleClick(1, preview => sTitle = preview.Text);
                Assert.EndsWith("[Page 1 of 5]", sTitle);
            }
        }

        [Fact]
        public void TheWindowsAreSizedToTheScreen()
        {
            // The expected sizes hold only for a 1024 by 768 primary screen, so the test checks
            // that first.
            Assert.Equal(new Size(1024, 768), Screen.PrimaryScreen.Bounds.Size);
            using (Workspace ws = new Workspace(ThreePages).Open())
            {
                Assert.Equal(new Size(768, 526), ws.Main.Size);
                // The flow panel width is expected to be 760 scaled by the screen width over 1366.
                Assert.Equal((int)Math.Round(760 * 1024.0 / 1366), ws.Child.flowLayoutPanel1.Width);
            }
        }
    }
}
