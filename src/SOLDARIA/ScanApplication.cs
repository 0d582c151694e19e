/*
 * The main window, an MDI container that opens the workspace folder it is given as a Childwindow
 * and keeps an Edit menu whose Preview and Delete items act on the selected pages of whichever
 * child is active. Childwindow calls updatemainEditmenu after renumbering pages, and the menu also
 * refreshes itself as it opens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SOLDARIA
{
    /// <summary>
    /// The main window: an MDI container with one Childwindow per open workspace.
    /// </summary>
    public class ScanApplication : Form
    {
        public MenuStrip menuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem previewToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;

        public ScanApplication(string sWorkspacePath)
        {
            InitializeComponent();
            new FormResizer().ResizeForm(this, 768, 1366);
            // A null or empty path opens no child, so both Edit items start disabled.
            if (!String.IsNullOrEmpty(sWorkspacePath))
            {
                Childwindow child = new Childwindow(sWorkspacePath);
                child.MdiParent = this;
                child.Show();
            }
            updatemainEditmenu();
        }

        /// <summary>
        /// Preview needs exactly one selected page of the active workspace, Delete at least one.
        /// </summary>
        public void updatemainEditmenu()
        {
            Childwindow child = ActiveMdiChild as Childwindow;
            int nSelected = (child == null) ? 0 : child.selectedControls.Count;
            previewToolStripMenuItem.Enabled = (nSelected == 1);
            deleteToolStripMenuItem.Enabled = (nSelected > 0);
        }

        /// <summary>
        /// Refreshed on each opening so the items match the selection of the child active at that
        /// moment.
        /// </summary>
        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            updatemainEditmenu();
        }

        private void previewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing when no Childwindow is active; PreviewSelectedPage also ignores any
            // selection other than exactly one page.
            Childwindow child = ActiveMdiChild as Childwindow;
            if (child != null)
            {
                child.PreviewSelectedPage();
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Childwindow child = ActiveMdiChild as Childwindow;
            if (child != null)
            {
                child.DeleteSelectedPages();
            }
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.previewToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.editToolStripMenuItem });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1366, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.previewToolStripMenuItem, this.deleteToolStripMenuItem });
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.DropDownOpening += new EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // previewToolStripMenuItem
            // 
            this.previewToolStripMenuItem.Name = "previewToolStripMenuItem";
            this.previewToolStripMenuItem.Text = "&Preview";
            this.previewToolStripMenuItem.Click += new EventHandler(this.previewToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "&Delete";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // ScanApplication
            // 
            this.ClientSize = new Size(1366, 744);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ScanApplication";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Scan Editor";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
