// Stand-in for Unity's UI and navigation modules (UnityEngine.UI, UnityEngine.AI): the state that
// the scripts set and read. The agent walks straight at its destination; there is no navigation mesh.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public bool autoBraking = true;
        const float speed = 3.5f;
        public Vector3 destination;
        public float remainingDistance => (destination - transform.position).magnitude;
        /// <summary>The path is a straight line, known as soon as the destination is set.</summary>
        public bool pathPending => false;

        void Update()
        {
            var step = speed * Time.deltaTime;
            transform.position = remainingDistance <= step
                ? destination
                : transform.position + (destination - transform.position) * (step / remainingDistance);
        }
    }
}
