// Stands in for the Nend ad plugin's banner component (NendUnityPlugin.AD.NendAd): src only holds a
// field of this type, so it is a plain component that shows nothing.
using UnityEngine;

namespace NendUnityPlugin.AD
{
    public class NendAd : MonoBehaviour
    {
    }
}
