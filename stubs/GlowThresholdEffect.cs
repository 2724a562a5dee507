// Stand-in for the Standard Assets image effect GlowThresholdEffect (not its code): a camera component that is switched on and off.
using UnityEngine;

public class GlowThresholdEffect : MonoBehaviour
{
}
