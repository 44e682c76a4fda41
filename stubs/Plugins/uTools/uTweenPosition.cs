// Stands in for uTools' uTweenPosition: moves its object's local position from `from` to `to`.
using UnityEngine;

namespace uTools
{
    public class uTweenPosition : uTweener
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor)
        {
            transform.localPosition = Vector3.Lerp(from, to, factor);
        }
    }
}
