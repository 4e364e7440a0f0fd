/*
 * Urine1 picks a product of two colour channels by item id: 0 gives R×G, 1 gives G×B, and any
 * other id prints a message and returns 1.
 */
using System;
using System.Drawing.Imaging;
using ExcelDataReader;
using ClosedXML.Excel;


namespace GarroZa
{
    class Algo
    {
        public static double Urine1(byte itemId, double R, double G, double B)
        {
            switch (itemId)
            {
                case (0):
                    Console.WriteLine("Case 1");
                    return (R * G);
                case (1):
                    Console.WriteLine("Case 2");
                    return (G * B);

                default:
                    Console.WriteLine("本試紙無此項目");
                    return 1;
            }
        }
        
    }
}
