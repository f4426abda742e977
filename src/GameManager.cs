/*
 * Runs a cricket quiz: a player picks a level from one of three tabs (image, international,
 * domestic), answers ten four-option questions against a 20-second timer, and earns coins and
 * unlocks the next level. Progress and coins live in PlayerPrefs under the three
 * TOTAL_*_LEVEL_ACTIVE keys and "coin", and are mirrored to a server as "image:int:dom:coin"
 * whenever a Facebook user is logged in. A level method fills Options1 and points the current
 * question and answer arrays at that level's data. DisplayNext then shows a question, and
 * OptionClick and Wait score it and advance until endscreen pays out. Server replies arrive
 * through onServerResponse, which restores saved progress at login and feeds the leaderboard
 * loader.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Net.NetworkInformation;
using Facebook.Unity;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Networking;
using RalmeTix;
using SimpleJSON;

/// <summary>
/// Start looks up HTTPCommunication with GetComponent, so this component has to sit on the same
/// GameObject as it.
/// </summary>
public class GameManager : MonoBehaviour {
    /// <summary>
    /// Set for the whole run of ShareScreenshot so a second tap on share cannot start another
    /// capture while one is in flight.
    /// </summary>
    bool isProcessing;
    string fbName = string.Empty;
    string fbId = string.Empty;
    string fbEmail = string.Empty;
    public static string Selectedans;
    public Text quextiontext;
    public static string choiceSelected = "n";
    public static int randomques = -1;
    public static string catTopic;
    /// <summary>
    /// Seconds left for the current question; DisplayNext resets it to 20 and Losetime counts it
    /// down once per scaled second.
    /// </summary>
    public int timeLeft = 20;
    public int questionno;
    public GameObject gamescr;
    public Text levelsText;
    public int catmod;
    public Button green;
    public GameObject loading_dis, level_bg;
    bool islvel = true, isclick = false;
    bool isreward = true;
    public Text Questioncount;
    int anscount;
    /// <summary>
    /// The initializer is overwritten in Start from the saved "coin" value, which defaults to 100
    /// there. Entry fees, hints, skips, rewards and ad rewards all change this field and then write
    /// it back to PlayerPrefs.
    /// </summary>
    public int coin = 200;
    public GameObject al_earned;
    public Text alearned;
    public GameObject fbFrame;
    public int[] unlocklevels = new int[] { 0, 20, 20, 20, 20, 20, 20, 20, 20, 20 };
    public GameObject leaderBoard;
    /// <summary>
    /// Profile pictures keyed by Facebook id. The login avatar and every leaderboard row share it,
    /// so each picture is fetched only once per run.
    /// </summary>
    private Dictionary<string, Texture2D> fbImageTexture = new Dictionary<string, Texture2D>();
    public GameObject[] ansindicator;
    public Sprite greenindicator;
    public Text level_text, Quiz;
    public Sprite blueid, redid, redindicator, blackindicator, green_btn;
    public Text countdown;
    /// <summary>
    /// Filled from the Graph API at login. An empty fbId is the "not logged in" marker that stops
    /// updateUserDataToServer from sending anything.
    /// </summary>
    private UserData USERDATA = new UserData();
    public Image fbimage;
    public Text fb_text;
    public Text totalcoin;
    public Text cointotal;
    public GameObject levels;
    private Transform levelss;
    public GameObject endscr;
    public Text betterluck, yougot;
    public GameObject yougottext;


    /// <summary>
    /// Tab shown on the level screen. menulevel maps 1 to IMAGE, 2 to INTERNATIONAL and 3 to
    /// DOMESTIC, which is a different order from the enum's own.
    /// </summary>
    public enum GameMenuTab
    {
        IMAGE,
        DOMESTIC,
        INTERNATIONAL
    };

    public GameObject reward;
    public GameObject star1, star2, star3;
    /// <summary>
    /// Shown on the leaderboard when the server sends a rank of "0", meaning the player has no
    /// place yet.
    /// </summary>
    private string myRank = "-";

    /// <summary>
    /// domcurrentlevel doubles as a marker: domlevel sets it to the level number and
    /// internationallevel sets it to 0, so tryagain can tell which text quiz to replay by comparing
    /// it with currentlevel.
    /// </summary>
    int currentlevel, domcurrentlevel;

    public GameObject imageframe;
    int internationalcurrentlevel;
    /// <summary>
    /// Question texts per level, filled in the Inspector. Entry k must be the question whose
    /// options are added by the k-th AddToList call in that level's case, and each array needs at
    /// least ten entries.
    /// </summary>
    public string[] level1dom, level2dom, level3dom, level4dom, level5dom, level6dom, level7dom, level8dom, level9dom, level10dom;
    public string[] level1international, level2international, level3international, level4international, level5international, level6international, level7international, level8international, level9international, level10international;
    public GameObject imagelevelspanel, domesticlevelpanel, internationallevelpanel;
    public GameObject imageTab, domTab, intTab;
    public Sprite[] Level1Images, Level2Images, Level3Images, Level4Images, Level5Images, Level6Images, Level7Images, Level8Images, Level9Images, Level10Images, Level11Images, Level12Images;
    public GameObject[] OptionsBox;
    /// <summary>
    /// One inner list of four option strings per question, in question order; rebuilt each time a
    /// level starts.
    /// </summary>
    public List<List<string>> Options1;
    /// <summary>
    /// Correct answers per question for the domestic levels. An option counts as right only when
    /// its text equals the entry here exactly, including case and spacing.
    /// </summary>
    public string[] answer1lvl, answer2lvl, answer3lvl, answer4lvl, answer5lvl, answer6lvl, answer7lvl, answer8lvl, answer9lvl, answer10lvl;
    public string[] international_answer1lvl, international_answer2lvl, international_answer3lvl, international_answer4lvl, international_answer5lvl, international_answer6lvl, international_answer7lvl, international_answer8lvl, international_answer9lvl, international_answer10lvl;

    public List<string> dummyList;
    public Image QuestionSprite;
    Image ansspite;
    /// <summary>
    /// Holds the number of questions shown so far. DisplayNext reads the zero-based slot first and
    /// increments afterwards, so while the player is answering, the current question is at
    /// MyQuesIndex - 1.
    /// </summary>
    public int MyQuesIndex;
    int buttonIndex;
    public string AnswerString;
    public Button HintButton;
    public Button skip;
    public QuestionType _QType;

    /// <summary>
    /// Question sprites for the running image level. An answer is right when the sprite's asset
    /// name equals the chosen option text.
    /// </summary>
    public Sprite[] CurrentSprite;
    /// <summary>
    /// Question texts for the running text level, pointed at one of the levelNdom or
    /// levelNinternational arrays.
    /// </summary>
    public string[] CurrentString;

    public GameObject freecoinpopup;

    /// <summary>
    /// Answer array for the running text level, indexed like CurrentString.
    /// </summary>
    public string[] Currentlevelstring;
    /// <summary>
    /// Which tab was open when the level was chosen. endscreen uses it to pick the PlayerPrefs key
    /// to advance.
    /// </summary>
    private GameMenuTab CURRENT_GAME_MENU_TAB;
    /// <summary>
    /// Highest unlocked level of the shown tab, read from PlayerPrefs in menulevel. Only this
    /// frontier level charges the 20-coin fee and pays rewards.
    /// </summary>
    private int C_TAB_ACTIVE_LVL;
    /// <summary>
    /// Number of level buttons on the shown tab: 12 for images, 10 for the other two.
    /// </summary>
    private int C_TAB_TOTAL_LVL;
    private Animator anim;

    /// <summary>
    /// Chooses whether DisplayNext shows a sprite or a text, and whether answers are checked
    /// against sprite names or Currentlevelstring.
    /// </summary>
    public enum QuestionType
    {
        QUESTIONTEXT,
        QUESTIONIMAGE

    };




    /// <summary>
    /// Awake runs before Start, so Facebook setup begins as early as possible. If the SDK is
    /// already initialized, for example after a scene reload, it only logs an app activation and
    /// does not log in again.
    /// </summary>
    void Awake()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    #region FB

    /// <summary>
    /// A successful init always goes straight on to the read-permission login. A failed init only
    /// logs, and the game carries on with local progress.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();

            // Continue with Facebook SDK
            this.onFBLogin();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }

    }

    /// <summary>
    /// Setting timeScale to 0 also freezes Losetime, because WaitForSeconds runs on scaled time.
    /// The question timer therefore does not run while the Facebook overlay hides the game.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }


    private void onFBLogin()
    {
        Debug.Log("onFB login " + FB.IsInitialized);

        // The email permission lets the /me request return an email. LoginCallback2 still treats
        // that field as optional.
        var permissions = new List<string>() { "public_profile", "email" };
        FB.LogInWithReadPermissions(permissions, AuthCallback);
    }


    /// <summary>
    /// A cancelled or failed login leaves fbId empty, so every later server sync is skipped.
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            FB.API("/me?fields=id,name,email", HttpMethod.GET, LoginCallback2);

        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }


    /// <summary>
    /// On success this stores the profile, shows the avatar and asks the server for saved progress.
    /// The reply is handled in the getUserData branch of onServerResponse. It uses hTTP, which is
    /// assigned in Start, so the reply must arrive after Start has run.
    /// </summary>
    private void LoginCallback2(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("Error Response:\n" + result.Error);
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("Login cancelled by Player");
        }
        else
        {
            fbName = result.ResultDictionary["name"].ToString();
            fb_text.text = fbName;
            fbId = result.ResultDictionary["id"].ToString();
            object email = null;
            // The email can be absent from the reply, so a missing key yields an empty string
            // instead of indexing the dictionary directly as name and id do.
            fbEmail = result.ResultDictionary.TryGetValue("email", out email) ? email.ToString() : string.Empty;
            USERDATA.fbId = fbId;
            USERDATA.name = fbName;
            USERDATA.emailId = fbEmail;
            fbFrame.SetActive(true);
            loadFBImage(fbimage, fbId);
            // Only the request name and fbId are set; the server's answer decides whether this is
            // a new or a returning player.
            GetUserData userRequest = new GetUserData();
            userRequest.request = "getUserData";
            userRequest.fbId = this.fbId;
            string json = JsonUtility.ToJson(userRequest);
            hTTP.callServer(json);

        }
    }


    /// <summary>
    /// Cached pictures are reused at once. Otherwise the Graph API is asked for a 128x128 square
    /// picture, and the sprite is set later from the callback.
    /// </summary>
    private void loadFBImage(UnityEngine.UI.Image img, string id)
    {
        Texture2D temp = null;
        if (fbImageTexture.TryGetValue(id, out temp))
        {
            // The sprite rectangle is fixed at 128x128, the size asked for in the picture request;
            // a pivot of Vector2() is the bottom-left corner.
            img.sprite = Sprite.Create(temp, new Rect(0, 0, 128, 128), new Vector2());
        }
        else
        {
            FB.API(id + "/picture?type=square&width=128&height=128", HttpMethod.GET, delegate (IGraphResult result)
            {
                if (result.Error == null && result.Texture != null)
                {
                    // Checked again inside the callback because another request for the same id
                    // may have filled the cache in the meantime, and Dictionary.Add throws on a
                    // duplicate key.
                    if (!fbImageTexture.TryGetValue(id, out temp))
                    {
                        fbImageTexture.Add(id, result.Texture);
                    }
                    img.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
                }
            }
           );
        }
    }
    #endregion
    [SerializeField]
    public Admob admob;
    public EvlaRixPromoBanner introAdPopup, exitPopup;
    /// <summary>
    /// Static, so it survives scene reloads: the intro popup appears once per app run, not once per
    /// scene load.
    /// </summary>
    private static bool isIntroFirst = false;
    /// <summary>
    /// Wires ad events, loads coins, starts listening for server replies, then builds the level
    /// screen. hTTP must be set here before any server call. CURRENT_GAME_MENU_TAB starts at its
    /// default IMAGE, so displayLevelScr and then menulevel(1) both open the image tab.
    /// </summary>
    public void Start() {
        // Subscribing only when an Admob reference is assigned; later calls on admob in this class
        // do not check for it.
        if (admob) {
            admob.OnRewardCompleted += AdmobRewardCompleted;
            admob.OnRewardClosed += AdmobRewardClosed;
            admob.OnRewardAvailable += AdmobRewardAvailable;
        }
        if (!isIntroFirst)
        {
            introAdPopup.startPopup();
            isIntroFirst = true;
        }
        HintButton.interactable = true;
        skip.interactable = true;
        // The saved coin count wins over the field initializer; a fresh install starts with 100.
        coin = PlayerPrefs.GetInt("coin", 100);
        totalcoin.text = coin.ToString();
        isQuitPopup = true;
        hTTP = GetComponent<HTTPCommunication>();
        // Every server reply is routed to onServerResponse under the "SERVER_RESPONSE" event name.
        hTTP.StartListening("SERVER_RESPONSE", onServerResponse);
        displayLevelScr();
        menulevel(1);
    }

    /// <summary>
    /// True only while the level screen is showing: menulevel sets it, and starting a level or
    /// reaching the end screen clears it. Escape therefore opens the exit popup only from the
    /// menus.
    /// </summary>
    bool isQuitPopup;
    public void Update() {
        // GetKey is true every frame the key is held, so startPopup is called on each of those
        // frames.
        if (Input.GetKey(KeyCode.Escape) && isQuitPopup) {
            exitPopup.startPopup();
        }
    }

    /// <summary>
    /// Started and stopped by its string name, which is what lets StopCoroutine("Losetime")
    /// elsewhere end it. Each pass shows the count, waits one second and decrements. At zero it
    /// calls OptionClick(4), which scores the question as missed and stops this coroutine.
    /// </summary>
    IEnumerator Losetime()
    {
        while (true)
        {
            countdown.text = "" + timeLeft;
            yield return new WaitForSeconds(1f);
            timeLeft--;

            if (timeLeft <= 0)
            {
                OptionClick(4);
            }

        }
    }

    /// <summary>
    /// Starts domestic level `levels` (1 to 10). The frontier level costs 20 coins, and a player
    /// with fewer than 20 gets the free-coin popup instead; any already cleared level replays for
    /// free. It then resets the board, loads the ten option rows with their question and answer
    /// arrays, and shows the first question.
    /// </summary>
    public void domlevel(int levels)
    {
        // The fee check comes before any state change, so a refused start leaves the level screen
        // untouched.
        if (levels == C_TAB_ACTIVE_LVL && coin < 20)
        {
            freecoinpopup.SetActive(true);
            return;
        }
        // Example: with C_TAB_ACTIVE_LVL 4 and 35 coins, choosing level 4 leaves 15 coins and
        // syncs them; choosing level 2 costs nothing.
        if (levels == C_TAB_ACTIVE_LVL)   // Will deduct coins only for current lvl and shows popup for lvl becoz we have shown the popup
        {
            this.coin = coin - 20;
            PlayerPrefs.SetInt("coin", coin);
            totalcoin.text = coin.ToString();
            this.updateUserDataToServer();
        }
        resetGame();
        // These set which level endscreen rewards and which quiz tryagain replays.
        currentlevel = levels;
        Quiz.text = "Domestic Quiz";
        domcurrentlevel = levels;
        imageframe.SetActive(false);
        isQuitPopup = false;
        _QType = QuestionType.QUESTIONTEXT;
        level_text.text = "LEVEL" + domcurrentlevel;
        MyQuesIndex = 0;
        anscount = 0;
        level_bg.SetActive(false);
        gamescr.SetActive(true);
        // A new list every time, so options from the previous level never carry over. Only level
        // numbers with a case below fill it, and DisplayNext reads from it at once.
        Options1 = new List<List<string>>();

        // Each AddToList call is one question in order. The option text that is right must match
        // the matching answer1lvl..answer10lvl entry character for character.
        switch (domcurrentlevel)
        {
            case 1:
                AddToList("Virat Kohli", "David Warner", "AB de Villiers", "Chris Gayle");
                AddToList("Chennai Super Kings", "Kolkata Knight Riders", "Deccan Chargers", "Mumbai Indians");
                AddToList("Jacques Kallis", "Suresh Raina", "Virat Kohli", "Brendon McCullum");
                AddToList("Shane Warne", "Sohail Tanvir", "Graeme Smith", "Yusuf Pathan");
                AddToList("6", "2", "4", "1");
                AddToList("Gautam Gambhir", "Virat Kohli", "Dwayne Bravo", "Rohit Sharma");
                AddToList("4", "3", "0", "1");
                AddToList("Praveen Kumar", "Lasith Malinga", "Harbhajan Singh", "Sunil Narine");
                AddToList("10", "12", "4", "17");
                AddToList("6", "7", "8", "10");
                // The two arrays point at Inspector data and are indexed in step with Options1.
                CurrentString = level1dom;
                Currentlevelstring = answer1lvl;
                break;

            case 2:
                AddToList("Rajasthan Royals", "Sunrisers Hyderabad", "Mumbai Indians", "Kolkata Knight Riders");
                AddToList("Suresh Raina", "Rohit Sharma", "Chris Gayle", "Virat Kohli");
                AddToList("Adam Gilchrist", "Rohit Sharma", "Yusuf Pathan", "Chris Morris");
                AddToList("RR and KKR", "SRH and CSK", "KIXPunjab and CSK", "SRH and KKR");
                AddToList("CSK", "SRH", "KKR", "RR");

                AddToList("Sunrisers Hyderabad", "Kolkata Knight Riders", "Rajasthan Royals", "Chennai Super Kings");
                AddToList("Csk and kkr", "Csk and MI", "Csk and Rcb", "Csk and RR");
                AddToList("Shane Watson", "Lokesh Rahul", "Kane Williamson", "Rishabh Pant");
                AddToList("Mumbai Indians", "Kings XI Punjab", "Chennai Super Kings", "Delhi Daredevil");
                AddToList("Rashid Khan", "Bhuvaneshwar Kumar", "Hardik Pandya", "Andrew Tye");
                CurrentString = level2dom;
                Currentlevelstring = answer2lvl;
                break;

            case 3:
                AddToList("Shane Watson", "Rishabh Pant", "MS Dhoni", "Ambati Raydu");
                AddToList("AB de Villiers", "Trent Boult", "Manish Pandey", "Virat Kohli");
                AddToList("IPL 2018", "IPL 2012", "IPL 2010", "IPL 2014");
                AddToList("Lalit Modi", "N Srinivasan", "IS Bindra", "None of these");
                AddToList("None of these", "Bangalore Royals", "Rajasthan Royals", "Chennai Super Kings");
                AddToList("Deccan Chargers", "Kolkata Knight Riders", "Bangalore Royals", "Mumbai Indians");
                AddToList("Mumbai", "Delhi", "Chennai", "Goa");
                AddToList("Tom Moody", "Craig Mcmillan", "John Moody", "Yograj Singh");
                AddToList("None of these", "IS Bindra", "N.Srinivasan", "GMR Group");
                AddToList("Harbhajan Singh", "Ishant sharma", "L.balaji", "Bhuvneshwar kumar");
                CurrentString = level3dom;
                Currentlevelstring = answer3lvl;
                break;

            case 4:
                AddToList("Ben Stokes", "Gautam Ghambir", "Yusuf Pathan", "Yuvraj singh");
                AddToList("11 crore", "7.5 crore", "20 crore", "15 crore");
                AddToList("Suresh Raina", "AB de Villiers", "Rohit Sharma", "Dwayne Bravo");
                AddToList("Yuvraj Singh", "Praveen Kumar", "Amit Mishra", "Shane Watson");
                AddToList("Brendon McCullum", "Virat Kohli", "Suresh Raina", "Michael Hussey");
                AddToList("Virat Kohli", "Chris Gayle", "Suresh Raina", "Rohit Sharma");
                AddToList("Better facilities ", "India’s national elections", "Weather issues", "Sponsor demands");
                AddToList("Robin Uthappa", "David Warner", "Chris Gayle", "Sachin Tendulkar");
                AddToList("M.S. Dhoni", "Yusuf Pathan", "Suresh Raina", "Manish Pandey");
                AddToList("Delhi", "Hyderabad", "Mumbai", "Pune");
                CurrentString = level4dom;
                Currentlevelstring = answer4lvl;
                break;

            case 5:
                AddToList("Virat Kohli", "Suresh Raina", "Gautam Gambhir", "Chris Gayle");
                AddToList("Chennai Super Kings", "Kolkata Knight Riders", "Rajasthan Royals", "Mumbai Indians");
                AddToList("2009", "2011", "2014", "2016");
                AddToList("Virat Kohli", "Suresh Raina", "Robin Uthappa", "Gautam Gambhir");
                AddToList("Rohit Sharma", "Murali Vijay", "Wriddhiman Saha", "Yuvraj Singh");
                AddToList("2008", "2009", "2010", "2011");
                AddToList("Amit Mishra", "Dwayne Bravo", "Lasith Malinga", "Piyush Chawla");
                AddToList("Ben Stokes", "Tymal Mills", "Pat Cummins", "none of the above");
                AddToList("ipl 11", "ipl 10", "ipl 12", "ipl 13");
                AddToList("Mohit Sharma", "Bhuvneswar Kumar", "Dwayne Bravo", "Amit Mishra");
                CurrentString = level5dom;
                Currentlevelstring = answer5lvl;
                break;

            case 6:
                AddToList("IS Bindra Stadium", "Wankhede Stadium", "Sawai Mansingh Stadium", "Eden Gardens");
                AddToList("New Wanderers Stadium, Johannesburg", "Kingsmead, Durban", "Newlands, Cape Town", "De Beers Diamond Oval, Kimberley");
                AddToList("7/134", "9/124", "135(all out)", "6/143");
                AddToList("7/144", "9/137", "6/132", "125(all out)");
                AddToList("Anil Kumble", "Yuvraj Singh", "Rohit Sharma", "Adam Gilchrist");
                AddToList("5", "2", "1", "3");
                AddToList("Rohit Sharma", "Sachin Tendulkar", "Murali Vijay", "Dwayne Smith");
                AddToList("Adidas", "Pepsi", "Uniqlo", "Reebok");
                AddToList("Abhishek Nayar", "Brendon Mccullam", "Chris Gayle", "AB Devilliers");
                AddToList("Pune Warriors", "Delhi Daredevils", "Rajasthan Royals", "Kolkata Knight Riders");
                CurrentString = level6dom;
                Currentlevelstring = answer6lvl;
                break;

            case 7:
                AddToList("Rohit Sarma", "Hardik Pandya", "Sachin Tendulkar", "Ab Devilliers");
                AddToList("Sanath Jayasurya", "Yuvraj singh", "Brendon Mccullam", "Kamran Khan");
                AddToList("Darren Lehmann", "Brad Hodge", "Paddy Upton", "Sanjay Bangar");
                AddToList("Vennugopal Rao", "Suresh Raina", "Shaun Marsh", "Adam Gilchirst");
                AddToList("Gautam Gambhir", "Virender Sehwag", "Brendon McCullum", "Yusuf Pathan");
                AddToList("Chris Gayle, 115m", "Yusuf Pathan, 111m", "MS Dhoni, 112m", "Ajinkya Rahane, 110m");
                AddToList("Manish Pandey", "KL Rahul", "Albie Morkel", "Rahul Sharma");
                AddToList("100", "125", "107", "117");
                AddToList("chennai super kings", "rajasthan royals", "deccan charges", "mumbai indians");
                AddToList("gilchrist", "hayden", "sachin", "Marsh");
                CurrentString = level7dom;
                Currentlevelstring = answer7lvl;
                break;

            case 8:
                AddToList("Keiron pollard", "kemar roach", "shane bond", "entello");
                AddToList("brett lee", "ross taylor", "symonds", "shane watson");
                AddToList("Delhi Daredevils", "Deccan Chargers", "Royal Challengers Bangalore", "Kings XI Punjab");
                AddToList("S tanvir", "S warne", "A kumble", "sachin");
                AddToList("Deccan Chargers", "Mumbai Indians", "Kochi Tuskers Kerela", "Delhi Dare Devils");
                AddToList("MI", "DD", "KKR", "CSK");
                AddToList("April 10, 2009", "march 15,2009", "May 24, 2009", "April 5,2009");
                AddToList("durban", "basin reserve", "Lord's", "Johannesburg");
                AddToList("Shane Bond.", "Adam Gilchrist", "Virat Kohli", "RP Singh");
                AddToList("123", "76", "154", "l58");
                CurrentString = level8dom;
                Currentlevelstring = answer8lvl;
                break;

            case 9:
                AddToList("rcb", "csk", "rr", "dc");
                AddToList("Delhi Daredevils", "Kolkatta Knight Riders", "Royal Challengers Bangalore", "Deccan Chargers");
                AddToList("Shilpa Shetty", "Shah Rukh Khan", "Priety Zinta", "Vijay Mallya");
                AddToList("Deccan Chargers", "Royal Challengers Bangalore", "Mumbai Indians", "Delhi Daredevils");
                AddToList("Kings XI Punjab", "Chennai Super Kings", "Kolkatta Knight Riders", "Royal Challengers Bangalore");
                AddToList("Kings XI Punjab", "Chennai Super Kings", "Kolkatta Knight Riders", "Royal Challengers Bangalore");
                AddToList("Yuvraj", "shaun marsh", "Symonds", "Hayden");
                AddToList("115m", "117m", "119.5m", "118.5m");
                AddToList("8", "6", "10", "7");
                AddToList("Yuvraj", "Yusuf Pathan", "Symonds", "Hayden");
                CurrentString = level9dom;
                Currentlevelstring = answer9lvl;
                break;

            case 10:
                AddToList("DAVID HUSSEY", "YUSUF PATHAN", "SHARNE MARSH", "VIRENDRA SEHWAG");
                AddToList("KINGS XI PUNJAB", "KOLKATA KNIGHT RIDERS", "RAJASTHAN ROYALS", "MUMBAI INDIANS");
                AddToList("Eliminator", "Super Over", "Bowlout", "Knockout");
                AddToList("Ahmedabad", "Cuttack", "Nagpur", "Dharamshala");
                AddToList("mutthaiya murlidharan", "zaheer khan", "sohail tanveer", "shaun pollak");
                AddToList("Royal challlengers", "Kolkatta knight riders", "Rajasthan Royals", "Delhi Dare Devils");
                AddToList("Gibbsy - Gilly", "Gilly - VVS", "Gibbsy - S Afridi", "S Afridi - Gilly");
                AddToList("andrew flintoff", "dmitri mascarenus", "kevin peterson", "paul collingwood");
                AddToList("Sanath Jaysuriya", "Gautam Gambhir", "Shaun Marsh", "Yusuf Pathan");
                AddToList("delhi daredevils", "rajasthan royals", "deccan chagers", "mumbai indians");
                CurrentString = level10dom;
                Currentlevelstring = answer10lvl;
                break;

        }
        // Called only after the options and arrays are set, because DisplayNext reads the first
        // question straight from them.
        DisplayNext();
        admob.bannerVisisble(true);
        admob.RequestInterstitial();
    }

    /// <summary>
    /// Same flow as domlevel for the international question set. The fee is taken after the screens
    /// switch, but the early return for too few coins still comes first, so a refused start never
    /// changes the screens.
    /// </summary>
    public void internationallevel(int levels)
    {
        if (levels == C_TAB_ACTIVE_LVL && coin < 20)
        {
            freecoinpopup.SetActive(true);
            return;
        }
        level_bg.SetActive(false);
        gamescr.SetActive(true);
        if (levels == C_TAB_ACTIVE_LVL)   // Will deduct coins only for current lvl and shows popup for lvl becoz we have shown the popup
        {
            this.coin = coin - 20;
            PlayerPrefs.SetInt("coin", coin);
            totalcoin.text = coin.ToString();
            this.updateUserDataToServer();
        }
        currentlevel = levels;
        imageframe.SetActive(false);
        internationalcurrentlevel = levels;
        // Zeroing this marks the last text quiz as international; tryagain relies on currentlevel
        // != domcurrentlevel to choose internationallevel.
        domcurrentlevel = 0;
        isQuitPopup = false;
        Quiz.text = "international Quiz";
        // Here resetGame runs after the level fields are set; it touches only option buttons and
        // indicators, so the order does not matter for those fields.
        resetGame();
        _QType = QuestionType.QUESTIONTEXT;
        MyQuesIndex = 0;
        anscount = 0;
        level_text.text = "LEVEL" + currentlevel;
        Quiz.text = "International Quiz";
        Options1 = new List<List<string>>();

        switch (internationalcurrentlevel)
        {
            case 1:
                AddToList("Wasim Akram", "Romesh Kaluwitharana", "Inzamam-ul-Haq", "Sanath Jayasuriya");
                AddToList("Shahid Afridi", "Mark Boucher", "Brian Lara", "Corey Anderson");
                AddToList("Muttiah Muralitharan", "Anil Kumble", "Chaminda Vaas", "Glenn McGrath");
                AddToList("Dennis Amiss", "Derek Randall", "Don Bradman", "Mike Denniss");
                AddToList("1971", "1991", "1994", "1980");
                AddToList("1971", "1974", "1973", "1975");
                AddToList("Zaheer Khan", "Harbhajan Singh", "Mohammed Kaif", "Yuvaraj Singh");
                AddToList("74", "79", "94", "84");
                AddToList("England", "Pakistan", "South Africa", "East Africa");
                AddToList("253", "256", "261", "157");
                CurrentString = level1international;
                Currentlevelstring = international_answer1lvl;
                break;

            case 2:
                AddToList("Alec Steward", "Paul Collingwood", "Nasser Hussain", "Michael Vaughan");
                AddToList("Javed Miandad", "Ian Botham", "David Boon", "Martin Crowe");
                AddToList("Sidhath Wetimunny", "Anura Tennekoon", "Bandula Warnapoora", "Romesh Ratnayake");
                AddToList("171 against Sri Lanka", "169 against Sri Lanka", "169 against England", "155 against India");
                AddToList("Canada", "Zimbabwe", "Ireland", "Pakistan");

                AddToList("Steve Bucknor", "Steve Jarman", "David Sheppard", "Kevin Jackson");
                AddToList("39", "40", "35", "42");
                AddToList("Chetan Sharma", "Jalal-ud-din", "Bruce Reid", "Wasim Akram");
                AddToList("Chris Harris", "Geoff Allot", "Shane Warne", "Both b and c");
                AddToList("59", "64", "62", "52");
                CurrentString = level2international;
                Currentlevelstring = international_answer2lvl;
                break;

            case 3:
                AddToList("Shane Warne", "Kapil Dev", "Wasim Akram", "Muttiah Muralitharan");
                AddToList("Ian Healy", "Kumar Sangakkara", "Adam Gilchrist", "Mark Boucher");
                AddToList("Aravinda de Silva", "Nathan Astle", "Mohammad Azharuddin", "Sachin Tendulkar");
                AddToList("Mohammad Azharuddin", "Allan Border", "Rahul Dravid", "Mahela Jayawardene");
                AddToList("East Africa", "Canada", "Sri Lanka", "Zimbabwe");

                AddToList("Robert Willis", "Kim Hughes", "John Traicos", "John Wright");
                AddToList("40", "50", "60", "70");
                AddToList("Sunil Gavaskar", "Ravi Shastri", "Dilip Vengsarkar", "Kapil Dev");
                AddToList("Rohan Kanhai", "Lawrence Rowe", "Clive Lloyd", "Vivian Richards");
                AddToList("175 not out", "166", "100", "42");
                CurrentString = level3international;
                Currentlevelstring = international_answer3lvl;
                break;

            case 4:
                AddToList("17 February 2011", "12 February 2011", "15 January 2011", "12 January 2011");
                AddToList("Bangabandhu Stadium", "Ferozeshah Kotla", "VCA Stadium", "Wankhede Stadium");
                AddToList("Gautam Gambhir", "Sachin Tendulkar", "Viral Kohli", "Virender Sehwag");
                AddToList("100 runs", "87 runs", "6 wickets", "10 wickets");
                AddToList("Bermuda", "Ireland", "Kenya", "Scotland");

                AddToList("Peter Siddle", "Paul Collingwood", "James Anderson", "Brett Lee");
                AddToList("Jesse Ryder", "William Porterfield", "Luke Wright", "Shane Watson");
                AddToList("Andrew Strauss", "Yuvraj Singh", "Christopher Gayle", "Tilakaratne Dilshan");
                AddToList("Australia", "West Indies", "New Zealand", "India");
                AddToList("Virender Sehwag", "Mahendra Singh Dhoni", "Sachin Tendulkar", "Andrew Flintoff");
                CurrentString = level4international;
                Currentlevelstring = international_answer4lvl;
                break;

            case 5:
                AddToList("Don Bradman", "Brian Lara", "Lane Hutton", "Gary Sobers");
                AddToList("Virender Sehwag", "Chris Gayle", "Martin Guptill", "Rohit Sharma");
                AddToList("Lane Hutton", "Wally Hammond", "jason holder", "Jack Hobbs");
                AddToList("Vivian Richards", "Corey Anderson", "Shahid Afridi", "AB de Villiers");
                AddToList("Ricky Ponting", "Mahela Jayawardene", "Jacques Kallis", "Mark Waugh");

                AddToList("Sanath Jayasuriya", "Matthew Hayden", "Don Bradman", "Brian Lara");
                AddToList("Vivian Richards", "Brendon McCullum", "Misbah-ul-Haq", "Adam Gilchrist");
                AddToList("Graham Gooch", "Sunil Gavaskar", "Brian Lara", "Don Bradman");
                AddToList("Sunil Gavaskar", "Don Bradman", "Kumar Sangakkara", "Hanif Mohammad");
                AddToList("V. V. S. Laxman", "Mohamed Yusuf", "Rahul Dravid", "Steve Waugh");
                CurrentString = level5international;
                Currentlevelstring = international_answer5lvl;
                break;

            case 6:
                AddToList("Fred Spofforth (Australia)", "George Lehmann (England)", "Johnny Briggs (England)", "Jack Hearne (England)");
                AddToList("Johnny Briggs", "George Lehmann", "Jack Hearne", "Billy Bates");
                AddToList("Jimmy Matthews (Australia)", "Hugh Trumble (Australia)", "Wasim Akram (Pakistan)", "Stuart Broad (Eng)");
                AddToList("Jimmy Matthews (Australia)", "Maurice Allom (England)", "Hugh Trumble (Australia)", "Wasim Akram (Pakistan)");
                AddToList("Merv Hughes (Australia)", "Jermaine Lawson (Windies)", "Courtney Walsh (Windies)", "Peter Siddle (Australia)");

                AddToList("Red", "Green", "Blue", "Azure gray");
                AddToList("Glamorgan", "Yorkshire", "Warwickshire", "Kent");
                AddToList("Pear", "Apple", "Mango", "Grapes");
                AddToList("M Muralitharan", "SK Warne", "A Kumble", "GD McGrath");
                AddToList("Charlie II", "Edward IV", "Charles I", "Edward V");
                CurrentString = level6international;
                Currentlevelstring = international_answer6lvl;
                break;


            case 7:
                AddToList("Australia", "West Indies", "India", "South Africa");
                AddToList("All depict a fruit", "All Depict a rose", "All are northern counties", "None of the above");
                AddToList("Adam Gilchrist", "Darren Gough", "Allen Border", "Steve Waugh");
                AddToList("Sachin Tendulkar (India)", "Mahendra Singh Dhoni (India)", "Andrew Symonds (Australia)", "Sanath Jayasuriya (Sri Lanka)");
                AddToList("North Zone", "West Zone", "East Zone", "South Zone");

                AddToList("Sunil Gavaskar", "Geoffrey Boycott", "Sachin Tendulkar", "Gary Sobers");
                AddToList("India", "Australia", "New Zealand", "Both (B) and (C)");
                AddToList("Sachin Tendulkar", "Sourav Ganguly", "Anil Kumble", "Ajay Ratra");
                AddToList("Shane Warne", "Muthia Murlitharan", "Kapil Dev", "Dennis Lillee");
                AddToList("Sri Lanka", "England", "India", "Australia");
                CurrentString = level7international;
                Currentlevelstring = international_answer7lvl;
                break;

            case 8:
                AddToList("Pine wood", "Rose wood", "Teak wood", "Willow wood");
                AddToList("Baseball", "Cricket", "Hockey", "Lawn Tennis");
                AddToList("T. Krishnan", "T. S. Shekar", "T. Yohannan", "R. Somasunder");
                AddToList("Azaharuddin", "Gavaskar", "Sehwag", "Tendulkar");
                AddToList("Uttar Pradesh", "Maharastra", "North Zone", "Punjab");

                AddToList("SuperSport Park", "Old Wanderers Stadium ", "New Wanderers Stadium", "wankhede stadium");
                AddToList("Australia", "India", "West Indies", "South Africa");
                AddToList("London", "Cape town", "Sydney", "Dubai");
                AddToList("1909", "1953", "1960", "1877");
                AddToList("Champions Trophy", "World Cricket League", "Under-19 Cricket World Cup", "Syed Mushtaq Ali Trophy");
                CurrentString = level8international;
                Currentlevelstring = international_answer8lvl;
                break;

            case 9:
                AddToList("David Richardson", "Shashank Manohar", "Narayanaswami Srinivasan", "None of the above");
                AddToList("K.L. Rahul", "Virat Kohli", "Steve Smith", "Hasan Ali");
                AddToList("Sharad Pawar", "Alan Isaac", "Zaheer Abbas", "Mustafa Kamal");
                AddToList("1975", "1953", "1779", "1928");
                AddToList("1932", "1744", "1758", "1769");

                AddToList("2", "3", "4", "5");
                AddToList("Yellow", "Red", "Blue", "Orange");
                AddToList("1869", "1860", "1863", "1864");
                AddToList("India", "South Africa", "Australia", "West Indies");
                AddToList("Sachin Tendulkar", "Anil Kumble", "Sunil Gavaskar", "Rahul Dravid");
                CurrentString = level9international;
                Currentlevelstring = international_answer9lvl;
                break;

            case 10:
                AddToList("Shanta Rangaswamy", "Mithali Raj", "Harmanpreet Kaur", "Mamta Maben");
                AddToList("Dennis Lillee", "Brett Lee", "Waqar Younis", "None of the above");
                AddToList("Afghanistan", "South Africa", "West Indies", "None of the above");
                AddToList("a book on cricket", "a VCD on cricket", "None of the above", "a game on cricket");
                AddToList("Virat Kohli", "Suresh Raina", "Rohit Sharma", "Yuvraj Singh");

                AddToList("1997", "1998", "1999", "2000");
                AddToList("293", "219", "319", "309");
                AddToList("India", "New zealand ", "South africa", "Zimbabwe");
                AddToList("Ajit Wadekar", "rohit sharma", "Vinoo Mankad", "Munaf Patel");
                AddToList("Vijay Hazare", "C K Nayudu", "Lala Amarnath", "Vijay Merchant");
                CurrentString = level10international;
                Currentlevelstring = international_answer10lvl;
                break;

        }
        DisplayNext();
        admob.bannerVisisble(true);
        admob.RequestInterstitial();
    }




    /// <summary>
    /// Image quiz over twelve levels: each question shows a player picture and four names. Fee,
    /// reset and first-question steps match the text levels, but answers are checked against each
    /// sprite's asset name, not an answer array.
    /// </summary>
    public void Imagelevel(int levels) {
        if (levels == C_TAB_ACTIVE_LVL && coin < 20)
        {
            freecoinpopup.SetActive(true);
            return;
        }



        if (levels == C_TAB_ACTIVE_LVL)   // Will deduct coins only for current lvl and shows popup for lvl becoz we have shown the popup
        {
            this.coin = coin - 20;
            PlayerPrefs.SetInt("coin", coin);
            totalcoin.text = coin.ToString();
            this.updateUserDataToServer();
        }

        HintButton.interactable = true;
        skip.interactable = true;
        imageframe.SetActive(true);
        resetGame();
        currentlevel = levels;
        isQuitPopup = false;
        level_text.text = "LEVEL" + currentlevel;
        imageframe.SetActive(true);
        level_bg.SetActive(false);
        gamescr.SetActive(true);
        MyQuesIndex = 0;
        anscount = 0;
        // The QUESTIONIMAGE type is also what tryagain checks first to replay an image level.
        _QType = QuestionType.QUESTIONIMAGE;
        Options1 = new List<List<string>>();
        Quiz.text = "Image Quiz";



        switch (currentlevel)
        {
            case 1:
                AddToList("AB de Villiers", "Faf du Plessis", "Sunil Narine", "JP Duminy");
                AddToList("arul Suppiah", "andrew Hurry", "abdur rehman", "jack Leach");
                AddToList("mohammad Hafeez", "ahmed shehzad", "babar Azam", "mohammad Amir");
                AddToList("suranga Lakmal", "mohammad Amir", "upul Tharanga", "ajantha mendis");
                AddToList("Albie Morkel", "Morne Morkel", "Faf du Plessis", "Rohit Sharma");

                AddToList("Andre Russell", "Carlos Brathwaite", "Darren Sammy", "Sunil Narine");
                AddToList("Michael Bevan", "Andrew Symonds", "Andy Bichel", "Glenn McGrath");
                AddToList("mitchell Johnson", "james anderson", "dale Steyn", "glenn McGrath");
                AddToList("Praveen Kumar", "Pragyan Ojha", "Manoj Tiwary", "Munaf Patel");
                AddToList("Shane Bond.", "Jacob Oram", "Kyle Mills", "Stephen Fleming");

                // The sprite order in Level1Images must follow the AddToList order above, and each
                // correct name must equal the sprite's asset name exactly.
                CurrentSprite = Level1Images;

                break;

            case 2:

                AddToList("Alastair Cook", "Joe Root", "Stuart Broad", "Ben Stokes");
                AddToList("Grant Flower", "Andrew Strauss", "Andy Flower", "Alistair Campbell");
                AddToList("Ravi Shastri", "Anil Kumble", "Kapil Dev", "Javagal Srinath");
                AddToList("Imad Wasim", "Hasan Ali", "Asif Ali", "Anwar Ali");
                AddToList("brendon mccullum", "kane Williamson", "martin Guptill", "trent Boult");
                AddToList("Chaminda Vaas", "Aravinda de Silva", "Mahela Jayawardene", "Lasith Malinga");
                AddToList("Sikandar Raza", "Hamilton Masakadza", "Chamu Chibhabha", "Elton Chigumbura");
                AddToList("Devendra Bishoo", "Chris Gayle", "Andre Russell", "Sunil Narine");
                AddToList("Subramaniam Badrinath", "Anirudha Srikkanth", "Manvinder Bisla", "Lakshmipathy Balaji");
                AddToList("Shivnarine Chanderpaul", "Denesh Ramdin", "Viv Richards", "Clive Lloyd");
                CurrentSprite = Level2Images;
                break;

            case 3:
                AddToList("Ambati Rayudu", "Prithvi Shaw", "Kedar Jadhav", "Ajinkya Rahane");
                AddToList("Kraigg Brathwaite", "Kieron Pollard", "Carlos Brathwaite", "Jason Holder");
                AddToList("Sikandar Raza", "Craig Ervine", "Tendai Chatara", "Peter Moor");
                AddToList("Mark Ramprakash", "Marcus Trescothick", "Matthew Hoggard", "Darren Gough");
                AddToList("Darren Sammy", "Marlon Samuels", "Dwayne Bravo", "Andre Russell");
                AddToList("Dilhara Fernando", "Farveez Maharoof", "Chamara Silva", "Chamara Kapugedera");
                AddToList("Murali Vijay", "Praveen Kumar", "Dinesh Karthik", "Rishabh Pant");
                AddToList("anil kumble", "rahul dravid", "V. V. S. Laxman", "virat kohli");
                AddToList("MS Dhoni", "Ajinkya Rahane", "Rohit Sharma", "Shikhar Dhawan");
                AddToList("Umar Gul", "Jack Leach", "James Hildreth", "Dale Steyn");
                CurrentSprite = Level3Images;
                break;

            case 4:
                AddToList("adam gilchrist", "matthew Hayden", "brett Lee", "michael Clarke");
                AddToList("james Anderson", "stuart Broad", "andrew flintoff", "Kevin Pietersen");
                AddToList("andre Russell", "dwayne bravo", "marlon Samuels", "carlos Brathwaite");
                AddToList("alex Hales", "joe Root", "jos Buttler", "eoin morgan");
                AddToList("gautam gambhir", "virender Sehwag", "ms Dhoni", "yuvraj Singh");
                AddToList("hardik pandya", "K. L. Rahul", "ajinkya Rahane", "shikhar Dhawan");
                AddToList("asif Ali", "junaid Khan", "imran khan", "mohammad Nawaz");
                AddToList("yusaf pathan", "irfan pathan", "S. Sreesanth", "zaheer khan");
                AddToList("matthew Hayden", "glenn McGrath", "justin Langer", "jason gillespie");
                AddToList("sourav gangluly", "zaheer Khan", "virender Sehwag", "ms Dhoni");
                CurrentSprite = Level4Images;
                break;

            case 5:
                AddToList("jp Duminy", "imran tahir", "david Miller", "faf du Plessis");
                AddToList("mohammad Hafeez", "inzamam-ul-haq", "younis Khan", "javed Miandad");
                AddToList("chris gayle", "pollard", "jason holder", "sunil Narine");
                AddToList("hardik Pandya", "jasprit bumrah", "ashish Nehra", "bhuvneshwar Kumar");
                AddToList("ames Franklin", "jesse ryder", "nathan McCullum", "ross Taylor");
                AddToList("jimmy adams", "sean Ervine", "darren Stevens", "keith Arthurton");
                AddToList("andre Fletcher", "johnson charles", "darren Sammy", "rovman Powell");
                AddToList("herschelle Gibbs", "jonty rhodes", "graeme Smith", "hansie Cronje");
                AddToList("michael Clarke", "david Warner", "mitchell Starc", "mitchell johnson");
                AddToList("wasim jaffer", "Zaheer Khan", "Subramaniam Badrinath", "Armaan Jaffer");
                CurrentSprite = Level5Images;
                break;

            case 6:
                AddToList("brain lara", "don Bradman", "viv Richards", "sunil Narine");
                AddToList("mohammed Siraj", "quinton de Kock", "kagiso rabada", "faf du Plessis");
                AddToList("hashim Amla", "kane williamson", "temba Bavuma", "ambati Rayudu");
                AddToList("kuldeep yadav", "hardik pandhya", "hashim Amla", "kedar jadhav");
                AddToList("kuldeep yadav", "kedar jadhav", "vernon Philander", "ambati Rayudu");
                AddToList("kumar sangakkara", "mahela Jayawardene", "tillakaratne Dilshan", "angelo Mathews");
                AddToList("Kieron Pollard", "lendl simmons", "Carlos Brathwaite", "Andre Russell");
                AddToList("heino Kuhn", "junior Dala", "kagiso Rabada", "lungi ngidi");
                AddToList("sharne warne", "ricky Ponting", "muttiah Muralitharan", "adam Gilchrist");
                AddToList("sohail tanvir", "mohammad Hafeez", "shoaib Malik", "umar Akmal");
                CurrentSprite = Level6Images;
                break;

            case 7:
                AddToList("bhuvneshwar kumar", "umesh Yadav", "mohammed Shami", "ishant Sharma");
                AddToList("tillakaratne Dilshan", "lasith malinga", "abdur rehman", "angelo Mathews");
                AddToList("mohammad Hafeez", "ahmed shehzad", "azhar Ali", "makhaya ntini");
                AddToList("nuwan Kulasekara", "manish pandey", "upul Tharanga", "ajantha mendis");
                AddToList("albie Morkel", "marcus tescothick", "steve Harmison", "michael Vaughan");
                AddToList("andre Russell", "mark boucher", "sunil Narine", "yusuf Pathan");
                AddToList("lendl Simmons", "mark wood", "andy Bichel", "dwayne Bravo");
                AddToList("joe Root", "james anderson", "marvan atapattu", "ian Bell");
                AddToList("s. Sreesanth", "mohammad kaif", "virender Sehwag", "munaf Patel");
                AddToList("shane Bond", "daniel Vettori", "jacob Oram", "ms dhoni");
                CurrentSprite = Level7Images;
                break;

            case 8:
                AddToList("AB de Villiers", "glenn mcgrath", "shane Warne", "faf du Plessis");
                AddToList("jack Leach", "mason crane", "abdur rehman", "upul Tharanga");
                AddToList("matthew hayden", "ahmed shehzad", "umar Akmal", "wahab Riaz");
                AddToList("michael vaughan", "thisara Perera", "upul Tharanga", "ajantha mendis");
                AddToList("albie Morkel", "morne morkel", "saurabh Tiwary", "jp Duminy");
                AddToList("mushfiqur Rahim", "mustafizur rahman", "shakib Al Hasan", "soumya Sarkar");
                AddToList("muttiah muralitharan", "matthew Hayden", "andy Bichel", "mahela Jayawardene");
                AddToList("nathan mcsweeney", "james anderson", "glenn McGrath", "joe Root");
                AddToList("nayan mongia", "manoj Prabhakar", "javagal Srinath", "munaf Patel");
                AddToList("shane Bond", "steve smith", "glenn Maxwell", "sunil Narine");
                CurrentSprite = Level8Images;
                break;

            case 9:
                AddToList("AB de Villiers", "yuzvendra Chahal", "yuvraj Singh", "ashish nehra");
                AddToList("jacob oram", "kyle Mills", "abdur rehman", "scott Styris");
                AddToList("k.l. rahul", "ahmed shehzad", "misbah-ul-Haq", "azhar Ali");
                AddToList("kevin pieterson", "michael Vaughan", "alastair Cook", "ajantha mendis");
                AddToList("mark nicholas", "geoffrey Boycott", "shane Warne", "sunil Narine");
                AddToList("andre Russell", "rameez raja", "wasim Akram", "waqar Younis");
                AddToList("ramesh powar", "S. Sreesanth", "andy Bichel", "munaf Patel");
                AddToList("shivnarine Chanderpaul", "ramnaresh sarwan", "darren Bravo", "sulieman Benn");
                AddToList("darren Bravo", "rangana herath", "andy Bichel", "munaf Patel");
                AddToList("Shane Bond", "Daniel Vettori", "Kyle Mills", "Suresh raina");
                CurrentSprite = Level9Images;
                break;

            case 10:
                AddToList("abdul razzaq", "jason roy", "andy Bichel", "Kyle Mills");
                AddToList("mohammad sami", "jason roy", "abdur rehman", "mohammad sami");
                AddToList("mohammad Irfan", "mohammad sami", "wahab Riaz", "umar Gul");
                AddToList("rashid khan", "mohammad Nabi", "mohammad Shahzad", "ajantha mendis");
                AddToList("ravi shastri", "sunil Gavaskar", "kapil Dev", "mohammad Azharuddin");
                AddToList("adam Gilchrist", "michael Clarke", "ricky ponting", "shane Warne");
                AddToList("alviro Petersen", "robin peterson", "andy Bichel", "paul Adams");
                AddToList("robin singh", "james anderson", "ajay Jadeja", "venkatesh Prasad");
                AddToList("ambati Rayudu", "rohit sharma", "yuvraj Singh", "munaf Patel");
                AddToList("shane Bond", "kane Williamson", "ross taylor", "trent Boult");
                CurrentSprite = Level10Images;
                break;

            case 11:
                AddToList("AB de Villiers", "sanath jayasuriya", "tillakaratne Dilshan", "muttiah Muralitharan");
                AddToList("aakash Chopra", "sanjay manjrekar", "abdur rehman", "harsha Bhogle");
                AddToList("mohammad Hafeez", "sarfraz ahmed", "wahab Riaz", "misbah-ul-Haq");
                AddToList("nuwan Kulasekara", "shahid afridi", "upul Tharanga", "ajantha mendis");
                AddToList("andre Russell", "shakib al hasan", "andre Russell", "dale Steyn");
                AddToList("azhar Ali", "sharjeel khan", "andy Bichel", "michael Bevan");
                AddToList("shaun pollock", "james anderson", "makhaya Ntini", "herschelle Gibbs");
                AddToList("shoaib akhtar", "shoaib malik", "mohammad Hafeez", "munaf Patel");
                AddToList("albie Morkel", "morne Morkel", "shoaib malik", "jacques Kallis");
                AddToList("virender sehwag", "sourav Ganguly", "gautam Gambhir", "rahul Dravid");
                CurrentSprite = Level11Images;
                break;

            case 12:
                AddToList("david warner", "shane Watson", "glenn Maxwell", "michael Clarke");
                AddToList("mitchell Starc", "david warner", "shane watson", "steve smith");
                AddToList("steve waugh", "ahmed shehzad", "sunil narine", "ajantha mendis");
                AddToList("shane bond", "sunil narine", "rohit sharma", "umar akmal");
                AddToList("tilakaratne dilshan", "sunil narine", "angelo mathews", "ajantha mendis");
                AddToList("albie morkel", "umar akmal", "saurabh tiwary", "ashoke dinda");
                AddToList("andre russell", "virat kohli", "sunil narine", "rohit sharma");
                AddToList("ms Dhoni", "yurvraj singh", "andy bichel", "suresh raina");
                AddToList("yuzvendra chahal", "james anderson", "yuzvendra chahal", "axer patel");
                AddToList("axer patel", "zaheer khan", "sunil Narine", "munaf Patel");
                CurrentSprite = Level12Images;
                break;

        }
        DisplayNext();
        admob.bannerVisisble(true);
        admob.RequestInterstitial();
    }


    /// <summary>
    /// Copies the given options into a fresh list and appends it as the next question's row. The
    /// call order therefore sets the question order, and a new list per call keeps rows from
    /// sharing storage.
    /// </summary>
    void AddToList(params string[] list)
    {
        dummyList = new List<string>();
        for (int i = 0; i < list.Length; i++)
        {
            dummyList.Add(list[i]);

        }
        Options1.Add(dummyList);
    }




    /// <summary>
    /// Costs 5 coins and narrows the question to two choices: every option button is locked, then
    /// the correct one and one randomly chosen wrong one are unlocked. Hint and skip are then
    /// locked until DisplayNext shows the next question.
    /// </summary>
    public void HintOperation()
    {
        coin -= 5;
        totalcoin.text = "" + coin;
        PlayerPrefs.SetInt("coin", coin);
        HintButton.interactable = false;
        skip.interactable = false;
        this.updateUserDataToServer();
        // Collects the indices of the wrong options so one of them can be drawn at random.
        List<int> nt = new List<int>();
        for (int i = 0; i < OptionsBox.Length; i++)
        {
            OptionsBox[i].gameObject.GetComponent<Button>().interactable = false;

            if (_QType == QuestionType.QUESTIONIMAGE)
            {
                // For image questions the correct option is the one whose label equals the shown
                // sprite's name.
                if (QuestionSprite.sprite.name == OptionsBox[i].transform.GetChild(0).GetComponent<Text>().text)
                {
                    OptionsBox[i].gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    nt.Add(i);
                }
            }
            else if (_QType == QuestionType.QUESTIONTEXT)
            {

                // MyQuesIndex - 1 is the question on screen, because DisplayNext has already moved
                // the index past it.
                if (Currentlevelstring[MyQuesIndex - 1] == OptionsBox[i].transform.GetChild(0).GetComponent<Text>().text)
                {
                    OptionsBox[i].gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    nt.Add(i);
                }
            }
        }
        // Random.Range with int arguments excludes the upper bound. With three wrong options it
        // returns 0, 1 or 2, so any wrong option can be the one kept.
        int ran = UnityEngine.Random.Range(0, nt.Count);
        OptionsBox[nt[ran]].gameObject.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Scores one question. 0 to 3 are the option buttons, 4 is a timeout counted as wrong, and 5
    /// is a paid skip that costs 10 coins but counts as right. The result is shown on the
    /// question's indicator, and Wait is scheduled to move on.
    /// </summary>
    public void OptionClick(int ButtonIndex)
    {
        // Stopped first so the timer cannot fire a second OptionClick(4) while this answer is
        // being shown.
        StopCoroutine("Losetime");
        skip.interactable = false;

        for (int i = 0; i < OptionsBox.Length; i++)
        {

            // Disabling the Button components blocks any further click on this question;
            // DisplayNext turns them back on.
            OptionsBox[i].gameObject.GetComponent<Button>().enabled = false;
        }
        // A timeout waits a full second before the next question so the red indicator stays
        // visible; answered questions wait 0.2 seconds.
        if (ButtonIndex == 4)
        {
            ansindicator[MyQuesIndex - 1].gameObject.GetComponent<Image>().sprite = redindicator;
            Invoke("Wait", 1f);
            audiomanager.player("wrong");
        }
        else if (ButtonIndex == 5)
        {
            // The skip adds to anscount, so skipped questions count toward the end-screen reward
            // tiers just as right answers do.
            skip.interactable = false;
            anscount++;
            coin -= 10;
            totalcoin.text = "" + coin;
            this.updateUserDataToServer();
            audiomanager.player("correct");
            PlayerPrefs.SetInt("coin", coin);
            ansindicator[MyQuesIndex - 1].gameObject.GetComponent<Image>().sprite = greenindicator;
            Invoke("Wait", 0.2f);
        }
        else
        {

            if (_QType == QuestionType.QUESTIONIMAGE)
            {
                if (QuestionSprite.sprite.name == OptionsBox[ButtonIndex].transform.GetChild(0).GetComponent<Text>().text)
                {
                    OptionsBox[ButtonIndex].gameObject.GetComponent<Image>().sprite = green_btn;
                    ansindicator[MyQuesIndex - 1].gameObject.GetComponent<Image>().sprite = greenindicator;
                    anscount++;
                    audiomanager.player("correct");
                }
                else
                {
                    ansindicator[MyQuesIndex - 1].gameObject.GetComponent<Image>().sprite = redindicator;
                    OptionsBox[ButtonIndex].gameObject.GetComponent<Image>().sprite = redid;
                    audiomanager.player("wrong");
                }
            }
            else if (_QType == QuestionType.QUESTIONTEXT)
            {

                Debug.Log("g1" + this.MyQuesIndex + " " + ButtonIndex);
                if (Currentlevelstring[MyQuesIndex - 1] == OptionsBox[ButtonIndex].transform.GetChild(0).GetComponent<Text>().text)
                {
                    OptionsBox[ButtonIndex].gameObject.GetComponent<Image>().sprite = green_btn;
                    ansindicator[MyQuesIndex - 1].gameObject.GetComponent<Image>().sprite = greenindicator;
                    anscount++;
                    audiomanager.player("correct");

                }
                else
                {
                    ansindicator[MyQuesIndex - 1].gameObject.GetComponent<Image>().sprite = redindicator;
                    OptionsBox[ButtonIndex].gameObject.GetComponent<Image>().sprite = redid;
                    audiomanager.player("wrong");

                }
            }
            // Runs for both right and wrong option clicks; Invoke looks Wait up by name.
            Invoke("Wait", 0.2f);
        }
    }

    /// <summary>
    /// After the tenth question MyQuesIndex is 10 and the level ends; before that the next question
    /// is shown.
    /// </summary>
    public void Wait()
    {
        if (MyQuesIndex < 10)
        {
            audiomanager.player("next");
            DisplayNext();
        }
        else
        {
            endscreen();
        }
    }

    /// <summary>
    /// Replays the same level when the player has at least 20 coins, otherwise returns to the level
    /// screen with the question objects hidden.
    /// </summary>
    public void tryagain()
    {
        Debug.Log("coinb" + coin);
        endscr.SetActive(false);
        if (coin >= 20)
        {
            // Refreshing the level screen first reloads C_TAB_ACTIVE_LVL, which endscreen may just
            // have advanced. Example: clearing frontier level 3 raises it to 4, so replaying level
            // 3 is then free.
            displayLevelScr();
            MyQuesIndex = 0;
            anscount = 0;
            if (_QType == QuestionType.QUESTIONIMAGE)
            {
                Imagelevel(currentlevel);
            }
            else
            {
                // Example: after international level 4, domcurrentlevel is 0, so this picks
                // internationallevel(4); after domestic level 4 both are 4, so it picks
                // domlevel(4).
                if (currentlevel == domcurrentlevel)
                    domlevel(currentlevel);
                else
                    internationallevel(currentlevel);
            }
        }
        else
        {
            displayLevelScr();
            QuestionSprite.gameObject.SetActive(false);
            quextiontext.gameObject.SetActive(false);

        }
        Debug.Log("coina" + coin);

    }


    /// <summary>
    /// Stops the timer before leaving play, so no timeout can score a question that is no longer on
    /// screen.
    /// </summary>
    public void homebtn()
    {
        StopCoroutine("Losetime");
        displayLevelScr();

    }
    /// <summary>
    /// Shows question MyQuesIndex (zero-based), fills the four options, resets their look and
    /// clickability, then increments the index and restarts the 20-second timer. The last checks
    /// lock hint below 5 coins and skip below 10, matching what each costs.
    /// </summary>
    void DisplayNext()
    {
        if (_QType == QuestionType.QUESTIONIMAGE)
        {
            QuestionSprite.sprite = CurrentSprite[MyQuesIndex];
            Debug.Log("G2" + QuestionSprite.sprite);
            QuestionSprite.gameObject.SetActive(true);
            quextiontext.gameObject.SetActive(false);

        }
        else if (_QType == QuestionType.QUESTIONTEXT)
        {
            quextiontext.text = CurrentString[MyQuesIndex];
            QuestionSprite.gameObject.SetActive(false);
            quextiontext.gameObject.SetActive(true);
        }

        // Loops over the option row, not OptionsBox, so OptionsBox needs at least as many entries
        // as each row has options: four in every level.
        for (int i = 0; i < Options1[MyQuesIndex].Count; i++)
        {
            OptionsBox[i].transform.GetChild(0).GetComponent<Text>().text = Options1[MyQuesIndex][i];

            OptionsBox[i].gameObject.GetComponent<Image>().sprite = blueid;
            OptionsBox[i].gameObject.GetComponent<Button>().enabled = true;
            OptionsBox[i].gameObject.GetComponent<Button>().interactable = true;






        }
        skip.interactable = true;
        HintButton.interactable = true;
        // Example: on the first call the index goes from 0 to 1, the counter shows "1" and
        // ansindicator[0] is the indicator OptionClick will colour.
        MyQuesIndex++;
        Questioncount.text = "" + MyQuesIndex;
        timeLeft = 20;
        countdown.text = "" + timeLeft;
        // Started by name so that StopCoroutine("Losetime") in OptionClick, homebtn and endscreen
        // can stop it.
        StartCoroutine("Losetime");
        if (coin < 5)
            HintButton.interactable = false;
        if (coin < 10)
        {
            skip.interactable = false;
        }
    }

    public Button rewardButton;
    /// <summary>
    /// Locks the button before the ad shows so repeated taps cannot queue several videos;
    /// AdmobRewardClosed unlocks it again.
    /// </summary>
    public void watchvideo() {
        rewardButton.interactable = false;
        this.freecoinpopup.SetActive(false);
        admob.showRewardVideo();
    }
    /// <summary>
    /// Shows the panel for tab 1 (image), 2 (international) or 3 (domestic) and loads that tab's
    /// highest unlocked level, then locks or unlocks its buttons. Other values change only
    /// isQuitPopup.
    /// </summary>
    public void menulevel(int levels) {
        isQuitPopup = true;
        switch (levels)
        {
            case 1:
                CURRENT_GAME_MENU_TAB = GameMenuTab.IMAGE;
                imagelevelspanel.SetActive(true);
                domesticlevelpanel.SetActive(false);
                internationallevelpanel.SetActive(false);
                levelsText.text = "Image Level";
                // Image levels default to 1, so a new player always has image level 1 open.
                C_TAB_ACTIVE_LVL = PlayerPrefs.GetInt("TOTAL_IMAGE_LEVEL_ACTIVE", 1);
                C_TAB_TOTAL_LVL = 12;
                leveActiveInActive(imagelevelspanel, C_TAB_ACTIVE_LVL, C_TAB_TOTAL_LVL);
                break;

            case 2:
                CURRENT_GAME_MENU_TAB = GameMenuTab.INTERNATIONAL;
                imagelevelspanel.SetActive(false);
                domesticlevelpanel.SetActive(false);
                internationallevelpanel.SetActive(true);
                levelsText.text = "International Level";
                // International and domestic default to 0, meaning the tab stays locked until
                // displayLevelScr unlocks it.
                C_TAB_ACTIVE_LVL = PlayerPrefs.GetInt("TOTAL_INT_LEVEL_ACTIVE", 0);
                C_TAB_TOTAL_LVL = 10;
                leveActiveInActive(internationallevelpanel, C_TAB_ACTIVE_LVL, C_TAB_TOTAL_LVL);
                break;

            case 3:
                CURRENT_GAME_MENU_TAB = GameMenuTab.DOMESTIC;
                imagelevelspanel.SetActive(false);
                domesticlevelpanel.SetActive(true);
                internationallevelpanel.SetActive(false);
                levelsText.text = "Domestic Level";
                C_TAB_ACTIVE_LVL = PlayerPrefs.GetInt("TOTAL_DOM_LEVEL_ACTIVE", 0);
                C_TAB_TOTAL_LVL = 10;
                leveActiveInActive(domesticlevelpanel, C_TAB_ACTIVE_LVL, C_TAB_TOTAL_LVL);
                break;
        }
    }

    public void moregames()
    {
        Application.OpenURL(
            "https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void rateus()
    {
        Application.OpenURL("market://details?id=com.evlarix.cricketiq");
    }

    /// <summary>
    /// Sets up the first totalLvl child buttons of a level panel. Child i stands for level i+1 and
    /// must have a lock icon at child 0 and the reward and fee texts at children 1 and 2. Every
    /// button starts locked; the first activeLvl are unlocked, and those before the frontier lose
    /// their texts.
    /// </summary>
    void leveActiveInActive(GameObject panel, int activeLvl, int totalLvl)
    {
        for (int i = 0; i < totalLvl; i++)
        {
            panel.transform.GetChild(i).GetComponent<Button>().interactable = false;
            panel.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            panel.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = " Won:           40";
            panel.transform.GetChild(i).GetChild(2).GetComponent<Text>().text = " Fee:             20";
            // Example: with activeLvl 3 on the image panel, children 0 to 2 (levels 1 to 3) are
            // clickable. Levels 1 and 2 show blank texts, level 3 keeps its fee and reward texts,
            // and levels 4 to 12 stay locked.
            if (i < activeLvl)
            {
                Debug.Log("G4" + activeLvl);
                panel.transform.GetChild(i).GetComponent<Button>().interactable = true;
                panel.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
                // Every caller passes C_TAB_ACTIVE_LVL as activeLvl, so this compares against the
                // same frontier.
                if (i < C_TAB_ACTIVE_LVL - 1)
                {
                    panel.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = "";
                    panel.transform.GetChild(i).GetChild(2).GetComponent<Text>().text = "";
                }
            }
        }
    }

    /// <summary>
    /// Returns to the level screen. It hides the banner, sets up the reward-video button, unlocks
    /// tabs in the chain image, international, domestic, and redraws the current tab through
    /// menulevel. The tabs are locked first and then unlocked only where their key is positive.
    /// </summary>
    void displayLevelScr() {
        admob.bannerVisisble(false);
        imageTab.gameObject.GetComponent<Button>().interactable = false;
        domTab.gameObject.GetComponent<Button>().interactable = false;
        intTab.gameObject.GetComponent<Button>().interactable = false;
        // The reward video is offered only to players below 20 coins, the level fee; when none is
        // loaded a new one is requested and the button waits for AdmobRewardAvailable.
        if (admob.isRewardVideoAvailable())
        {
            if (coin < 20)
                rewardButton.interactable = true;
            else
                rewardButton.interactable = false;
        }
        else
        {
            admob.RequestRewardVideo();
            rewardButton.interactable = false;
        }
        // A fresh install reads the default 1 here, so the image tab is always open.
        if (PlayerPrefs.GetInt("TOTAL_IMAGE_LEVEL_ACTIVE", 1) > 0)
        {
            imageTab.gameObject.GetComponent<Button>().interactable = true;
            // A value above 12 means all twelve image levels are cleared. That opens international
            // level 1, but only the first time, so existing international progress is never reset.
            if (PlayerPrefs.GetInt("TOTAL_IMAGE_LEVEL_ACTIVE", 1) > 12
                && PlayerPrefs.GetInt("TOTAL_INT_LEVEL_ACTIVE", 0) == 0)
            {
                PlayerPrefs.SetInt("TOTAL_INT_LEVEL_ACTIVE", 1);
            }
        }
        if (PlayerPrefs.GetInt("TOTAL_INT_LEVEL_ACTIVE", 0) > 0)
        {
            intTab.gameObject.GetComponent<Button>().interactable = true;
            // The default passed here never applies, because the outer check has already found the
            // key stored with a positive value. Clearing all ten international levels (value 11)
            // opens domestic level 1 the same way.
            if (PlayerPrefs.GetInt("TOTAL_INT_LEVEL_ACTIVE", 1) > 10
                && PlayerPrefs.GetInt("TOTAL_DOM_LEVEL_ACTIVE", 0) == 0)
            {
                PlayerPrefs.SetInt("TOTAL_DOM_LEVEL_ACTIVE", 1);
            }
        }
        if (PlayerPrefs.GetInt("TOTAL_DOM_LEVEL_ACTIVE", 0) > 0)
        {
            domTab.gameObject.GetComponent<Button>().interactable = true;
        }

        // Redrawing through menulevel reloads C_TAB_ACTIVE_LVL for the open tab, so buttons
        // reflect any unlock made by endscreen or the code above.
        switch (CURRENT_GAME_MENU_TAB)
        {
            case GameMenuTab.IMAGE:
                menulevel(1);
                break;

            case GameMenuTab.INTERNATIONAL:
                menulevel(2);
                break;

            case GameMenuTab.DOMESTIC:
                menulevel(3);
                break;
        }

        level_bg.SetActive(true);
        gamescr.SetActive(false);
        endscr.SetActive(false);
    }

    public void follow_fb()
    {
        Application.OpenURL("fb://page/000000000000000");
    }

    public GameObject promo, promo1;
    public GameObject[] promotionimage, promotionimage1;
    int currentPimage = -1, currentPimage1 = -1;
    /// <summary>
    /// Ends a level: stops the timer, shows a random promo image and scores anscount in tiers. 10
    /// gives 40 coins and three stars, 8 or 9 give 30 and two, 5 to 7 give 20 and one, and fewer
    /// give nothing. Coins and the next-level unlock are granted only when the level played is the
    /// tab's frontier; replays show "you already earned".
    /// </summary>
    public void endscreen()
    {
        StopCoroutine("Losetime");
        promo1.SetActive(true);
        // Random.Range with ints excludes 4, so this picks index 0 to 3 and promotionimage1 needs
        // at least four entries.
        currentPimage1 = UnityEngine.Random.Range(0, 4);
        promotionimage1[currentPimage1].SetActive(true);
        isQuitPopup = false;
       

        // anscount cannot exceed 10, since each of the ten questions adds at most one.
        if (anscount >= 10)
        {
            // Example: playing frontier image level 3 and getting 10 right adds 40 coins and sets
            // TOTAL_IMAGE_LEVEL_ACTIVE to 4; replaying level 2 with 10 right adds nothing.
            if (C_TAB_ACTIVE_LVL == currentlevel)
            {
                coin = coin + 40;
                reward.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "40";
                reward.SetActive(true);
                yougottext.SetActive(false);
                audiomanager.player("stop");
                audiomanager.player("win");
                al_earned.SetActive(false);
            }
            else
            {
                al_earned.SetActive(true);
                reward.SetActive(false);
                yougottext.SetActive(false);
                alearned.text = "you already earned";
            }
            // The coins are already added above, so the sync inside each case sends both the new
            // unlock and the new total in one call.
            switch (CURRENT_GAME_MENU_TAB)
            {
                case GameMenuTab.IMAGE:
                    if (C_TAB_ACTIVE_LVL == currentlevel)
                    {
                        PlayerPrefs.SetInt("TOTAL_IMAGE_LEVEL_ACTIVE", C_TAB_ACTIVE_LVL + 1);
                        this.updateUserDataToServer();
                    }
                    break;
                case GameMenuTab.INTERNATIONAL:
                    if (C_TAB_ACTIVE_LVL == currentlevel)
                    {
                        PlayerPrefs.SetInt("TOTAL_INT_LEVEL_ACTIVE", C_TAB_ACTIVE_LVL + 1);
                        this.updateUserDataToServer();
                    }
                    break;
                case GameMenuTab.DOMESTIC:
                    if (C_TAB_ACTIVE_LVL == currentlevel)
                    {
                        PlayerPrefs.SetInt("TOTAL_DOM_LEVEL_ACTIVE", C_TAB_ACTIVE_LVL + 1);
                        this.updateUserDataToServer();
                    }
                    break;
            }


            // Saved outside the frontier check, so on a replay this only rewrites the unchanged
            // count.
            PlayerPrefs.SetInt("coin", coin);
            totalcoin.text = coin.ToString();
            betterluck.text = "Congrats";
            yougottext.SetActive(false);
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(true);
        }

        else if (anscount >= 8)


        {

            if (C_TAB_ACTIVE_LVL == currentlevel)
            {
                coin = coin + 30;
                reward.SetActive(true);
                yougottext.SetActive(false);
                audiomanager.player("stop");

                reward.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "30";
                audiomanager.player("win");
                al_earned.SetActive(false);
            }
            else
            {
                al_earned.SetActive(true);
                reward.SetActive(false);
                yougottext.SetActive(false);
                alearned.text = "you already earned";
            }
            switch (CURRENT_GAME_MENU_TAB)
            {
                case GameMenuTab.IMAGE:
                    if (C_TAB_ACTIVE_LVL == currentlevel)
                    {
                        PlayerPrefs.SetInt("TOTAL_IMAGE_LEVEL_ACTIVE", C_TAB_ACTIVE_LVL + 1);
                        this.updateUserDataToServer();
                    }
                    break;
                case GameMenuTab.INTERNATIONAL:
                    if (C_TAB_ACTIVE_LVL == currentlevel)
                    {
                        PlayerPrefs.SetInt("TOTAL_INT_LEVEL_ACTIVE", C_TAB_ACTIVE_LVL + 1);
                        this.updateUserDataToServer();
                    }
                    break;
                case GameMenuTab.DOMESTIC:
                    if (C_TAB_ACTIVE_LVL == currentlevel)
                    {
                        PlayerPrefs.SetInt("TOTAL_DOM_LEVEL_ACTIVE", C_TAB_ACTIVE_LVL + 1);
                        this.updateUserDataToServer();
                    }
                    break;
            }

            PlayerPrefs.SetInt("coin", coin);
            totalcoin.text = coin.ToString();
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(false);
            yougottext.SetActive(false);
            betterluck.text = "Congrats";
            yougot.text = "(" + anscount + "/10)";
        }

        else if (anscount >= 5)
        {
            // Five right answers are enough to pass: this lowest paying tier also advances the
            // unlock key.
            if (C_TAB_ACTIVE_LVL == currentlevel)
            {
                coin = coin + 20;
                reward.SetActive(true);
                reward.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "20";
                yougottext.SetActive(false);
                audiomanager.player("stop");
                audiomanager.player("win");
                al_earned.SetActive(false);
            }
            else
            {
                al_earned.SetActive(true);
                reward.SetActive(false);
                yougottext.SetActive(false);
                alearned.text = "you already earned";
            }
            switch (CURRENT_GAME_MENU_TAB)
            {
                case GameMenuTab.IMAGE:
                    if (C_TAB_ACTIVE_LVL == currentlevel)
                    {
                        PlayerPrefs.SetInt("TOTAL_IMAGE_LEVEL_ACTIVE", C_TAB_ACTIVE_LVL + 1);
                        this.updateUserDataToServer();
                    }
                    break;
                case GameMenuTab.INTERNATIONAL:
                    if (C_TAB_ACTIVE_LVL == currentlevel)
                    {
                        PlayerPrefs.SetInt("TOTAL_INT_LEVEL_ACTIVE", C_TAB_ACTIVE_LVL + 1);
                        this.updateUserDataToServer();
                    }
                    break;
                case GameMenuTab.DOMESTIC:
                    if (C_TAB_ACTIVE_LVL == currentlevel)
                    {
                        PlayerPrefs.SetInt("TOTAL_DOM_LEVEL_ACTIVE", C_TAB_ACTIVE_LVL + 1);
                        this.updateUserDataToServer();
                    }
                    break;
            }

            PlayerPrefs.SetInt("coin", coin);
            totalcoin.text = coin.ToString();
            star1.SetActive(true);
            star2.SetActive(false);
            star3.SetActive(false);
            yougottext.SetActive(false);
            betterluck.text = "Congrats";
            yougot.text = "(" + anscount + "/10)";
        }


        else
        {
            // Below five right answers, neither coins nor the unlock key change, so the same
            // frontier level must be paid for again to retry.
            audiomanager.player("stop");
            audiomanager.player("loose");
            star1.SetActive(false);
            al_earned.SetActive(false);
            star2.SetActive(false);
            star3.SetActive(false);
            reward.SetActive(false);
            yougottext.SetActive(true);
            betterluck.text = "BetterLuck Next Time";
            yougot.text = "(" + anscount + "/10)";

        }
        endscr.SetActive(true);
        // The interstitial is shown after the end screen is active; it was requested when the
        // level started.
        admob.showInterstitialAd();
    }

    public void next()
    {
        displayLevelScr();
    }

    public void popup_close()
    {
        freecoinpopup.SetActive(false);
    }

    /// <summary>
    /// The panel opens at once and the rows arrive later through onServerResponse and loadAllFBImg.
    /// </summary>
    public void leader() {
        leaderBoard.SetActive(true);
        getHighScoreFromServer();
    }

    /// <summary>
    /// Sends the player's Facebook id and the table name; the server's reply carries the rows and
    /// the player's rank.
    /// </summary>
    private void getHighScoreFromServer()
    {
        GetUserData leaderBoardRequest = new GetUserData();
        leaderBoardRequest.request = "getLeaderBoard";
        leaderBoardRequest.fbId = this.USERDATA.fbId;
        leaderBoardRequest.tableName = "cricketiq";
        string json = JsonUtility.ToJson(leaderBoardRequest);
        hTTP.callServer(json);
    }
    /// <summary>
    /// Puts the four option buttons and ten question indicators back to their starting look. It
    /// assumes at least four entries in OptionsBox and ten in ansindicator.
    /// </summary>
    public void resetGame()
    {
        for (int i = 0; i < 4; i++)
        {
            OptionsBox[i].gameObject.GetComponent<Button>().interactable = true;

        }
        for (int i = 0; i < 10; i++)
        {
            ansindicator[i].gameObject.GetComponent<Image>().sprite = blackindicator;
        }



        for (int i = 0; i < 4; i++)
        {
            OptionsBox[i].gameObject.GetComponent<Image>().sprite = blueid;
        }
    }

    /// <summary>
    /// Hands a store page to the platform to open and closes the promo panel; flickspinner, wcl,
    /// robber and umpirescall differ only in the page they open.
    /// </summary>
    public void flickspinner()
    {
        Application.OpenURL("market://details?id=com.evlarix.flickspinner");
        promo.SetActive(false);
    }

    public void wcl()
    {
        promo.SetActive(false);
        Application.OpenURL("market://details?id=air.evlarix.worldcricketlive");
    }

    public void robber()
    {
        promo.SetActive(false);
        Application.OpenURL("market://details?id=com.evlarix.robberbag");
    }

    public void umpirescall()
    {
        promo.SetActive(false);
        Application.OpenURL("market://details?id=com.evlarix.umpirescall");
    }


    public void close()
    {
        promo.SetActive(false);
    }

    /// <summary>
    /// Ignored while a capture is already running, because isProcessing stays set until
    /// ShareScreenshot finishes.
    /// </summary>
    public void sharebutton()
    {
        if (!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
    }

    /// <summary>
    /// Captures the screen to a PNG in the temporary cache and passes it to NativeShare with a
    /// fixed subject and message. Each share overwrites the same file name.
    /// </summary>
    private IEnumerator ShareScreenshot()
    {
        isProcessing = true;

        // ReadPixels must wait until the frame has finished rendering, or it would copy an
        // incomplete frame.
        yield return new WaitForEndOfFrame();
        Debug.Log("ShareScreenshot");
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        string filePath = Path.Combine(Application.temporaryCachePath, "cricketiq.png");
        // The texture is encoded before Destroy runs below, because the bytes come from it.
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        // Texture2D objects are not freed by the garbage collector, so the capture is destroyed as
        // soon as the PNG bytes are written.
        Destroy(ss);

        new NativeShare().AddFile(filePath)
            .SetSubject("Share & Play with friends").SetText("Dude,Look what i have found! An awesome Cricket Quiz game! click to download this game: https://cricketiq.page.link/evlarix Play & Test your cricket knowledge.")
            .Share();
        isProcessing = false;

    }
    /// <summary>
    /// Set in Start from the same GameObject. Every request in this class goes through it, and its
    /// replies come back through onServerResponse.
    /// </summary>
    HTTPCommunication hTTP;
    int hScoreValue;
    int totalLeaderCnt;

    /// <summary>
    /// Handles only replies typed "SUCCESS" and switches on the echoed request name. getLeaderBoard
    /// starts loading rows, getUserData restores or creates progress, and updateUserData replies
    /// need no action.
    /// </summary>
    void onServerResponse(EventParam eventParam)
    {
        var data = JSON.Parse(eventParam.data);
        if (eventParam.type == "SUCCESS")
        {
            switch ((string)data["request"])
            {
                case "getLeaderBoard":
                    myRank = "-";
                    // The server marks an unranked player with "0", which keeps the "-" set just
                    // above.
                    if ((string)data["myRank"] != "0")
                    {
                        myRank = (string)data["myRank"];
                    }

                    MyTempList = new List<LeaderBoardObj>();
                    // With no rows the loader is never called, so nothing is passed to
                    // LeaderBoardManager.
                    totalLeaderCnt = data["leaderData"].Count;
                    if (totalLeaderCnt > 0)
                    {
                        loadAllFBImg(0, data);
                    }

                    break;

                case "getUserData":
                    // "FAILED" means the server has no row for this player. A logged-in player
                    // then gets a default row and default local progress, and this device's
                    // earlier local progress is reset to match.
                    if (data["result"] == "FAILED")    // To check if no row in db
                    {
                        if (USERDATA.fbId != string.Empty)
                        {
                            USERDATA.request = "updateUserData";
                            USERDATA.score = 0;
                            // Same layout as updateUserDataToServer: image level 1, international
                            // 0, domestic 0, 100 coins.
                            USERDATA.gameData = "1:0:0:100"; // Default user
                            string json = JsonUtility.ToJson(USERDATA);
                            hTTP.callServer(json);
                            PlayerPrefs.SetInt("TOTAL_IMAGE_LEVEL_ACTIVE", 1);  // Default user
                            PlayerPrefs.SetInt("TOTAL_INT_LEVEL_ACTIVE", 0);    // Default user
                            PlayerPrefs.SetInt("TOTAL_DOM_LEVEL_ACTIVE", 0);  // Default user

                            coin = 100;  // Default user
                            PlayerPrefs.SetInt("coin", coin);   // Default user
                            totalcoin.text = "" + coin;
                            // To show initial screen with level 1 active
                            this.menulevel(1);
                        }
                    }
                    else
                    {   // To pick server values
                        // Example: "5:2:0:180" opens image levels up to 5 and international up to
                        // 2, keeps domestic locked and sets 180 coins, replacing whatever was
                        // stored on this device.
                        string game_data = (string)data["game_data"];
                        Debug.Log("gd " + game_data);
                        string[] game_datas = game_data.Split(':');
                        PlayerPrefs.SetInt("TOTAL_IMAGE_LEVEL_ACTIVE", int.Parse(game_datas[0]));
                        PlayerPrefs.SetInt("TOTAL_INT_LEVEL_ACTIVE", int.Parse(game_datas[1]));
                        PlayerPrefs.SetInt("TOTAL_DOM_LEVEL_ACTIVE", int.Parse(game_datas[2]));
                        coin = int.Parse(game_datas[3]);
                        PlayerPrefs.SetInt("coin", coin);
                        totalcoin.text = "" + coin;
                        // To show initial screen with level 1 active
                        this.menulevel(1);
                    }
                    break;

                case "updateUserData":

                    break;
            }
        }
    }

    /// <summary>
    /// Keeps the reward button in step with ad loading: it is clickable only when a video is ready
    /// and the player is below the 20-coin level fee.
    /// </summary>
    void AdmobRewardAvailable(System.Object sender, EventArgs args)
    {
        if (admob.isRewardVideoAvailable())
        {
            if (coin < 20)
                rewardButton.interactable = true;
            else
                rewardButton.interactable = false;
        }
        else
        {
            rewardButton.interactable = false;
        }
    }
    /// <summary>
    /// The 40-coin reward matches the top level reward. A new video is requested at once so the
    /// next offer is ready.
    /// </summary>
    void AdmobRewardCompleted(System.Object sender, EventArgs args)
    {
        Debug.Log("GameScreen RewardCompleted");
        coin += 40;
        this.updateUserDataToServer();
        totalcoin.text = "" + coin;
        PlayerPrefs.SetInt("coin", coin);
        admob.RequestRewardVideo();
    }

    /// <summary>
    /// Closing the video, watched or not, makes the button clickable again and asks for a
    /// replacement video.
    /// </summary>
    void AdmobRewardClosed(System.Object sender, EventArgs args)
    {
        Debug.Log("GameScreen RewardClosed");
        rewardButton.interactable = true;
        admob.RequestRewardVideo();
    }

    /// <summary>
    /// Rows collected for the current leaderboard; getLeaderBoard replaces it before each load.
    /// </summary>
    List<LeaderBoardObj> MyTempList = new List<LeaderBoardObj>();
    /// <summary>
    /// Builds leaderboard row i, then moves on to i + 1 only after the row's picture is ready, so
    /// rows keep the server's order even when pictures load asynchronously. After the last row the
    /// whole list, the completed-level count and the rank go to LeaderBoardManager and the loading
    /// indicator is hidden.
    /// </summary>
    void loadAllFBImg(int i, JSONNode data)
    {
        LeaderBoardObj MYOBJ = new LeaderBoardObj();
        MYOBJ.PlayerName = (string)data["leaderData"][i]["name"];
        MYOBJ.PlayerScore = (string)data["leaderData"][i]["score"];
        Texture2D temp = null;
        // A cached picture lets the chain continue synchronously without a network call.
        if (fbImageTexture.TryGetValue((string)data["leaderData"][i]["fb_id"], out temp))
        {
            MYOBJ.ProfileSprite = temp;
            MyTempList.Add(MYOBJ);
            if (i + 1 < totalLeaderCnt)
            {
                loadAllFBImg(i + 1, data);
            }
            else
            {
                LeaderBoardManager.DisplayLeaderBoard(MyTempList, string.Empty, string.Empty + getTotalCompletedLevel(), myRank, "fb://page/000000000000000");
                loading_dis.SetActive(false);
            }
        }
        else
        {
            // The index i and the row object are captured by the callback, so the chain picks up
            // from the right row once the picture arrives.
            FB.API((string)data["leaderData"][i]["fb_id"] + "/picture?type=square&width=128&height=128", HttpMethod.GET, delegate (IGraphResult result)
            {
                if (result.Error == null && result.Texture != null)
                {
                    fbImageTexture.Add((string)data["leaderData"][i]["fb_id"], result.Texture);
                    MYOBJ.ProfileSprite = result.Texture;
                }
                else
                {
                    // A failed download still produces a row, with a plain 128x128 texture, so one
                    // missing picture never stops the rest of the board.
                    MYOBJ.ProfileSprite = new Texture2D(128, 128);
                }
                MyTempList.Add(MYOBJ);
                if (i + 1 < totalLeaderCnt)
                {
                    loadAllFBImg(i + 1, data);
                }
                else
                {
                    loading_dis.SetActive(false);
                    LeaderBoardManager.DisplayLeaderBoard(MyTempList, string.Empty, string.Empty + getTotalCompletedLevel(), myRank, "https://www.facebook.com/evlarixcricket/");
                }
            }
           );
        }
    }

    /// <summary>
    /// Sends the current progress and coins for a logged-in player; without an fbId nothing is sent
    /// and progress stays local only. Callers change coin and the PlayerPrefs keys before calling,
    /// so the newest values go out.
    /// </summary>
    public void updateUserDataToServer()
    {
        Debug.Log("gserver1:" + this.USERDATA.fbId + ":" + this.coin);
        if (USERDATA.fbId != string.Empty)
        {
            Debug.Log("gserver2:" + this.USERDATA.fbId + ":" + this.coin);

            USERDATA.request = "updateUserData";
            USERDATA.score = this.getTotalCompletedLevel();
            // Example: image 13, international 4, domestic 0 and 250 coins give "13:4:0:250", the
            // same layout onServerResponse splits on ':'.
            USERDATA.gameData = "" + PlayerPrefs.GetInt("TOTAL_IMAGE_LEVEL_ACTIVE", 1) + ":" +
                PlayerPrefs.GetInt("TOTAL_INT_LEVEL_ACTIVE", 0) + ":" + PlayerPrefs.GetInt("TOTAL_DOM_LEVEL_ACTIVE", 0)
                    + ":" + this.coin;

            string json = JsonUtility.ToJson(USERDATA);
            hTTP.callServer(json);
        }
    }

    /// <summary>
    /// Each key stores the next level to play, so cleared levels are the key minus one. Example:
    /// image 13, international 4 and domestic 0 give 12 + 3 + 0 = 15.
    /// </summary>
    private int getTotalCompletedLevel()
    {
        int cnt = 0;
        cnt += PlayerPrefs.GetInt("TOTAL_IMAGE_LEVEL_ACTIVE", 1) - 1;
        // A value of 0 means the tab is still locked; it is skipped so it does not subtract one
        // from the total.
        if (PlayerPrefs.GetInt("TOTAL_INT_LEVEL_ACTIVE", 0) > 0)
        {
            cnt += PlayerPrefs.GetInt("TOTAL_INT_LEVEL_ACTIVE", 0) - 1;
        }
        if (PlayerPrefs.GetInt("TOTAL_DOM_LEVEL_ACTIVE", 0) > 0)
        {
            cnt += PlayerPrefs.GetInt("TOTAL_DOM_LEVEL_ACTIVE", 0) - 1;
        }
        return cnt;
    }
}
