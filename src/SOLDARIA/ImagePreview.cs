/*
 * A WinForms viewer that shows one full-size page of a multi-page scan at a time. It takes the
 * page list as thumbnail controls, and each control's .thumb path maps to a .png page file.
 * WorkSpaceDetails must run before SetPreviewImage, because loading indexes the list by the
 * 1-based m_nSelectedImageId. Layout works in two steps: fit, fit-to-width, zoom and rotation code
 * compute m_rZoomRect, then LoadPictureBox or LoadSelectedImage applies it to the picture box
 * inside the scrolling panel. Rotations, flips, deskew and fitting mark the page as changed, and
 * leaving the page, closing or editing writes it back through UpdateThumbImage, which notifies the
 * parent by event. Edit Page hands a temp copy to an external editor, and a background thread
 * polls that copy and swaps the edited result into the page and its thumbnail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;


using calleRen_SCAN_VIEWER;

namespace SOLDARIA
{
    public class ImagePreview : Form
    {
        /// <summary>
        /// Starting value of m_fZoomFact, restored by ResetZoomProperties; UpdateRotatedImage sets
        /// the factor to 1 when a zoomed, fitted page is rotated.
        /// </summary>
        const double ZOOM_RATIO = 1.16;
        const double ZOOM_STEP = 0.5;
        double m_dZoomFactor = 1;
        double m_fZoomFact = ZOOM_RATIO;
        /// <summary>
        /// Workspace folder given to WorkSpaceDetails; temp edit copies and the png and thumb names
        /// written by UpdateThumbImage and SavethumbModifiedimage are built inside it.
        /// </summary>
        private string m_sImagesFolderPath;
        /// <summary>
        /// Page count, taken from the list size in WorkSpaceDetails and UpdateImageListInformation;
        /// Next and Previous stop at 1 and at this value.
        /// </summary>
        int m_nTotalImages;
        /// <summary>
        /// 1-based position of the shown page in m_lInfoImages; every lookup subtracts 1, so 0 or a
        /// value above the list count throws when a page is loaded.
        /// </summary>
        public int m_nSelectedImageId;

        int m_nstartx = 1;

        /// <summary>
        /// Net zoom steps since the last reset. ZoomIn adds one here and takes one from
        /// m_nZoomOutCount, and ZoomOut does the reverse, so two ins and one out leave 1 and -1. A
        /// check for either counter above zero therefore means the box is not at its fitted size.
        /// </summary>
        int m_nZoomInCount = 0;
        int m_nZoomOutCount = 0;

        /// <summary>
        /// Target bounds of the picture box in panel coordinates. Fit, fit-to-width, zoom and
        /// rotation code write it, and only LoadPictureBox or LoadSelectedImage copy it to the box.
        /// </summary>
        Rectangle m_rZoomRect;
        /// <summary>
        /// Only its size is read elsewhere: the page file's pixel size, read from disk after each
        /// load and swapped on each 90-degree turn. Zoom-in stops near 1.84 times this size and
        /// zoom-out snaps to a tenth of it.
        /// </summary>
        Rectangle m_rOriPicBoxRect;

        /// <summary>
        /// True once the page went to the external editor. UpdateThumbImage then skips writing the
        /// png, and ISThumbImageUpdated raises DataAvailable instead of ModifyNextPrevImage; any
        /// rotation, flip, deskew or fit clears it.
        /// </summary>
        bool m_bEditedImage;
        int m_nNewProcessCount = 1;
        /// <summary>
        /// Page png path and its temp copy for the latest edit. CheckForFileModified copies both
        /// when its thread starts, and myProcess_Exited resets m_sFilePath to the path it was
        /// given.
        /// </summary>
        string m_sFilePath;
        string m_sTempFilePath;
        /// <summary>
        /// Title prefix; the page counter in brackets is appended to it.
        /// </summary>
        string m_sParentFormName;
        /// <summary>
        /// Value that ISThumbImageUpdated returns to the parent. Next_Click sets it to the page
        /// being left, Previous_Click and LoadFirstImage to the page being shown, and
        /// WorkSpaceDetails to the starting page.
        /// </summary>
        public int m_nModifiedImageId;

        /// <summary>
        /// Set by rotations, flips, deskew and Best Fit. While true, leaving the page or closing
        /// writes the bitmap back through UpdateThumbImage, and ReLoadPictureBox keeps the
        /// in-memory bitmap instead of reading the file.
        /// </summary>
        bool m_bImageModified = false;
        bool m_bDeleteImageFlag = false;

        Bitmap m_ImageSavePaint;

        bool IsImageViewerOpened;

        /// <summary>
        /// Page list owned by the parent. Each item's picbox.ImageLocation is a .thumb path whose
        /// .png twin is the full page, and its file name must parse as an integer where
        /// DoCheckForFileModified and CheckForDeletedFiles compare page numbers.
        /// </summary>
        public List<Picboxwitlabelcontrol> m_lInfoImages;
        /// <summary>
        /// Item for the shown page; its picture path and labelpageno text give the file names that
        /// UpdateThumbImage reads and writes.
        /// </summary>
        public Picboxwitlabelcontrol m_lSelectionPictureBoxusercntl;

        bool m_bUpdatedStatus = false;
        /// <summary>
        /// Holds the shown bitmap and its path. Every page change disposes CurrentBitmap and
        /// BitmapBeforeProcessing before loading the next file, so the old page file is not left
        /// open.
        /// </summary>
        ImageHandler imageHandler = new ImageHandler();

        /// <summary>
        /// DataAvailable and ModifyNextPrevImage are raised by ISThumbImageUpdated, after an
        /// external edit and after an in-viewer change respectively; DeleteEvent is raised by
        /// DeleteOpenedPage.
        /// </summary>
        public event EventHandler DataAvailable;
        public event EventHandler ModifyNextPrevImage;
        public event EventHandler DeleteEvent;
        bool m_bZoomInOut;
        int m_nOriImageWidth;
        int m_nOriImageHeight;
        /// <summary>
        /// True between a Ctrl key-down and the next key-up; while it is set, the mouse wheel zooms
        /// instead of scrolling.
        /// </summary>
        bool m_bControlKeyPressed;
        bool m_bMouseClick;

        /// <summary>
        /// Set by Best Fit and Fit to Width and never cleared. With a nonzero zoom counter it makes
        /// UpdateRotatedImage set the zoom factor to 1 and m_nZoomInCount to 1.
        /// </summary>
        bool m_bBestFitWidth = false;
        /// <summary>
        /// Press point in picture-box coordinates; OnPicBoxMouseMove scrolls by the cursor's offset
        /// from it.
        /// </summary>
        Point mouseDown;

        /// <summary>
        /// Set on minimizing; the next Normal resize skips ResizeAfterMaximize and clears it.
        /// </summary>
        bool m_bIsMiniMized = false;
        bool m_bIsImageSave = false;
        /// <summary>
        /// Deskews applied to the shown page. Deskew refuses to run while this is above zero, so it
        /// stays at 0 or 1. Page changes, LoadFirstImage and a No answer reset it, and it is passed
        /// to SaveBitmap.
        /// </summary>
        int m_DeskewCount = 0;
        /// <summary>
        /// Set when the form starts closing; watcher threads poll it and stop.
        /// </summary>
        bool m_bIsCloseForm = false;
        /// <summary>
        /// Path of LNR_STRINGS.ini beside the running assembly, set by LoadLocStringVal before any
        /// string is read.
        /// </summary>
        string m_sIniFilePath;

        /// <summary>
        /// Fit-to-width mode. Navigation and closing treat it like an unsaved change, and Min_Max
        /// recomputes the fit on resize; page changes and DeleteOpenedPage clear it.
        /// </summary>
        bool m_bIsFitToWidth = false;
        int m_nPicBoxTopval;
        int m_nPicBoxLeftval;

        /// <summary>
        /// Designer container, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The order matters: controls must exist before LoadLocStringVal sets their captions.
        /// LoadSelectedImage runs with the default, empty m_rZoomRect, so the picture box starts at
        /// 0x0 until SetPreviewImage lays it out.
        /// </summary>
        public ImagePreview()
        {
            InitializeComponent();
            ToolStrip.Renderer = new MySR();
             LoadLocStringVal();
            LoadSelectedImage();
            this.Controls.Add(Panel_PicBox);
            Panel_PicBox.Controls.Add(PictureBox_png);
            // Double buffering, with all painting done in WM_PAINT, cuts flicker while the page is
            // redrawn during zoom and scroll.
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.Panel_PicBox.AutoScroll = true;

        }

        bool LoadLocStringVal()
        {
            // The ini file is looked up beside the assembly, not in the working directory.
            m_sIniFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            m_sIniFilePath = String.Format("{0}\\{1}", m_sIniFilePath, "LNR_STRINGS.ini");

            // The third argument is the default text used when the key is not found; the method's
            // return value is not used by the constructor.
            Previous.Text = IniReadValue("STRINGS", "IDS_PREVIOUS_PAGE", "Previous Page");
            Next.Text = IniReadValue("STRINGS", "IDS_NEXT_PAGE", "Next Page");
            Previous.Text = IniReadValue("STRINGS", "IDS_PREVIOUS_PAGE", "Previous Page");
            Rotate90Clock.Text = IniReadValue("STRINGS", "IDS_ROTATE_90_DEGREES_CLOCKWISE", "Rotate 90 degrees Clockwise");
            Rotate90AntiClock.Text = IniReadValue("STRINGS", "IDS_ROTATE_90_DEGREES_ANTI", "Rotate 90 degrees Anti-Clockwise");
            DeskewImage.Text = IniReadValue("STRINGS", "IDS_TILT_SKEW", "Tilt / Skew");
            Flip.Text = IniReadValue("STRINGS", "IDS_FLIP", "Flip");
            Mirror.Text = IniReadValue("STRINGS", "IDS_MIRROR", "Mirror");
            ZoomIn.Text = IniReadValue("STRINGS", "IDS_ZOOM_IN", "Zoom In");
            ZoomOut.Text = IniReadValue("STRINGS", "IDS_ZOOM_OUT", "Zoom Out");
            FitToWidth.Text = IniReadValue("STRINGS", "IDS_FIT_TO_WIDTH", "Fit to Width");
            BestFit.Text = IniReadValue("STRINGS", "IDS_BEST_FIT", "Best Fit");
            EditPage.Text = IniReadValue("STRINGS", "IDS_EDIT_PAGE", "Edit Page");
            DeletePage.Text = IniReadValue("STRINGS", "IDS_DELETE_PAGE", "Delete Page");

            return false;
        }

        /// <summary>
        /// Called on every page change for the title, so the lookup runs each time rather than
        /// once. The result is whatever the buffer holds, or the default.
        /// </summary>
        public string IniReadValue(string Section, string Key , string sDefaultVal)
        {
            StringBuilder temp = new StringBuilder("", 50000);
            InitINIFile.GetPrivateProfileString(Section, Key, sDefaultVal, temp, temp.MaxCapacity, m_sIniFilePath);

            return temp.ToString();

        }
        /// <summary>
        /// Renderer whose border override draws nothing, so the tool strip shows no system border
        /// line; all other drawing is left to the system renderer.
        /// </summary>
        public class MySR : ToolStripSystemRenderer
        {
            public MySR() { }

            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
                
            }
        }

        /// <summary>
        /// Loads and fits the first page. WorkSpaceDetails must already have set the page list and
        /// selected id, or the list lookup throws.
        /// </summary>
        public void SetPreviewImage(String filename)
        {
            SetPreviewImageIntern(filename);
        }

        /// <summary>
        /// The string parameter is the workspace folder, not a page file. Title example: sFormName
        /// "Scans", page 2 of 5 and the default format give "Scans[Page 2 of 5]".
        /// </summary>
        public void WorkSpaceDetails(String filename, int nSelectedImageId, string sFormName, List<Picboxwitlabelcontrol> listOfusercntl)
        {
            m_sImagesFolderPath = filename;
            m_nTotalImages = listOfusercntl.Count;
            m_nModifiedImageId =  m_nSelectedImageId = nSelectedImageId;
            m_sParentFormName = sFormName;
            m_lInfoImages = listOfusercntl;
            string sLocVal = IniReadValue("STRINGS", "IDS_PAGE_OF_PAGE", "Page {0} of {1}");
            sLocVal = string.Format(sLocVal, m_nSelectedImageId, m_nTotalImages);
            sLocVal = String.Format("[{0}]", sLocVal);
            this.Text = sFormName + sLocVal;

        }

        /// <summary>
        /// The panel is sized to the client area above the tool strip before fitting, so the fit
        /// uses the visible area. m_rOriPicBoxRect takes its size from a second read of the file,
        /// which is disposed at once to release it.
        /// </summary>
        void SetPreviewImageIntern(object filename)
        {
            m_lSelectionPictureBoxusercntl = m_lInfoImages[m_nSelectedImageId - 1];
            string picpath = filename.ToString();
            imageHandler.CurrentBitmap = (Bitmap)Bitmap.FromFile(picpath);
            imageHandler.BitmapPath = picpath;
            m_nOriImageWidth = imageHandler.CurrentBitmap.Width;
            m_nOriImageHeight = imageHandler.CurrentBitmap.Height;

            Panel_PicBox.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height - ToolStrip.Height);
            Panel_PicBox.AutoScrollPosition = new Point(0, 0);
            //Fit the image based on client size
            LoadPictureBox();
            SetBestFitRectPoints();
            LoadPictureBox();
            Bitmap fileBitmap = (Bitmap)Bitmap.FromFile(imageHandler.BitmapPath);
            m_rOriPicBoxRect.Size = fileBitmap.Size;
            fileBitmap.Dispose();
        }

        /// <summary>
        /// Puts the box at the origin, sized to the area above the tool strip less 5 pixels, and
        /// empties m_rZoomRect. Callers follow with SetBestFitRectPoints, which fills the rectangle
        /// again.
        /// </summary>
        void ResetPicBoxProperties()
        {
            PictureBox_png.Location = new Point(0, 0);
            this.PictureBox_png.Size = new Size(this.ClientSize.Width, this.ClientSize.Height - ToolStrip.Height - 5);
            m_rZoomRect = new Rectangle(0, 0, 0, 0);
            Panel_PicBox.AutoScrollPosition = new Point(0, 0);
        }

        /// <summary>
        /// Only repaints; sizing is done in Min_Max, which handles SizeChanged.
        /// </summary>
        void ImagePreview_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Same as LoadPictureBox but without the error dialog or SendToBack. StretchImage scales
        /// the bitmap to whatever size m_rZoomRect gives, so zooming is only a change of box size.
        /// </summary>
        void LoadSelectedImage()
        {
            PictureBox_png.SizeMode = PictureBoxSizeMode.StretchImage;
            PictureBox_png.Location = new Point(m_rZoomRect.X, m_rZoomRect.Y);
            PictureBox_png.Size = new Size(m_rZoomRect.Width, m_rZoomRect.Height);
            PictureBox_png.Image = imageHandler.CurrentBitmap; 
            
        }

        /// <summary>
        /// Applies m_rZoomRect to the box. Most callers reset the panel scroll to 0,0 first, so the
        /// rectangle's coordinates are not offset by the current scroll position.
        /// </summary>
        void LoadPictureBox()
        {
            try
            {
                PictureBox_png.SizeMode = PictureBoxSizeMode.StretchImage;
                PictureBox_png.Size = new Size(m_rZoomRect.Width, m_rZoomRect.Height);
                PictureBox_png.Location = new Point(m_rZoomRect.X, m_rZoomRect.Y);
                PictureBox_png.Image = imageHandler.CurrentBitmap;
                PictureBox_png.SendToBack();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "RALVIRIX TWAIN Scan Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Re-reads the selected page from its .png twin and best-fits it to the current client
        /// size. Nothing happens before the page list is set.
        /// </summary>
        void ReLoadPictureBox()
        {
            try
            {
                string ImagePath = "";
                if (m_lInfoImages != null)
                {
                    m_lSelectionPictureBoxusercntl = m_lInfoImages[m_nSelectedImageId - 1];
                    string sPath = m_lSelectionPictureBoxusercntl.picbox.ImageLocation;
                    ImagePath = sPath.Replace(".thumb", ".png");
                    // The old bitmap is disposed before the next is loaded, so its handle and file
                    // lock are freed. A page with unsaved changes keeps its bitmap, so the changes
                    // are still shown and saved on leaving it.
                    if (!m_bImageModified)
                    {
                        imageHandler.CurrentBitmap.Dispose();
                        if (imageHandler.BitmapBeforeProcessing != null)
                        {
                            imageHandler.BitmapBeforeProcessing.Dispose();
                        }
                        imageHandler.CurrentBitmap = (Bitmap)Bitmap.FromFile(ImagePath);
                        imageHandler.BitmapPath = ImagePath;
                    }
                    // ResetZoomProperties clears the zoom counters, then ResetPicBoxProperties
                    // empties the rectangle, so the best fit is computed from scratch.
                    ResetZoomProperties();
                    ResetPicBoxProperties();
                    SetBestFitRectPoints();
                    LoadSelectedImage();
                }
            }
            catch (System.Exception ex)
            {

                MessageBox.Show("ReLoadPictureBox " + ex.Message, "RALVIRIX TWAIN Scan Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Takes the list after a page has been removed and steps the selection back by one, so a
        /// Next_Click that follows lands on the same position. Example: removing page 3 of 5 gives
        /// id 2 of 4, and Next then shows page 3, which was page 4 before.
        /// </summary>
        public void UpdateImageListInformation(List<Picboxwitlabelcontrol> listOfusercntl)
        {
            m_lInfoImages = listOfusercntl;
            m_bDeleteImageFlag = true;
            m_nSelectedImageId = m_nSelectedImageId - 1;
            m_nTotalImages = listOfusercntl.Count;
            
        }

        void SetBestFitRectPoints()
        {
            ResizeFitRectPoints();
        }


        /// <summary>
        /// Fits the page inside the area above the toolbar, keeping its aspect. For example,
        /// 2480x3508 in 626x513 gives xRatio 0.252 and yRatio 0.146, so the rectangle is 362x513 at
        /// X=132. Equal ratios fill the area both ways.
        /// </summary>
        void ResizeFitRectPoints()
        {
            float picWidth;
            float picHeight;
            float width;
            float height;
            float xRatio;
            float yRatio;
            picWidth = this.ClientSize.Width;
            picHeight = this.ClientSize.Height - ToolStrip.Height;
            width = imageHandler.CurrentBitmap.Width;
            height = imageHandler.CurrentBitmap.Height;
            xRatio = picWidth / width;
            yRatio = picHeight / height;

            // A page smaller than the area in both directions is shown at its own size and
            // centred, never enlarged. Example: 400x300 in 626x513 gives X=113, Y=106.
            if ((imageHandler.CurrentBitmap.Size.Width < ClientRectangle.Size.Width) && (imageHandler.CurrentBitmap.Size.Height < (ClientRectangle.Size.Height - ToolStrip.Height)))
            {
                float difWidth;
                float difHeight;
                difWidth = this.ClientSize.Width - imageHandler.CurrentBitmap.Size.Width;
                difHeight = (this.ClientSize.Height - ToolStrip.Height) - imageHandler.CurrentBitmap.Size.Height;
                //x=width,y=height,
                m_rZoomRect.X = (int)difWidth / 2;
                m_rZoomRect.Y = (int)difHeight / 2;
                m_rZoomRect.Width = (int)(width);
                m_rZoomRect.Height = imageHandler.CurrentBitmap.Height;
                return;
            }

            // Width is the tighter side, so the box fills the width and is centred vertically. The
            // height is kept at least 1, so an extremely wide page still gets a box.
            if (xRatio < yRatio)
            {
                m_rZoomRect.Width = (int)(picWidth);
                m_rZoomRect.Height = (int)(height * xRatio);
                if (m_rZoomRect.Height == 0)
                {
                    m_rZoomRect.Height = 1;
                }
                m_rZoomRect.X = 0;
                m_rZoomRect.Y = (int)((picHeight - m_rZoomRect.Height) / 2);

            }
            else
            {
                // Height is the tighter side, or the ratios are equal, so the box fills the height
                // and is centred horizontally, again with at least 1 pixel.
                m_rZoomRect.Width = (int)(width * yRatio);
                if (m_rZoomRect.Width == 0)
                {
                    m_rZoomRect.Width = 1;
                }
                m_rZoomRect.Height = (int)(picHeight);
                m_rZoomRect.X = (int)((picWidth - m_rZoomRect.Width) / 2);
                m_rZoomRect.Y = 0;
            }

        }

        /// <summary>
        /// After a 90-degree turn the box keeps its scale with its sides swapped, centred above the
        /// tool strip. Example: 362x513 becomes 513x362 at X=56, Y=75 in a 626x563 client with a
        /// 50-pixel strip. m_rOriPicBoxRect is swapped too, so the zoom limits follow the turned
        /// page.
        /// </summary>
        void RetainImageSize()
        {
            m_rZoomRect.Height = PictureBox_png.Width;
            m_rZoomRect.Width = PictureBox_png.Height;
            m_rZoomRect.X = (ClientSize.Width - m_rZoomRect.Width) / 2;
            m_rZoomRect.Y = (ClientSize.Height - m_rZoomRect.Height - ToolStrip.Height) / 2;

            int temp;
            temp = m_rOriPicBoxRect.Height;
            m_rOriPicBoxRect.Height = m_rOriPicBoxRect.Width;
            m_rOriPicBoxRect.Width = temp;

            m_rOriPicBoxRect.X = (ClientSize.Width - m_rOriPicBoxRect.Width) / 2;
            m_rOriPicBoxRect.Y = (ClientSize.Height - m_rOriPicBoxRect.Height) / 2;
        }

         /// <summary>
         /// Scales the best-fit box up to the panel width, keeping the aspect. Example: a 362x513
         /// best fit at X=132 in a 626-wide panel gives difWidth 264 and a new height of about 887.
         /// Inflate(132, 187) then yields 626x887 at X=0, Y=-187, and the top is pinned at 0. The
         /// box itself is not moved here; callers load it.
         /// </summary>
         void SetFitWidthRectPoints()
         {
              // The box is already as wide as the form's client area, so nothing is recomputed and
              // the mode flag is left as it is.
              if (PictureBox_png.Width == this.ClientSize.Width)
                  return;

              SetBestFitRectPoints();
              int difWidth = Panel_PicBox.Width - m_rZoomRect.Width;
              float ratio = (float)Panel_PicBox.Width / m_rZoomRect.Width;
              float newHeight = (ratio * m_rZoomRect.Height);
              float difHeight = newHeight - m_rZoomRect.Height;
              difHeight /= 2.0f;
              difWidth /= 2;
              m_rZoomRect.Inflate(difWidth, (int)difHeight);
              if (m_rZoomRect.Left <= 0)
              {
                  m_rZoomRect.X = 0;
              }
              if (m_rZoomRect.Top <= 0)
              {
                  m_rZoomRect.Y = 0;
              }

              PictureBox_png.SendToBack();
              m_bIsFitToWidth = true;
    
         }

        /// <summary>
        /// Rectangle is a struct, so the caller receives a copy.
        /// </summary>
        Rectangle GetRectPoints()
        {
            return m_rZoomRect;
        }

        void Rotate90Clock_Click(object sender, EventArgs e)
        {
            imageHandler.RotateFlip(RotateFlipType.Rotate90FlipNone);
            UpdateRotatedImage();
        }

        /// <summary>
        /// Shared by both 90-degree turns: marks the page as changed and keeps the displayed scale
        /// instead of refitting. Clearing m_bEditedImage makes the next save write the png and
        /// raise ModifyNextPrevImage.
        /// </summary>
        void UpdateRotatedImage()
        {
            m_bImageModified = true;
            m_bEditedImage = false;

            if (((m_nZoomInCount > 0) && (m_bBestFitWidth == true)) || ((m_nZoomOutCount > 0) && (m_bBestFitWidth == true)))
            {
                m_fZoomFact = 1;
                m_nZoomInCount = 1;
            }

            // Negative coordinates mean the turned box is larger than the area. It is pinned at 0,
            // and the panel scrolls to its centre after loading.
            RetainImageSize();
            if (m_rZoomRect.Left <= 0)
            {
                PictureBox_png.Left = 0;
                m_rZoomRect.X = 0;
            }
            if (m_rZoomRect.Top <= 0)
            {
                PictureBox_png.Top = 0;
                m_rZoomRect.Y = 0;
            }
            Panel_PicBox.AutoScrollPosition = new Point(0, 0);
            LoadPictureBox();
            MoveImage_Center();

        }

        void Rotate90AntiClock_Click(object sender, EventArgs e)
        {
            imageHandler.RotateFlip(RotateFlipType.Rotate270FlipNone);
            UpdateRotatedImage();
        }

        /// <summary>
        /// Rotate180FlipX equals a top-to-bottom flip (RotateNoneFlipY). The sides keep their
        /// lengths, so the current rectangle is reused without refitting.
        /// </summary>
        void Flip_Click(object sender, EventArgs e)
        {
            imageHandler.RotateFlip(RotateFlipType.Rotate180FlipX);
            m_bImageModified = true;
            m_bEditedImage = false;
            Panel_PicBox.AutoScrollPosition = new Point(0, 0);
            LoadPictureBox();
            MoveImage_Center();
        }

        /// <summary>
        /// Left-to-right mirror; the size is unchanged, so the bitmap is only reloaded into the box
        /// and re-centred.
        /// </summary>
        void Mirror_Click(object sender, EventArgs e)
        {
            imageHandler.RotateFlip(RotateFlipType.RotateNoneFlipX);
            m_bImageModified = true;
            m_bEditedImage = false;
            Panel_PicBox.AutoScrollPosition = new Point(0, 0);
            LoadPictureBox();
            MoveImage_Center();
        }

        /// <summary>
        /// Runs on every SizeChanged. toolitemwidth pushes the first button right to roughly centre
        /// the row, allowing 25 pixels per item. With 13 items, a 1280-wide client gives 640 - 325
        /// = 315; a 626-wide client in Normal gives -12, plus 12, so 0.
        /// </summary>
        void Min_Max(object sender, EventArgs e)
        {
            try
            {
                int toolitemwidth = this.ClientSize.Width / 2 - ToolStrip.Items.Count * 25;

                Panel_PicBox.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height - ToolStrip.Height);

                // While minimized, only the flag is set and the box keeps its layout.
                if (WindowState == FormWindowState.Minimized)
                {
                    m_bIsMiniMized = true;
                }
                else if (WindowState == FormWindowState.Normal)
                {
                    this.Previous.Margin = new Padding(toolitemwidth + 12, 0, 0, 0);
                    Panel_PicBox.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height - ToolStrip.Height);
                    // A restore straight from minimized skips this step; ReLoadPictureBox below
                    // still refits the page.
                    if (m_bIsMiniMized == false)
                    {
                        ResizeAfterMaximize();

                    }

                    m_bIsMiniMized = false;
                    this.ToolStrip.Width = this.ClientSize.Width - 2;
                    if (m_bIsFitToWidth)
                    {
                        Panel_PicBox.AutoScrollPosition = new Point(0, 0);
                        SetFitWidthRectPoints();
                        // A box taller than the visible area needs the vertical scrollbar, so the
                        // scrollbar's width is taken off the box's width.
                        if (m_rZoomRect.Height >= this.ClientSize.Height - ToolStrip.Height)
                        {
                            m_rZoomRect.Width = this.ClientRectangle.Width - SystemInformation.VerticalScrollBarWidth;
                        }
                    }
                    // Reloads the page file, unless the page has unsaved changes, and best-fits it
                    // to the new client size, replacing the rectangle worked out above.
                    ReLoadPictureBox();
                }
                else if (WindowState == FormWindowState.Maximized)
                {
                    // Maximized uses the margin without the extra 12 pixels and always runs
                    // ResizeAfterMaximize.
                    this.Previous.Margin = new Padding(toolitemwidth, 0, 0, 0);
                    Panel_PicBox.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height - ToolStrip.Height);
                    ResizeAfterMaximize();
                    m_bIsMiniMized = false;
                    this.ToolStrip.Width = this.ClientSize.Width - 3;
                    if (m_bIsFitToWidth)
                    {
                        Panel_PicBox.AutoScrollPosition = new Point(0, 0);
                        SetFitWidthRectPoints();
                        m_rZoomRect.Width = Panel_PicBox.Width - SystemInformation.VerticalScrollBarWidth;
                    }
                    ReLoadPictureBox();
                }

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "RALVIRIX TWAIN Scan Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Fit-to-width is recomputed for the new width. A zoomed page keeps its box size, is
        /// centred and is scrolled to its middle; an unzoomed one is refitted.
        /// </summary>
        void ResizeAfterMaximize()
        {
            if (m_bIsFitToWidth)
            {
                SetFitWidthRectPoints();
                LoadPictureBox();
                return;
            }

            if (((m_nZoomInCount > 0) || (m_nZoomOutCount > 0) || m_bIsFitToWidth))
            {
                Panel_PicBox.AutoScrollPosition = new Point(0, 0);
                RetainImageSizeAfterMaximize();
                MoveImage_Center();
            }
            else
            {
                RetainImageSizeAfterMaximize();
                ResizeFitRectPoints();
            }

            LoadPictureBox();

        }

        /// <summary>
        /// Keeps the box size and centres it in the new area above the tool strip. Example: 362x513
        /// in a 1280x900 client with a 50-pixel strip goes to X=459, Y=168.
        /// </summary>
        void RetainImageSizeAfterMaximize()
        {
            m_rZoomRect.Height = PictureBox_png.Height;
            m_rZoomRect.Width = PictureBox_png.Width;
            m_rZoomRect.X = (ClientSize.Width - m_rZoomRect.Width) / 2;
            m_rZoomRect.Y = (ClientSize.Height - m_rZoomRect.Height - ToolStrip.Height) / 2;
        }

        /// <summary>
        /// Allows one deskew per page: the count blocks a second one until the page changes or the
        /// user declines to save it. The wait cursor covers the DeSkew call.
        /// </summary>
        void Deskew(object sender, EventArgs e)
        {
            if (m_DeskewCount > 0)
            {
                return;
            }
            m_DeskewCount++;
            m_bImageModified = true;
            m_bEditedImage = false;
            this.Cursor = Cursors.WaitCursor;
            imageHandler.DeSkew(RotateFlipType.RotateNoneFlipX);
            Panel_PicBox.AutoScrollPosition = new Point(0, 0);


            // The result is best-fitted, and ResetZoomProperties runs after loading, so its
            // counters and rectangle match the new box.
            SetBestFitRectPoints();
            LoadPictureBox();
            ResetZoomProperties();
            // BitmapPath still names the unchanged page file, so the size limits come from the
            // file on disk, not from the deskewed bitmap.
            Bitmap fileBitmap = (Bitmap)Bitmap.FromFile(imageHandler.BitmapPath);
            m_rOriPicBoxRect.Size = fileBitmap.Size;
            fileBitmap.Dispose();
        
            imageHandler.CurrentBitmap = (Bitmap)PictureBox_png.Image;

            this.Cursor = Cursors.Default;
            this.BringToFront();
            
        }

        /// <summary>
        /// Returns whether to save the deskew. If the registry value is null, empty or "True", the
        /// user is asked; any other value means save without asking. Once the user has answered
        /// Yes, later calls during the same page change return false, so nothing is saved twice.
        /// </summary>
        bool DeskewSaveConfirmation()
        {
            RegistryUtil objReg = new RegistryUtil();
            objReg.SubKey = IniReadValue("STRINGS", "IDS_EDITOR_REG_PATH", @"SOFTWARE\calleRen Scan Editor\EditorOptions");
            String sShowMessage = objReg.Read(IniReadValue("STRINGS", "IDS_DESKEW_MESSAGE_KEYNAME", "DeskewMessage"));

            bool bSaveChanges = false;
            if (IsDeskewConfirmationAsked)
            {
                return false;
            }

            if (String.IsNullOrEmpty(sShowMessage) || sShowMessage.Equals("True"))
            {
                // Nothing to ask when no deskew was done, so the result stays false.
                if (m_DeskewCount > 0)
                {
                    String sLocVal = IniReadValue("STRINGS", "IDS_TILT_CONFIRMATION", "Do you want to save tilt/skew changes ?");
                    if (MessageBox.Show(this, sLocVal, "RALVIRIX TWAIN Scan Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        bSaveChanges = true;
                        IsDeskewConfirmationAsked = true;
                    }
                    else
                    {
                        // No drops the deskew: the count and change flag clear, so navigation
                        // loads the page file again.
                        m_DeskewCount = 0;
                        m_bImageModified = false;
                        IsDeskewConfirmationAsked = false;
                    }
                }
            }
            else
            {
                bSaveChanges = true;
            }

            // BitmapBeforeProcessing is disposed on every path except the already-asked return.
            if (imageHandler.BitmapBeforeProcessing != null)
            {
                imageHandler.BitmapBeforeProcessing.Dispose();
            }
            return bSaveChanges;
        }

        /// <summary>
        /// Saves the deskewed page if confirmed. On the first, last or only page it then reloads
        /// the page file and best-fits it, so the screen shows what is on disk.
        /// </summary>
        void DoDeskewChanges()
        {
            if (DeskewSaveConfirmation())
            {
                UpdateThumbImage();
            }

            if ((m_nTotalImages == 1) || (m_nSelectedImageId == 1) || (m_nTotalImages == m_nSelectedImageId))
            {
                m_lSelectionPictureBoxusercntl = m_lInfoImages[m_nSelectedImageId - 1];
                if (imageHandler.BitmapBeforeProcessing != null)
                {
                    imageHandler.BitmapBeforeProcessing.Dispose();
                }
                string sPath = m_lSelectionPictureBoxusercntl.picbox.ImageLocation;
                string filename = sPath.Replace(".thumb", ".png");
                imageHandler.CurrentBitmap = (Bitmap)Bitmap.FromFile(filename);
                // Both fields now hold the same bitmap object.
                imageHandler.BitmapBeforeProcessing = imageHandler.CurrentBitmap;
                Panel_PicBox.AutoScrollPosition = new Point(0, 0);
                SetBestFitRectPoints();
                LoadPictureBox();
                Bitmap fileBitmap = (Bitmap)Bitmap.FromFile(imageHandler.BitmapPath);
                m_rOriPicBoxRect.Size = fileBitmap.Size;
                fileBitmap.Dispose();
            }
            
        }

        /// <summary>
        /// A pending change is saved first. A deskew goes through DoDeskewChanges and then
        /// continues even on the last page. Any other change goes through UpdateThumbImage, and the
        /// method returns at the last page only after saving. Without a change, the boundary checks
        /// return at once.
        /// </summary>
        void Next_Click(object sender, EventArgs e)
        {
            if (m_bImageModified == true || m_bIsFitToWidth == true)
            {
                if (m_DeskewCount > 0)
                {
                    DoDeskewChanges();
                    m_DeskewCount = 0;
                    IsDeskewConfirmationAsked = false;
                    ResetZoomProperties();
                }
                else
                {
                    UpdateThumbImage();
                    if (m_nTotalImages == 1)
                    {
                        return;
                    }
                    if (m_nSelectedImageId == m_nTotalImages)
                    {
                        return;
                    }
                }


            }
            else
            {
                if (m_nTotalImages == 1)
                {
                    return;
                }
                if (m_nSelectedImageId == m_nTotalImages)
                {
                    return;
                }

            }
            m_bImageModified = false;
            String filename = "";

            m_nModifiedImageId = m_nSelectedImageId;
            // Ids stay within 1..m_nTotalImages, so this check holds; on the last page the id is
            // not advanced and the same page is reloaded. Example: from page 2 of 5,
            // m_nModifiedImageId becomes 2, the view moves to page 3 and the title ends in [Page 3
            // of 5].
            if (m_nSelectedImageId <= m_nTotalImages)
            {
                if (m_nSelectedImageId != m_nTotalImages)
                {
                    m_nSelectedImageId = m_nSelectedImageId + 1;
                }

                m_lSelectionPictureBoxusercntl = m_lInfoImages[m_nSelectedImageId - 1];
                string sPath = m_lSelectionPictureBoxusercntl.picbox.ImageLocation;
                filename = sPath.Replace(".thumb", ".png");
                string sLocVal = IniReadValue("STRINGS", "IDS_PAGE_OF_PAGE", "Page {0} of {1}");
                sLocVal = string.Format(sLocVal, m_nSelectedImageId, m_nTotalImages);
                sLocVal = String.Format("[{0}]", sLocVal);
                this.Text = m_sParentFormName + sLocVal;
            }

            // The old bitmaps are disposed before the next file is opened, which frees the old
            // page file. The new file's pixel size is then read into m_rOriPicBoxRect for the zoom
            // limits.
            imageHandler.CurrentBitmap.Dispose();
            if (imageHandler.BitmapBeforeProcessing != null)
            {
                imageHandler.BitmapBeforeProcessing.Dispose();
            }
            imageHandler.CurrentBitmap = (Bitmap)Bitmap.FromFile(filename);
            imageHandler.BitmapPath = filename;
             ResetZoomProperties();
             ResetPicBoxProperties();
             SetBestFitRectPoints();
             LoadSelectedImage();
            Bitmap fileBitmap = (Bitmap)Bitmap.FromFile(imageHandler.BitmapPath);
            m_rOriPicBoxRect.Size = fileBitmap.Size;
            fileBitmap.Dispose();
            // Per-page flags are reset, so the new page starts unzoomed, not fit to width, and
            // with no deskew answer recorded.
            IsDeskewConfirmationAsked = false;
            m_bIsMinZoom = false;
            m_bIsFitToWidth = false;

        }
        /// <summary>
        /// Mirror of Next_Click towards page 1. Here m_nModifiedImageId is set after the move, so
        /// it names the page now shown.
        /// </summary>
        void Previous_Click(object sender, EventArgs e)
        {
            if (m_bImageModified == true || m_bIsFitToWidth == true)
            {
                if (m_DeskewCount > 0)
                {
                    DoDeskewChanges();
                    m_DeskewCount = 0;
                    IsDeskewConfirmationAsked = false;
                    ResetZoomProperties();
                }
                else
                {
                    UpdateThumbImage();
                    if (m_nTotalImages == 1 || m_nSelectedImageId == 1)
                    {
                        return;
                    }
                }
             

            }
            else
            {
                if (m_nTotalImages == 1 || m_nSelectedImageId == 1)
                {
                    return;
                }

            }
            m_bImageModified = false;
            String filename = "";

            // On page 1 the id is not decremented, so page 1 is reloaded.
            if (m_nSelectedImageId <= m_nTotalImages)
            {
                if (m_nSelectedImageId != 1)
                {
                    m_nSelectedImageId = m_nSelectedImageId - 1;
                }

                m_lSelectionPictureBoxusercntl = m_lInfoImages[m_nSelectedImageId - 1];
                string sPath = m_lSelectionPictureBoxusercntl.picbox.ImageLocation;
                filename = sPath.Replace(".thumb", ".png");
                string sLocVal = IniReadValue("STRINGS", "IDS_PAGE_OF_PAGE", "Page {0} of {1}");
                sLocVal = string.Format(sLocVal, m_nSelectedImageId, m_nTotalImages);
                sLocVal = String.Format("[{0}]", sLocVal);
                this.Text = m_sParentFormName + sLocVal;
            }
            m_bDeleteImageFlag = false;
            m_nModifiedImageId = m_nSelectedImageId;


            imageHandler.CurrentBitmap.Dispose();
            if (imageHandler.BitmapBeforeProcessing != null)
            {
                imageHandler.BitmapBeforeProcessing.Dispose();
            }
            imageHandler.CurrentBitmap = (Bitmap)Bitmap.FromFile(filename);
            imageHandler.BitmapPath = filename;
             ResetZoomProperties();
             ResetPicBoxProperties();
             SetBestFitRectPoints();
             LoadSelectedImage();
            Bitmap fileBitmap = (Bitmap)Bitmap.FromFile(imageHandler.BitmapPath);
            m_rOriPicBoxRect.Size = fileBitmap.Size;
            fileBitmap.Dispose();
            // Refresh forces an immediate repaint of the box.
            PictureBox_png.Refresh();
            IsDeskewConfirmationAsked = false;
            m_bIsMinZoom = false;
            m_bIsFitToWidth = false;
        }

        /// <summary>
        /// Opens the page file itself in mspaint.exe, with no temp copy and no watcher thread.
        /// </summary>
        void EditPagePaint(object sender, EventArgs e)
        {
            Process.Start(new ProcessStartInfo () { FileName = "mspaint.exe", Arguments = imageHandler.BitmapPath });
        }

        /// <summary>
        /// Pending changes are saved first, so the copy handed to the editor includes them. The GC
        /// passes run finalizers of dropped images, so their file handles are released before the
        /// page file is copied.
        /// </summary>
        void EditPage_Click(object sender, EventArgs e)
        {
            if ((m_bImageModified == true) || (m_bIsFitToWidth == true))
            {
                UpdateThumbImage();
            }

            m_bImageModified = false;

            m_bEditedImage = true;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            m_sFilePath = m_lSelectionPictureBoxusercntl.picbox.ImageLocation.Replace(".thumb", ".png");

            // The counter makes each edit in a session use its own temp name in the workspace
            // folder, such as 3_WIL_temp_1.png and then _2. A copy still open in an editor is then
            // not overwritten.
            m_sTempFilePath = Path.Combine(m_sImagesFolderPath, String.Format("{0}_WIL_temp_{1}{2}",
                m_nSelectedImageId, m_nNewProcessCount, ".png"));
            // Overwrite is allowed, so a leftover temp file with the same name is replaced.
            File.Copy(m_sFilePath, m_sTempFilePath, true);
            m_nNewProcessCount++;

            // Quoted so that a folder with spaces reaches the editor as one argument.
            string param = String.Format("\"{0}\"", m_sTempFilePath);

            Process proc = new Process();
            try
            {

                // Uses the editor path stored in the registry and falls back to mspaint when it is
                // empty.
                proc.StartInfo.FileName = ReadPathFromRegistry();
                if (proc.StartInfo.FileName.Length <= 0)
                {
                    proc.StartInfo.FileName = "mspaint";

                }
                proc.StartInfo.Arguments = param;
                proc.StartInfo.CreateNoWindow = true;
                proc.EnableRaisingEvents = true;
                IsImageViewerOpened = true;
                proc.Start();

                // The watcher gets the temp path as its argument and, as a background thread, does
                // not keep the process alive after the windows close. Disposing the Process object
                // does not end the editor.
                new Thread(new ParameterizedThreadStart(CheckForFileModified)) { IsBackground = true }.Start(m_sTempFilePath);
                proc.Dispose();

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(this, ex.Message, proc.StartInfo.FileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The window's thread is blocked for one second after a successful start.
            Thread.Sleep(1000);
        }
        /// <summary>
        /// Thread entry point. It copies the current edit paths and page id at the moment the
        /// thread starts, so a later edit cannot redirect this watcher.
        /// </summary>
        void CheckForFileModified(Object sFileName)
        {
            DoCheckForFileModified(sFileName, m_sFilePath, m_sTempFilePath, m_nSelectedImageId);
        }
       /// <summary>
       /// Polls the temp file's last write time, with no pause between reads, until it changes or
       /// the form closes. On a change it asks whether to load the edit. It then either swaps the
       /// edit into the shown page through myProcess_Exited or, if the user has moved on, into the
       /// edited page's files through UpdateEditedImage.
       /// </summary>
       void DoCheckForFileModified(Object sFileName, String sFilePath, String sTempFilePath, int nSelectedImageId)
        {
            try
            {
                bool ImageEditCompleted = false;

                DateTime LastWriteTime = File.GetLastWriteTime(sFileName.ToString());
                while (!ImageEditCompleted && (!m_bIsCloseForm))
                {
                    DateTime LatestWriteTime = File.GetLastWriteTime(sFileName.ToString());
                    if (LastWriteTime != LatestWriteTime)
                    {
                        {
                           
                            String sLocVal = IniReadValue("STRINGS", "IDS_IMAGE_FILE_CHANGED", "This image file has been changed by another program.Do you want to load the modified version?");

                            string sPageFileName = Path.GetFileNameWithoutExtension(sFilePath);
                            // The page number is the part of the page file name before the first
                            // underscore, for example 3 for a file named 3.png. The list's
                            // thumbnail names are parsed the same way, and a name that is not a
                            // number throws into the catch below.
                            string[] sFileNameParts = sPageFileName.Split('_');
                            
                            // The edited page is still on screen, so the user is asked only if it
                            // is still in the list. A No answer ends the watcher; Yes, or a page
                            // no longer listed, falls through to the swap below.
                            if (Convert.ToInt32(sFileNameParts[0]) == Convert.ToInt32(Path.GetFileNameWithoutExtension(m_lInfoImages[m_nSelectedImageId - 1].picbox.ImageLocation)))
                            {
                                if (CheckForDeletedFiles(Convert.ToInt32(sFileNameParts[0])) == true)
                                {
                                    if (MessageBox.Show(this, sLocVal, "RALVIRIX TWAIN Scan Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                                        return;
                                }
                            }
                            else
                            {
                                // The user has moved to another page. A removed page ends the
                                // watcher silently, and so does a No answer; Yes updates the
                                // edited page's files on the window's thread.
                                if (CheckForDeletedFiles(Convert.ToInt32(sFileNameParts[0])) == true)
                                {
                                    if (MessageBox.Show(this, sLocVal, "RALVIRIX TWAIN Scan Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                                        return;
                                }
                                else
                                {
                                    return;
                                }
                                
                                // The thumbnail name comes from the captured page id, taken before
                                // Invoke.
                                string sselectedimageID = Path.GetFileNameWithoutExtension(m_lInfoImages[nSelectedImageId - 1].picbox.ImageLocation);

                                // The selection is pointed at the edited page only for the update
                                // and then restored, so the page on screen keeps its index. This
                                // runs on the window's thread, so no page change comes between.
                                this.Invoke(new MethodInvoker(delegate
                                {
                                    int nOldSelectedID = m_nSelectedImageId;
                                    m_nSelectedImageId = nSelectedImageId;

                                    UpdateEditedImage(m_nSelectedImageId, sTempFilePath, sFilePath, sselectedimageID);

                                    m_nSelectedImageId = nOldSelectedID;
                                }));
                                ImageEditCompleted = true;
                                return;
                            }

                            this.Cursor = Cursors.WaitCursor;
                            // The swap runs only when the captured page id still lists the edited
                            // page's number.
                            if (Convert.ToInt32(sFileNameParts[0]) == Convert.ToInt32(Path.GetFileNameWithoutExtension(m_lInfoImages[nSelectedImageId - 1].picbox.ImageLocation)))
                            {
                                myProcess_Exited(sFileName.ToString(), sFilePath);
                            }
                            ImageEditCompleted = true;
                            this.Cursor = Cursors.Default;


                        }
                    }
                }
                // Reached after the swap, when the temp file has already been moved away, or when
                // no swap took place or the form is closing, in which case the copy is deleted.
                if (File.Exists(sFileName.ToString()))
                {
                    File.Delete(sFileName.ToString());
                }
        
        

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "RALVIRIX TWAIN Scan Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Returns true when a list item's file name still has this page number, and false when the
        /// page is no longer listed. Every name in the list must parse as an integer.
        /// </summary>
        bool CheckForDeletedFiles(int nFileNo)
        {
               for (int nCnt = 0; nCnt < m_lInfoImages.Count; nCnt++)
                {
                    if ( nFileNo  == Convert.ToInt32(Path.GetFileNameWithoutExtension(m_lInfoImages[nCnt].picbox.ImageLocation)))
                        return true;
                        
               }
               return false;
        }

       /// <summary>
       /// Returns the stored editor path, or null when the registry value is empty.
       /// </summary>
       String ReadPathFromRegistry()
        {
            RegistryUtil objReg = new RegistryUtil();

            objReg.SubKey = IniReadValue("STRINGS", "IDS_EDITOR_REG_PATH", @"SOFTWARE\calleRen Scan Editor\EditorOptions");
            String sPath = null;
            if (!String.IsNullOrEmpty(objReg.Read(IniReadValue("STRINGS", "IDS_EDITOR_KEYNAME", "Program"))))
                sPath = objReg.Read(IniReadValue("STRINGS", "IDS_EDITOR_KEYNAME", "Program"));

            return sPath;
        }
        /// <summary>
        /// Called on the watcher thread with the page file that the watcher was started for, which
        /// a later edit of another page does not change. Both bitmaps are disposed and finalizers
        /// run before the half-second wait, so the page file is unlocked before it is deleted and
        /// replaced by the edited copy. The shown page leaves the picture box on the window's
        /// thread first, so no repaint draws the disposed bitmap.
        /// </summary>
        void myProcess_Exited(String sFileName, String sFilePath)
        {
            m_bEditedImage = true;
            this.Invoke(new MethodInvoker(delegate { PictureBox_png.Image = null; imageHandler.CurrentBitmap.Dispose(); m_sFilePath = sFilePath; }));
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (imageHandler.BitmapBeforeProcessing != null)
            {
                imageHandler.BitmapBeforeProcessing.Dispose();
            }
            Thread.Sleep(500);
            File.Delete(m_sFilePath);
            File.Move(sFileName, m_sFilePath);
            this.Invoke(new MethodInvoker(UpdateUI));
        }
        /// <summary>
        /// Runs on the window's thread after the swap and reloads the page from the new file.
        /// Because m_bEditedImage is set, UpdateThumbImage rebuilds only the thumbnail and raises
        /// DataAvailable, and then the page is best-fitted.
        /// </summary>
        void UpdateUI()
        {
            imageHandler.CurrentBitmap = (Bitmap)Bitmap.FromFile(m_sFilePath);
            imageHandler.RotateFlip(RotateFlipType.RotateNoneFlipNone);
            UpdateThumbImage();
            SetBestFitRectPoints();
            LoadPictureBox();

        }

        /// <summary>
        /// Removal itself is left to the DeleteEvent handler. With one page the form closes
        /// afterwards, and on the last page the viewer goes back to page 1. Otherwise Next_Click
        /// moves on, unless the counts seen after the handler show one page left.
        /// </summary>
        void DeletePage_Click(object sender, EventArgs e)
        {
            String sLocVal = IniReadValue("STRINGS", "IDS_IP_DELETE_PAGE", "Are you sure you want to delete this page?");
            if (MessageBox.Show(sLocVal, "RALVIRIX TWAIN Scan Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {

                if (m_nTotalImages == 1)
                {
                    sLocVal = IniReadValue("STRINGS", "IDS_NO_PAGE_LEFT", "There are no pages left in this image file.The viewer will close now.");
                    if (MessageBox.Show(sLocVal, "RALVIRIX TWAIN Scan Editor", MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        DeleteOpenedPage(null);//reached end of pages..need to delete entire image file.close preview.
                    }
                    this.Close();
                    return;
                }
                else
                {
                    if (m_nSelectedImageId == m_nTotalImages)
                    {
                        DeleteOpenedPage(null);
                        LoadFirstImage();
                    }
                    else
                    {
                        if (m_nSelectedImageId < m_nTotalImages)
                        {
                            DeleteOpenedPage(null);
                            if (m_nTotalImages == 1)
                            {
                                LoadFirstImage();
                            }
                            else
                            {
                                Next_Click(sender, e);
                            }

                        }

                    }
                }
            }

        }
        /// <summary>
        /// Shows page 1 and clears its per-page state, as used after the last page is deleted. Like
        /// a page change, it disposes the old bitmaps before opening the file.
        /// </summary>
        void LoadFirstImage()
        {
            m_lSelectionPictureBoxusercntl = m_lInfoImages[0];
            m_nSelectedImageId = 1;
            string sPath = m_lSelectionPictureBoxusercntl.picbox.ImageLocation;
            String filename = sPath.Replace(".thumb", ".png");
            string sLocVal = IniReadValue("STRINGS", "IDS_PAGE_OF_PAGE", "Page {0} of {1}");
            sLocVal = string.Format(sLocVal, m_nSelectedImageId, m_nTotalImages);
            sLocVal = String.Format("[{0}]", sLocVal);
            this.Text = m_sParentFormName + sLocVal;

             m_bDeleteImageFlag = false;
            m_nModifiedImageId = m_nSelectedImageId;

            imageHandler.CurrentBitmap.Dispose();
            if (imageHandler.BitmapBeforeProcessing != null)
            {
                imageHandler.BitmapBeforeProcessing.Dispose();
            }
            imageHandler.CurrentBitmap = (Bitmap)Bitmap.FromFile(filename);
            imageHandler.BitmapPath = filename;
            ResetZoomProperties();
            ResetPicBoxProperties();
            SetBestFitRectPoints();
            LoadSelectedImage();
            m_DeskewCount = 0;
            IsDeskewConfirmationAsked = false;
         }
        /// <summary>
        /// Does nothing unless the parent handles DeleteEvent. Otherwise pending changes are
        /// dropped rather than saved, and the shown bitmaps are disposed after the GC passes, so
        /// the page file is not held open while the handler runs.
        /// </summary>
        public void DeleteOpenedPage(EventArgs e)
        {
            EventHandler h = DeleteEvent;
            if (h != null)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                m_bImageModified = false;
                m_bIsFitToWidth = false;
                imageHandler.CurrentBitmap.Dispose();
                if (imageHandler.BitmapBeforeProcessing != null)
                {
                    imageHandler.BitmapBeforeProcessing.Dispose();
                }
                h(this, e);

            }
        }
        /// <summary>
        /// Refits the page to the visible area and marks it as changed, so leaving it or closing
        /// saves it through UpdateThumbImage. Zoom counters are reset after loading, so they match
        /// the fitted box.
        /// </summary>
        void BestFit_Click(object sender, EventArgs e)
        {
            Panel_PicBox.AutoScrollPosition = new Point(0, 0);
            SetBestFitRectPoints();
            LoadPictureBox();
            if ((m_nZoomInCount > 0) || (m_nZoomOutCount > 0))
            {
                ResetZoomProperties();
            }
            m_bBestFitWidth = true;
            m_bEditedImage = false;
            m_bImageModified = true;
            m_bIsFitToWidth = false;
        }

        /// <summary>
        /// Leaves m_bImageModified false but sets fit-to-width mode, which navigation and closing
        /// still treat as a change. The box is reloaded only when its size differs, so a repeated
        /// click does not reset the scroll.
        /// </summary>
        void FitToWidth_Click(object sender, EventArgs e)
        {
            SetFitWidthRectPoints();
            // Only the width is reduced by the scrollbar; the height stays as computed.
            if (m_rZoomRect.Height > Panel_PicBox.Height)
            {
                m_rZoomRect.Width = Panel_PicBox.Width - SystemInformation.VerticalScrollBarWidth;
            }

            if (PictureBox_png.Size != m_rZoomRect.Size)
            {
                Panel_PicBox.AutoScrollPosition = new Point(0, 0);
                LoadPictureBox();
            }
            if ((m_nZoomInCount > 0) || (m_nZoomOutCount > 0))
            {
                ResetZoomProperties();
            }
            m_bBestFitWidth = true;
            m_bImageModified = false;
            m_bEditedImage = false;
            m_bIsFitToWidth = true;
        }

        /// <summary>
        /// Makes the current box bounds the zoom base and clears both counters, so later steps and
        /// the zoomed checks start from here.
        /// </summary>
        void ResetZoomProperties()
        {
            m_rZoomRect.Height = PictureBox_png.Height;
            m_rZoomRect.Width = PictureBox_png.Width;
            m_rZoomRect.X = PictureBox_png.Left;
            m_rZoomRect.Y = PictureBox_png.Top;
            m_nZoomInCount = 0;
            m_nZoomOutCount = 0;
            m_fZoomFact = ZOOM_RATIO;
       }

        /// <summary>
        /// Each step adds 10% of each side on both edges, growing the box by 20%. For example,
        /// 362x513 becomes 434x615. A step under one pixel is raised to 1 on each side.
        /// </summary>
        void ZoomIn_Click(object sender, EventArgs e)
        {
            if (IsLeftKeyPressed || IsRightKeyPressed || IsUpKeyPressed || IsDownKeyPressed)
            {
                return;
            }
            m_bZoomInOut = true;
            float xw;
            float yh;

            xw = (float)(m_rZoomRect.Width * 0.1);
            yh = (float)(m_rZoomRect.Height * 0.1);

            if (xw < 1)
            {
                xw = 1;
            }
            if (yh < 1)
            {
                yh = 1;
            }

            m_nZoomInCount++;
            m_nZoomOutCount--;
            // The limit check uses the box's current size. At 1.84 times the page's pixel size a
            // normal zoom stops, while fit-to-width snaps to 1.85 times, centred, and leaves the
            // mode. Example: a 2480-pixel-wide page stops once the box is 4563 wide. The counters
            // have already changed, even when this returns.
            if (PictureBox_png.Width >= m_rOriPicBoxRect.Width * 1.84 || PictureBox_png.Height >= m_rOriPicBoxRect.Height * 1.84)
            {
                if (m_bIsFitToWidth)
                {
                    m_rZoomRect.Width = (int)(m_rOriPicBoxRect.Width * 1.85);
                    m_rZoomRect.Height = (int)(m_rOriPicBoxRect.Height * 1.85);
                    m_rZoomRect.X = (ClientSize.Width - m_rZoomRect.Width) / 2;
                    m_rZoomRect.Y = (ClientSize.Height - m_rZoomRect.Height - ToolStrip.Height) / 2;
                    m_bIsFitToWidth = false;
                }
                else
                {
                    return;
                }
            }
            else
            {
                m_rZoomRect.Inflate((int)xw, (int)yh);
            }

            // A box larger than the area gets negative coordinates. It is pinned at 0, and
            // MoveImage_Center scrolls to its middle.
            if (m_rZoomRect.Left <= 0)
            {
                PictureBox_png.Left = 0;
                m_rZoomRect.X = 0;
            }
            if (m_rZoomRect.Top <= 0)
            {
                PictureBox_png.Top = 0;
                m_rZoomRect.Y = 0;
            }

            Panel_PicBox.AutoScrollPosition = new Point(0, 0);
            LoadPictureBox();
            MoveImage_Center();
        }

        /// <summary>
        /// Each step takes 5% of each side from both edges, shrinking the box by 10%. Example:
        /// 434x615 loses 21 and 30 pixels per edge and becomes 392x555.
        /// </summary>
        void ZoomOut_Click(object sender, EventArgs e)
        {
            m_bZoomInOut = true;
            float xw = m_rZoomRect.Width * 0.05f;
            float yh = m_rZoomRect.Height * 0.05f;

            m_nZoomInCount--;
            m_nZoomOutCount++;
            // Below 15% of the page size, the box snaps to 10% and is centred. If that still
            // cannot be centred, it is pinned at 0 and m_bIsMinZoom blocks further zoom-out until a
            // normal step or a page change clears it.
            if (PictureBox_png.Width < (m_rOriPicBoxRect.Width * 0.15) || PictureBox_png.Height < (m_rOriPicBoxRect.Height * 0.15))
            {
                if (PictureBox_png.Width < (m_rOriPicBoxRect.Width * 0.9) || PictureBox_png.Height < (m_rOriPicBoxRect.Height * 0.9))
                {
                    if (m_bIsMinZoom)
                    {
                        return;
                    }
                    m_rZoomRect.Width = (int)(m_rOriPicBoxRect.Width * 0.1);
                    m_rZoomRect.Height = (int)(m_rOriPicBoxRect.Height * 0.1);
                    m_rZoomRect.X = (ClientSize.Width - m_rZoomRect.Width) / 2;
                    m_rZoomRect.Y = (ClientSize.Height - m_rZoomRect.Height - ToolStrip.Height) / 2;
                    if (m_rZoomRect.Left <= 0 || m_rZoomRect.Top <= 0)
                    {
                        if (m_rZoomRect.Left <= 0)
                        {
                            PictureBox_png.Left = 0;
                            m_rZoomRect.X = 0;
                        }
                        if (m_rZoomRect.Top <= 0)
                        {
                            PictureBox_png.Top = 0;
                            m_rZoomRect.Y = 0;
                        }
                        m_bIsMinZoom = true;
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                m_rZoomRect.Inflate(-(int)xw, -(int)yh);
                m_bIsMinZoom = false;
            }
            // These checks use the box's size before the new rectangle is loaded.
            if (PictureBox_png.Width > Panel_PicBox.Width)
            {
                PictureBox_png.Left = 0;
                m_rZoomRect.X = 0;
            }
            if (PictureBox_png.Height > Panel_PicBox.Height)
            {
                PictureBox_png.Top = 0;
                m_rZoomRect.Y = 0;
            }

            Panel_PicBox.AutoScrollPosition = new Point(0, 0);
            // A rectangle that fits the panel both ways is centred. Example: 300x400 in a 626x563
            // client with a 50-pixel strip lands at X=163, Y=56.
            if ((m_rZoomRect.Width < Panel_PicBox.Width) && (m_rZoomRect.Height < Panel_PicBox.Height))
            {
                m_rZoomRect.X = (ClientSize.Width - m_rZoomRect.Width) / 2;
                m_rZoomRect.Y = (ClientSize.Height - m_rZoomRect.Height - ToolStrip.Height) / 2;

            }
            LoadPictureBox();
            // Centralize the image
            MoveImage_Center();
        }

        /// <summary>
        /// Scrolls the panel so that an oversized box shows its middle; an axis that fits keeps its
        /// scroll value. Example: an 887-pixel-tall box in a 513-pixel panel scrolls to (887 - 513)
        /// &gt;&gt; 1 = 187. AutoScrollPosition reads back negative but is set with positive
        /// offsets.
        /// </summary>
        public void MoveImage_Center()
        {
            Rectangle vr = Panel_PicBox.ClientRectangle;
            Point pt = Panel_PicBox.AutoScrollPosition;
            int y = PictureBox_png.Height;
            int x = PictureBox_png.Width;

            if (vr.Width < x)
            {
                pt.X = (x - vr.Width) >> 1;

            }

            if (vr.Height < y)
            {
                pt.Y = (y - vr.Height) >> 1;
            }

            Panel_PicBox.AutoScrollPosition = pt;

        }

        /// <summary>
        /// Writes the shown page back, rebuilds its thumbnail, then notifies the parent. The saved
        /// names come from the page label: label 3 gives &lt;folder&gt;\3_.png and
        /// &lt;folder&gt;\3_.thumb. After an external edit the png save is skipped, since the file
        /// on disk is then the edited one. A failed SaveBitmap returns before the thumbnail is
        /// built or the event is raised.
        /// </summary>
        void UpdateThumbImage()
        {
            String sSaveFilePath = null;
            String filepath = null;

            if (m_bEditedImage == false)
            {
                string value = m_lSelectionPictureBoxusercntl.picbox.ImageLocation;
                filepath = value.Replace(".thumb", ".png");

                sSaveFilePath = String.Format("{0}\\{1}_{2}", m_sImagesFolderPath,
                    m_lSelectionPictureBoxusercntl.labelpageno.Text, ".png");

                if (m_DeskewCount > 0)
                {
                    // Both branches save the same files and differ only in the count passed to
                    // SaveBitmap.
                    if (!imageHandler.SaveBitmap(filepath, sSaveFilePath, m_DeskewCount))
                    {
                        return;
                    }
                }
                else
                {
                    if (!imageHandler.SaveBitmap(filepath, sSaveFilePath, 0))
                    {
                        return;
                    }
                }
            }

            filepath = m_lSelectionPictureBoxusercntl.picbox.ImageLocation;
            sSaveFilePath = String.Format("{0}\\{1}_{2}", m_sImagesFolderPath,
                m_lSelectionPictureBoxusercntl.labelpageno.Text, ".thumb");
            imageHandler.Savethumbimage(filepath, sSaveFilePath, m_lSelectionPictureBoxusercntl);
            m_bUpdatedStatus = true;
            ISThumbImageUpdated(null);
        }

        /// <summary>
        /// Used when the edited page is no longer on screen. The thumbnail is rebuilt from the temp
        /// copy, then the page file is replaced by that copy. The parent is notified after each
        /// step, with DataAvailable or ModifyNextPrevImage depending on m_bEditedImage.
        /// </summary>
        void UpdateEditedImage(int nSelectedID, String sTempFilePath, String sFilePath, String sThumbName)
        {
            SavethumbModifiedimage(nSelectedID, sFilePath, sTempFilePath, sThumbName);
            string sPath = sFilePath.Replace(".thumb", ".png");
            File.Delete(sPath);
            m_bUpdatedStatus = true;
            ISThumbImageUpdated(null);
            File.Move(sTempFilePath, sPath);
            m_bUpdatedStatus = true;
            ISThumbImageUpdated(null);
        }

        /// <summary>
        /// Builds a thumbnail from the edited temp file, sized to fit the list item's box less 8
        /// pixels and keeping the aspect of the item's current thumbnail image. Example: a 108x108
        /// box and a 200x283 image give ratios 0.5 and 0.353; the smaller wins, so the thumb is
        /// 70x100, and a side that would be 0 becomes 1. It is written next to the temp file, then
        /// moved over the old thumbnail.
        /// </summary>
        public void SavethumbModifiedimage(int nselectedID, String saveFilePath, String tempFilePath, string sThumbName)
        {

            if (File.Exists(saveFilePath))
            {
                Image resizeimg;
                Bitmap bitmap = new Bitmap(tempFilePath);
                String filepath = tempFilePath.Replace(".png", ".thumb");
                saveFilePath = String.Format("{0}\\{1}{2}", m_sImagesFolderPath, sThumbName, ".thumb");

                int OriImageWidth = m_lInfoImages[nselectedID - 1].picbox.Image.Width;
                int OriImageHeight = m_lInfoImages[nselectedID - 1].picbox.Image.Height;

                int PicBoxWidth = m_lInfoImages[nselectedID - 1].picbox.Width - 8;
                int PicBoxHeight = m_lInfoImages[nselectedID - 1].picbox.Height - 8;

                double RatioWdth = (double)PicBoxWidth / OriImageWidth;
                double RatioHght = (double)PicBoxHeight / OriImageHeight;

                double MaxRatioUsed = RatioWdth <= RatioHght ? RatioWdth : RatioHght;
                OriImageWidth = ((int)(MaxRatioUsed * OriImageWidth) == 0) ? 1 : (int)(MaxRatioUsed * OriImageWidth);
                OriImageHeight = ((int)(MaxRatioUsed * OriImageHeight) == 0) ? 1 : (int)(MaxRatioUsed * OriImageHeight);

                // GetThumbnailImage requires the abort callback, and this one never cancels.
                resizeimg = bitmap.GetThumbnailImage(OriImageWidth, OriImageHeight, new Image.GetThumbnailImageAbort(delegate { return false; }), IntPtr.Zero);
                resizeimg.Save(filepath);
                resizeimg.Dispose();
                // Pending finalizers run before the old thumbnail is deleted, so an undisposed
                // image still holding it gets the chance to release it first.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                File.Delete(saveFilePath);
                File.Move(filepath, saveFilePath);

                bitmap.Dispose();

            }

        }
        /// <summary>
        /// Handlers receive the event data passed in, which is null from every caller here. The
        /// return value is m_nModifiedImageId, which the callers here ignore.
        /// </summary>
        public int ISThumbImageUpdated(EventArgs e)
        {
            if (m_bEditedImage == false)
            {
                // If the page is just rotated / flipped, the affect will be seen right away.
                // To do that the data updation is notified to parent thru event..
                EventHandler h = ModifyNextPrevImage;
                if (h != null)
                {
                    h(this, e);
                }
            }
            else
            {
                // If the page is edited in MS Paint, the update will be seen only after
                // Edit page is closed. So, the parent form will be refreshed.
                EventHandler h = DataAvailable;
                if (h != null)
                {
                    h(this, e);
                }

            }
            return m_nModifiedImageId;
        }

        /// <summary>
        /// The close flag is set first, so watcher threads stop polling. Pending changes are then
        /// saved the same way as on a page change, and the shown bitmaps are disposed.
        /// </summary>
        void OnClosingForm(object sender, FormClosingEventArgs e)
        {
            m_bIsCloseForm = true;
            if (m_bImageModified == true || m_bIsFitToWidth == true)
            {
                if (m_DeskewCount > 0)
                {
                    DoDeskewChanges();
                }
                else
                {
                    UpdateThumbImage();
                }
            }
            imageHandler.CurrentBitmap.Dispose();
            if (imageHandler.BitmapBeforeProcessing != null)
            {
                imageHandler.BitmapBeforeProcessing.Dispose();
            }
            m_bImageModified = false;
        }
         /// <summary>
         /// A key pressed with Ctrl held only records Ctrl and returns, so Ctrl with an arrow
         /// neither moves pages nor closes. Left and Right call the toolbar handlers, with all
         /// their save prompts.
         /// </summary>
         void ControlKeyEvent(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                m_bControlKeyPressed = true;
                return;
            }

            if (e.KeyCode.Equals(Keys.Left))
            {
                //previous frame
                Previous_Click(sender, e);
            }
            else if (e.KeyCode.Equals(Keys.Right))
            {
                Next_Click(sender, e);
            }
            else if(e.KeyCode.Equals(Keys.Escape))
            {
                Close();
            }
        }
         /// <summary>
         /// Any key release clears the Ctrl state, even if Ctrl is still held down.
         /// </summary>
         void ControlKeyUpEvent(object sender, KeyEventArgs e)
         {
             if (m_bControlKeyPressed)
             {
                 m_bControlKeyPressed = false;
             }
         }

        /// <summary>
        /// With Ctrl held, a positive delta zooms in and anything else zooms out. Otherwise the
        /// panel scrolls by half the delta: one notch up (120) at scroll 200 goes to 140.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (m_bControlKeyPressed)
            {
                if (e.Delta > 1)
                {
                    ZoomIn_Click(null, e);
                }

                else
                {
                    ZoomOut_Click(null, e);
                }
                return;
            }

            Panel_PicBox.AutoScrollPosition = new System.Drawing.Point(-Panel_PicBox.AutoScrollPosition.X,
               (-Panel_PicBox.AutoScrollPosition.Y - e.Delta/2));

        }

        void OnPicBoxMouseUp(object sender, MouseEventArgs e)
        {
           m_bMouseClick = false;
           Cursor = Cursors.Default;

        }
        /// <summary>
        /// Drag to pan: the scroll moves by the cursor's offset from the press point. Dragging 10
        /// pixels right lowers the horizontal scroll by 10 and the box moves with it, so the cursor
        /// is back at the press point within the box and the next move starts from zero.
        /// </summary>
        void OnPicBoxMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                Point pt = new Point(e.Location.X - this.mouseDown.X,
                    e.Location.Y - this.mouseDown.Y);

                Panel_PicBox.AutoScrollPosition = new Point(-Panel_PicBox.AutoScrollPosition.X - pt.X,
                    -Panel_PicBox.AutoScrollPosition.Y - pt.Y);
                
            }

        }
        /// <summary>
        /// The hand cursor appears only when the box is larger than the visible area in either
        /// direction.
        /// </summary>
        void OnPicBoxMouseDown(object sender, MouseEventArgs e)
        {
            m_bMouseClick = true;

            mouseDown = e.Location;
                            
            if (((PictureBox_png.Width > this.ClientSize.Width) || (PictureBox_png.Height > this.ClientSize.Height - ToolStrip.Height)))
            {
                m_bMouseClick = true;
                Cursor = Cursors.Hand;
            }


            if (e.Button == MouseButtons.Left && (m_bMouseClick == false))
            {
                m_bMouseClick = true;
                mouseDown = e.Location;
            }



        }

        /// <summary>
        /// Double clicks are ignored.
        /// </summary>
        void OnPicBoxMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Clicks > 1)
            {

                return;
            }

            if (((PictureBox_png.Width > this.ClientSize.Width) || (PictureBox_png.Height > this.ClientSize.Height - ToolStrip.Height)))
            {
                m_bMouseClick = true;
                Cursor = Cursors.Hand;
            }


        }

           private void OnPicBoxMouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void OnPicBoxMouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Hover colours apply only to buttons pushed into the overflow menu: dark grey under the
        /// mouse, dim grey otherwise.
        /// </summary>
        private void ZoomIn_MouseHover(object sender, EventArgs e)
        {
            if (ZoomIn.Placement == ToolStripItemPlacement.Overflow)
            {
                ZoomIn.BackColor = Color.DarkGray;
            }
        }

        private void ZoomIn_MouseLeave(object sender, EventArgs e)
        {
            if (ZoomIn.Placement == ToolStripItemPlacement.Overflow)
            {
                ZoomIn.BackColor = Color.DimGray;
            }
        }

        private void ZoomOut_MouseHover(object sender, EventArgs e)
        {
            if (ZoomOut.Placement == ToolStripItemPlacement.Overflow)
            {
               ZoomOut.BackColor = Color.DarkGray;
            }

        }

        private void ZoomOut_MouseLeave(object sender, EventArgs e)
        {
            if (ZoomOut.Placement == ToolStripItemPlacement.Overflow)
            {
                ZoomOut.BackColor = Color.DimGray;
            }
        }

        private void FitToWidth_MouseHover(object sender, EventArgs e)
        {
            if (FitToWidth.Placement == ToolStripItemPlacement.Overflow)
            {
                FitToWidth.BackColor = Color.DarkGray;
            }
        }

        private void FitToWidth_MouseLeave(object sender, EventArgs e)
        {
            if (FitToWidth.Placement == ToolStripItemPlacement.Overflow)
            {
                FitToWidth.BackColor = Color.DimGray;
            }
        }

        private void BestFit_MouseHover(object sender, EventArgs e)
        {
            if (BestFit.Placement == ToolStripItemPlacement.Overflow)
            {
                BestFit.BackColor = Color.DarkGray;
            }
        }

        private void BestFit_MouseLeave(object sender, EventArgs e)
        {
            if (BestFit.Placement == ToolStripItemPlacement.Overflow)
            {
                BestFit.BackColor = Color.DimGray;
            }
        }

        private void EditPage_MouseHover(object sender, EventArgs e)
        {
            if (EditPage.Placement == ToolStripItemPlacement.Overflow)
            {
                EditPage.BackColor = Color.DarkGray;
            }

        }

        private void EditPage_MouseLeave(object sender, EventArgs e)
        {
            if (EditPage.Placement == ToolStripItemPlacement.Overflow)
            {
                EditPage.BackColor = Color.DimGray;
            }
        }

        private void DeletePage_MouseHover(object sender, EventArgs e)
        {
            if (DeletePage.Placement == ToolStripItemPlacement.Overflow)
            {
                DeletePage.BackColor = Color.DarkGray;
            }

        }

        private void DeletePage_MouseLeave(object sender, EventArgs e)
        {
            if (DeletePage.Placement == ToolStripItemPlacement.Overflow)
            {
                DeletePage.BackColor = Color.DimGray;
            }
        }
        /// <summary>
        /// After each layout, buttons that moved into the overflow menu get a dim grey background,
        /// and those on the strip turn transparent again.
        /// </summary>
        private void ToolStrip_LayoutCompleted(object sender, EventArgs e)
        {
            if (ZoomIn.Placement == ToolStripItemPlacement.Overflow)
            {
                ZoomIn.BackColor = Color.DimGray;
            }
            else
            {
                ZoomIn.BackColor = Color.Transparent;
            }

            if (ZoomOut.Placement == ToolStripItemPlacement.Overflow)
            {
                ZoomOut.BackColor = Color.DimGray;
            }
            else
            {
                ZoomOut.BackColor = Color.Transparent;
            }
            if (BestFit.Placement == ToolStripItemPlacement.Overflow)
            {
                BestFit.BackColor = Color.DimGray;
            }
            else
            {
                BestFit.BackColor = Color.Transparent;
            }

            if (EditPage.Placement == ToolStripItemPlacement.Overflow)
            {
               EditPage.BackColor = Color.DimGray; 
            }
            else
            {
                EditPage.BackColor = Color.Transparent;
            }
            if (FitToWidth.Placement == ToolStripItemPlacement.Overflow)
            {
                FitToWidth.BackColor = Color.DimGray;
            }
            else
            {
                FitToWidth.BackColor = Color.Transparent;
            }

            if (DeletePage.Placement == ToolStripItemPlacement.Overflow)
            {
                DeletePage.BackColor = Color.DimGray;
            }
            else
            {
                DeletePage.BackColor = Color.Transparent;
            }

        }

        /// <summary>
        /// Only the designer container is disposed here; the page bitmaps are disposed in
        /// OnClosingForm.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: the tool strip docks at the bottom, 50 pixels tall, under a 626x513
        /// panel in a 626x563 client, the sizes used in the examples in this class. Button captions
        /// set here are replaced by LoadLocStringVal.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImagePreview));
            this.Previous = new System.Windows.Forms.ToolStripButton();
            this.Next = new System.Windows.Forms.ToolStripButton();
            this.Rotate90Clock = new System.Windows.Forms.ToolStripButton();
            this.Rotate90AntiClock = new System.Windows.Forms.ToolStripButton();
            this.Flip = new System.Windows.Forms.ToolStripButton();
            this.Mirror = new System.Windows.Forms.ToolStripButton();
            this.ZoomIn = new System.Windows.Forms.ToolStripButton();
            this.ZoomOut = new System.Windows.Forms.ToolStripButton();
            this.DeskewImage = new System.Windows.Forms.ToolStripButton();
            this.FitToWidth = new System.Windows.Forms.ToolStripButton();
            this.BestFit = new System.Windows.Forms.ToolStripButton();
            this.EditPage = new System.Windows.Forms.ToolStripButton();
            this.ToolStrip = new System.Windows.Forms.ToolStrip();
            this.DeletePage = new System.Windows.Forms.ToolStripButton();
            this.PictureBox_png = new System.Windows.Forms.PictureBox();
            this.Panel_PicBox = new System.Windows.Forms.Panel();
            this.ToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_png)).BeginInit();
            this.Panel_PicBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // Previous
            // 
            this.Previous.AutoSize = false;
            this.Previous.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Previous.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Previous.Image = ((System.Drawing.Image)(resources.GetObject("Previous.Image")));
            this.Previous.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Previous.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Previous.Name = "Previous";
            this.Previous.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.Previous.Size = new System.Drawing.Size(48, 48);
            this.Previous.Text = "Previous Page";
            this.Previous.Click += new System.EventHandler(this.Previous_Click);
            // 
            // Next
            // 
            this.Next.AutoSize = false;
            this.Next.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Next.ForeColor = System.Drawing.SystemColors.Desktop;
            this.Next.Image = ((System.Drawing.Image)(resources.GetObject("Next.Image")));
            this.Next.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Next.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Next.Name = "Next";
            this.Next.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.Next.Size = new System.Drawing.Size(48, 48);
            this.Next.Text = "Next Page";
            this.Next.Click += new System.EventHandler(this.Next_Click);
            // 
            // Rotate90Clock
            // 
            this.Rotate90Clock.AutoSize = false;
            this.Rotate90Clock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Rotate90Clock.Image = ((System.Drawing.Image)(resources.GetObject("Rotate90Clock.Image")));
            this.Rotate90Clock.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Rotate90Clock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Rotate90Clock.Name = "Rotate90Clock";
            this.Rotate90Clock.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.Rotate90Clock.Size = new System.Drawing.Size(48, 48);
            this.Rotate90Clock.Text = "Rotate 90° ClockWise";
            this.Rotate90Clock.Click += new System.EventHandler(this.Rotate90Clock_Click);
            // 
            // Rotate90AntiClock
            // 
            this.Rotate90AntiClock.AutoSize = false;
            this.Rotate90AntiClock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Rotate90AntiClock.Image = ((System.Drawing.Image)(resources.GetObject("Rotate90AntiClock.Image")));
            this.Rotate90AntiClock.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Rotate90AntiClock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Rotate90AntiClock.Name = "Rotate90AntiClock";
            this.Rotate90AntiClock.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.Rotate90AntiClock.Size = new System.Drawing.Size(48, 48);
            this.Rotate90AntiClock.Text = "Rotate 90° Anti-ClockWise";
            this.Rotate90AntiClock.Click += new System.EventHandler(this.Rotate90AntiClock_Click);
            // 
            // Flip
            // 
            this.Flip.AutoSize = false;
            this.Flip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Flip.Image = ((System.Drawing.Image)(resources.GetObject("Flip.Image")));
            this.Flip.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Flip.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Flip.Name = "Flip";
            this.Flip.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.Flip.Size = new System.Drawing.Size(48, 48);
            this.Flip.Text = "Flip";
            this.Flip.Click += new System.EventHandler(this.Flip_Click);
            // 
            // Mirror
            // 
            this.Mirror.AutoSize = false;
            this.Mirror.BackColor = System.Drawing.Color.Transparent;
            this.Mirror.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Mirror.Image = ((System.Drawing.Image)(resources.GetObject("Mirror.Image")));
            this.Mirror.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Mirror.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Mirror.Name = "Mirror";
            this.Mirror.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.Mirror.Size = new System.Drawing.Size(48, 48);
            this.Mirror.Text = "Mirror";
            this.Mirror.Click += new System.EventHandler(this.Mirror_Click);
            // 
            // ZoomIn
            // 
            this.ZoomIn.AutoSize = false;
            this.ZoomIn.BackColor = System.Drawing.Color.Transparent;
            this.ZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("ZoomIn.Image")));
            this.ZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomIn.Name = "ZoomIn";
            this.ZoomIn.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.ZoomIn.Size = new System.Drawing.Size(48, 48);
            this.ZoomIn.Text = "Zoom In";
            this.ZoomIn.Click += new System.EventHandler(this.ZoomIn_Click);
            this.ZoomIn.MouseLeave += new System.EventHandler(this.ZoomIn_MouseLeave);
            this.ZoomIn.MouseHover += new System.EventHandler(this.ZoomIn_MouseHover);
            // 
            // ZoomOut
            // 
            this.ZoomOut.AutoSize = false;
            this.ZoomOut.BackColor = System.Drawing.Color.Transparent;
            this.ZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("ZoomOut.Image")));
            this.ZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomOut.Name = "ZoomOut";
            this.ZoomOut.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.ZoomOut.Size = new System.Drawing.Size(48, 48);
            this.ZoomOut.Text = "Zoom Out";
            this.ZoomOut.Click += new System.EventHandler(this.ZoomOut_Click);
            this.ZoomOut.MouseLeave += new System.EventHandler(this.ZoomOut_MouseLeave);
            this.ZoomOut.MouseHover += new System.EventHandler(this.ZoomOut_MouseHover);
            // 
            // DeskewImage
            // 
            this.DeskewImage.AutoSize = false;
            this.DeskewImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeskewImage.Image = ((System.Drawing.Image)(resources.GetObject("DeskewImage.Image")));
            this.DeskewImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DeskewImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeskewImage.Name = "DeskewImage";
            this.DeskewImage.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.DeskewImage.Size = new System.Drawing.Size(48, 48);
            this.DeskewImage.Text = "Deskew";
            this.DeskewImage.Click += new System.EventHandler(this.Deskew);
            // 
            // FitToWidth
            // 
            this.FitToWidth.AutoSize = false;
            this.FitToWidth.BackColor = System.Drawing.Color.Transparent;
            this.FitToWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FitToWidth.Image = ((System.Drawing.Image)(resources.GetObject("FitToWidth.Image")));
            this.FitToWidth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.FitToWidth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FitToWidth.Name = "FitToWidth";
            this.FitToWidth.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.FitToWidth.Size = new System.Drawing.Size(48, 48);
            this.FitToWidth.Text = "Fit To Width";
            this.FitToWidth.Click += new System.EventHandler(this.FitToWidth_Click);
            this.FitToWidth.MouseLeave += new System.EventHandler(this.FitToWidth_MouseLeave);
            this.FitToWidth.MouseHover += new System.EventHandler(this.FitToWidth_MouseHover);
            // 
            // BestFit
            // 
            this.BestFit.AutoSize = false;
            this.BestFit.BackColor = System.Drawing.Color.Transparent;
            this.BestFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BestFit.Image = ((System.Drawing.Image)(resources.GetObject("BestFit.Image")));
            this.BestFit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BestFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BestFit.Name = "BestFit";
            this.BestFit.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.BestFit.Size = new System.Drawing.Size(48, 48);
            this.BestFit.Text = "Best Fit";
            this.BestFit.Click += new System.EventHandler(this.BestFit_Click);
            this.BestFit.MouseLeave += new System.EventHandler(this.BestFit_MouseLeave);
            this.BestFit.MouseHover += new System.EventHandler(this.BestFit_MouseHover);
            // 
            // EditPage
            // 
            this.EditPage.AutoSize = false;
            this.EditPage.BackColor = System.Drawing.Color.Transparent;
            this.EditPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EditPage.Image = ((System.Drawing.Image)(resources.GetObject("EditPage.Image")));
            this.EditPage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.EditPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditPage.Name = "EditPage";
            this.EditPage.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.EditPage.Size = new System.Drawing.Size(48, 48);
            this.EditPage.Text = "EditPage";
            this.EditPage.Click += new System.EventHandler(this.EditPage_Click);
            this.EditPage.MouseLeave += new System.EventHandler(this.EditPage_MouseLeave);
            this.EditPage.MouseHover += new System.EventHandler(this.EditPage_MouseHover);
            // 
            // ToolStrip
            // 
            this.ToolStrip.AllowItemReorder = true;
            this.ToolStrip.AutoSize = false;
            this.ToolStrip.BackColor = System.Drawing.Color.Transparent;
            this.ToolStrip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ToolStrip.BackgroundImage")));
            this.ToolStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Previous,
            this.Next,
            this.Rotate90Clock,
            this.Rotate90AntiClock,
            this.DeskewImage,
            this.Flip,
            this.Mirror,
            this.ZoomIn,
            this.ZoomOut,
            this.FitToWidth,
            this.BestFit,
            this.EditPage,
            this.DeletePage});
            this.ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.ToolStrip.Location = new System.Drawing.Point(0, 513);
            this.ToolStrip.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.Padding = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this.ToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.ToolStrip.Size = new System.Drawing.Size(626, 50);
            this.ToolStrip.Stretch = true;
            this.ToolStrip.TabIndex = 1;
            this.ToolStrip.Text = "ToolStrip";
            this.ToolStrip.LayoutCompleted += new System.EventHandler(this.ToolStrip_LayoutCompleted);
            // 
            // DeletePage
            // 
            this.DeletePage.AutoSize = false;
            this.DeletePage.BackColor = System.Drawing.Color.Transparent;
            this.DeletePage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeletePage.Image = ((System.Drawing.Image)(resources.GetObject("DeletePage.Image")));
            this.DeletePage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DeletePage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeletePage.Name = "DeletePage";
            this.DeletePage.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.DeletePage.Size = new System.Drawing.Size(48, 48);
            this.DeletePage.Text = "Delete Page";
            this.DeletePage.Click += new System.EventHandler(this.DeletePage_Click);
            this.DeletePage.MouseLeave += new System.EventHandler(this.DeletePage_MouseLeave);
            this.DeletePage.MouseHover += new System.EventHandler(this.DeletePage_MouseHover);
            // 
            // PictureBox_png
            // 
            this.PictureBox_png.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.PictureBox_png.Location = new System.Drawing.Point(0, 0);
            this.PictureBox_png.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.PictureBox_png.Name = "PictureBox_png";
            this.PictureBox_png.Size = new System.Drawing.Size(617, 499);
            this.PictureBox_png.TabIndex = 4;
            this.PictureBox_png.TabStop = false;
            this.PictureBox_png.WaitOnLoad = true;
            this.PictureBox_png.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnPicBoxMouseClick);
            this.PictureBox_png.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnPicBoxMouseDown);
            this.PictureBox_png.MouseEnter += new System.EventHandler(this.OnPicBoxMouseEnter);
            this.PictureBox_png.MouseLeave += new System.EventHandler(this.OnPicBoxMouseLeave);
            this.PictureBox_png.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnPicBoxMouseMove);
            this.PictureBox_png.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPicBoxMouseUp);
            // 
            // Panel_PicBox
            // 
            this.Panel_PicBox.AllowDrop = true;
            this.Panel_PicBox.AutoScroll = true;
            this.Panel_PicBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Panel_PicBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Panel_PicBox.Controls.Add(this.PictureBox_png);
            this.Panel_PicBox.Location = new System.Drawing.Point(0, 0);
            this.Panel_PicBox.Name = "Panel_PicBox";
            this.Panel_PicBox.Size = new System.Drawing.Size(626, 513);
            this.Panel_PicBox.TabIndex = 0;
            // 
            // ImagePreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 563);
            this.Controls.Add(this.Panel_PicBox);
            this.Controls.Add(this.ToolStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImagePreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Image Preview";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosingForm);
            this.SizeChanged += new System.EventHandler(this.Min_Max);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyEvent);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ControlKeyUpEvent);
            this.Resize += new System.EventHandler(this.ImagePreview_Resize);
            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_png)).EndInit();
            this.Panel_PicBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.ToolStripButton Previous;
        private System.Windows.Forms.ToolStripButton Next;
        private System.Windows.Forms.ToolStripButton Rotate90Clock;
        private System.Windows.Forms.ToolStripButton Rotate90AntiClock;
        private System.Windows.Forms.ToolStripButton Flip;
        private System.Windows.Forms.ToolStripButton Mirror;
        private System.Windows.Forms.ToolStripButton ZoomIn;
        private System.Windows.Forms.ToolStripButton ZoomOut;
        private System.Windows.Forms.ToolStripButton DeskewImage;
        private System.Windows.Forms.ToolStripButton FitToWidth;
        private System.Windows.Forms.ToolStripButton BestFit;
        private System.Windows.Forms.ToolStripButton EditPage;
        private System.Windows.Forms.ToolStrip ToolStrip;
        private System.Windows.Forms.ToolStripButton DeletePage;
        private System.Windows.Forms.PictureBox PictureBox_png;
        private Panel Panel_PicBox;
        #endregion
        bool IsLeftKeyPressed = false;
        bool IsRightKeyPressed = false;
        bool IsUpKeyPressed = false;
        bool IsDownKeyPressed = false;

        /// <summary>
        /// Set when the user agreed to save a deskew, so a second confirmation during the same page
        /// change returns false; page changes clear it.
        /// </summary>
        bool IsDeskewConfirmationAsked = false;
        bool m_bIsMinZoom = false;

    }
}
