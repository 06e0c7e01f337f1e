// Namespaces that files of src/ import and use nothing from: the packages or tools that once
// filled them are not part of this build. A namespace with no type in it does not reach a
// referencing assembly, so each holds one internal marker.
namespace FORGE3D { internal static class NamespaceMarker { } }
namespace Holoville.HOTween.Plugins { internal static class NamespaceMarker { } }
namespace ParticleAnimation { internal static class NamespaceMarker { } }
namespace SYMENEX { internal static class NamespaceMarker { } }
namespace SolterexMethod { internal static class NamespaceMarker { } }
namespace WMDebug { internal static class NamespaceMarker { } }
