// Stand-in for Unity's animator, 2D physics and audio: only what the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Component
    {
        // A state's clip: its length and its events, each a time and the method it sends.
        public class Clip
        {
            public float length = 1;
            public KeyValuePair<float, string>[] events = new KeyValuePair<float, string>[0];
        }

        public Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public string state;
        float time;
        int plays;

        internal override Component Copy()
        {
            var a = (Animator)base.Copy();
            a.floats = new Dictionary<string, float>(floats);
            return a;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Clip c;
            state = stateName;
            time = clips.TryGetValue(stateName, out c) ? normalizedTime * c.length : 0;
            plays++;
        }

        public void SetFloat(string name, float value) { floats[name] = value; }

        // The events the clip passes in this step go to the object's behaviours; a Play from one of them ends the step.
        internal void Advance(float dt)
        {
            Clip c;
            float from = time;
            time += dt;
            int p = plays;
            if (state == null || !clips.TryGetValue(state, out c)) return;
            foreach (var e in c.events)
            {
                if (from < e.Key && e.Key <= time && gameObject.inScene) gameObject.SendMessage(e.Value);
                if (plays != p) return;
            }
        }
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        // Hits the boxes of active objects on the mask's layers along the ray, nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 d = direction.normalized;
            foreach (var g in Engine.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0))
            {
                // Objects without a BoxCollider2D are passed over, so no other collider shape is
                // ever hit; Unity's ray tests every kind of Collider2D.
                var box = g.GetComponent<BoxCollider2D>();
                if (box == null) continue;
                Vector2 c = g.transform.position;
                float near = 0, far = distance;
                float[] o = { origin.x, origin.y }, dir = { d.x, d.y }, mid = { c.x, c.y }, half = { box.size.x / 2, box.size.y / 2 };
                for (int i = 0; i < 2; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-6f)
                    {
                        if (Math.Abs(o[i] - mid[i]) > half[i]) far = -1;
                        continue;
                    }
                    float t1 = (mid[i] - half[i] - o[i]) / dir[i], t2 = (mid[i] + half[i] - o[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far) hits.Add(new RaycastHit2D { collider = box, distance = near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public class AudioClip : Object
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// Here Play only sets isPlaying and writes the clip's name to the console; no sound plays,
        /// as it would in Unity.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound " + clip.name);
        }

        public void Stop() { isPlaying = false; }
    }
}
