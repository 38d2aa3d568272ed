// Stand-in for UnityEngine.Random: random numbers from one System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // 0..1, both ends included.
        public static float value
        {
            get { return rng.Next(0x1000001) / (float)0x1000000; }
        }

        // min included, max excluded.
        public static int Range(int min, int max)
        {
            return rng.Next(min, max);
        }

        // min and max included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
