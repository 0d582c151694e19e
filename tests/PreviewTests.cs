/*
 * Tests the page preview opened from a tile. Each test opens a Workspace, then double-clicks a
 * tile or presses toolbar buttons inside the callback that Workspace runs once the preview is
 * shown. Afterwards it checks titles, shown sizes, saved page files, thumbnails and message-box
 * texts. Values are captured inside the callback and asserted outside it, after the preview has
 * closed and the saves made on leaving a page have happened. Some tests write the strings file or
 * a registry option first, and the editor tests run stub programs found through Workspace.StubPath
 * or PATH.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SOLDARIA.Tests
{
    public class PreviewTests
    {
        /// <summary>
        /// Landscape, portrait and square pages, so turns and fitting differ from page to page.
        /// </summary>
        static readonly Size[] ThreePages = { new Size(800, 600), new Size(300, 400), new Size(200, 200) };

        /// <summary>
        /// Finds the shown page's picture box by control name inside the preview's panel.
        /// </summary>
        static PictureBox Page(ImagePreview preview)
        {
            return (PictureBox)preview.Controls["Panel_PicBox"].Controls["PictureBox_png"];
        }

        /// <summary>
        /// Reads the bytes first, so the bitmap holds a memory stream rather than the page file,
        /// which the program may rewrite or delete.
        /// </summary>
        static Bitmap Load(string sPath)
        {
            return new Bitmap(new MemoryStream(File.ReadAllBytes(sPath)));
        }

        /// <summary>
        /// Compares ARGB values because Color equality also compares how the colour was named.
        /// </summary>
        static bool IsWhite(Bitmap page, int x, int y)
        {
            return page.GetPixel(x, y).ToArgb() == Color.White.ToArgb();
        }

        /// <summary>
        /// The clockwise tilt, in degrees, of the first dark line met from the top at x 150 and
        /// x 450.
        /// </summary>
        public static double Tilt(Bitmap page)
        {
            // For column x, finds the first row from the top whose pixel brightness is under one
            // half; First throws if the column has no dark pixel.
            Func<int, int> top = x => Enumerable.Range(0, page.Height).First(y => page.GetPixel(x, y).GetBrightness() < 0.5f);
            // Rise over the 300-pixel run between the columns, as degrees. Since y grows downward,
            // a line lower on the right gives a positive, clockwise tilt; a 4-degree line drops
            // about 21 pixels over 300.
            return Math.Atan2(top(450) - top(150), 300) * 180 / Math.PI;
        }

        [Fact]
        public void DoubleClickPreviewsThePageTitledWithItsPlace()
        {
            using (Workspace ws = new Workspace(ThreePages).Open())
            {
                string sTitle = null;
                Size size = Size.Empty;
                // The title is the child window's title followed by the page's place, and the
                // image is the page at its own 300 by 400 size.
                ws.DoubleClick(2, preview => { sTitle = preview.Text; size = Page(preview).Image.Size; });
                Assert.Equal(ws.Child.Text + "[Page 2 of 3]", sTitle);
                Assert.Equal(new Size(300, 400), size);
            }
        }

        [Fact]
        public void NextPreviousAndArrowKeysMoveBetweenPagesAndEscCloses()
        {
            using (Workspace ws = new Workspace(ThreePages).Open())
            {
                List<string> pages = new List<string>();
                bool closed = false;
                ws.DoubleClick(1, preview =>
                {
                    // Each step acts, then records the bracketed part of the title, so the list
                    // shows where the preview is after every press or key.
                    Action<Action> step = act => { act(); pages.Add(preview.Text.Substring(preview.Text.IndexOf('['))); };
                    // From page 1, Next goes to 2, then 3, and stays at 3. Left goes back to 2 and
                    // Ctrl+Left leaves it there. Previous goes to 1 and stays there, and Right
                    // goes to 2.
                    step(() => Workspace.Press(preview, "Next"));
                    step(() => Workspace.Press(preview, "Next"));
                    step(() => Workspace.Press(preview, "Next"));
                    step(() => Workspace.Key(preview, Keys.Left));
                    step(() => Workspace.Key(preview, Keys.Left | Keys.Control));
                    step(() => Workspace.Press(preview, "Previous"));
                    step(() => Workspace.Press(preview, "Previous"));
                    step(() => Workspace.Key(preview, Keys.Right));
                    // The image is page 2's 300 by 400, so the shown page follows the title.
                    Assert.Equal(new Size(300, 400), Page(preview).Image.Size);
                    // Flags the preview's closing; the flag is checked once the callback has
                    // returned.
                    preview.FormClosing += (sender, e) => closed = true;
                    Workspace.Key(preview, Keys.Escape);
                });
                Assert.Equal(new[] { "[Page 2 of 3]", "[Page 3 of 3]", "[Page 3 of 3]", "[Page 2 of 3]", "[Page 2 of 3]", "[Page 1 of 3]", "[Page 1 of 3]", "[Page 2 of 3]" }, pages);
                Assert.True(closed);
            }
        }

        [Fact]
        public void RotateFlipAndMirrorAreSavedOnLeavingThePageAndShownInTheTiles()
        {
            using (Workspace ws = new Workspace(ThreePages).Open())
            {
                // Kept to prove the tile gets a new thumbnail image object once the edits are
                // saved.
                Image oldThumb = ws.Tiles[0].picbox.Image;
                ws.DoubleClick(1, preview =>
                {
                    // Page 1 is turned clockwise, page 2 flipped, and page 3 turned anticlockwise
                    // and mirrored. Each change is saved when Next leaves its page; page 3's
                    // changes are saved when the preview closes.
                    Workspace.Press(preview, "Rotate90Clock");
                    Workspace.Press(preview, "Next");
                    Workspace.Press(preview, "Flip");
                    Workspace.Press(preview, "Next");
                    Workspace.Press(preview, "Rotate90AntiClock");
                    Workspace.Press(preview, "Mirror");
                });
                // Page 1 was 800 by 600, so the turn swaps its sides. Its thumbnail is rebuilt to
                // the portrait 109 by 146 and matches 1.thumb.
                Assert.Equal(new Size(600, 800), Workspace.SizeOf(ws.PagePath(1)));
                Assert.Equal(new Size(109, 146), ws.Tiles[0].picbox.Image.Size);
                Assert.NotSame(oldThumb, ws.Tiles[0].picbox.Image);
                Assert.Equal(Workspace.SizeOf(Path.Combine(ws.Folder, "1.thumb")), ws.Tiles[0].picbox.Image.Size);
                // Each colour block started at the top left; these checks find where it went. Page
                // 1's block moves to the top right after the clockwise turn and page 2's to the
                // bottom left after the flip. Page 3's block ends at the bottom right after the
                // anticlockwise turn and mirror, leaving the top left white.
                using (Bitmap page1 = Load(ws.PagePath(1)), page2 = Load(ws.PagePath(2)), page3 = Load(ws.PagePath(3)))
                {
                    Assert.False(IsWhite(page1, 590, 10));
                    Assert.True(IsWhite(page1, 10, 10));
                    Assert.False(IsWhite(page2, 10, 390));
                    Assert.True(IsWhite(page2, 10, 10));
                    Assert.False(IsWhite(page3, 190, 190));
                    Assert.True(IsWhite(page3, 10, 10));
                }
                // Only the three pages and their three thumbnails remain, so no working copies are
                // left.
                Assert.Equal(6, Directory.GetFiles(ws.Folder).Length);
            }
        }

        [Fact]
        public void TiltSkewStraightensThePageAfterAskingOnLeavingIt()
        {
            using (Workspace ws = new Workspace())
            {
                // Two 600 by 800 pages of lines tilted 4 degrees clockwise.
                ws.WriteLinedPage(1, 4);
                ws.WriteLinedPage(2, 4);
                ws.Open();
                Image oldThumb = ws.Tiles[1].picbox.Image;
                // On leaving page 1 the answer is No, so its deskew is dropped and it keeps its
                // 4-degree tilt. Page 2 is deskewed twice and Yes is given on leaving it. One
                // question is expected per page, and page 2 is saved level at its own size.
                ws.Answer = DialogResult.No;
                ws.DoubleClick(1, preview =>
                {
                    Workspace.Press(preview, "DeskewImage");
                    Workspace.Press(preview, "Next");
                    ws.Answer = DialogResult.Yes;
                    Workspace.Press(preview, "DeskewImage");
                    Workspace.Press(preview, "DeskewImage");
                    Workspace.Press(preview, "Next");
                });
                Assert.Equal(Enumerable.Repeat("Do you want to save tilt/skew changes ?", 2), ws.Messages);
                using (Bitmap page1 = Load(ws.PagePath(1)), page2 = Load(ws.PagePath(2)))
                {
                    Assert.InRange(Tilt(page1), 3.5, 4.5);
                    Assert.InRange(Tilt(page2), -0.5, 0.5);
                    Assert.Equal(new Size(600, 800), page2.Size);
                }
                // The tile for page 2 gets a new thumbnail after the save.
                Assert.NotSame(oldThumb, ws.Tiles[1].picbox.Image);
            }
        }

        [Fact]
        public void TiltSkewSavesWithoutAskingWhenTheRegistrySaysSo()
        {
            using (Workspace ws = new Workspace())
            {
                // With DeskewMessage set to False in the editor key, deskewing a page tilted 3
                // degrees anticlockwise saves it level without any message box.
                ws.WriteLinedPage(1, -3);
                Workspace.SetEditorOption("DeskewMessage", "False");
                ws.Open();
                ws.DoubleClick(1, preview => Workspace.Press(preview, "DeskewImage"));
                Assert.Empty(ws.Messages);
                using (Bitmap page1 = Load(ws.PagePath(1)))
                {
                    Assert.InRange(Tilt(page1), -0.5, 0.5);
                }
            }
        }

        [Fact]
        public void DeSkewTurnsATiltedPageLevelAndLeavesALevelPageAsItWas()
        {
            using (Workspace ws = new Workspace())
            {
                ws.WriteLinedPage(1, 4);
                ws.WriteLinedPage(2, 0);
                // Uses the image handler without any window. DeSkew is expected to put a level
                // page of the same size in CurrentBitmap and keep the tilted input as
                // BitmapBeforeProcessing.
                calleRen_SCAN_VIEWER.ImageHandler handler = new calleRen_SCAN_VIEWER.ImageHandler();
                handler.CurrentBitmap = Load(ws.PagePath(1));
                handler.DeSkew(RotateFlipType.RotateNoneFlipX);
                Assert.InRange(Tilt(handler.CurrentBitmap), -0.5, 0.5);
                Assert.Equal(new Size(600, 800), handler.CurrentBitmap.Size);
                Assert.InRange(Tilt(handler.BitmapBeforeProcessing), 3.5, 4.5);

                // For a page that is already level, DeSkew keeps that same bitmap as the before
                // image, and the output matches it pixel for pixel on a 7-pixel grid.
                Bitmap level = Load(ws.PagePath(2));
                handler.CurrentBitmap = level;
                handler.DeSkew(RotateFlipType.RotateNoneFlipX);
                Assert.Same(level, handler.BitmapBeforeProcessing);
                for (int x = 0; x < 600; x += 7)
                {
                    for (int y = 0; y < 800; y += 7)
                    {
                        Assert.Equal(level.GetPixel(x, y).ToArgb(), handler.CurrentBitmap.GetPixel(x, y).ToArgb());
                    }
                }
            }
        }

        [Fact]
        public void ZoomFitAndPanResizeAndMoveTheShownPage()
        {
            // A 1200 by 1600 page, larger than the view, so it opens scaled down to fit.
            using (Workspace ws = new Workspace(new Size(1200, 1600)).Open())
            {
                // Page sizes after opening, ZoomIn, ZoomOut, FitToWidth, BestFit and Ctrl+wheel,
                // in that order.
                List<Size> sizes = new List<Size>();
                Point scrolled = Point.Empty;
                int nPanelWidth = 0;
                ws.DoubleClick(1, preview =>
                {
                    PictureBox page = Page(preview);
                    nPanelWidth = preview.Controls["Panel_PicBox"].Width;
                    sizes.Add(page.Size);
                    Workspace.Press(preview, "ZoomIn");
                    sizes.Add(page.Size);
                    Workspace.Press(preview, "ZoomOut");
                    sizes.Add(page.Size);
                    Workspace.Press(preview, "FitToWidth");
                    sizes.Add(page.Size);
                    Workspace.Press(preview, "BestFit");
                    sizes.Add(page.Size);
                    // Ctrl held from key down to key up around one 120 wheel notch acts as a
                    // single zoom in from the fitted size.
                    Workspace.Raise(preview, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
                    Workspace.Raise(preview, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                    Workspace.Raise(preview, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
                    sizes.Add(page.Size);
                    Panel panel = (Panel)preview.Controls["Panel_PicBox"];
                    scrolled = panel.AutoScrollPosition;
                    // A left-button drag from y 100 to y 130; the assertion expects the panel's
                    // AutoScrollPosition.Y to rise by the same 30 pixels.
                    Workspace.Raise(page, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
                    Workspace.Raise(page, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 100, 130, 0));
                    Workspace.Raise(page, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 100, 130, 0));
                    scrolled = new Point(0, panel.AutoScrollPosition.Y - scrolled.Y);
                });
                Size fitted = sizes[0];
                Assert.Equal(new Size(384, 513), fitted);
                // ZoomIn adds twice 10 percent of each side, truncated: 384 by 513 becomes
                // 384+76=460 by 513+102=615. ZoomOut then takes off twice 5 percent of the zoomed
                // size: 460-46=414 by 615-60=555.
                Size zoomed = fitted + new Size(2 * (int)(fitted.Width * 0.1), 2 * (int)(fitted.Height * 0.1));
                Assert.Equal(zoomed, sizes[1]);
                Assert.Equal(zoomed - new Size(2 * (int)(zoomed.Width * 0.05f), 2 * (int)(zoomed.Height * 0.05f)), sizes[2]);
                // Fit to width leaves room for the vertical scroll bar. BestFit returns to the
                // opening size, and Ctrl+wheel gives the same size as ZoomIn.
                Assert.Equal(nPanelWidth - SystemInformation.VerticalScrollBarWidth, sizes[3].Width);
                Assert.Equal(fitted, sizes[4]);
                Assert.Equal(zoomed, sizes[5]);
                Assert.Equal(new Point(0, 30), scrolled);
            }
        }

        [Fact]
        public void TextsComeFromTheStringsFileBesideTheProgramWithTheBuiltInTextsAsDefaults()
        {
            using (Workspace ws = new Workspace(ThreePages).Open())
            {
                // Written after Open, yet the preview opened later picks it up. Keys present
                // replace the built-in texts, the page format takes the place and count as {0} and
                // {1}, and the absent Previous key falls back to Previous Page.
                Workspace.WriteStrings("[STRINGS]\nIDS_NEXT_PAGE=Weiter\nIDS_PAGE_OF_PAGE=Seite {0} von {1}\n");
                string[] texts = null;
                ws.DoubleClick(1, preview => texts = new[] { preview.Text, Workspace.Button(preview, "Next").Text, Workspace.Button(preview, "Previous").Text });
                Assert.Equal(new[] { ws.Child.Text + "[Seite 1 von 3]", "Weiter", "Previous Page" }, texts);
            }
        }

        [Fact]
        public void EditPageRunsTheEditorNamedInTheRegistryAndLoadsItsChangeBack()
        {
            using (Workspace ws = new Workspace(ThreePages))
            {
                // The editor path is set in the registry before Open. After EditPage the test
                // waits for the tile's thumbnail to change, then expects one question about the
                // changed file. The edited colour 215,165,55 must appear in the preview, the saved
                // page and the file.
                Workspace.SetEditorOption("Program", Path.Combine(Workspace.StubPath, "mspaint"));
                ws.Open();
                Image oldThumb = ws.Tiles[1].picbox.Image;
                Color shown = Color.Empty;
                ws.DoubleClick(2, preview =>
                {
                    Workspace.Press(preview, "EditPage");
                    Assert.True(Workspace.WaitFor(() => ws.Tiles[1].picbox.Image != oldThumb));
                    shown = ((Bitmap)Page(preview).Image).GetPixel(10, 10);
                });
                Assert.Equal(new[] { "This image file has been changed by another program.Do you want to load the modified version?" }, ws.Messages);
                Assert.Equal(Color.FromArgb(215, 165, 55).ToArgb(), shown.ToArgb());
                using (Bitmap page2 = Load(ws.PagePath(2)))
                {
                    Assert.Equal(Color.FromArgb(215, 165, 55).ToArgb(), page2.GetPixel(10, 10).ToArgb());
                }
                // Still six files, so the working copy made for the editor was removed.
                Assert.Equal(6, Directory.GetFiles(ws.Folder).Length);
            }
            using (Workspace ws = new Workspace(ThreePages))
            {
                // /bin/true changes nothing, so the test itself writes the new image under the
                // working-copy name it expects for page 1.
                Workspace.SetEditorOption("Program", "/bin/true");
                ws.Open();
                string sCopy = Path.Combine(ws.Folder, "1_WIL_temp_1.png");
                Size shown = Size.Empty;
                ws.DoubleClick(1, preview =>
                {
                    // EditPage is used on page 1 and then on page 2, and the preview returns to
                    // page 1 before page 1's copy is replaced. The program must load that copy
                    // into the view, save it as page 1 and delete it, leave page 2 unchanged, and
                    // end with six files.
                    Workspace.Press(preview, "EditPage");
                    Workspace.Press(preview, "Next");
                    Workspace.Press(preview, "EditPage");
                    Workspace.Press(preview, "Previous");
                    using (Bitmap edited = new Bitmap(50, 70))
                    {
                        edited.Save(sCopy, ImageFormat.Png);
                    }
                    Assert.True(Workspace.WaitFor(() => !File.Exists(sCopy) && Page(preview).Image != null));
                    shown = Page(preview).Image.Size;
                });
                Assert.Equal(new Size(50, 70), shown);
                Assert.Equal(new Size(50, 70), Workspace.SizeOf(ws.PagePath(1)));
                Assert.Equal(new Size(300, 400), Workspace.SizeOf(ws.PagePath(2)));
                Assert.True(Workspace.WaitFor(() => Directory.GetFiles(ws.Folder).Length == 6));
            }
        }

        [Fact]
        public void APageEditedWhileAnotherIsShownIsStillSavedWithItsThumbnail()
        {
            // Puts the stub folder first on PATH so a program run by bare name is taken from the
            // stubs; finally restores it for later tests.
            string sPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Workspace.StubPath + Path.PathSeparator + sPath);
            try
            {
                using (Workspace ws = new Workspace(ThreePages).Open())
                {
                    // Compares the thumbnail file's bytes because the preview has moved to page 3
                    // by the time page 2's edit comes back.
                    string sThumb = Path.Combine(ws.Folder, "2.thumb");
                    byte[] oldThumb = File.ReadAllBytes(sThumb);
                    ws.DoubleClick(2, preview =>
                    {
                        Workspace.Press(preview, "EditPage");
                        Workspace.Press(preview, "Next");
                        // Waits for the single question about the changed file and for page 2's
                        // working copy to go. The edit must still reach page 2, its thumbnail file
                        // and its tile, even though page 3 is shown.
                        Assert.True(Workspace.WaitFor(() => ws.Messages.Count == 1 && !File.Exists(Path.Combine(ws.Folder, "2_WIL_temp_1.png"))));
                    });
                    using (Bitmap page2 = Load(ws.PagePath(2)))
                    {
                        Assert.Equal(Color.FromArgb(215, 165, 55).ToArgb(), page2.GetPixel(10, 10).ToArgb());
                    }
                    Assert.NotEqual(oldThumb, File.ReadAllBytes(sThumb));
                    Assert.True(Workspace.WaitFor(() => ((Bitmap)ws.Tiles[1].picbox.Image).GetPixel(10, 10).ToArgb() == Color.FromArgb(215, 165, 55).ToArgb()));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", sPath);
            }
        }

        [Fact]
        public void DeletePageShowsTheNextPageAndDeletingTheOnlyPageClosesThePreview()
        {
            using (Workspace ws = new Workspace(ThreePages).Open())
            {
                string sTitle = null;
                Size shown = Size.Empty;
                ws.DoubleClick(2, preview =>
                {
                    // Deleting page 2 of 3 with the default Yes shows the former page 3 as page 2
                    // of 2. Only page 2's files go; files 1 and 3 keep their names while the
                    // labels are renumbered.
                    Workspace.Press(preview, "DeletePage");
                    sTitle = preview.Text;
                    shown = Page(preview).Image.Size;
                });
                Assert.EndsWith("[Page 2 of 2]", sTitle);
                Assert.Equal(new Size(200, 200), shown);
                Assert.Equal(new[] { "1", "2" }, ws.Labels);
                Assert.Equal(new[] { "1.png", "1.thumb", "3.png", "3.thumb" }, Directory.GetFiles(ws.Folder).Select(Path.GetFileName).OrderBy(f => f));
                Assert.Equal(2, ws.Child.numOfUserCtrl);
            }
            // With a single page, deleting it closes the preview. Two message boxes are expected,
            // and no tile or file remains.
            using (Workspace ws = new Workspace(new Size(50, 50)).Open())
            {
                bool closed = false;
                ws.DoubleClick(1, preview =>
                {
                    preview.FormClosing += (sender, e) => closed = true;
                    Workspace.Press(preview, "DeletePage");
                });
                Assert.True(closed);
                Assert.Equal(2, ws.Messages.Count);
                Assert.Empty(ws.Tiles);
                Assert.Empty(Directory.GetFiles(ws.Folder));
            }
        }

        [Fact]
        public void ResizingThePreviewKeepsThePageFitted()
        {
            using (Workspace ws = new Workspace(new Size(1200, 1600)).Open())
            {
                List<Rectangle> expected = new List<Rectangle>(), shown = new List<Rectangle>();
                Size turned = Size.Empty;
                ws.DoubleClick(1, preview =>
                {
                    // At each window size the page should fill the view height below the toolbar,
                    // keep the 1200:1600 ratio with a truncated width, and be centred across. A
                    // view 600 high, for example, gives a width of 450.
                    foreach (Size size in new[] { new Size(900, 700), new Size(500, 400) })
                    {
                        preview.Size = size;
                        Application.DoEvents();
                        int nHeight = preview.ClientSize.Height - preview.Controls["ToolStrip"].Height;
                        int nWidth = (int)(1200 * ((float)nHeight / 1600));
                        expected.Add(new Rectangle((preview.ClientSize.Width - nWidth) / 2, 0, nWidth, nHeight));
                        shown.Add(Page(preview).Bounds);
                    }
                    // After a clockwise turn the image is 1600 by 1200, and a further resize keeps
                    // it so. The turn is saved to the file when the preview closes.
                    Workspace.Press(preview, "Rotate90Clock");
                    preview.Size = new Size(700, 500);
                    Application.DoEvents();
                    turned = Page(preview).Image.Size;
                });
                Assert.Equal(expected, shown);
                // The smaller window must give a shorter page, so the fit is redone on each
                // resize.
                Assert.True(expected[0].Height > expected[1].Height);
                Assert.Equal(new Size(1600, 1200), turned);
                Assert.Equal(new Size(1600, 1200), Workspace.SizeOf(ws.PagePath(1)));
            }
        }

        [Fact]
        public void APageInTheRatioOfTheViewAreaIsFittedToIt()
        {
            Size view;
            // A preview made without a page gives the default view area: the client size less the
            // toolbar height.
            using (ImagePreview probe = new ImagePreview())
            {
                view = new Size(probe.ClientSize.Width, probe.ClientSize.Height - probe.Controls["ToolStrip"].Height);
            }
            // A page exactly twice the view on both sides fits it with no margin, at 0,0 and with
            // the view's size.
            using (Workspace ws = new Workspace(new Size(view.Width * 2, view.Height * 2)).Open())
            {
                Rectangle box = Rectangle.Empty;
                ws.DoubleClick(1, preview => box = Page(preview).Bounds);
                Assert.Equal(new Rectangle(Point.Empty, view), box);
            }
        }

        [Fact]
        public void ZoomInOnATinyPageKeepsItsShape()
        {
            // Ten percent of 8 truncates to 0 under the rule checked in
            // ZoomFitAndPanResizeAndMoveTheShownPage, yet ZoomIn still grows the page to 10 by 10,
            // equally on both sides, so it stays square.
            using (Workspace ws = new Workspace(new Size(8, 8)).Open())
            {
                Size size = Size.Empty;
                ws.DoubleClick(1, preview =>
                {
                    Workspace.Press(preview, "ZoomIn");
                    size = Page(preview).Size;
                });
                Assert.Equal(new Size(10, 10), size);
            }
        }
    }
}
