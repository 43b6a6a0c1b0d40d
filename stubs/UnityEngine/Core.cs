// Stand-in for Unity's small core types: Vector3, Quaternion, Random, Application (the save folder,
// set by the host part), SceneManager (a load takes effect at the end of the frame) and Header.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The max is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Application
    {
        public static string persistentDataPath = "save";
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
