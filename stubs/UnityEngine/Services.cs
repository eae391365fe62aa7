// Stand-in for the Unity engine, not the engine: logging, input, time, the application, PlayerPrefs,
// JsonUtility, resources, textures and WWW, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.05 here. Unity gives the real time since the last frame, so anything scaled
        /// by it here moves the same amount on each call.
        /// </summary>
        public static float deltaTime => 0.05f;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
        /// <summary>
        /// This is the same as GetKey in this stub, so it stays true while the key is held. Unity's
        /// GetKeyDown is true only in the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.Keys.Contains(key);
    }

    public static class Application
    {
        /// <summary>The page address that the start was given; empty when none.</summary>
        public static string absoluteURL = string.Empty;
        static string Dir => AppDomain.CurrentDomain.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(Dir, "StreamingAssets");

        public static SystemLanguage systemLanguage
        {
            get
            {
                string english = CultureInfo.CurrentCulture.EnglishName.Split(' ')[0];
                return Enum.TryParse(english, out SystemLanguage lang) ? lang : SystemLanguage.Unknown;
            }
        }

        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        /// <summary>
        /// This only sets a flag. Unity's Quit ends the player itself.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
        internal static string ResourcesPath(string name) => Path.Combine(Dir, "Resources", name + ".txt");
    }

    /// <summary>Kept in one JSON file, chosen by PLAYERPREFS_FILE or else in the user's application data.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "pathways", "playerprefs.json");

        static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => GetString(key, string.Empty);
        public static string GetString(string key, string defaultValue) => Read().TryGetValue(key, out string v) ? v : defaultValue;

        /// <summary>
        /// Each call writes the file at once, and every getter rereads it. Unity keeps the values
        /// in memory and writes them on Save or on quitting.
        /// </summary>
        public static void SetString(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(prefs));
        }
    }

    /// <summary>Public and [SerializeField] fields of serialisable types; no properties, no engine objects.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);

        static bool Serialisable(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.IsGenericType
            ? t.GetGenericTypeDefinition() == typeof(List<>) && Serialisable(t.GetGenericArguments()[0])
            : t.IsSerializable && !typeof(Object).IsAssignableFrom(t));

        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t) => t
                .GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && Serialisable(f.FieldType))
                .Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.txt beside the program as a TextAsset; null where there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Application.ResourcesPath(path);
            return typeof(T) == typeof(TextAsset) && File.Exists(file) ? (T)(Object)new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Font : Object { }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Texture : Object
    {
        public virtual int width => 0;
        public virtual int height => 0;
    }

    /// <summary>An image held by System.Drawing.</summary>
    public class Texture2D : Texture
    {
        System.Drawing.Bitmap bitmap;
        public Texture2D(int width, int height) { bitmap = new System.Drawing.Bitmap(width, height); }
        public override int width => bitmap.Width;
        public override int height => bitmap.Height;

        /// <summary>Decodes PNG, JPEG or BMP data; false, and the texture unchanged, when it is none of them.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                using (var image = System.Drawing.Image.FromStream(new MemoryStream(data))) bitmap = new System.Drawing.Bitmap(image);
                return true;
            }
            catch (ArgumentException) { return false; }
        }

        public byte[] EncodeToPNG()
        {
            var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            return stream.ToArray();
        }
    }

    public class WWWForm
    {
        internal readonly NameValueCollection fields = new NameValueCollection();
        public void AddField(string fieldName, string value) => fields.Add(fieldName, value);
    }

    /// <summary>Makes its HTTP request when made, through the machine's proxy setting, so it is done at once.</summary>
    public class WWW
    {
        public string url { get; }
        public string text { get; } = string.Empty;
        public string error { get; }
        public bool isDone => true;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    text = form == null ? client.DownloadString(url) : Encoding.UTF8.GetString(client.UploadValues(url, form.fields));
            }
            catch (WebException e)
            {
                error = e.Message;
            }
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>
    /// An empty class here, with none of the members of Unity's request class.
    /// </summary>
    internal class UnityWebRequest { }
}
