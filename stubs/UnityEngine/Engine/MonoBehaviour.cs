// Stand-in for Unity: UnityEngine.MonoBehaviour — coroutines (also by method name), Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null, false);

        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(methodName, value, true);

        private Coroutine StartCoroutine(string methodName, object value, bool hasValue)
        {
            var m = Messages.FindMethod(GetType(), methodName, hasValue ? 1 : 0);
            if (m == null && !hasValue) m = Messages.FindMethod(GetType(), methodName, 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!IsAlive || !gameObject.activeInHierarchy)
                return Coroutines.Start(this, null);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : new object[0]);
            return Coroutines.Start(this, routine);
        }

        public void StopAllCoroutines() => Coroutines.StopAll(this);

        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time);
    }
}
