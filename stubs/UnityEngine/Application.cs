// Stand-in for Unity's Application, Debug, SystemInfo, WWW (real HTTP GET requests) and the
// Android Java bridge (the phone's Java side is not here: calls are logged and answer nothing).
// Own code written from the app's callers; only the members they use.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>The desktop player unless the player program says otherwise.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>The app's folder; on Android the app's package file. Set by the player program.</summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/');
        /// <summary>Set by the player program from its settings.</summary>
        public static string persistentDataPath { get; set; }
        public static string streamingAssetsPath { get; set; }

        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(name, op);
            return op;
        }

        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
    }

    /// <summary>An HTTP GET started at construction; error is null on success, else a message.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        long received, total = -1;
        byte[] data = new byte[0];
        string failure;

        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            Task.Run(Fetch);
        }

        async Task Fetch()
        {
            try
            {
                using HttpClient client = new HttpClient();
                using HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
                total = response.Content.Headers.ContentLength ?? -1;
                using Stream body = await response.Content.ReadAsStreamAsync(cancel.Token);
                MemoryStream all = new MemoryStream();
                byte[] buffer = new byte[16384];
                for (int n; (n = await body.ReadAsync(buffer, cancel.Token)) > 0; received += n) all.Write(buffer, 0, n);
                data = all.ToArray();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception ex)
            {
                failure = ex.Message;
            }
            done = true;
        }

        /// <summary>A disposed request never finishes.</summary>
        public bool isDone => done && !cancel.IsCancellationRequested;
        public override bool keepWaiting => !isDone;
        public string error => isDone ? failure : null;
        public byte[] bytes => data;
        public string text => Encoding.UTF8.GetString(data);
        public float progress => isDone ? 1 : total > 0 ? (float)Interlocked.Read(ref received) / total : 0;

        public void Dispose() => cancel.Cancel();

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Debug.Log("Java " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return default;
        }
    }
}
