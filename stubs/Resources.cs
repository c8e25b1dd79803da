// Stand-in for Unity's Resources: loads from the Resources folder beside the build. A TextAsset
// gets the file's text; a ScriptableObject is filled from the file's JSON.
using System;
using System.IO;
using LitJson;

namespace UnityEngine
{
    public class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.GetFiles(folder, Path.GetFileName(path) + ".*");
            if (files.Length == 0)
            {
                return null;
            }
            string text = File.ReadAllText(files[0]);
            Object asset;
            if (systemTypeInstance == typeof(TextAsset))
            {
                asset = new TextAsset { text = text };
            }
            else
            {
                asset = (Object)JsonMapper.ToObject(text, systemTypeInstance);
            }
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static void UnloadUnusedAssets()
        {
            Console.WriteLine("UnloadUnusedAssets");
        }
    }
}
