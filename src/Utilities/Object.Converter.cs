using System.Windows.Media;

namespace Coran_seul.Utilities
{
    public static partial class Object
    {
        // Conversion des couleurs "#AARRGGBB" en Brush
        public static BrushConverter Converter { get; } = new BrushConverter();
    }
}
