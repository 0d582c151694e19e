/*
 * Provides a page thumbnail tile, made of a picture box with a page-number badge, that shows its
 * selection state and turns mouse input into selection and drag actions on its owning window. The
 * same five mouse handlers are wired to the tile, its picture box and its label, so each handler
 * first resolves the clicked tile from the sender and stores it in the window's static
 * selected-tile slot. Selection state lives on the owning window as the selected list, an anchor
 * index, and multi-select and select-all flags. Tiles are matched by ImageLocation and ordered by
 * page number through CompareTo. A single left press arms a drag, which the next move away from
 * the press point starts.
 */
using SOLDARIA.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Reflection;


namespace SOLDARIA
{
    public class Picboxwitlabelcontrol : UserControl, IComparable<Picboxwitlabelcontrol>  //Class of user control
    {
        public int dhcntrol;   //Stores height of user control
        public int dwcntrol;   //Stores width of user control
        public int dxcntrol;   //Stores x co-ordinate of user control
        public int dycntrol;   //Stores y co-oridinate of user control

        /// <summary>
        /// Armed by a single left press and cleared by mouse up, double click or the first drag
        /// move, so one press starts at most one drag.
        /// </summary>
        private bool mousePressed = false;  //Stores mouse click
        private Point point_clicked; //Stores point of click
        private Point point_drag;    //Stores point after drag
        /// <summary>
        /// Refilled from the window's flow-layout elements on each click, so it reflects the tiles
        /// present at that moment.
        /// </summary>
        private List<Picboxwitlabelcontrol> listofdata;  //List of user control
        /// <summary>
        /// Supplies the plain badge image for changeLabelShape. Both constructors set it before
        /// InitializeComponent runs.
        /// </summary>
        private ComponentResourceManager resources;  //Stores list of resources

        private IContainer components = null;
        public PictureBox picbox;  //Stores un-selected picturebox object

        public Label labelpageno;  //Stores label object
        private IntPtr ptrHnd;  //Stores pointer to the location
        private string m_sIniFilePath;  //Stores path of the current directory
        /// <summary>
        /// Shared by every tile: holds the size of the tile whose parent changed most recently, and
        /// stays 0 until a tile is first parented.
        /// </summary>
        private static int nHeight = 0, nWidth = 0; //static varaible to store Height and Width of the user control
        /// <summary>
        /// Builds a tile without touching any window's tile count or the INI path. The mouse
        /// handlers create such tiles only to read control types.
        /// </summary>
        public Picboxwitlabelcontrol()  //Constructor
        {
            resources = new ComponentResourceManager(typeof(Picboxwitlabelcontrol));
            InitializeComponent();
        }

        /// <summary>
        /// Enforces the per-window cap: with 150 tiles already counted, this throws before
        /// InitializeComponent runs, and the window's bException flag tells the caller the tile
        /// was refused. A successful build raises the count by one; Dispose lowers it again.
        /// </summary>
        public Picboxwitlabelcontrol(Childwindow child) //Constructor  
        {
            LocalizeToOSLanguage();

            if (child.numOfUserCtrl >= 150)
            {
                child.bException = true;
                InitINIFile objInitINIValues = new InitINIFile();
                throw new ScanAppException(objInitINIValues.IniReadValue("STRINGS", "IDS_MAX_PAGES", "Reached to maximum number of pages supported."));

            }
            child.bException = false;
            child.numOfUserCtrl++;
            resources = new ComponentResourceManager(typeof(Picboxwitlabelcontrol));
            InitializeComponent();
        }

        /// <summary>
        /// Returns the height last recorded by any tile's ParentChanged, or 0 before any tile has
        /// been parented.
        /// </summary>
        public static int GetItemHeight()
        {
            return nHeight;
        }

        public static int GetItemWidth()
        {
            return nWidth;
        }

        /// <summary>
        /// Points m_sIniFilePath at LNR_STRINGS.ini beside the running assembly. Only the
        /// window-aware constructor calls it.
        /// </summary>
        public void LocalizeToOSLanguage()
        {
            m_sIniFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            m_sIniFilePath = String.Format("{0}\\{1}", m_sIniFilePath, "LNR_STRINGS.ini");
        }
        /// <summary>
        /// Orders tiles by the integer in their badge text, so selectedControls.Sort() keeps pages
        /// ascending; for example, "10" sorts after "9", unlike a string compare. Text that is not
        /// an integer makes Convert.ToInt32 throw.
        /// </summary>
        public int CompareTo(Picboxwitlabelcontrol b)
        {
            // Compare the page numbers.
            int an1 = Convert.ToInt32(this.labelpageno.Text);
            int an2 = Convert.ToInt32(b.labelpageno.Text);
            return an1.CompareTo(an2);
        }

