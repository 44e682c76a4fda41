// Stand-in for Unity's UnityEngine.Animator and AnimatorStateInfo. Animations have no content here,
// so every state counts as finished at once: normalizedTime 1, length 0.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        int stateHash;

        public float speed { get; set; } = 1f;
        public float playbackTime { get; set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            stateHash = stateNameHash;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { shortNameHash = stateHash, normalizedTime = 1f, length = 0f };
        }

        // A fixed hash of the name (FNV-1a), the same in every run.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name ?? "") { h = (h ^ c) * 16777619; }
            return (int)h;
        }
    }
}
