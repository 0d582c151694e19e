/*
 * Test helper that builds a temporary folder of PNG pages, opens it in ScanApplication and drives
 * its controls by calling their protected event methods through reflection, pumping messages after
 * each call. Two 50 ms timers started in the constructor do what a blocked test cannot while a
 * modal window is up. One answers message boxes with Answer and records their texts in Messages;
 * the other runs the pending preview steps once an ImagePreview is visible, then closes it. The
 * strings file and the test registry key are shared by all instances, so parallel test runs are
 * off, and Dispose removes both with the folder and windows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using SOLDARIA;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOLDARIA.Tests
{
    /// <summary>
    /// A workspace folder of pages opened in the program's main window, with the mouse, keys
    /// and message boxes driven the way a person would drive them.
    /// </summary>
    public sealed class Workspace : IDisposable
    {
        public readonly string Folder;
        public ScanApplication Main;
        public Childwindow Child;
        /// <summary>
        /// Every message box text seen, in the order the boxes appeared.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Reply for boxes with buttons other than OK alone; an OK-only box always gets OK.
        /// </summary>
        public DialogResult Answer = DialogResult.Yes;
        readonly Timer dialogTimer = new Timer { Interval = 50 };
        readonly Timer previewTimer = new Timer { Interval = 50 };
        Action<ImagePreview> previewSteps;
        /// <summary>
        /// Boxes already handled, so a box still visible on a later tick is not recorded twice.
        /// </summary>
        readonly HashSet<Form> answered = new HashSet<Form>();

        public Workspace(params Size[] pageSizes)
        {
            // Unique folder under the temp path; its ws_ name prefix reappears in the child window
            // title.
            Folder = Path.Combine(Path.GetTempPath(), "ws_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            for (int i = 0; i < pageSizes.Length; i++)
            {
                // Page n is saved as n.png; the red channel cycles through six values, so
                // neighbouring pages differ.
                WritePage(i + 1, pageSizes[i], Color.FromArgb(40 * (i % 6), 90, 200));
            }
            // Windows Forms timers tick on this thread whenever messages are pumped, including
            // inside a modal ShowDialog, so they can act while the test is blocked in one.
            dialogTimer.Tick += AnswerDialogs;
            dialogTimer.Start();
            previewTimer.Tick += RunPreviewSteps;
            previewTimer.Start();
        }

        public void WritePage(int n, Size size, Color color)
        {
            using (Bitmap page = new Bitmap(size.Width, size.Height))
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // A white page with a coloured block over the top-left half width and third
                    // height, so turns and flips can be told apart by where the block lands.
                    g.FillRectangle(new SolidBrush(color), 0, 0, size.Width / 2, size.Height / 3);
                }
                page.Save(PagePath(n), ImageFormat.Png);
            }
        }

        /// <summary>
        /// A page of dark lines across it, tilted clockwise by the given degrees.
        /// </summary>
        public void WriteLinedPage(int n, float fDegrees)
        {
            using (Bitmap page = new Bitmap(600, 800))
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // Turns about the page centre, then draws eleven bars, 500 wide and 5 high,
                    // every 60 pixels from -300 to 300.
                    g.TranslateTransform(300, 400);
                    g.RotateTransform(fDegrees);
                    for (int y = -300; y <= 300; y += 60)
                    {
                        g.FillRectangle(Brushes.Black, -250, y, 500, 5);
                    }
                }
                page.Save(PagePath(n), ImageFormat.Png);
            }
        }

        /// <summary>
        /// Writes LNR_STRINGS.ini beside the program; Dispose removes it.
        /// </summary>
        public static void WriteStrings(string sText)
        {
            File.WriteAllText(StringsPath, sText);
        }

        /// <summary>
        /// Points the editor's registry key at a key of the tests' own, through the strings
        /// file, and sets a value there; Dispose removes both.
        /// </summary>
        public static void SetEditorOption(string sName, string sValue)
        {
            // Replaces the whole strings file with the single registry-path entry.
            WriteStrings("[STRINGS]\nIDS_EDITOR_REG_PATH=" + TestKey + "\\EditorOptions\n");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TestKey + "\\EditorOptions"))
            {
                key.SetValue(sName, sValue);
            }
        }

        const string TestKey = "SOFTWARE\\SOLDARIA Tests";

        public static string StubPath
        {
            // The stubs folder four levels above the test assembly's folder.
            get { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Workspace).Assembly.CodeBase).LocalPath), "../../../../stubs")); }
        }

        static string StringsPath
        {
            // Next to the ScanApplication assembly, where the tests expect the program to find its
            // texts.
            get { return Path.Combine(Path.GetDirectoryName(typeof(ScanApplication).Assembly.Location), "LNR_STRINGS.ini"); }
        }

        public string PagePath(int n)
        {
            return Path.Combine(Folder, n + ".png");
        }

        public Workspace Open()
        {
            // The main window is made on the folder and shown; one pump lets it build its child
            // window, taken as the first MDI child.
            Main = new ScanApplication(Folder);
            Main.Show();
            Application.DoEvents();
            Child = (Childwindow)Main.MdiChildren[0];
            return this;
        }

        public List<Picboxwitlabelcontrol> Tiles
        {
            get { return Child.listOfusercntl; }
        }

        public string[] Labels
        {
            get { return Tiles.Select(t => t.labelpageno.Text).ToArray(); }
        }

        /// <summary>
        /// Presses and clicks a tile's picture box with the given button and modifier keys held.
        /// </summary>
        public void Click(int nTile, MouseButtons button = MouseButtons.Left, Keys modifiers = Keys.None)
        {
            // nTile counts from 1.
            PictureBox picbox = Tiles[nTile - 1].picbox;
            // Modifiers are set before the events so handlers reading Control.ModifierKeys see
            // them, and cleared afterwards so later clicks are plain.
            HoldKeys(modifiers);
            // The same arguments go to down, click and up, at 20,20 inside the picture box.
            MouseEventArgs e = new MouseEventArgs(button, 1, 20, 20, 0);
            Raise(picbox, "OnMouseDown", e);
            Raise(picbox, "OnMouseClick", e);
            Raise(picbox, "OnMouseUp", e);
            HoldKeys(Keys.None);
        }

        /// <summary>
        /// Opens the preview through the given action and runs the steps on it once shown.
        /// </summary>
        public void Preview(Action open, Action<ImagePreview> steps)
        {
            // The preview timer takes and clears previewSteps once the preview shows. open is
            // expected to block until the preview closes, so a value still set afterwards means
            // the steps never ran, and the assert fails.
            previewSteps = steps;
            open();
            Assert.Null(previewSteps);
        }

        public void DoubleClick(int nTile, Action<ImagePreview> steps)
        {
            Preview(() => Raise(Tiles[nTile - 1].picbox, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 20, 20, 0)), steps);
        }

        /// <summary>
        /// Drops a dragged tile on another, as the flow panel receives it.
        /// </summary>
        public void Drop(int nDragged, int nTarget)
        {
            // Set as a drag start would set it; the tests expect the drop handler to clear it.
            Childwindow.isDragged = true;
            // DragEventArgs carries screen coordinates, so the point 10,10 inside the target tile
            // is converted.
            Point point = Tiles[nTarget - 1].PointToScreen(new Point(10, 10));
            Raise(Child.flowLayoutPanel1, "OnDragDrop", new DragEventArgs(new DataObject(Tiles[nDragged - 1]), 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        public static void Raise(Control control, string sMethod, EventArgs e)
        {
            // First tries Control's own protected method that takes exactly this argument type,
            // such as OnMouseDown. Failing that, it takes a non-public method of that name on the
            // control's runtime class, and GetMethod throws if that name is overloaded.
            MethodInfo method = typeof(Control).GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                ?? control.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(control, new object[] { e });
            // Pumps messages so work the handler queued runs before the caller checks state.
            Application.DoEvents();
        }

        /// <summary>
        /// Sets the modifier keys as Mono's X11 keyboard sees them, which Control.ModifierKeys
        /// reports.
        /// </summary>
        public static void HoldKeys(Keys modifiers)
        {
            Assembly forms = typeof(Form).Assembly;
            // Reaches the static keyboard object of Mono's X11 backend and its key state table.
            object keyboard = forms.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            byte[] keyState = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
            // Indexes 0x10 and 0x11 are the ShiftKey and ControlKey codes of the Keys enum; 0x80
            // marks a key as down and 0 as up.
            keyState[0x10] = (byte)((modifiers & Keys.Shift) != 0 ? 0x80 : 0);
            keyState[0x11] = (byte)((modifiers & Keys.Control) != 0 ? 0x80 : 0);
        }

        public static ToolStripItem Button(ImagePreview preview, string sName)
        {
            // Toolbar items are looked up by item name.
            return ((ToolStrip)preview.Controls["ToolStrip"]).Items[sName];
        }

        public static void Press(ImagePreview preview, string sName)
        {
            Button(preview, sName).PerformClick();
            Application.DoEvents();
        }

        public static void Key(Control control, Keys key)
        {
            Raise(control, "OnKeyDown", new KeyEventArgs(key));
            Raise(control, "OnKeyUp", new KeyEventArgs(key));
        }

        public static T Field<T>(object target, string sName)
        {
            // Reads a field by name, public or not, found through the target's runtime type.
            return (T)target.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static Size SizeOf(string sPath)
        {
            // Reads the bytes first so the image holds a memory stream rather than the file.
            using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(sPath))))
            {
                return image.Size;
            }
        }

        /// <summary>
        /// Answers each message box on its own thread, noting its text.
        /// </summary>
        void AnswerDialogs(object sender, EventArgs e)
        {
            // OpenForms is copied first because answering boxes can close forms and change the
            // collection.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                // Finds Mono's message box form by type name; answered.Add is false for a box
                // already handled.
                if (form.GetType().Name == "MessageBoxForm" && form.Visible && answered.Add(form))
                {
                    Messages.Add(Field<string>(form, "msgbox_text"));
                    DialogResult answer = Field<MessageBoxButtons>(form, "msgbox_buttons") == MessageBoxButtons.OK ? DialogResult.OK : Answer;
                    // BeginInvoke posts the reply so it is set from the box's own message loop
                    // after this tick returns; setting DialogResult ends the modal box.
                    form.BeginInvoke(new Action(() => form.DialogResult = answer));
                }
            }
        }

        /// <summary>
        /// Runs the steps on a preview once it is shown, then closes it.
        /// </summary>
        void RunPreviewSteps(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                // previewSteps is cleared before the steps run, so a tick firing while they pump
                // messages cannot run them a second time.
                if (form is ImagePreview && form.Visible && previewSteps != null)
                {
                    Action<ImagePreview> steps = previewSteps;
                    previewSteps = null;
                    steps((ImagePreview)form);
                    // Steps such as deleting the only page may already have closed and disposed
                    // the preview.
                    if (!form.IsDisposed)
                    {
                        form.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Pumps the window messages until the condition holds or ten seconds pass.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            // Ten-second limit. The condition is tested once more at the end, so a success on the
            // last pass still counts.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        public void Dispose()
        {
            dialogTimer.Dispose();
            previewTimer.Dispose();
            // Removes the strings file and the test key even if this test made neither;
            // DeleteSubKeyTree with false does not throw for a missing key.
            File.Delete(StringsPath);
            Registry.CurrentUser.DeleteSubKeyTree(TestKey, false);
            if (Main != null)
            {
                // Closes and disposes the windows before the folder and everything in it are
                // deleted.
                Main.Close();
                Main.Dispose();
            }
            Directory.Delete(Folder, true);
        }
    }
}
