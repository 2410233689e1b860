// Stand-ins for the hand-tracking camera toolkit's actions (a device's), which rowMove switches on and off.
using UnityEngine;

public class EnableBehaviorAction : MonoBehaviour {
}

public class DisableBehaviorAction : MonoBehaviour {
}
