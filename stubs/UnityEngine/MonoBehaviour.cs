// Stands in for the Unity engine: scripts, their messages and coroutines, and the Inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public IEnumerator body;
            public int frame;
            public float until;
        }

        // Messages are called by name, private methods too, as Unity does.
        internal void Call(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Runs the routine at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            routines.Add(r);
            Advance(r);
        }

        public void StopAllCoroutines() => routines.Clear();

        void Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = Engine.frame;
            r.until = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        // null resumes on the next frame, WaitForSeconds after that much game time.
        internal void Resume()
        {
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && Engine.frame > r.frame && Time.time >= r.until)
                    Advance(r);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }
}
