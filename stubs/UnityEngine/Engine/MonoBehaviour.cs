// Stand-in for Unity: UnityEngine.MonoBehaviour — coroutines (also by method name), Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Messages.FindMethod(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!IsAlive || !gameObject.activeInHierarchy)
                return Coroutines.Start(this, null);
            return Coroutines.Start(this, (IEnumerator)m.Invoke(this, new object[0]));
        }

        public void StopAllCoroutines() => Coroutines.StopAll(this);

        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time);
    }
}
