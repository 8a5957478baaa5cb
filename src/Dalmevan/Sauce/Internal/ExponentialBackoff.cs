using System;
using System.Collections;
using UnityEngine;
using Dalmevan.Sauce;

namespace ExponentialBackoff
{
    public static class ExponentialBackoff
    {
        public static ExpBackoff CreateExpBackoff(Action action, string tag)
        {
            return new ExpBackoff(action, tag);
        }
    }

    /// <summary>
    /// Runs an action after a delay of 1 s, then 2, 4, ... up to 64 s on each later Start, until
    /// Reset. A Start while a run is waiting is ignored.
    /// </summary>
    public class ExpBackoff
    {
        private const float InitialDelay = 1f;
        private const float MaxDelay = 64f;

        private readonly Action _action;
        private readonly string _tag;
        private float _delay = InitialDelay;
        private bool _waiting;

        public ExpBackoff(Action action, string tag)
        {
            _action = action;
            _tag = tag;
        }

        public void Start()
        {
            if (_waiting)
            {
                return;
            }
            _waiting = true;
            DalmevanLog.Log(_tag, "Retrying in " + _delay + " s");
            DalmevanSauceBehaviour.InvokeCoroutine(Run(_delay));
            _delay = Mathf.Min(_delay * 2, MaxDelay);
        }

        public void Reset()
        {
            _delay = InitialDelay;
        }

        private IEnumerator Run(float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            _waiting = false;
            _action();
        }
    }
}
