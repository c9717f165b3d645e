// Stand-in for TinyTeam.UI: src/Game/FoodLabPanel.cs imports the namespace and uses nothing in it; this type makes it exist.
namespace TinyTeam.UI
{
    internal static class NamespaceAnchor { }
}
