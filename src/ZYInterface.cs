/*
 * Connects a Unity betting-round game to a native library in Forest.dll through P/Invoke and
 * drives the scene from what it reports. ZYNetwork wraps each native call: it does nothing and
 * returns a fallback (false, 0 or "Error") until Start has returned true, and it turns a missing
 * library into a logged error. ZYInterface, a MonoBehaviour reached through its static main, polls
 * the library every frame. It checks login and close requests, then, once logged in, reads the
 * game state, bets, scrolling text and gold. Results land in shared static storage on ZYDefines,
 * and the other controllers' main instances redraw from there. The Gamestate setter reacts only to
 * a change: entering WaitBet loads the new round's lights and rates, and any other value reads the
 * finished round's result.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public enum ZYAwardState
{
    Unknown,
    Ani,
    Wait,
    Rotate,
    End
};

/// <summary>
/// GetGameState's raw integers are compared against these ordinals (Unknown 0, WaitBet 1,
/// BeginRound 2, up to WaitStart 8), and a 0 also comes back when the library is not started.
/// </summary>
public enum ZYGameState
{
    Unknown,
    WaitBet,
    BeginRound,
    Rounding,
    WaitRound,
    EndRound,
    Award,
    ShowResult,
    WaitStart,
};

public static class ZYNetwork
{
    /// <summary>
    /// Each extern binds by name to Forest.dll, which is loaded at the first call; if it is absent,
    /// that call throws DllNotFoundException. Array sizes are not passed for most calls, so every
    /// int[] a caller hands in must already hold as many slots as the library writes; the int
    /// arrays are pinned during the call, so native writes show up directly in the managed arrays.
    /// </summary>
    public static class ZYNetworkInterface
    {
        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern bool Start(byte[] ip, int uPort, int iUid, int iKey, int iChannel, int iTable);

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void Stop();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void IAmAlive();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern bool IsLogin();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern bool NeedClose();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern bool GetNick(byte[] b, int iSize);

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern int GetGold();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern int GetLevel();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern int GetGameState();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void GetBeginRound(int[] szLights, int[] r, int[] g, int[] y, ref int pTime);

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void GetEndRound(ref int uBaseWin, ref int uItemWin, ref int uAward, ref int uMode, ref int uBonus, int[] szLight, int[] szAnimal, int[] szWheelPos);

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void GetBetAndTotal(int[] r, int[] g, int[] y, int[] tr, int[] tg, int[] ty);

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void BetAnimal(int uLight, int uAnimal, int nChip); // 下注

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void BetCancel(int uLight, int uAnimal); // 取消下注

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void BetContine(); // 续压

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void OpenBag();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void OpenMoney();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void OpenItem();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void OpenQQ();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void SetAutoBet(bool b);

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern bool GetAutoBet();

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern bool GetRollText(ref int uType, byte[] szNickName, int iSize);

        [DllImport("Forest.dll", CharSet = CharSet.Ansi)]
        public static extern void GetHistory(int uIndex, ref int iMode, ref int iBonus, ref int iColor1, ref int iAnimal1, ref int iColor2, ref int iAnimal2);
    }

    /// <summary>
    /// Set only by Start and never cleared here, so it stays true after Stop and the wrappers keep
    /// calling the library.
    /// </summary>
    public static bool isCreate;

    public static bool Start()
    {
        try
        {
            Debug.Log("Will Connect to" + ZYDefines.zyInfo.sIp + ":" + ZYDefines.zyInfo.iPort);
            byte[] b = System.Text.Encoding.ASCII.GetBytes(ZYDefines.zyInfo.sIp);
            // The byte array is built before this check, and a null sIp would throw from GetBytes
            // rather than reach it. An empty address or a zero port returns false without calling
            // the library, leaving isCreate as it was.
            if (ZYDefines.zyInfo.sIp == string.Empty || ZYDefines.zyInfo.iPort == 0)
                return false;
            // The last argument, the table, is always passed as 0.
            isCreate = ZYNetworkInterface.Start(b, ZYDefines.zyInfo.iPort, ZYDefines.zyInfo.iUid, ZYDefines.zyInfo.iKey, ZYDefines.zyInfo.iChannelId, 0);
            return isCreate;
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
            return false;
        }
    }

    public static void Stop()
    {
        if (!isCreate)
            return;
        try
        {
            ZYNetworkInterface.Stop();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void IAmAlive()
    {
        if (!isCreate)
            return;
        try
        {
            ZYNetworkInterface.IAmAlive();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static bool IsLogin()
    {
        if (!isCreate)
            return false;
        try
        {
            return ZYNetworkInterface.IsLogin();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
            return false;
        }
    }

    public static string Nick
    {
        get
        {
            if (!isCreate)
                return "Error";
            try
            {
                // All 32 bytes are decoded as little-endian UTF-16, so a nick is at most 16
                // characters, and any unused zero bytes stay in the string as '\0' characters.
                byte[] b = new byte[32];
                if (ZYNetworkInterface.GetNick(b, 32))
                    return System.Text.Encoding.Unicode.GetString(b);
                else
                    return "Error";
            }
            catch (DllNotFoundException e)
            {
                Debug.LogError(e.Message);
                return "Error";
            }
        }
    }

    public static int Gold
    {
        get
        {
            if (!isCreate)
                return 0;
            try
            {
                return ZYNetworkInterface.GetGold();
            }
            catch (DllNotFoundException e)
            {
                Debug.LogError(e.Message);
                return 0;
            }
        }
    }

    public static int Level
    {
        get
        {
            if (!isCreate)
                return 0;
            try
            {
                return ZYNetworkInterface.GetLevel();
            }
            catch (DllNotFoundException e)
            {
                Debug.LogError(e.Message);
                return 0;
            }
        }
    }

    public static void BeginRound()
    {
        if (!isCreate)
            return;
        try
        {
            int iTime = 0;
            // Fills the light layout and the three rate arrays in place. The native value, the
            // seconds left, is subtracted from 30 for the time counter: a reported 12 shows 12.
            ZYNetworkInterface.GetBeginRound(ZYDefines.nLights, ZYDefines.nRate[0], ZYDefines.nRate[1], ZYDefines.nRate[2], ref iTime);
            ZYGameController.main.SetTimeCounter(30 - iTime);
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void EndRound()
    {
        if (!isCreate)
            return;
        try
        {
            // The five scalars are written through their refs and the three arrays in place, all
            // into ZYDefines.zyResult, which later code reads as the finished round.
            ZYNetworkInterface.GetEndRound(ref ZYDefines.zyResult.nBase, ref ZYDefines.zyResult.nItem, ref ZYDefines.zyResult.nAward, ref ZYDefines.zyResult.nMode, ref ZYDefines.zyResult.nBonus, ZYDefines.zyResult.nLights, ZYDefines.zyResult.nAnimals, ZYDefines.zyResult.nWheelPos);
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static int GetGameState()
    {
        if (!isCreate)
            return 0;
        try
        {
            return ZYNetworkInterface.GetGameState();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
            return 0;
        }
    }

    public static void UpdateBet()
    {
        if (!isCreate)
            return;
        try
        {
            // Fills nBet and nTotalBet, one array each for indices 0 to 2 in the order of the
            // extern's r, g, y parameters; the two controllers must redraw only after this fill.
            ZYNetworkInterface.GetBetAndTotal(ZYDefines.nBet[0], ZYDefines.nBet[1], ZYDefines.nBet[2], ZYDefines.nTotalBet[0], ZYDefines.nTotalBet[1], ZYDefines.nTotalBet[2]);
            ZYBetInfoController.main.UpdateBet();
            ZYBetButtonController.main.UpdateBet();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void BetAnimal(int uLight, int uAnimal)
    {
        if (!isCreate)
            return;
        try
        {
            // The chip amount comes from lstChips at the selected index, which ZYInterface.Start
            // fills per channel: on channel 3, index 1 bets 500. The catch handles only a missing
            // library, so an empty list or out-of-range index throws out of this method.
            ZYNetworkInterface.BetAnimal(uLight, uAnimal, ZYDefines.lstChips[ZYDefines.uChipIndex]);
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void BetCancel(int uLight, int uAnimal)
    {
        if (!isCreate)
            return;
        try
        {
            ZYNetworkInterface.BetCancel(uLight, uAnimal);
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void BetContine()
    {
        if (!isCreate)
            return;
        try
        {
            ZYNetworkInterface.BetContine();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void OpenBag()
    {
        if (!isCreate)
            return;
        try
        {
            ZYNetworkInterface.OpenBag();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void OpenMoney()
    {
        if (!isCreate)
            return;
        try
        {
            ZYNetworkInterface.OpenMoney();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void OpenItem()
    {
        if (!isCreate)
            return;
        try
        {
            ZYNetworkInterface.OpenItem();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void OpenQQ()
    {
        if (!isCreate)
            return;
        try
        {
            ZYNetworkInterface.OpenQQ();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static bool AutoBet
    {
        get
        {
            if (!isCreate)
                return false;
            try
            {
                return ZYNetworkInterface.GetAutoBet();
            }
            catch (DllNotFoundException e)
            {
                Debug.LogError(e.Message);
                return false;
            }
        }
        // Unlike the getter, there is no early return; the isCreate guard sits inside the try.
        set
        {
            try
            {
                if (isCreate)
                    ZYNetworkInterface.SetAutoBet(value);
            }
            catch (DllNotFoundException e)
            {
                Debug.LogError(e.Message);
            }
        }
    }

    public static void UpdateRollText()
    {
        if (!isCreate)
            return;
        try
        {
            int uType = 0;
            // 128 bytes decode to at most 64 UTF-16 characters; a line is passed on only when the
            // library returns true.
            byte[] b = new byte[128];
            if (ZYNetworkInterface.GetRollText(ref uType, b, 128))
                ZYRollTextController.main.Add(uType, System.Text.Encoding.Unicode.GetString(b));
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void UpdateNetwork()
    {
        if (!isCreate)
            return;
        try
        {
            // Application.Quit has no effect inside the editor, so a close request only ends a
            // built player.
            if (ZYNetworkInterface.NeedClose())
                Application.Quit();
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }

    public static void UpdateHistory()
    {
        if (!isCreate)
            return;
        try
        {
            // One native call per history slot, each writing mode, bonus and two light/animal
            // pairs straight into that slot's fields through refs; the first pair goes to index 0
            // of nLights and nAnimals, the second to index 1.
            for (int i = 0; i < ZYDefines.zyHistory.Length; i++)
            {
                ZYNetworkInterface.GetHistory(i,
                    ref ZYDefines.zyHistory[i].nMode,
                    ref ZYDefines.zyHistory[i].nBonus,
                    ref ZYDefines.zyHistory[i].nLights[0],
                    ref ZYDefines.zyHistory[i].nAnimals[0],
                    ref ZYDefines.zyHistory[i].nLights[1],
                    ref ZYDefines.zyHistory[i].nAnimals[1]);
                Debug.Log(i + ":" + ZYDefines.zyHistory[i].nMode + "," + ZYDefines.zyHistory[i].nBonus);
            }
        }
        catch (DllNotFoundException e)
        {
            Debug.LogError(e.Message);
        }
    }
}

public class ZYInterface : MonoBehaviour
{
    public bool bHide;
    public bool bShowDebugInfo;

    ///////////////////////////////////////////////////////
    //! GameState

    private int _iGamestate;

    public int Gamestate
    {
        get { return _iGamestate; }
        set
        {
            // Repeated values are ignored, so the work below runs once per transition, not once
            // per frame.
            if (_iGamestate == value)
                return;

            if (value == (int)ZYGameState.WaitBet)
            {
                ZYBetButtonController.main.ClearLightingAnimal();
                ZYNetwork.BeginRound();
                // On the first WaitBet after Unknown, the whole history is pulled from the
                // library. On later ones, only the round just read by EndRound is appended
                // locally.
                if (_iGamestate == (int)ZYGameState.Unknown)
                {
                    ZYNetwork.UpdateHistory();
                    ZYHistoryController.main.SetResult();
                }
                else
                {
                    ZYDefines.AddResultToHistory();
                    ZYHistoryController.main.SetResult();
                }
                ZYDefines.zyGameState = ZYGameState.WaitBet;
                ZYGameController.main.gbjWaitStart.SetActive(false);
                ZYGameController.main.PlayWaitAudio();
                ZYLightController.main.UpdateLight();
                ZYBetButtonController.main.UpdateRate();
                guiLevel.text = ZYNetwork.Level.ToString();

                // Logs seconds since ftime was last stamped at a round start; before any stamp
                // ftime is 0, so the first log shows time since startup.
                Debug.Log (Time.time - ftime);
            } 
            else
            {
                // Returning here skips the store below, so _iGamestate keeps its old value and the
                // same transition is attempted again next frame.
                if (ZYDefines.zyGameState == ZYGameState.WaitStart)
                    return;
                // Every change between non-WaitBet values runs this branch again; for example
                // native 2 then 3 calls EndRound, ClearTimeCounter and PlayRoundAudio twice in one
                // round.
                ZYNetwork.EndRound();
                ZYDefines.zyGameState = ZYGameState.BeginRound;
                ZYGameController.main.ClearTimeCounter();
                ZYGameController.main.PlayRoundAudio();
                ftime = Time.time;
            }
            _iGamestate = value; 
        }
    }
    //! /GameState
    ///////////////////////////////////////////////////////

    private bool _isLogin;

    public bool isLogin
    {
        get { return _isLogin; }
        set
        {
            // Only a false-to-true change does anything, so once logged in the flag stays true
            // even when IsLogin later reports false, and Update keeps polling the round.
            if (!_isLogin && value)
            {
                guiNick.text = ZYNetwork.Nick;
                guiGold.text = ZYNetwork.Gold.ToString();
                guiLevel.text = ZYNetwork.Level.ToString();
                _isLogin = value;
            }
        }
    }

    public GUIText guiNick;
    public GUIText guiGold;
    public GUIText guiLevel;

    public ZYButton btnMusic;
    public ZYButton btnSpeak;
    public ZYButton btnBag;
    public ZYButton btnMoney;
    public ZYButton btnItem;

    public ZYButton btnContinue;
    public ZYButton btnCancel;
    public ZYButton btnAuto;
    public ZYButton btnAutoCancel;
    public ZYChipButton btnChip;

    public ZYButton btnCardx2;
    public ZYButton btnCardSGod;
    public ZYButton btnCardScore;

    public ZYButton btnQQ;

    public GameObject gbjHorn;

    public GUITexture goldType;
    public GUITexture goldTyType;

    public ZYButton btnTyToGold;
    public GameObject guiTyToGold;
    /// <summary>
    /// Seconds counted while the over-limit panel is showing; nothing shown resets it.
    /// </summary>
    private float fTyToGoldWait;

    public GUITexture  guiTitle;
    public GUIText textTyToGold;

    void Awake()
    {
        // The last instance to wake becomes main; other classes reach this object only through it.
        main = this;
    }

    void Start()
    {
        btnMusic.OnStart();
        btnSpeak.OnStart();
        btnBag.OnStart();
        btnMoney.OnStart();
        btnItem.OnStart();

        btnContinue.OnStart();
        btnCancel.OnStart();
        btnAuto.OnStart();
        btnAutoCancel.OnStart();

        btnCardx2.OnStart();
        btnCardSGod.OnStart();
        btnCardScore.OnStart();

        btnQQ.OnStart();

        btnTyToGold.OnStart();

        // Channels 1 and 2 share chips 10/50/200 but show different gold textures; channel 3 uses
        // 200/500/1000. Any other channel adds no chips, leaving BetAnimal's index lookup without
        // entries. Chips are appended, so they must be filled before btnChip.OnStart reads them.
        if (ZYDefines.zyInfo.iChannelId == 1)
        {
            ZYDefines.lstChips.Add(10);
            ZYDefines.lstChips.Add(50);
            ZYDefines.lstChips.Add(200);
            goldType.gameObject.SetActive(false);
            goldTyType.gameObject.SetActive(true);
        }
        else if (ZYDefines.zyInfo.iChannelId == 2)
        {
            ZYDefines.lstChips.Add(10);
            ZYDefines.lstChips.Add(50);
            ZYDefines.lstChips.Add(200);
            goldType.gameObject.SetActive(true);
            goldTyType.gameObject.SetActive(false);
        }
        else if (ZYDefines.zyInfo.iChannelId == 3)
        {
            ZYDefines.lstChips.Add(200);
            ZYDefines.lstChips.Add(500);
            ZYDefines.lstChips.Add(1000);
            goldType.gameObject.SetActive(true);
            goldTyType.gameObject.SetActive(false);
        }

        btnChip.OnStart();

        // Loads by path, so channel 2 reads "Textures/Title/room2"; Resources.Load returns null
        // when no such asset exists.
        guiTitle.texture = (Texture)Resources.Load("Textures/Title/room" + ZYDefines.zyInfo.iChannelId);
        
        // Runs the keep-alive at once and then every 10 seconds; the method is looked up by its
        // string name, so renaming IAmAlive silently stops it.
        InvokeRepeating("IAmAlive", 0, 10);
    }

    void IAmAlive()
    {
        ZYNetwork.IAmAlive();
    }

    private float ftime;
    void Update()
    {
        // Login and the close check come first so a close request is honored even before login;
        // the round polling below needs isLogin.
        isLogin = ZYNetwork.IsLogin();
        ZYNetwork.UpdateNetwork();
        if (isLogin)
        {
            Gamestate = ZYNetwork.GetGameState();
            ZYNetwork.UpdateBet();
            ZYNetwork.UpdateRollText();
            // Gold is read from the library here and again below, one native call each.
            guiGold.text = ZYNetwork.Gold.ToString();
        }

        btnMusic.OnUpdate();
        btnSpeak.OnUpdate();
        btnBag.OnUpdate();
        btnMoney.OnUpdate();
        btnItem.OnUpdate();

        btnChip.OnUpdate();

        btnCardx2.OnUpdate();
        btnCardSGod.OnUpdate();
        btnCardScore.OnUpdate();

        btnQQ.OnUpdate();

        // On channel 1 with more than 100000 gold, a countdown panel appears and the application
        // quits once the wait exceeds 5 seconds. The label shows FloorToInt(6 - wait): 6 at 0 s, 5
        // at 0.3 s, 1 at 4.5 s.
        if (ZYNetwork.Gold > 100000 && ZYDefines.zyInfo.iChannelId == 1)
        {
            guiTyToGold.SetActive(true);
            btnTyToGold.OnUpdate();
            fTyToGoldWait += Time.deltaTime;
            if (fTyToGoldWait > 5)
                Application.Quit();
            textTyToGold.text = "(" + Mathf.FloorToInt(6 - fTyToGoldWait) + ")";
        }

        // Only the visible button set is updated: auto-cancel while auto bet is on,
        // continue/cancel/auto while it is off. Each isLeft check reads a button after its
        // OnUpdate this frame. The toggle swaps which set is active.
        if (ZYNetwork.AutoBet)
        {
            btnAutoCancel.OnUpdate();
            if (btnAutoCancel.isLeft)
            {
                ZYNetwork.AutoBet = false;
                btnAuto.gameObject.SetActive(true);
                btnCancel.gameObject.SetActive(true);
                btnContinue.gameObject.SetActive(true);
                btnAutoCancel.gameObject.SetActive(false);
            }
        }
        else
        {
            btnContinue.OnUpdate();
            btnCancel.OnUpdate();
            btnAuto.OnUpdate();
            if (btnAuto.isLeft)
            {
                ZYNetwork.AutoBet = true;
                btnAuto.gameObject.SetActive(false);
                btnCancel.gameObject.SetActive(false);
                btnContinue.gameObject.SetActive(false);
                btnAutoCancel.gameObject.SetActive(true);
            }
        }


        if (btnMusic.isLeft)
        {
            // texture 1 means muted. Pressing the button flips between full volume and silence
            // through the global AudioListener.
            if (btnMusic.texture == 1)
            {
                btnMusic.texture = 0;
                AudioListener.volume = 1.0f;
            }
            else
            {
                btnMusic.texture = 1;
                AudioListener.volume = 0;
            }
        }

        if (btnBag.isLeft)
        {
            ZYNetwork.OpenBag();
        }

        if (btnItem.isLeft)
        {
            ZYNetwork.OpenItem();
        }

        if (btnMoney.isLeft)
        {
            ZYNetwork.OpenMoney();
        }

        if (btnCancel.isLeft)
        {
            // Cancel always sends light 0 and animal 0 to the library.
            ZYNetwork.BetCancel(0, 0);
        }

        if (btnContinue.isLeft)
        {
            ZYNetwork.BetContine();
        }

        if (btnQQ.isLeft)
        {
            ZYNetwork.OpenQQ();
        }

        if (btnTyToGold.isLeft)
        {
            Application.Quit();
        }

        // test
        if (Input.GetKeyUp(KeyCode.Equals))
        {
            QualitySettings.IncreaseLevel();
            Debug.Log(QualitySettings.GetQualityLevel());
        }
        else if (Input.GetKeyUp(KeyCode.Minus))
        {
            QualitySettings.DecreaseLevel();
            Debug.Log(QualitySettings.GetQualityLevel());
        }

        // The horn shows in the second half of each 10-second cycle: at 13 s Repeat gives 3 and it
        // hides, at 17 s gives 7 and it shows.
        gbjHorn.SetActive(Mathf.Repeat(Time.time, 10) > 5);
    }

    /// <summary>
    /// Scans the 24 light slots for the first one equal to the result light at nIndex and stores
    /// that slot: if nLights[7] matches, nWheelPos[nIndex] becomes 7. With no match it logs and
    /// stores a random slot from Random.value times 24, floored.
    /// </summary>
    private void SetWheelPosByIndex(int nIndex)
    {
        for (int i = 0; i < 24; i++)
            if (ZYDefines.nLights[i] == ZYDefines.zyResult.nLights[nIndex])
            {
                ZYDefines.zyResult.nWheelPos[nIndex] = i;
                return;
            }

        Debug.LogError("SetWheelPosByIndex Error nLightID " + ZYDefines.zyResult.nWheelPos[nIndex]);
        ZYDefines.zyResult.nWheelPos[nIndex] = Mathf.FloorToInt(UnityEngine.Random.value * 24);
    }

    static public ZYInterface main;
}