        private void LabelPageno_paint(object sender, PaintEventArgs e)  //Label paint function
        {
        }

        /// <summary>
        /// Restores the unselected badge, sized by digit count: two digits widen the image by 1.2
        /// and three or more by 1.4, with the height unchanged, and the label then takes the
        /// image's size. For example, a 30-pixel-wide image becomes 36 for "12" and 42 for "123".
        /// </summary>
        public void changeLabelShape(Label label)
        {
            if (label != null)
            {
                Image oldImage = label.Image;
                if (label.Text.Length == 2)
                {
                    Image output = (Image)resources.GetObject("labelpageno.Image");
                    label.BackColor = SystemColors.Control;
                    // ResizeImage disposes the image it is given and returns a new bitmap, which
                    // becomes the label image.
                    label.Image = ResizeImage(output, label, 1.2);
                    label.Width = label.Image.Width;
                    label.Height = label.Image.Height;
                    output.Dispose();
                }
                else if (label.Text.Length >= 3)
                {
                    Image output = (Image)resources.GetObject("labelpageno.Image");
                    label.BackColor = SystemColors.Control;
                    label.Image = ResizeImage(output, label, 1.4);
                    label.Width = label.Image.Width;
                    label.Height = label.Image.Height;
                    output.Dispose();
                }
                else
                {
                    label.BackColor = SystemColors.Control;
                    // One-digit numbers use the resource image as fetched, without scaling.
                    label.Image = (Image)resources.GetObject("labelpageno.Image");
                    label.Width = label.Image.Width;
                    label.Height = label.Image.Height;
                }
                // The old image is disposed only after its replacement is assigned, so the label
                // never holds a disposed image.
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
            }
        }
        /// <summary>
        /// Returns a copy of img in which every pixel exactly equal to opaque RGB 78,166,254
        /// becomes the system highlight color. Near matches and all other pixels are kept, and the
        /// input image is not changed.
        /// </summary>
        public Bitmap SetHighlightColor(Image img)
        {
            Bitmap bmp = new Bitmap(img);
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    if (bmp.GetPixel(x, y) == Color.FromArgb(78, 166, 254))
                    {
                        bmp.SetPixel(x, y, SystemColors.Highlight);
                    }
                }
            }
            return bmp;
        }

        /// <summary>
        /// Selected counterpart of changeLabelShape: applies the same digit-count widening to the
        /// selection badge after recoloring it to the system highlight color.
        /// </summary>
        public void SelLabelCtrl(Label label)  //Label area
        {
            if (label != null)
            {
                Image oldImage = label.Image;
                if (label.Text.Length == 2)
                {
                    Image img;
                    // SetHighlightColor works on a copy, so the fetched resource can be released
                    // as soon as the copy exists.
                    using (Image resource = Resources.SelLabelCtrl)
                    {
                        img = SetHighlightColor(resource);
                    }
                    label.BackColor = SystemColors.Control;
                    label.Image = ResizeImage(img, label, 1.2);
                    label.Width = label.Image.Width;
                    label.Height = label.Image.Height;
                    img.Dispose();
                }
                else if (label.Text.Length >= 3)
                {
                    Image img;
                    using (Image resource = Resources.SelLabelCtrl)
                    {
                        img = SetHighlightColor(resource);
                    }
                    label.BackColor = SystemColors.Control;
                    label.Image = ResizeImage(img, label, 1.4);
                    label.Width = label.Image.Width;
                    label.Height = label.Image.Height;
                    img.Dispose();
                }
                else
                {
                    label.BackColor = SystemColors.Control;
                    Image img;
                    using (Image resource = Resources.SelLabelCtrl)
                    {
                        img = SetHighlightColor(resource);
                    }
                    // In the one-digit case the recolored copy itself becomes the label image and
                    // is kept rather than disposed.
                    label.Image = img;
                    label.Width = label.Image.Width;
                    label.Height = label.Image.Height;
                }
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
            }
        }

        /// <summary>
        /// Scales only the width by scaleFactor and keeps the height, redrawing with bicubic
        /// interpolation. The input image is disposed on return, so callers must not use it
        /// afterwards.
        /// </summary>
        public static Image ResizeImage(Image imageFile, Label label, double scaleFactor)  //Resizes image to fit label
        {
            using (var originalImage = imageFile)
            {
                var newWidth = (int)(originalImage.Width * scaleFactor);
                var newHeight = originalImage.Height;
                var resizedBitmap = new Bitmap(newWidth, newHeight);
                var graphics = Graphics.FromImage(resizedBitmap);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(imageFile, 0, 0, newWidth, newHeight);
                graphics.Dispose();
                return resizedBitmap;
            }
        }

        /// <summary>
        /// MouseClick handler for the tile, its picture box and its badge. It first resolves the
        /// clicked tile, then applies one of four selection modes chosen by button and modifier
        /// keys, and finally refreshes the window's context menu and the main Edit menu.
        /// </summary>
        private void GetImageSelected(object sender, MouseEventArgs e)  //Image select
        {
            Childwindow child = (Childwindow)ParentForm;
            ScanApplication parent = (ScanApplication)child.MdiParent;
            // The fresh tile only supplies the three control types to compare the sender against.
            // A picture-box or label sender is mapped to its parent tile.
            Childwindow.pictureBoxusercntlSelected = new Picboxwitlabelcontrol();
            Type senderType = sender.GetType();
            if (senderType == Childwindow.pictureBoxusercntlSelected.GetType())
            {
                Childwindow.pictureBoxusercntlSelected = (Picboxwitlabelcontrol)sender;
            }
            else if (senderType == Childwindow.pictureBoxusercntlSelected.picbox.GetType())
            {
                Childwindow.pictureBoxusercntlSelected.picbox = (PictureBox)sender;
                Childwindow.pictureBoxusercntlSelected = (Picboxwitlabelcontrol)Childwindow.pictureBoxusercntlSelected.picbox.Parent;
            }
            else if (senderType == Childwindow.pictureBoxusercntlSelected.labelpageno.GetType())
            {
                Childwindow.pictureBoxusercntlSelected.labelpageno = (Label)sender;
                Childwindow.pictureBoxusercntlSelected = (Picboxwitlabelcontrol)Childwindow.pictureBoxusercntlSelected.labelpageno.Parent;

            }
            // While select-all is active, the explicit selection is first filled with every tile,
            // so a Ctrl-click toggles against the full set.
            if (child.selectallfromchild)
            {
                child.selectedControls.Clear();
                child.selectedControls.AddRange(child.listOfusercntl);
            }
            int index = 0;
            listofdata = child.GetElementsOfFlowLayout();
            //Multi-select scanned images (ctrl key)
            child.mouseEvent = true;
            child.formevent = false;
            // Ctrl is tested as a flag, so Ctrl+Shift also lands here, while the Shift branch
            // requires Shift alone.
            if (e.Button == MouseButtons.Left && (Control.ModifierKeys & Keys.Control) == Keys.Control)
            {

                child.multiselect = true;
                child.selectallfromchild = false;
                List<Picboxwitlabelcontrol> listofdatectrl;
                bool SelectedImageUnselected = false;
                listofdatectrl = child.GetElementsOfFlowLayout();

                for (int index1 = 0; index1 < listofdatectrl.Count; index1++)
                {
                    // Tiles are matched by ImageLocation, not by reference. A match already in the
                    // selection is removed and un-highlighted; otherwise the tile is added and the
                    // list is re-sorted by page number.
                    if (listofdatectrl[index1].picbox.ImageLocation == Childwindow.pictureBoxusercntlSelected.picbox.ImageLocation)
                    {
                        index = index1;
                        for (int indexctrl = 0; indexctrl < child.selectedControls.Count; indexctrl++)
                        {
                            if (child.selectedControls[indexctrl].picbox.ImageLocation == Childwindow.pictureBoxusercntlSelected.picbox.ImageLocation)
                            {
                                child.selectedControls[indexctrl].picbox.BackColor = SystemColors.Control;
                                changeLabelShape(child.selectedControls[indexctrl].labelpageno);
                                child.selectedControls.Remove(child.selectedControls[indexctrl]);
                                // Removal lowers Childwindow.index and the increment after the
                                // loops raises it again, so toggling a tile off leaves it
                                // unchanged and toggling one on adds one.
                                Childwindow.index--;
                                SelectedImageUnselected = true;
                            }
                        }
                        if (!SelectedImageUnselected)
                        {
                            child.selectedControls.Add(Childwindow.pictureBoxusercntlSelected);
                            child.selectedControls.Sort();
                        }

                        // The Ctrl-clicked tile becomes the anchor for a later Shift-click.
                        child.firstClickIndex = child.flowLayoutPanel1.Controls.GetChildIndex(Childwindow.pictureBoxusercntlSelected);
                        child.LastkeyClickIndex = child.firstClickIndex;
                    }
                }
                child.imageselectedvar = true;
                // Repaints every selected tile as highlighted. Only the tile just removed is
                // un-highlighted, inside the loop above.
                for (int indexcnt = 0; indexcnt < child.selectedControls.Count; indexcnt++)
                {
                    for (int indexlist = 0; indexlist < listofdatectrl.Count; indexlist++)
                    {
                        if (child.selectedControls[indexcnt].picbox.ImageLocation == listofdatectrl[indexlist].picbox.ImageLocation)
                        {
                            listofdatectrl[indexlist].picbox.BackColor = SystemColors.Highlight;
                            SelLabelCtrl(listofdatectrl[indexlist].labelpageno);
                        }
                    }
                }
                Childwindow.index++;
            }
            //Multi-select scanned images (shift key)
            else if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Shift)
            {
                if (child.selectallfromchild)
                {
                    for (int indexctrl = 0; indexctrl < child.selectedControls.Count; indexctrl++)
                    {
                        child.selectedControls[indexctrl].picbox.BackColor = SystemColors.Control;
                        changeLabelShape(child.selectedControls[indexctrl].labelpageno);
                    }
                    child.selectedControls.Clear();
                }

                // Each Shift-click rebuilds the selection from scratch as the range between the
                // anchor and the clicked tile.
                for (int indexctrl = 0; indexctrl < child.selectedControls.Count; indexctrl++)
                {
                    child.selectedControls[indexctrl].picbox.BackColor = SystemColors.Control;
                    changeLabelShape(child.selectedControls[indexctrl].labelpageno);
                }
                child.selectedControls.Clear();
                child.multiselect = true;
                child.selectallfromchild = false;
                // Relies on listOfusercntl positions matching the panel's child indices.
                int LastSelectedIndex = child.flowLayoutPanel1.Controls.GetChildIndex(Childwindow.pictureBoxusercntlSelected);

                // For example, with anchor 2 and a click on 5, tiles 2 through 5 are selected.
                // With anchor 5 and a click on 2, tiles 2 through 5 are selected and every tile
                // after 5 is reset to the plain badge.
                if (LastSelectedIndex > child.firstClickIndex)
                {
                    for (int indexctrl = child.firstClickIndex; indexctrl <= LastSelectedIndex; indexctrl++)
                    {
                        child.listOfusercntl[indexctrl].picbox.BackColor = SystemColors.Highlight;
                        SelLabelCtrl(child.listOfusercntl[indexctrl].labelpageno);
                        child.selectedControls.Add(child.listOfusercntl[indexctrl]);
                        child.selectedControls.Sort();
                    }
                }
                else if (LastSelectedIndex < child.firstClickIndex)
                {
                    for (int indexctrl = LastSelectedIndex; indexctrl <= child.firstClickIndex; indexctrl++)
                    {
                        child.listOfusercntl[indexctrl].picbox.BackColor = SystemColors.Highlight;
                        SelLabelCtrl(child.listOfusercntl[indexctrl].labelpageno);
                        child.selectedControls.Add(child.listOfusercntl[indexctrl]);
                        child.selectedControls.Sort();
                    }
                    for (int indexctrl = child.firstClickIndex + 1; indexctrl < child.listOfusercntl.Count; indexctrl++)
                    {
                        child.listOfusercntl[indexctrl].picbox.BackColor = SystemColors.Control;
                        changeLabelShape(child.listOfusercntl[indexctrl].labelpageno);
                    }
                }
                else
                {
                    child.listOfusercntl[LastSelectedIndex].picbox.BackColor = SystemColors.Highlight;
                    SelLabelCtrl(child.listOfusercntl[LastSelectedIndex].labelpageno);
                    child.selectedControls.Add(child.listOfusercntl[LastSelectedIndex]);
                    child.selectedControls.Sort();
                }
                child.imageselectedvar = true;
                // The anchor is left unchanged, so successive Shift-clicks all extend from the
                // same tile.
                child.LastkeyClickIndex = LastSelectedIndex;

            }
            else if (Control.ModifierKeys == Keys.Up)
            {
                // Selects the first tile when nothing is selected and at least one tile exists.
                if ((child.selectedControls.Count == 0) && (child.listOfusercntl.Count != 0))
                {
                    child.listOfusercntl[0].picbox.BackColor = SystemColors.Highlight;
                    SelLabelCtrl(child.listOfusercntl[0].labelpageno);
                    child.selectedControls.Add(child.listOfusercntl[0]);
                    child.selectedControls.Sort();
                }

            }

            else if (e.Button == MouseButtons.Left)
            {
                // Plain left click: the clicked tile becomes the only selection and every other
                // tile is reset.
                child.selectedControls.Clear();
                child.multiselect = false;
                child.selectallfromchild = false;
                for (int index1 = 0; index1 < listofdata.Count; index1++)
                {
                    if (listofdata[index1].picbox.ImageLocation == Childwindow.pictureBoxusercntlSelected.picbox.ImageLocation)
                    {
                        index = index1;
                    }
                }
                // SelectionPictureBoxusercntl holds the last single-selected tile. The previous
                // one is reset explicitly before being replaced.
                if (child.SelectionPictureBoxusercntl == null)
                {
                    child.SelectionPictureBoxusercntl = Childwindow.pictureBoxusercntlSelected;
                }
                if (Childwindow.pictureBoxusercntlSelected != child.SelectionPictureBoxusercntl)
                {
                    child.SelectionPictureBoxusercntl.picbox.BackColor = SystemColors.Control;
                    changeLabelShape(child.SelectionPictureBoxusercntl.labelpageno);
                    child.SelectionPictureBoxusercntl = Childwindow.pictureBoxusercntlSelected;
                }
                for (int index1 = 0; index1 < listofdata.Count; index1++)
                {
                    if (index1 != index)
                    {
                        listofdata[index1].picbox.BackColor = SystemColors.Control;
                        changeLabelShape(listofdata[index1].labelpageno);

                    }
                }
                listofdata[index].picbox.BackColor = SystemColors.Highlight;
                SelLabelCtrl(listofdata[index].labelpageno);
                child.selectedControls.Add(Childwindow.pictureBoxusercntlSelected);
                child.imageselectedvar = true;
                //Increment while mouse button is depressed and move untill released
                if (e.Clicks == 1)
                {
                    // A drag is armed only when the event reports a single click.
                    mousePressed = true;
                    //Point clicked
                    point_clicked = PointToClient(new Point(e.X, e.Y));
                }
                // The clicked tile becomes the anchor for Shift-click ranges.
                child.firstClickIndex = child.flowLayoutPanel1.Controls.GetChildIndex(Childwindow.pictureBoxusercntlSelected);
                child.LastkeyClickIndex = child.firstClickIndex;

            }
            // Runs after every branch, including clicks that matched none of them.
            child.UpdateContextMenuStripDetails();
            parent.updatemainEditmenu();
        }

        /// <summary>
        /// On double click, cancels any armed drag and then passes the sender and event to the
        /// window's preview.
        /// </summary>
        private void GetImagePreview(object sender, MouseEventArgs e)   //Displays preview window
        {
            mousePressed = false;
            Childwindow child = (Childwindow)ParentForm;
            child.GetImagePreview(sender, e);
        }

        private void picbox_MouseMove(object sender, MouseEventArgs e)   //Mouse move on picturebox
        {
            //If mouse was not pressed, quit
            if (!mousePressed)
                return;
            //Normalize incrementer
            point_drag = PointToClient(new Point(e.X, e.Y));
            // Both points go through the same PointToClient conversion, so only their equality
            // matters: any move off the press point starts a drag.
            if (point_clicked.Equals(point_drag))
                return;
            // Cleared before the drag starts, so further moves during the same press cannot start
            // another drag.
            mousePressed = false;
            Childwindow.isDragged = true;
            Childwindow child = (Childwindow)ParentForm;
            // The drag is identified by this tile's page-number text.
            child.startDragEvent(labelpageno.Text);
        }

        private void picbox_MouseUp(object sender, MouseEventArgs e)   //Mouse up on picturebox
        {
            mousePressed = false;
            Childwindow child = (Childwindow)ParentForm;
            // ParentForm is null for a tile not on a form. The cast passes null through, and this
            // check skips the menu work.
            if (child != null)
            {
                if (child.contextMenuStrip1.Visible == true)
                {
                    ScanApplication parent = (ScanApplication)child.MdiParent;
                    parent.menuStrip1.Focus();  //To avoid context menu issue after rescan
                }
            }
        }

        /// <summary>
        /// MouseDown handler, shared the same way as GetImageSelected. Windows Forms raises it
        /// before MouseClick, so on a plain left click both handlers apply a single selection.
        /// Right presses prepare the selection for the context menu, while other presses only reach
        /// the closing steps.
        /// </summary>
        private void picbox_MouseDown(object sender, MouseEventArgs e)   //Mouse down on picturebox
        {
            Childwindow child = (Childwindow)ParentForm;
            ScanApplication parent = (ScanApplication)child.MdiParent;
            Childwindow.pictureBoxusercntlSelected = new Picboxwitlabelcontrol();
            Type senderType = sender.GetType();
            if (senderType == Childwindow.pictureBoxusercntlSelected.GetType())
            {
                Childwindow.pictureBoxusercntlSelected = (Picboxwitlabelcontrol)sender;
            }
            else if (senderType == Childwindow.pictureBoxusercntlSelected.picbox.GetType())
            {
                Childwindow.pictureBoxusercntlSelected.picbox = (PictureBox)sender;
                Childwindow.pictureBoxusercntlSelected = (Picboxwitlabelcontrol)Childwindow.pictureBoxusercntlSelected.picbox.Parent;
            }
            else if (senderType == Childwindow.pictureBoxusercntlSelected.labelpageno.GetType())
            {
                Childwindow.pictureBoxusercntlSelected.labelpageno = (Label)sender;
                Childwindow.pictureBoxusercntlSelected = (Picboxwitlabelcontrol)Childwindow.pictureBoxusercntlSelected.labelpageno.Parent;

            }
            bool allselect = child.selectallfromchild;
            int index = 0;
            child.formevent = false;
            //Right Button click 
            if (e.Button == MouseButtons.Right)
            {
                listofdata = child.GetElementsOfFlowLayout();
                // Multi-select survives a right click only when the clicked tile's ImageLocation
                // matches a selected tile. The loop ends true on the first match and false
                // otherwise.
                if (child.multiselect == true)
                {
                    for (int indexselectedlist = 0; indexselectedlist < child.selectedControls.Count; indexselectedlist++)
                    {
                        if (Childwindow.pictureBoxusercntlSelected.picbox.ImageLocation != child.selectedControls[indexselectedlist].picbox.ImageLocation)
                        {
                            child.multiselect = false;
                        }
                        else
                        {
                            child.multiselect = true;
                            break;
                        }
                    }
                }
                // A pending paste-over ends select-all, so the right click takes the
                // single-selection path unless a multi-selection still holds.
                if (allselect && child.selectallpasteover)
                {
                    child.selectallfromchild = false;
                }
                // An empty selection never counts as a multi-selection.
                if (child.selectedControls.Count == 0)
                {
                    child.multiselect = false;
                }
                // A right click outside any group selection makes the clicked tile the only
                // selection, as a plain left click does, but without arming a drag.
                if (!child.multiselect && !child.selectallfromchild)
                {
                    for (int index1 = 0; index1 < listofdata.Count; index1++)
                    {
                        if (listofdata[index1].picbox.ImageLocation == Childwindow.pictureBoxusercntlSelected.picbox.ImageLocation)
                        {
                            index = index1;
                        }
                    }

                    listofdata[index].picbox.BackColor = SystemColors.Highlight;
                    SelLabelCtrl(listofdata[index].labelpageno);
                    if (!child.multiselect)
                    {
                        child.selectedControls.Clear();
                        child.selectedControls.Add(Childwindow.pictureBoxusercntlSelected);
                    }

                    for (int index1 = 0; index1 < listofdata.Count; index1++)
                    {
                        if (index1 != index)
                        {
                            listofdata[index1].picbox.BackColor = SystemColors.Control;
                            changeLabelShape(listofdata[index1].labelpageno);
                        }
                    }
                }
                else
                {
                    List<Picboxwitlabelcontrol> listofdatctrl;
                    listofdatctrl = child.GetElementsOfFlowLayout();
                    // A right click inside the group keeps the selection. With select-all and no
                    // pending paste-over, every tile is highlighted.
                    if (allselect && !child.selectallpasteover)
                    {
                        for (int indexlist = 0; indexlist < listofdatctrl.Count; indexlist++)
                        {
                            listofdatctrl[indexlist].picbox.BackColor = SystemColors.Highlight;
                            SelLabelCtrl(listofdatctrl[indexlist].labelpageno);
                        }

                    }

                    for (int indexcnt = 0; indexcnt < child.selectedControls.Count; indexcnt++)
                    {
                        for (int indexlist = 0; indexlist < listofdatctrl.Count; indexlist++)
                        {
                            if (child.selectedControls[indexcnt].picbox.ImageLocation == listofdatctrl[indexlist].picbox.ImageLocation)
                            {
                                listofdatctrl[indexlist].picbox.BackColor = SystemColors.Highlight;
                               SelLabelCtrl(listofdatctrl[indexlist].labelpageno);
                            }
                        }
                    }
                }
            }
            //Left button click
            else if (e.Button == MouseButtons.Left && (Control.ModifierKeys == Keys.None))
            {
                // Pressing on a tile that belongs to a group or select-all keeps the whole
                // selection and only arms a drag. The early return also skips bringing the panel
                // forward and refreshing the menus.
                if ((child.selectallfromchild) || (child.multiselect && child.selectedControls.Contains(Childwindow.pictureBoxusercntlSelected)))
                {
                    //Increment while mouse button is depressed and move untill released

                    if (e.Clicks == 1)
                    {
                        mousePressed = true;
                        //Point clicked
                        point_clicked = PointToClient(new Point(e.X, e.Y));
                    }
                    return;
                }

                // Otherwise the previous selection is reset and replaced by the clicked tile
                // alone.
                for (int index1 = 0; index1 < child.selectedControls.Count; index1++)
                {
                    child.selectedControls[index1].picbox.BackColor = SystemColors.Control;
                    changeLabelShape(child.selectedControls[index1].labelpageno);
                }
                child.selectedControls.Clear();
                child.selectallfromchild = false;
                child.multiselect = false;
                listofdata = child.GetElementsOfFlowLayout();
                for (int index1 = 0; index1 < listofdata.Count; index1++)
                {
                    if (listofdata[index1].picbox.ImageLocation == Childwindow.pictureBoxusercntlSelected.picbox.ImageLocation)
                    {
                        index = index1;
                    }
                }
                if (child.SelectionPictureBoxusercntl == null)
                {
                    child.SelectionPictureBoxusercntl = Childwindow.pictureBoxusercntlSelected;
                }
                if (Childwindow.pictureBoxusercntlSelected != child.SelectionPictureBoxusercntl)
                {
                    child.SelectionPictureBoxusercntl.picbox.BackColor = SystemColors.Control;
                    changeLabelShape(child.SelectionPictureBoxusercntl.labelpageno);
                    child.SelectionPictureBoxusercntl = Childwindow.pictureBoxusercntlSelected;
                }

                for (int index1 = 0; index1 < listofdata.Count; index1++)
                {
                    if (index1 != index)
                    {
                        listofdata[index1].picbox.BackColor = SystemColors.Control;
                        changeLabelShape(listofdata[index1].labelpageno);
                    }
                }

                listofdata[index].picbox.BackColor = SystemColors.Highlight;
                SelLabelCtrl(listofdata[index].labelpageno);
                child.selectedControls.Add(Childwindow.pictureBoxusercntlSelected);
                child.imageselectedvar = true;
                //Increment while mouse button is depressed and move untill released
                if (e.Clicks == 1)
                {
                    mousePressed = true;
                    //Point clicked
                    point_clicked = PointToClient(new Point(e.X, e.Y));
                }
            }

            // Brings the flow panel's container in front of its siblings after every press that
            // did not return early.
            child.flowLayoutPanel1.Parent.BringToFront();

            child.imageselectedvar = true;

            child.UpdateContextMenuStripDetails();
            parent.updatemainEditmenu();
        }


        /// <summary>
        /// Every new number gets the badge of its digit count, so a number that drops to one digit
        /// gets the narrow badge back.
        /// </summary>
        private void labelpageno_TextChanged(object sender, EventArgs e)  //User control text change event
        {
            changeLabelShape(labelpageno);
        }
        /// <summary>
        /// Records this tile's size in the shared statics whenever its parent changes, including
        /// when it is removed from one.
        /// </summary>
        private void Picboxwitlabelcontrol_ParentChanged(object sender, EventArgs e)
        {
            nHeight = this.Height;
            nWidth = this.Width;
        }

        /// <summary>
        /// The window's tile count is lowered only while the tile still sits on a Childwindow. A
        /// tile already detached from its form is not subtracted.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Form parent = this.FindForm();
            Childwindow childWindow = parent as Childwindow;
            if (childWindow != null)
            {               
                childWindow.numOfUserCtrl--;	
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooks the same click, double-click, down, move and up handlers to the tile, the picture
        /// box and the label, which is why the handlers resolve the tile from the sender's type.
        /// The badge starts as "1" with the plain image, and AutoScaleMode None turns off automatic
        /// scaling for the tile.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Picboxwitlabelcontrol));
            this.labelpageno = new Label();
            this.picbox = new PictureBox();
            ((ISupportInitialize)(this.picbox)).BeginInit();
            this.SuspendLayout();
            // 
            // labelpageno
            // 
            this.labelpageno.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelpageno.AutoEllipsis = true;
            this.labelpageno.BackColor = SystemColors.Control;
            this.labelpageno.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelpageno.ForeColor = SystemColors.ButtonHighlight;
            this.labelpageno.Image = ((Image)(resources.GetObject("labelpageno.Image")));
            this.labelpageno.Location = new Point(72, 158);
            this.labelpageno.Name = "labelpageno";
            this.labelpageno.RightToLeft = RightToLeft.No;
            this.labelpageno.Size = new Size(28, 16);
            this.labelpageno.TabIndex = 1;
            this.labelpageno.Text = "1";
            this.labelpageno.TextAlign = ContentAlignment.MiddleCenter;
            this.labelpageno.UseCompatibleTextRendering = true;
            this.labelpageno.TextChanged += new EventHandler(this.labelpageno_TextChanged);
            this.labelpageno.Paint += new PaintEventHandler(this.LabelPageno_paint);
            this.labelpageno.MouseClick += new MouseEventHandler(this.GetImageSelected);
            this.labelpageno.MouseDoubleClick += new MouseEventHandler(this.GetImagePreview);
            this.labelpageno.MouseDown += new MouseEventHandler(this.picbox_MouseDown);
            this.labelpageno.MouseMove += new MouseEventHandler(this.picbox_MouseMove);
            this.labelpageno.MouseUp += new MouseEventHandler(this.picbox_MouseUp);
            // 
            // picbox
            // 
            this.picbox.BackColor = SystemColors.Control;
            this.picbox.Location = new Point(0, 0);
            this.picbox.Margin = new Padding(4);
            this.picbox.Name = "picbox";
            this.picbox.Padding = new Padding(2);
            this.picbox.Size = new Size(174, 154);
            this.picbox.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picbox.TabIndex = 0;
            this.picbox.TabStop = false;
            this.picbox.MouseClick += new MouseEventHandler(this.GetImageSelected);
            this.picbox.MouseDoubleClick += new MouseEventHandler(this.GetImagePreview);
            this.picbox.MouseDown += new MouseEventHandler(this.picbox_MouseDown);
            this.picbox.MouseMove += new MouseEventHandler(this.picbox_MouseMove);
            this.picbox.MouseUp += new MouseEventHandler(this.picbox_MouseUp);
            // 
            // Picboxwitlabelcontrol
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.labelpageno);
            this.Controls.Add(this.picbox);
            this.Name = "Picboxwitlabelcontrol";
            this.Size = new Size(174, 185);
            this.MouseClick += new MouseEventHandler(this.GetImageSelected);
            this.MouseDoubleClick += new MouseEventHandler(this.GetImagePreview);
            this.MouseDown += new MouseEventHandler(this.picbox_MouseDown);
            this.MouseMove += new MouseEventHandler(this.picbox_MouseMove);
            this.MouseUp += new MouseEventHandler(this.picbox_MouseUp);
            this.ParentChanged += new EventHandler(this.Picboxwitlabelcontrol_ParentChanged);
            ((ISupportInitialize)(this.picbox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
