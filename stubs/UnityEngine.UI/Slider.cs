// Stand-in for Unity's UnityEngine.UI.Slider (the engine is not rebuilt here): a value kept between
// 0 and maxValue.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float max = 1f;
        private float current;

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, 0f, max); }
        }
    }
}
