// Namespaces the program names in using lines only; an assembly holds a namespace only through a type in it.
namespace Elderix.Suite.GuiLib.Styling { internal class NamespaceMarker { } }
namespace Elderix.Suite.GuiLib.DevX { internal class NamespaceMarker { } }
namespace Elderix.Suite.CrossDevice { internal class NamespaceMarker { } }
namespace GuiLib { internal class NamespaceMarker { } }
