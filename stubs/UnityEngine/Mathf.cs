// Stand-in for the engine's UnityEngine.Mathf, Random and LayerMask.
using System;

namespace UnityEngine
{
    public struct Mathf
    {
        public const float PI = 3.14159274F;

        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int v) => Math.Abs(v);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0, 1);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
    }

    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);

        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
    }

    [Serializable]
    public struct LayerMask
    {
        private static readonly System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string> { "Default" };

        public int value;

        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            // An unknown name is added as a new layer and its index returned, where Unity returns
            // -1; so GetMask sets a bit for such a name, where Unity leaves it out.
            if (i < 0)
            {
                names.Add(layerName);
                i = names.Count - 1;
            }
            return i;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                mask |= 1 << NameToLayer(n);
            }
            return mask;
        }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}
