/*
 * Checks PrintArray by letting it open its window, copying the window's pixels once the message
 * loop goes idle, and closing the window so that PrintArray returns. Bar heights are then measured
 * column by column from the bottom edge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DrawArray;
using Xunit;

public class ArrayPrinterTests
{
    [Fact]
    public void DrawsEachValueAsABarStandingOnTheBottom()
    {
        Bitmap drawing = null;
        EventHandler readAndClose = null;
        readAndClose = (sender, e) =>
        {
            // Unsubscribed first, so the capture and Close run only once, on the first idle.
            Application.Idle -= readAndClose;
            Form form = Application.OpenForms[0];
            drawing = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
            form.DrawToBitmap(drawing, new Rectangle(Point.Empty, drawing.Size));
            form.Close();
        };
        Application.Idle += readAndClose;

        ArrayPrinter.PrintArray(400, 400, new[] { 150, 25, 100 }, 2, 2);

        Assert.Equal(new Size(400, 400), drawing.Size);
        // Two bars of 200 pixels each: 300 and 50 pixels tall; the third value is not drawn.
        Assert.Equal(300, BarHeight(drawing, 100));
        Assert.Equal(50, BarHeight(drawing, 300));
        Assert.Equal(BarHeight(drawing, 1), BarHeight(drawing, 198));
        Assert.Equal(BarHeight(drawing, 201), BarHeight(drawing, 398));
    }

    /// <summary>
    /// Counts how many pixels, going up from the bottom row of column x, keep the colour of that
    /// bottom pixel.
    /// </summary>
    static int BarHeight(Bitmap drawing, int x)
    {
        Color bar = drawing.GetPixel(x, drawing.Height - 1);
        int y = drawing.Height - 1;
        while (y >= 0 && drawing.GetPixel(x, y) == bar)
            y--;
        return drawing.Height - 1 - y;
    }
}
