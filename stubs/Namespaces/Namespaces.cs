// Stand-ins for namespaces of outside libraries that some game files import but use nothing from:
// empty declarations, so the imports resolve. No types.

namespace DG.Tweening { }              // DOTween
namespace TMPro { }                    // TextMesh Pro
namespace UniversalIK { }              // an IK asset (DemoID.cs)
namespace UnityStandardAssets.ImageEffects { }
namespace UnityStandardAssets._2D { }
