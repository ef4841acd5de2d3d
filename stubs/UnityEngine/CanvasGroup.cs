// Stand-in for Unity's UnityEngine.CanvasGroup (the engine is not rebuilt here): alpha and the
// switches for taps of a group of UI objects, kept as set.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        private float groupAlpha = 1f;

        public float alpha
        {
            get { return groupAlpha; }
            set { groupAlpha = Mathf.Clamp01(value); }
        }

        public bool blocksRaycasts { get; set; } = true;

        public bool interactable { get; set; } = true;
    }
}
