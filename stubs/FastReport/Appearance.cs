// Stand-in for the FastReport report engine (not served here): borders, fills and text alignment.
using System;
using System.Drawing;

namespace FastReport
{
    [Flags]
    public enum BorderLines
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        All = 15
    }

    /// <summary>
    /// Only Solid and Double exist here; FastReport's LineStyle also has dash and dot styles.
    /// </summary>
    public enum LineStyle
    {
        Solid,
        Double
    }

    /// <summary>
    /// Justify, which FastReport's HorzAlign has, is missing here.
    /// </summary>
    public enum HorzAlign
    {
        Left,
        Center,
        Right
    }

    public enum VertAlign
    {
        Top,
        Center,
        Bottom
    }

    public class BorderLine
    {
        public LineStyle Style { get; set; } = LineStyle.Solid;

        public Color Color { get; set; } = Color.Black;
    }

    public class Border
    {
        public BorderLines Lines { get; set; } = BorderLines.None;

        public Color Color { get; set; } = Color.Black;

        /// <summary>
        /// Only the top line exists here; FastReport's Border also has LeftLine, RightLine and
        /// BottomLine.
        /// </summary>
        public BorderLine TopLine { get; } = new BorderLine();

        public Border Clone()
        {
            Border b = new Border();
            b.Lines = Lines;
            b.Color = Color;
            b.TopLine.Style = TopLine.Style;
            b.TopLine.Color = TopLine.Color;
            return b;
        }
    }

    public abstract class FillBase
    {
    }

    public class GlassFill : FillBase
    {
        public GlassFill(Color color, float blend, bool hatch)
        {
            Color = color;
            Blend = blend;
            Hatch = hatch;
        }

        public Color Color { get; set; }

        public float Blend { get; set; }

        public bool Hatch { get; set; }
    }
}
