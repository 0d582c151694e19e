using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SOLDARIA.Tests
{
    public class PageListTests
    {
        [Fact]
        public void OpeningAWorkspaceShowsATileForEachPageInNumberOrder()
        {
            using (Workspace ws = new Workspace(new Size(300, 400), new Size(400, 300), new Size(200, 200)))
            {
                File.WriteAllText(Path.Combine(ws.Folder, "3_.png"), "left over");
                ws.WritePage(10, new Size(100, 100), Color.Red);
                ws.Open();
                Assert.Equal(new[] { "1", "2", "3", "4" }, ws.Labels);
                Assert.Equal(Path.Combine(ws.Folder, "10.thumb"), ws.Tiles[3].picbox.ImageLocation);
                Assert.True(File.Exists(Path.Combine(ws.Folder, "1.thumb")));
                Assert.Equal(ws.Tiles[0].picbox.Image.Size, Workspace.SizeOf(Path.Combine(ws.Folder, "1.thumb")));
                Assert.Equal("ws", ws.Child.Text.Substring(0, 2));
            }
        }
    }
}
