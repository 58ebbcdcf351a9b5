/*
 * Opens in-app web pages chosen by a Main_menu component on the same GameObject and handles what
 * those pages send back. Each OnGUI pass checks Main_menu's page flags in a fixed order. The first
 * one set while show_html is false gets or adds a UniWebView, loads that page's URL and sets
 * show_html. OnLoadComplete clears the loading spinner and shows the view. A close message or
 * close request clears every flag and removes the view, while a "submit" message mails the form
 * fields and reports the result to the page's JavaScript. ResizeGUI is a separate static helper
 * for scaling GUI rectangles.
 */
using UnityEngine;
using System.Collections;

public class Html_test : MonoBehaviour
{
    public GameObject maincamera;

    int screen_width = Screen.width;
    int screen_height = Screen.height;

    /// <summary>
    /// The current web view. Null means no page is open, which sendContactInfo checks before
    /// calling back into the page.
    /// </summary>
    private UniWebView _webView;
    /// <summary>
    /// The last load failure message, reset to null each time a page is loaded.
    /// </summary>
    private string _errorMessage;
    public Rect newrect;
    /// <summary>
    /// Set once a page starts loading. OnGUI can run several times per frame, and while this is
    /// true no branch runs, so the page is not reloaded on every GUI event.
    /// </summary>
    public bool show_html = false;
    public bool done_html = false;
    PersistentScript1 ps1;

    /// <summary>
    /// The last values taken from a submitted form's message arguments.
    /// </summary>
    public string name;
    public string email;
    public string msg;
    public string to;

