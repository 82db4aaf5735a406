/*
 * Serves as the central game-state hub and is kept across scene loads. One static instance holds
 * the current UI state, the scene references and the audio, and static fields hold progress
 * (unlocks, gold, score and enemy counts). UpdateMenu switches the state and instantiates that
 * state's menu prefab under uiParent; GameOver delays the switch to the win or fail screen. Init
 * must run after a gameplay scene loads, because other scripts read the camera, Control and enemy
 * parents through UIManagerScript. GetData loads progress from PlayerPrefs and SaveData writes it,
 * and both rely on PCManager's instance.
 */
using UnityEngine;
/// <summary>
/// Menu prefab entry. Its position in currentMenu must match its UISTATE value; depth becomes the
/// local z of the copy, and menu holds the live copy.
/// </summary>
[System.Serializable]
public class UIMenu
{
    public Transform obj;
    public float depth;
    [HideInInspector]
    public Transform menu;
}
public class UIManager : MonoBehaviour
{
    //npc
    public static Transform[] npcBoss = new Transform[0];
    [HideInInspector]
    public Transform npcTanks;
    [HideInInspector]
    public Transform npcPlanes;
    /// <summary>
    /// Indexed by (int)UISTATE, so it needs an entry at each state's position (up to 11, for
    /// GameShop) before that state is shown.
    /// </summary>
    public UIMenu[] currentMenu;//ui

    public Transform uiParent;

    public Transform texEffectsParent;//彩色文字

    [HideInInspector]
    public Camera gameCamera;//game3d的camera

    [HideInInspector]
    public Transform gameCameraTrans;

    public Camera uiCamera;//camera

    [HideInInspector]
    public Transform control;//用于控制游戏关卡推进，GambeObject

    [HideInInspector]
    public Control controlScript;//Control脚本
    //ui
    public enum UISTATE
    {
        WaitStart,//待机界面
        MainMenu,//主菜单页面
        SelectPlane,//飞机选择页面
        SelectLevels,//关卡选择页面

        Loading,//过场界面

        GameRun,//游戏战斗页面
        GamePause,//暂停页面
        GameSetting,//设置页面

        GameWin,//游戏胜利页面
        GameFail,//失败页面
        GameShop,//商店页面
    };
    public UISTATE uiState;
    [HideInInspector]
    public UISTATE preUIState;

    public static int curLevelID = 0;
    /// <summary>
    /// Slot 0 of both unlock arrays is forced to 1 on load, and the other slots come from
    /// PlayerPrefs.
    /// </summary>
    public static int[] planeUnlock = new int[4];//save
    public static int[] levelUnlock = new int[10];//save
    public static GameObject uiAnimaObj;
    //background music
    public static bool playMusic = true;
    public AudioClip[] music;
    //player facility
    public static int gameFacilityValue = 1;
    public static UIManager UIManagerScript;
    public static bool isClickButton = false;

    public static int golds = 0;//save
    public static int score = 0;//save
    //关卡完成值
    public static int[] enemyNum = new int[6];

    public static bool stopMove = false;

    public GameObject tipPrefab;

    /// <summary>
    /// Registers the static instance in Awake, so other scripts' Start methods can use it. It also
    /// keeps the object across scene loads and opens the menu for the state set in the Inspector.
    /// </summary>
    private void Awake()
    {
        UIManagerScript = this;
        DontDestroyOnLoad(gameObject);
        UpdateMenu(uiState);
    }
    private void Start()
    {
        // GetData reads PCManager.PCManagerScript, so that instance must be set before this Start
        // runs.
        GetData();
    }


