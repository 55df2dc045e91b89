/*
 * Declares a graph-drawing class holding a fixed value range and nested, shared color index slots.
 */
using d3data;
using edat;
using SkiaSharp;
using Xamarin.Forms;

namespace NextChecker.D3
{
    public class NewGraphDraw
    {
        /// <summary>
        /// Range spans -20 to 100, 120 units.
        /// </summary>
        const int C_GRAPH_MAX = 100;
        const int C_GRAPH_MIN = -20;

        public NewGraphDraw()
        {

        }
        private class ColorIdx
        {
            public ColorIdx()
            {
            }
            /// <summary>
            /// -1 marks an unassigned index; static, so one value is shared process-wide.
            /// </summary>
            public static int OduTempColIdx = -1;
            public static int OduPressColIdx = -1;
        }
    }
}