    void OnGUI()
    {
        // Branch order decides which page opens if several flags are set at once:
        // contactus_is_open, is_registration, mahsol_proj, parket, is_kaghaz, is_about_us,
        // is_inventory, is_agency, then is_repreresen.
        if (GetComponent<Main_menu>().contactus_is_open && !show_html)
        {
            _webView = GetComponent<UniWebView>();

                // An existing component is reused as is, and handlers are attached only when the
                // component is added here. This way each handler is hooked once per component.
                if (_webView == null)
                {
                    _webView = gameObject.AddComponent<UniWebView>();

                    // Attach event handlers.
                    _webView.OnReceivedMessage += OnReceivedMessage;
                    _webView.OnLoadComplete += OnLoadComplete;
                    _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                    _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                    _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
                }

                // Optional configurations
                _webView.SetShowSpinnerWhenLoading(false);
                _webView.backButtonEnable = true;

            // The contact page comes from the app's bundled Android assets rather than over the
            // network.
            _webView.url = "file:///android_asset/index.html";

            // Load and show after that.
            _webView.Load();
                // Clears any failure left from an earlier load; the new result arrives later
                // through OnLoadComplete.
                _errorMessage = null;

            show_html =true ;
        }
        //registration form
        else if (GetComponent<Main_menu>().is_registration && !show_html)
        {
            _webView = GetComponent<UniWebView>();

            if (_webView == null)
            {
                _webView = gameObject.AddComponent<UniWebView>();

                // Attach event handlers.
                _webView.OnReceivedMessage += OnReceivedMessage;
                _webView.OnLoadComplete += OnLoadComplete;
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            }

            // Optional configurations
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.backButtonEnable = true;

            // Same setup as the contact branch; only the URL differs, and this page is fetched
            // over HTTP.
            _webView.url = "http://catalog-shop.example/registration-mobile.html";

            // Load and show after that.
            _webView.Load();
            _errorMessage = null;

            show_html = true;
        }
        //project form
        else if (GetComponent<Main_menu>().mahsol_proj && !show_html)
        {
            _webView = GetComponent<UniWebView>();

            if (_webView == null)
            {
                _webView = gameObject.AddComponent<UniWebView>();

                // Attach event handlers.
                _webView.OnReceivedMessage += OnReceivedMessage;
                _webView.OnLoadComplete += OnLoadComplete;
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            }

            // Optional configurations
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.backButtonEnable = true;

            _webView.url = "http://catalog-shop.example/products-project.html";

            // Load and show after that.
            _webView.Load();
            _errorMessage = null;

            show_html = true;
        }
        //parket form
        else if (GetComponent<Main_menu>().parket && !show_html)
        {
            _webView = GetComponent<UniWebView>();
            
            if (_webView == null)
            {
                _webView = gameObject.AddComponent<UniWebView>();

                // Attach event handlers.
                _webView.OnReceivedMessage += OnReceivedMessage;
                _webView.OnLoadComplete += OnLoadComplete;
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            }

            // Optional configurations
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.backButtonEnable = true;

            _webView.url = "http://catalog-shop.example/products-parket";
            // Load and show after that.
            _webView.Load();
            _errorMessage = null;

            show_html = true;
        }
        //kaghaz form
        else if (GetComponent<Main_menu>().is_kaghaz && !show_html)
        {
            _webView = GetComponent<UniWebView>();

            if (_webView == null)
            {
                _webView = gameObject.AddComponent<UniWebView>();

                // Attach event handlers.
                _webView.OnReceivedMessage += OnReceivedMessage;
                _webView.OnLoadComplete += OnLoadComplete;
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            }
            

            // Optional configurations
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.backButtonEnable = true;

            _webView.url = "http://catalog-shop.example/products-wallpaper";


            // Load and show after that.
            _webView.Load();
            _errorMessage = null;

            show_html = true;
        }
        //about us form
        else if (GetComponent<Main_menu>().is_about_us && !show_html)
        {
            _webView = GetComponent<UniWebView>();

            if (_webView == null)
            {
                _webView = gameObject.AddComponent<UniWebView>();

                // Attach event handlers.
                _webView.OnReceivedMessage += OnReceivedMessage;
                _webView.OnLoadComplete += OnLoadComplete;
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            }

            // Optional configurations
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.backButtonEnable = true;
            // A bundled asset, like the contact page.
            _webView.url = "file:///android_asset/about.html";

            // Load and show after that.
            _webView.Load();
                _errorMessage = null;

            show_html = true;
        }
        //inventory form
        else if (GetComponent<Main_menu>().is_inventory && !show_html)
        {
            _webView = GetComponent<UniWebView>();

            if (_webView == null)
            {
                _webView = gameObject.AddComponent<UniWebView>();

                // Attach event handlers.
                _webView.OnReceivedMessage += OnReceivedMessage;
                _webView.OnLoadComplete += OnLoadComplete;
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            }

            // Optional configurations
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.backButtonEnable = true;

            _webView.url = "http://catalog-shop.example/inventoryinquiry-mobile.html";

            // Load and show after that.
            _webView.Load();
            _errorMessage = null;

            show_html = true;
        }
        //representative form
        else if (GetComponent<Main_menu>().is_agency && !show_html)
        {
            _webView = GetComponent<UniWebView>();

            if (_webView == null)
            {
                _webView = gameObject.AddComponent<UniWebView>();

                // Attach event handlers.
                _webView.OnReceivedMessage += OnReceivedMessage;
                _webView.OnLoadComplete += OnLoadComplete;
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            }

            // Optional configurations
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.backButtonEnable = true;

            _webView.url = "http://catalog-shop.example/submit_request-mobile.html";

            // Load and show after that.
            _webView.Load();
            _errorMessage = null;

            show_html = true;
        }
        //products form
        else if (GetComponent<Main_menu>().is_repreresen && !show_html)
        {
            _webView = GetComponent<UniWebView>();

            if (_webView == null)
            {
                _webView = gameObject.AddComponent<UniWebView>();

                // Attach event handlers.
                _webView.OnReceivedMessage += OnReceivedMessage;
                _webView.OnLoadComplete += OnLoadComplete;
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            }

            // Optional configurations
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.backButtonEnable = true;

            _webView.url = "http://catalog-shop.example/products-mobile.html";

            // Load and show after that.
            _webView.Load();
            _errorMessage = null;

            show_html = true;
        }
    }
    #region UniWebView events listeners

