// Stand-in: namespaces that the game's files import and use nothing from (SQLite4Unity3d hands on to
// sqlite-net-pcl through the global `using SQLite`; P31RestKit, StrangeIoC and UnityEngine.Analytics are not used).
namespace SQLite4Unity3d { internal static class Namespace { } }
namespace P31RestKit { internal static class Namespace { } }
namespace strange.extensions.mediation.impl { internal static class Namespace { } }
namespace UnityEngine.Analytics { internal static class Namespace { } }