    public void Init()
    {
        // Replaces the boss list with an empty array and zeroes all six enemy counters for a new
        // run.
        npcBoss = null;//npcBoss
        npcBoss = new Transform[0];
        for (int i = 0; i < 6; i++)
        {
            enemyNum[i] = 0;
        }
        //ui
        UIManagerScript.gameCamera = Camera.mainCamera;
        UIManagerScript.gameCameraTrans = UIManagerScript.gameCamera.transform;
        // The scene needs objects tagged Control, PlaneTag and TankTag, or these lookups have
        // nothing to find.
        UIManagerScript.control = GameObject.FindGameObjectWithTag("Control").transform;
        UIManagerScript.controlScript = UIManagerScript.control.GetComponent<Control>();
        UIManagerScript.npcPlanes = GameObject.FindGameObjectWithTag("PlaneTag").transform;
        UIManagerScript.npcTanks = GameObject.FindGameObjectWithTag("TankTag").transform;

        // Puts the player back into its birth state.
        PCManager.PCManagerScript.pcState = PCManager.PCSTATE.birth;

    }
    /// <summary>
    /// An index of -1 keeps the current clip. With sound on, playback starts and loops if it isn't
    /// already playing; with sound off, the source is stopped.
    /// </summary>
    public void PlayMusic(int index)
    {
        if (playMusic)
        {
            if (index != -1)
            {
                audio.clip = music[index];
            }
            if (!audio.isPlaying)
            {
                audio.Play();
                audio.loop = true;
            }

        }
        else
        {
            if (index != -1)
            {
                audio.clip = music[index];
            }
            audio.Stop();
        }
    }
    /// <summary>
    /// playMusic also gates sound effects, so turning it off silences both.
    /// </summary>
    public static void PlaySound(AudioClip clip, float volume)
    {
        if (playMusic)
        {
            NGUITools.PlaySound(clip, volume);

        }
    }
    public static void AddScore(int Score)
    {
        score += Score;
    }
    public static void AddGold(int Gold)
    {
        golds += Gold;
    }
    /// <summary>
    /// id must be 0–5 to index enemyNum.
    /// </summary>
    public static void AddEnemy(int id)
    {
        enemyNum[id]++;
    }
    /// <summary>
    /// Spends only when the player can afford it: with 50 gold, LessGold(30) leaves 20 and returns
    /// true, while LessGold(60) changes nothing and returns false.
    /// </summary>
    public static bool LessGold(int Gold)
    {
        if (golds - Gold >= 0)
        {
            golds -= Gold;

            return true;
        }
        return false;
    }
    /// <summary>
    /// The fail screen appears after 4 seconds and the win screen after 8; any other state is
    /// ignored. Invoke finds GameWin and GameFail by name, so renaming them breaks this.
    /// </summary>
    public void GameOver(UISTATE state)
    {
        if (state == UISTATE.GameFail)
        {
            Invoke("GameFail", 4f);
        }
        else if (state == UISTATE.GameWin)
        {
            Invoke("GameWin", 8f);
        }

    }
    private void GameWin()
    {
        UpdateMenu(UISTATE.GameWin);
    }
    private void GameFail()
    {
        UpdateMenu(UISTATE.GameFail);
    }
    /// <summary>
    /// Records the previous state before switching, then places a new menu copy at local
    /// (1,1,depth) under uiParent; the previous menu object is left as it is.
    /// </summary>
    public void UpdateMenu(UISTATE state)
    {
        preUIState = uiState;
        uiState = state;
        currentMenu[(int)uiState].menu = Instantiate(currentMenu[(int)uiState].obj) as Transform;
        currentMenu[(int)uiState].menu.parent = uiParent;
        currentMenu[(int)uiState].menu.localPosition = new Vector3(1,1,currentMenu[(int)uiState].depth);
        currentMenu[(int)uiState].menu.localScale = Vector3.one;
    }
    /// <summary>
    /// Shows a text tip at the UI centre for one second; tipPrefab must carry a UILabel.
    /// </summary>
    public void UpdateTip(string tip)
    {
        Transform tempTip = (Instantiate(tipPrefab) as GameObject).transform;
        tempTip.GetComponent<UILabel>().text = tip;
        tempTip.parent = uiParent;
        tempTip.localPosition = new Vector3(0, 0, 0);
        tempTip.localScale = Vector3.one;
        Destroy(tempTip.gameObject, 1f);
    }
    //exit game
    public void QuitGame()
    {
        // Hands off to SDK, whose return value is not used here.
        SDK.QuiteGame();
    }
    /// <summary>
    /// Each key is the field name plus its index, for example planeUnlock2. A missing key reads as
    /// 0, except gameFacilityValue, which defaults to 1.
    /// </summary>
    public void GetData()
    {
        for (int i = 0; i < planeUnlock.Length; i++)
        {
            if (i == 0)
            {
                planeUnlock[i] = 1;
            }
            else
            {
                planeUnlock[i] = PlayerPrefs.GetInt("planeUnlock" + i, 0);
            }
        }
        for (int i = 0; i < levelUnlock.Length; i++)
        {
            if (i == 0)
            {
                levelUnlock[i] = 1;
            }
            else
            {
                levelUnlock[i] = PlayerPrefs.GetInt("levelUnlock" + i, 0);
            }
        }
        for (int i = 0; i < PCManager.PCManagerScript.pc.Length; i++)
        {
            PCManager.PCManagerScript.pc[i].fireLevel = PlayerPrefs.GetInt("fireLevel" + i, 0);
            PCManager.PCManagerScript.pc[i].fireType = PlayerPrefs.GetInt("fireType" + i, 0);
        }
        gameFacilityValue = PlayerPrefs.GetInt("gameFacilityValue", 1);
        golds = PlayerPrefs.GetInt("golds", 0);
        score = PlayerPrefs.GetInt("score", 0);
    }
    /// <summary>
    /// Writes the same keys that GetData reads, including slot 0 of each unlock array, even though
    /// loading forces that slot to 1.
    /// </summary>
    public void SaveData()
    {
        for (int i = 0; i < levelUnlock.Length; i++)
        {
            PlayerPrefs.SetInt("levelUnlock" + i, levelUnlock[i]);
        }
        for (int i = 0; i < planeUnlock.Length; i++)
        {
            PlayerPrefs.SetInt("planeUnlock" + i, planeUnlock[i]);
        }
        for (int i = 0; i < PCManager.PCManagerScript.pc.Length; i++)
        {
            PlayerPrefs.SetInt("fireLevel" + i, PCManager.PCManagerScript.pc[i].fireLevel);
            PlayerPrefs.SetInt("fireType" + i, PCManager.PCManagerScript.pc[i].fireType);
        }
        PlayerPrefs.SetInt("gameFacilityValue", gameFacilityValue);
        PlayerPrefs.SetInt("golds", golds);
        PlayerPrefs.SetInt("score", score);
    }

}
