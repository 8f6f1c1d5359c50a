/*
 * Passes an ascending and then a descending array of six values to ArrayPrinter.PrintArray, with
 * the other arguments the same.
 */
using DrawArray;

namespace TryDrawing
{
    class Program
    {
        static void Main(string[] args)
        {
            int[] Sorted_original = { 25,50,75,100,125,150 };
            // Holds Sorted_original's values in reverse, so the two calls differ only in element
            // order.
            int[] RSorted_original = { 150,125,100,75,50,25 };

            ArrayPrinter.PrintArray(400, 400, Sorted_original, Sorted_original.Length, 2);
            ArrayPrinter.PrintArray(400, 400, RSorted_original, RSorted_original.Length, 2);


        }
    }
}
