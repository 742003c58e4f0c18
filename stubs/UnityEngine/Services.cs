// Stand-in for the game engine's services (Physics, Resources, Debug): a layer collision matrix,
// prefabs read as blank placeholder files, and a log that prints.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Physics
    {
        private static readonly bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored[layer1, layer2];
    }

    public static class Resources
    {
        /// <summary>
        /// Prefabs are art: the blank placeholder file Resources/path.prefab beside the program stands
        /// for one. The loaded object is an asset outside the scene; null when there is no file.
        /// </summary>
        public static T Load<T>(string path) where T : class
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            return File.Exists(file) ? new GameObject(Path.GetFileName(path), false) as T : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}
