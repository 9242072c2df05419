using System;
using System.Drawing;
using System.IO;

namespace ImagingExamples
{
    /// <summary>
    /// Makes the examples' images, and reads a bitmap as intensity data laid out as the imaging
    /// libraries take it: rows, columns, then the grey pixels row by row.
    /// </summary>
    static class Images
    {
        public static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ImagingExamples")).FullName;

        // A smooth grey scene; scale stretches it.
        public static int Scene(double x, double y, double scale)
        {
            x /= scale;
            y /= scale;
            return (int)(128 + 35 * Math.Sin(0.05 * x + 0.03 * y) + 35 * Math.Sin(0.021 * x - 0.07 * y + 1)
                + 25 * Math.Sin(0.11 * x + 0.013 * y + 2) + 20 * Math.Cos(0.037 * x + 0.09 * y));
        }

        // Saves a width x height view whose pixels are means of block x block scene pixels from (x0, y0).
        public static string Save(string name, int width, int height, int x0, int y0, int block, double scale)
        {
            string path = Path.Combine(Folder, name);
            using (var bitmap = new Bitmap(width, height))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int sum = 0;
                        for (int j = 0; j < block * block; j++)
                            sum += Scene(x0 + x * block + j % block, y0 + y * block + j / block, scale);
                        int grey = sum / (block * block);
                        bitmap.SetPixel(x, y, Color.FromArgb(grey, grey, grey));
                    }
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            return path;
        }

        public static int[] IntensityData(string path)
        {
            using (var bitmap = new Bitmap(path))
            {
                var data = new int[2 + bitmap.Width * bitmap.Height];
                data[0] = bitmap.Height;
                data[1] = bitmap.Width;
                for (int y = 0; y < bitmap.Height; y++)
                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        data[2 + y * bitmap.Width + x] = (int)(c.R * 0.3 + c.G * 0.59 + c.B * 0.11);
                    }
                return data;
            }
        }
    }
}
