// Stand-in for the UniWebView plug-in (a browser view): Load reads file:///android_asset/X from
// StreamingAssets or fetches an http page, then raises OnLoadComplete; Show and Hide set whether
// it is on screen. The player program delivers the page's uniwebview:// messages with
// ReceiveMessage and the device back button with PressBack. Pages' scripts are not run:
// EvaluatingJavaScript prints the script.
// Own code written from the app's callers; only the members they use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum UniWebViewOrientation { Portrait, LandScape }

public struct UniWebViewEdgeInsets
{
    public int top, left, bottom, right;
    public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
    {
        this.top = top; this.left = left; this.bottom = bottom; this.right = right;
    }
}

/// <summary>A message from the page: uniwebview://path?key=value&amp;... with decoded values.</summary>
public struct UniWebViewMessage
{
    public string rawMessage, path;
    public Dictionary<string, string> args;

    public UniWebViewMessage(string raw)
    {
        rawMessage = raw;
        string[] parts = raw.Substring(raw.IndexOf("://", StringComparison.Ordinal) + 3).Split('?', 2);
        path = parts[0];
        args = new Dictionary<string, string>();
        foreach (string pair in parts.Length > 1 ? parts[1].Split('&') : new string[0])
        {
            string[] kv = pair.Split('=', 2);
            args[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
        }
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

    public string url;
    public bool backButtonEnable;
    /// <summary>Whether the view is on screen, and the page it holds.</summary>
    public bool shown;
    public string page;

    public void SetShowSpinnerWhenLoading(bool show) { }

    public void Load() => StartCoroutine(Loading(url));

    IEnumerator Loading(string address)
    {
        const string bundled = "file:///android_asset/";
        yield return null;
        if (address.StartsWith(bundled))
        {
            string file = Path.Combine(Application.streamingAssetsPath, address.Substring(bundled.Length));
            page = File.Exists(file) ? File.ReadAllText(file) : null;
            OnLoadComplete?.Invoke(this, page != null, page != null ? null : "not found: " + file);
            yield break;
        }
        WWW www = new WWW(address);
        yield return www;
        page = www.error == null ? www.text : null;
        OnLoadComplete?.Invoke(this, www.error == null, www.error);
    }

    public void Show() => shown = true;
    public void Hide() => shown = false;

    public void EvaluatingJavaScript(string javaScript)
    {
        Debug.Log("web view runs: " + javaScript);
        OnEvalJavaScriptFinished?.Invoke(this, "");
    }

    public void ReceiveMessage(string raw) => OnReceivedMessage?.Invoke(this, new UniWebViewMessage(raw));

    public void PressBack()
    {
        if (backButtonEnable) OnWebViewShouldClose?.Invoke(this);
    }
}
