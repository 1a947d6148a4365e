// Stand-in for the standard image effects the cameras carry: TiltShift in its namespace and
// DepthOfFieldScatter in the global one, as their callers name them. Nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class TiltShift : MonoBehaviour { }
}

public class DepthOfFieldScatter : MonoBehaviour { }
