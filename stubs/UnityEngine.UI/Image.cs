// Stand-in for Unity's UnityEngine.UI.Image (the engine is not rebuilt here): a UI picture that keeps
// its sprite and how much of it is filled.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }

        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        /// <summary>Nothing to do: there are no pixel sizes here.</summary>
        public void SetNativeSize()
        {
        }
    }
}
