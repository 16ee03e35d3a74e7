// Stand-ins for four image effects of an outside package, which render and are not rebuilt here.
// Each is only a behaviour that EffectController turns on or off.
using UnityEngine;

public class Generate2DReflection : MonoBehaviour {}

public class GlowEffectThreshold : MonoBehaviour {}

public class MotionBlurEdge : MonoBehaviour {}

public class ColorCorrectionEffect : MonoBehaviour {}
