/*
 * Groups string constants for device requirements used by the iOS Xcode tooling. Each class pairs
 * a key name with the string values allowed for that key.
 */
namespace UnityEditor.iOS.Xcode
{
    class DeviceTypeRequirement
    {
        /// <summary>
        /// Unlike the other classes, the Any value here is a non-empty string.
        /// </summary>
        public static readonly string Key = "idiom";

        public static readonly string Any = "universal";
        public static readonly string iPhone = "iphone";
        public static readonly string iPad = "ipad";
        public static readonly string Mac = "mac";
        public static readonly string iWatch = "watch";
    }

    class MemoryRequirement
    {
        public static readonly string Key = "memory";

        public static readonly string Any = string.Empty;
        public static readonly string Mem1GB = "1GB";
        public static readonly string Mem2GB = "2GB";
    }

    class GraphicsRequirement
    {
        public static readonly string Key = "graphics-feature-set";

        public static readonly string Any = string.Empty;
        public static readonly string Metal1v2 = "metal1v2";
        public static readonly string Metal2v2 = "metal2v2";
    }

    class SizeClassRequirement
    {
        /// <summary>
        /// Height and width use separate keys but share one set of values.
        /// </summary>
        public static readonly string HeightKey = "height-class";
        public static readonly string WidthKey = "width-class";

        public static readonly string Any = string.Empty;
        public static readonly string Compact = "compact";
        public static readonly string Regular = "regular";
    }

    class ScaleRequirement
    {
        public static readonly string Key = "scale";

        public static readonly string Any = string.Empty;
        public static readonly string X1 = "1x";
        public static readonly string X2 = "2x";
        public static readonly string X3 = "3x";
    }
}
