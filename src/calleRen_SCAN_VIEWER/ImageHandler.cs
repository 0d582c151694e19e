using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using SOLDARIA;

namespace calleRen_SCAN_VIEWER
{
    /// <summary>
    /// Holds the page shown in the preview and writes it, and its thumbnail, back to the
    /// workspace. Files are written through streams, so the paths may use backslashes.
    /// </summary>
    public class ImageHandler
    {
        public Bitmap CurrentBitmap;
        public string BitmapPath;
        public Bitmap BitmapBeforeProcessing;

        /// <summary>
        /// Largest tilt, in degrees either way, that DeSkew looks for.
        /// </summary>
        const double MAX_SKEW_ANGLE = 5.0;

        /// <summary>
        /// Turns or flips the page. libgdiplus does not flip a bitmap that has been drawn to or
        /// from, so the page is turned on a clone, which replaces it.
        /// </summary>
        public void RotateFlip(RotateFlipType rotateFlipType)
        {
            Bitmap turned = (Bitmap)CurrentBitmap.Clone();
            turned.RotateFlip(rotateFlipType);
            CurrentBitmap.Dispose();
            CurrentBitmap = turned;
        }

        /// <summary>
        /// Writes CurrentBitmap as PNG to sTempPath, then puts it in place of the page file.
        /// Returns false when either step fails.
        /// </summary>
        public bool SaveBitmap(string sPagePath, string sTempPath, int nDeskewCount)
        {
            try
            {
                WritePng(CurrentBitmap, sTempPath);
                File.Delete(sPagePath);
                File.Move(sTempPath, sPagePath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a thumbnail of CurrentBitmap, fitted inside the tile's picture box less 8
        /// pixels, to sTempPath, puts it in place of the thumbnail file and shows it in the tile.
        /// </summary>
        public void Savethumbimage(string sThumbPath, string sTempPath, Picboxwitlabelcontrol tile)
        {
            int nWidth = CurrentBitmap.Width;
            int nHeight = CurrentBitmap.Height;
            double RatioWdth = (double)(tile.picbox.Width - 8) / nWidth;
            double RatioHght = (double)(tile.picbox.Height - 8) / nHeight;
            double MaxRatioUsed = RatioWdth <= RatioHght ? RatioWdth : RatioHght;
            nWidth = Math.Max((int)(MaxRatioUsed * nWidth), 1);
            nHeight = Math.Max((int)(MaxRatioUsed * nHeight), 1);

            using (Image thumb = CurrentBitmap.GetThumbnailImage(nWidth, nHeight, delegate { return false; }, IntPtr.Zero))
            {
                WritePng(thumb, sTempPath);
            }
            File.Delete(sThumbPath);
            File.Move(sTempPath, sThumbPath);
            ShowThumbnail(tile, sThumbPath);
        }

        /// <summary>
        /// Shows the thumbnail file in the tile, in place of the image it showed.
        /// </summary>
        public static void ShowThumbnail(Picboxwitlabelcontrol tile, string sThumbPath)
        {
            Image oldImage = tile.picbox.Image;
            tile.picbox.Image = LoadImage(sThumbPath);
            if (oldImage != null)
            {
                oldImage.Dispose();
            }
        }

        /// <summary>
        /// Straightens CurrentBitmap: finds the angle by which its dark content is tilted from
        /// horizontal, within MAX_SKEW_ANGLE either way, and turns the page back by it on a white
        /// background, keeping its size. BitmapBeforeProcessing keeps the page as it was. The
        /// turn or flip passed in is not applied.
        /// </summary>
        public void DeSkew(RotateFlipType rotateFlipType)
        {
            BitmapBeforeProcessing = CurrentBitmap;
            double dAngle = FindSkewAngle(CurrentBitmap);
            Bitmap deskewed = new Bitmap(CurrentBitmap.Width, CurrentBitmap.Height, PixelFormat.Format32bppArgb);
            deskewed.SetResolution(CurrentBitmap.HorizontalResolution, CurrentBitmap.VerticalResolution);
            using (Graphics g = Graphics.FromImage(deskewed))
            {
                g.Clear(Color.White);
                if (dAngle != 0)
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.TranslateTransform(CurrentBitmap.Width / 2f, CurrentBitmap.Height / 2f);
                    g.RotateTransform((float)-dAngle);
                    g.TranslateTransform(-CurrentBitmap.Width / 2f, -CurrentBitmap.Height / 2f);
                }
                g.DrawImage(CurrentBitmap, new Rectangle(0, 0, CurrentBitmap.Width, CurrentBitmap.Height));
            }
            CurrentBitmap = deskewed;
        }

        /// <summary>
        /// The tilt in degrees, clockwise on screen, of the page's dark pixels: the angle at which
        /// their rows line up best, that is, where the squares of the row counts sum highest.
        /// A page with no dark pixels, or none tilted, gives 0.
        /// </summary>
        public static double FindSkewAngle(Bitmap bitmap)
        {
            List<Point> darkPoints = GetDarkPoints(bitmap, 40000);
            if (darkPoints.Count == 0)
            {
                return 0;
            }
            double dBest = BestAngle(darkPoints, -MAX_SKEW_ANGLE, MAX_SKEW_ANGLE, 0.1, 0);
            dBest = BestAngle(darkPoints, dBest - 0.1, dBest + 0.1, 0.01, dBest);
            return Math.Abs(dBest) < 0.05 ? 0 : dBest;
        }

        static double BestAngle(List<Point> points, double dFrom, double dTo, double dStep, double dStart)
        {
            double dBest = dStart;
            double dBestScore = ProjectionScore(points, dStart);
            int nSteps = (int)Math.Round((dTo - dFrom) / dStep);
            for (int i = 0; i <= nSteps; i++)
            {
                double dAngle = dFrom + i * dStep;
                double dScore = ProjectionScore(points, dAngle);
                if (dScore > dBestScore)
                {
                    dBestScore = dScore;
                    dBest = dAngle;
                }
            }
            return dBest;
        }

        static double ProjectionScore(List<Point> points, double dAngle)
        {
            double dRadians = dAngle * Math.PI / 180.0;
            double dSin = Math.Sin(dRadians);
            double dCos = Math.Cos(dRadians);
            Dictionary<int, int> rows = new Dictionary<int, int>();
            foreach (Point p in points)
            {
                int nRow = (int)Math.Round(p.Y * dCos - p.X * dSin);
                int nCount;
                rows.TryGetValue(nRow, out nCount);
                rows[nRow] = nCount + 1;
            }
            double dScore = 0;
            foreach (int nCount in rows.Values)
            {
                dScore += (double)nCount * nCount;
            }
            return dScore;
        }

        /// <summary>
        /// The dark pixels of the page (luminance under half), every n-th of them when there are
        /// more than nMaxPoints.
        /// </summary>
        static List<Point> GetDarkPoints(Bitmap bitmap, int nMaxPoints)
        {
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int[] pixels = new int[data.Stride / 4 * data.Height];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            int nStride = data.Stride / 4;
            bitmap.UnlockBits(data);

            int nDark = 0;
            foreach (int nPixel in pixels)
            {
                nDark += IsDark(nPixel) ? 1 : 0;
            }
            int nEvery = Math.Max((nDark + nMaxPoints - 1) / nMaxPoints, 1);
            List<Point> points = new List<Point>();
            int nSeen = 0;
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    if (IsDark(pixels[y * nStride + x]) && nSeen++ % nEvery == 0)
                    {
                        points.Add(new Point(x, y));
                    }
                }
            }
            return points;
        }

        static bool IsDark(int nArgb)
        {
            Color c = Color.FromArgb(nArgb);
            return c.A > 127 && (c.R * 299 + c.G * 587 + c.B * 114) / 1000 < 128;
        }

        static void WritePng(Image image, string sPath)
        {
            using (FileStream stream = new FileStream(sPath, FileMode.Create, FileAccess.Write))
            {
                image.Save(stream, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Loads an image from a copy of the file's bytes, so the file stays free to replace.
        /// </summary>
        public static Image LoadImage(string sPath)
        {
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(sPath)));
        }
    }
}