    /// <summary>
    /// Runs when loading ends either way. The spinner flag is cleared in both cases, but the view
    /// is shown only on success, so a failed page stays hidden and only its message is kept.
    /// </summary>
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        GetComponent<Main_menu>().spinner_loading = false;
        if (success)
        {
            webView.Show();
        }
        else
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
            _errorMessage = errorMessage;
        }
    }
    
    /// <summary>
    /// message.path selects the action. Only "close" and "submit" are handled; any other path is
    /// ignored.
    /// </summary>
    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        // Clears every Main_menu page flag and the spinner, so no OnGUI branch sees a request
        // still pending.
        if (string.Equals(message.path, "close"))
        {
            GetComponent<Main_menu>().contactus_is_open = false;
            GetComponent<Main_menu>().is_agency = false;
            GetComponent<Main_menu>().is_inventory = false;
            GetComponent<Main_menu>().is_registration = false;
            GetComponent<Main_menu>().is_repreresen = false;
            GetComponent<Main_menu>().is_about_us = false;
            GetComponent<Main_menu>().is_kaghaz = false;
            GetComponent<Main_menu>().mahsol_proj = false;
            GetComponent<Main_menu>().parket = false;
            GetComponent<Main_menu>().spinner_loading = false;

            webView.Hide();
            // Destroy only marks the component for removal at the end of the frame, so the
            // unsubscribing lines below still reach a live object.
            Destroy(webView);


            webView.OnReceivedMessage -= OnReceivedMessage;
            webView.OnLoadComplete -= OnLoadComplete;
            // Mark webView as null to avoid it being used again.
            _webView = null;
        }

        
        // Reads the name, email and message arguments. Each is URL-escaped before being joined
        // into a GET query with the device's unique identifier, and the server domain comes from
        // the PersistentScript1 found in the scene.
        if (string.Equals(message.path, "submit"))
        {

            name = message.args["name"];
            email = message.args["email"];
            msg = message.args["message"];


            string sendUrl = "http://" + FindObjectOfType<PersistentScript1>().domain + "/mail.php?name=" + WWW.EscapeURL(name) + "&email=" + WWW.EscapeURL(email) + "&text=" + WWW.EscapeURL(msg) + "&udid=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier);
            // Sending runs as a coroutine so the GUI keeps running while the request is in flight.
            StartCoroutine(sendContactInfo(sendUrl));
        }
    }
    /// <summary>
    /// Reports the request outcome to the page through one of three JavaScript calls: success,
    /// failure, or no connection when WWW reports an error.
    /// </summary>
    IEnumerator sendContactInfo(string url_b)
    {
       
        WWW wwwSendContactInfo = new WWW(url_b);
        // yield return on a WWW resumes the coroutine once the download completes or fails.
        yield return wwwSendContactInfo;
        // The page may have been closed while the message was on its way.
        if (_webView == null) yield break;

        if (wwwSendContactInfo.error == null)
        {
            print("-------------" + wwwSendContactInfo.text+"//url : "+wwwSendContactInfo.url);

            // The comparison is exact, so a body with surrounding whitespace or other casing such
            // as "Ok" counts as a failure.
            if (wwwSendContactInfo.text == "OK" || wwwSendContactInfo.text == "ok")
            {
                
                string jsMethodToCall = "sendok_contactus(1)";
                _webView.EvaluatingJavaScript(jsMethodToCall);
                
            }
            else
            {
                string jsMethodToCall = "sendfaild_contactus(1)";
                _webView.EvaluatingJavaScript(jsMethodToCall);
            }
        }
        else
        {
            print("--------------- errore sending error: " + wwwSendContactInfo.error);
            string jsMethodToCall = "nointernet_contactus(1)";
            _webView.EvaluatingJavaScript(jsMethodToCall);
        }

    }
    /// <summary>
    /// Only logs what the page's JavaScript returned; nothing else uses the result.
    /// </summary>
    void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        Debug.Log("js result: " + result);
    }

    /// <summary>
    /// Handles a close request from a view, such as the back button enabled above. Only the view
    /// this script owns is torn down and gets true; any other view gets false and stays open.
    /// </summary>
    bool OnWebViewShouldClose(UniWebView webView)
    {
        if (webView == _webView)
        {
            GetComponent<Main_menu>().contactus_is_open = false;
            GetComponent<Main_menu>().is_agency = false;
            GetComponent<Main_menu>().is_inventory = false;
            GetComponent<Main_menu>().is_registration = false;
            GetComponent<Main_menu>().is_repreresen = false;
            GetComponent<Main_menu>().is_about_us = false;
            GetComponent<Main_menu>().is_kaghaz = false;
            GetComponent<Main_menu>().mahsol_proj = false;
            GetComponent<Main_menu>().parket = false;
            GetComponent<Main_menu>().spinner_loading = false;

            webView.Hide();
            Destroy(webView);
            webView.OnReceivedMessage -= OnReceivedMessage;
            webView.OnLoadComplete -= OnLoadComplete;
            // Mark webView as null to avoid it being used again.
            _webView = null;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns zero insets on every side for any orientation, so the view keeps no margin from the
    /// screen edges.
    /// </summary>
    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        return new UniWebViewEdgeInsets(0, 0, 0, 0);
    }


    #endregion

    /// <summary>
    /// Scales a rectangle laid out for a reference screen and anchors it to an edge, a corner or
    /// the center, as chosen by _type. Letter order does not matter, except that "cc" has one
    /// spelling. An unknown type returns an empty rectangle at the origin.
    /// </summary>
    public static Rect ResizeGUI(Rect _rect, string _type)
    {
        float FinalX = 0;
        float FinalY = 0;
        float FinalWidht = 0;
        float FinalHeight = 0;
        Rect ResultRect = new Rect(0, 0, 0, 0);
        // Portrait and square screens scale by Screen.width / 2560, landscape ones by
        // Screen.height / 1600. For example, a 1080 x 1920 screen turns a width of 256 into 1080 *
        // 256 / 2560 = 108, and a 1920 x 1080 screen turns an x of 160 into 1080 * 160 / 1600 =
        // 108.
        if (Screen.width <= Screen.height)
        {
            FinalWidht = (Screen.width * _rect.width) / 2560;
            FinalHeight = (Screen.width * _rect.height) / 2560;
            FinalX = (Screen.width * _rect.x) / 2560;
            FinalY = (Screen.width * _rect.y) / 2560;
        }
        else
        {
            FinalWidht = (Screen.height * _rect.width) / 1600;
            FinalHeight = (Screen.height * _rect.height) / 1600;
            FinalX = (Screen.height * _rect.x) / 1600;
            FinalY = (Screen.height * _rect.y) / 1600;
        }
        // Edge anchors measure the offset inward from that edge. For "rb" on a 1920 x 1080 screen
        // with scaled x = 108 and width = 108, the left side lands at 1920 - 108 - 108 = 1704.
        if (_type == "lt" || _type == "tl")
        {
            return new Rect(0 + FinalX, 0 + FinalY, FinalWidht, FinalHeight);
        }
        else if (_type == "lb" || _type == "bl")
        {
            return new Rect(0 + FinalX, Screen.height - FinalY - FinalHeight, FinalWidht, FinalHeight);
        }
        else if (_type == "rt" || _type == "tr")
        {
            return new Rect(Screen.width - FinalX - FinalWidht, 0 + FinalY, FinalWidht, FinalHeight);
        }
        else if (_type == "rb" || _type == "br")
        {
            return new Rect(Screen.width - FinalX - FinalWidht, Screen.height - FinalY - FinalHeight, FinalWidht, FinalHeight);
        }
        else if (_type == "cb" || _type == "bc")
        {
            // Centered axes subtract only half the scaled offset. Screen.width / 2 is integer
            // division, so an odd width such as 1081 gives 540.
            return new Rect(Screen.width / 2 - FinalX / 2 - FinalWidht / 2, Screen.height - FinalY - FinalHeight, FinalWidht, FinalHeight);
        }
        else if (_type == "cc")
        {
            return new Rect(Screen.width / 2 - FinalX / 2 - FinalWidht / 2, Screen.height / 2 - FinalY / 2 - FinalHeight / 2, FinalWidht, FinalHeight);
        }
        else if (_type == "ct" || _type == "tc")
        {
            return new Rect(Screen.width / 2 - FinalX / 2 - FinalWidht / 2, 0 + FinalY, FinalWidht, FinalHeight);
        }
        else if (_type == "lc" || _type == "cl")
        {
            return new Rect(0 + FinalX, Screen.height / 2 - FinalY / 2 - FinalHeight / 2, FinalWidht, FinalHeight);
        }
        else if (_type == "rc" || _type == "cr")
        {
            return new Rect(Screen.width - FinalX - FinalWidht, Screen.height / 2 - FinalY / 2 - FinalHeight / 2, FinalWidht, FinalHeight);
        }
        else if (_type == "free")
        {
            // "free" skips anchoring and returns the scaled rectangle as is.
            return new Rect(FinalX, FinalY, FinalWidht, FinalHeight);
        }
        return ResultRect;
    }

}
