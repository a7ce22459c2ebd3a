/*
 * Renders light output curves to a 1024 by 768 PNG. Form1_Load puts each dataForPlotting entry on
 * one ZedGraph pane as its own curve, with that entry's label, colour and symbol. It then draws
 * the pane into a bitmap of the same size and saves it under the given file name.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using ZedGraph;

namespace DraviRix.Measurements
{
    /// <summary>
    /// Plots light output curves, one value per sample, into a PNG file.
    /// </summary>
    public class LightOutputGraphPlotter
    {
        public struct dataForPlotting
        {
            public List<double> values;
            public string labelData;
            public Color colourData;
            public SymbolType symbolTypeData;
        }

        public void Form1_Load(string fileName, dataForPlotting[] data)
        {
            GraphPane pane = new GraphPane(new RectangleF(0, 0, 1024, 768), "Light output", "Sample", "Light output");
            foreach (dataForPlotting curve in data)
            {
                PointPairList points = new PointPairList();
                // The x value is the sample index, so values 0.5, 0.7 become the points (0, 0.5)
                // and (1, 0.7).
                for (int i = 0; i < curve.values.Count; i++)
                    points.Add(i, curve.values[i]);
                pane.AddCurve(curve.labelData, points, curve.colourData, curve.symbolTypeData);
            }
            using (Bitmap bitmap = new Bitmap(1024, 768))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                pane.AxisChange(graphics);
                pane.Draw(graphics);
                bitmap.Save(fileName, ImageFormat.Png);
            }
        }
    }
}
