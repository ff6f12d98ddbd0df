// Stand-in for the FastReport report engine (not served here): units and the look of its controls.
namespace FastReport.Utils
{
    /// <summary>
    /// Screen units (pixels at 96 dpi) per centimetre and per millimetre.
    /// </summary>
    public static class Units
    {
        public const float Centimeters = 37.8f;
        public const float Millimeters = 3.78f;
    }

    public enum UIStyle
    {
        VisualStudio2005,
        Office2007Blue,
        Office2007Silver,
        Office2007Black
    }
}
