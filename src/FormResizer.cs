/*
 * Resizes a form to fit the primary screen by comparing the screen with the size the form was
 * designed at. Each call computes screen-to-design ratios and keeps them in fields, so the
 * recursive font pass in ResizeControlStore uses the same factors that ResizeForm used to scale
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


public class FormResizer  //Class defined to resize the panel
{
  
    /// <summary>
    /// Set on each ResizeForm call before any font is touched. ResizeControlStore multiplies font
    /// sizes by the height ratio, so it depends on these values being current.
    /// </summary>
    float f_HeightRatio;
    float f_WidthRatio;

    public void ResizeForm(Form ObjForm, int DesignerHeight, int DesignerWidth) //Method to resize the panel based 
    {                                                                           //on screen resolution
        int height = DesignerHeight;
        int width = DesignerWidth;
        int screenHeight, screenWidth;
        Rectangle r = Screen.PrimaryScreen.Bounds;
        screenHeight = r.Height;

        screenWidth = Screen.PrimaryScreen.Bounds.Width;

        // A 1366x768 screen against a 1600x900 design gives about 0.853 for height and 0.854 for
        // width.
        f_HeightRatio = (float)screenHeight  / height;
        f_WidthRatio = (float)screenWidth / width;

        // The layout changes only when the screen is narrower than the design. An equal or wider
        // screen gets a fixed 1080x625 size.
        if (screenWidth.CompareTo(width) < 0)
        {
            if (!ObjForm.IsMdiChild)
            {
                // Top-level forms get a fixed size by screen-width band. For example, a 1366-wide
                // screen falls in the 1280-1439 band and gives 960x718, while a screen 1440 or
                // wider keeps its current size.
                if ((screenWidth.CompareTo(1280) >= 0) && (screenWidth.CompareTo(1440) < 0))
                {
                    ObjForm.Width = 960;
                    ObjForm.Height = 718;
                }
                else if ((screenWidth.CompareTo(1024) >= 0) && (screenWidth.CompareTo(1280) < 0))
                {
                    ObjForm.Width = 768;
                    ObjForm.Height = 526;
                }

                if ((screenWidth.CompareTo(1024) < 0))
                {
                    ObjForm.Width = 600;
                    ObjForm.Height = 400;
                }

            }
            else
            {
                // MDI children are scaled by both ratios. Fonts are then scaled separately by the
                // height ratio, recursing into containers.
                ObjForm.Scale(new SizeF(f_WidthRatio, f_HeightRatio));                 
                foreach (Control c in ObjForm.Controls)
                {
                    if (c.HasChildren)
                    {   
                        ResizeControlStore(c);
                    }
                    else
                    {
                        c.Font = new Font(c.Font.FontFamily, c.Font.Size * f_HeightRatio, c.Font.Style, c.Font.Unit,0);
                    }
                }
            }

        }
        else
        {
            ObjForm.Height = 625;
            ObjForm.Width = 1080;
        }
    }

   
    /// <summary>
    /// Works depth-first: each leaf's font is scaled before its container's own font. Calling this
    /// twice therefore scales every font twice.
    /// </summary>
    private void ResizeControlStore(Control objCtl)
    {
        if (objCtl.HasChildren)
        {
            foreach (Control c in objCtl.Controls)
            {
                if (c.HasChildren)
                {                   
                        ResizeControlStore(c);                  
                }
                else
                {
                    c.Font = new Font(c.Font.FontFamily, c.Font.Size * f_HeightRatio, c.Font.Style, c.Font.Unit,0);
                }
            }
            objCtl.Font = new Font(objCtl.Font.FontFamily, objCtl.Font.Size * f_HeightRatio, objCtl.Font.Style, objCtl.Font.Unit,0);

        }
        else
        {
            objCtl.Font = new Font(objCtl.Font.FontFamily, objCtl.Font.Size * f_HeightRatio, objCtl.Font.Style, objCtl.Font.Unit,0);
        }
    }
}
