// Namespaces that only the scripts' using lines name (TextMesh Pro, Highlight Plus and other
// plug-ins); nothing in them is called, so each holds a single empty marker.
namespace TMPro { public static class Marker { } }
namespace MyGame { public static class Marker { } }
namespace HighlightPlus { public static class Marker { } }
namespace Stores { public static class Marker { } }
namespace ExtraLives { public static class Marker { } }
namespace EasingCore { public static class Marker { } }
namespace RTLTMPro { public static class Marker { } }
