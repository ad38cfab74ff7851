// Stand-ins for two Unity namespaces that the scripts name.
namespace UnityEngine.Rendering { }
namespace UnityEngine.UIElements { }
