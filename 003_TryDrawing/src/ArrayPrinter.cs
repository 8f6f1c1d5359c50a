using System.Drawing;
using System.Windows.Forms;

namespace DrawArray
{
    /// <summary>
    /// Draws an array as a bar chart in a window of its own.
    /// </summary>
    public static class ArrayPrinter
    {
        /// <summary>
        /// Shows the first count values as bars from left to right, sharing the width equally,
        /// each standing on the bottom edge and value * scale pixels tall; returns when the user
        /// closes the window.
        /// </summary>
        public static void PrintArray(int width, int height, int[] array, int count, int scale)
        {
            Form form = new Form();
            form.ClientSize = new Size(width, height);
            form.Paint += (sender, e) =>
            {
                for (int i = 0; i < count; i++)
                {
                    int left = i * width / count;
                    int right = (i + 1) * width / count;
                    int barHeight = array[i] * scale;
                    // One pixel is left free on the right so that neighbouring bars stay apart.
                    e.Graphics.FillRectangle(Brushes.SteelBlue, left, height - barHeight, right - left - 1, barHeight);
                }
            };
            Application.Run(form);
        }
    }
}
