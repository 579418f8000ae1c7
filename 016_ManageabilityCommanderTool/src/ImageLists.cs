using System;
using System.Drawing;
using System.Windows.Forms;

namespace ManageabilityCommanderTool
{
    /// <summary>
    /// The images of the tree and of the status lists, drawn in code (their art is missing):
    /// 0 folder, 1 switchbox, 4/5 network, 6 filter, 7 policy, 8 active policy, 9 watchdog,
    /// 10 asset, 11 audit log, 12 storage, 13 enterprise, 14 application, 3 block,
    /// 15-22 computer (disconnected, connected, connecting, connecting with warnings; +4 mobile),
    /// 23-26 switchbox states, 27 MPS. Circles: green, yellow, red, gray block.
    /// </summary>
    static class ImageLists
    {
        public static void FillTree(ImageList list)
        {
            Color[] state = { Color.Gray, Color.LimeGreen, Color.Gold, Color.OrangeRed };
            for (int i = 0; i < 28; i++)
            {
                Bitmap b = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(b))
                {
                    if (i >= 15 && i <= 22)
                    {
                        g.FillRectangle(Brushes.SteelBlue, 1, 2, 14, 9);
                        g.FillRectangle(Brushes.DimGray, 5, 12, 6, 3);
                        g.FillEllipse(new SolidBrush(state[(i - 15) % 4]), 9, 8, 7, 7);
                    }
                    else if (i >= 23 && i <= 26 || i == 1)
                    {
                        g.FillRectangle(Brushes.DarkSlateGray, 1, 4, 14, 8);
                        g.FillEllipse(new SolidBrush(state[i == 1 ? 0 : i - 23]), 9, 8, 7, 7);
                    }
                    else
                    {
                        Color c = (i == 0) ? Color.Goldenrod : Color.FromArgb((i * 53) % 200, (i * 97) % 200, (i * 29) % 200 + 55);
                        g.FillRectangle(new SolidBrush(c), 2, 3, 12, 10);
                    }
                }
                list.Images.Add(b);
            }
        }

        public static void FillCircles(ImageList list)
        {
            foreach (Color c in new Color[] { Color.LimeGreen, Color.Gold, Color.Red })
            {
                Bitmap b = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(b)) g.FillEllipse(new SolidBrush(c), 2, 2, 12, 12);
                list.Images.Add(b);
            }
            Bitmap block = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(block)) g.FillRectangle(Brushes.Gray, 3, 3, 10, 10);
            list.Images.Add(block);
        }
    }
}
