/*
 * A pick bonus and the prize pop-up that follows it. MoveBarMniGame_pre skins its panel from the
 * level's resource pack, and each tile tap reveals the next multiplier in TopCollectMinigame,
 * lighting one of three marks for x2, x3 or x5. A third mark of any one kind reveals the remaining
 * tiles and shrinks the panel away. Destroying the panel sends the coin award and opens
 * MoveBarWinStep with "5". MoveBarWinStep_Pre shows coins or free spins depending on its
 * parameter, and on close or after ten seconds it hands the result back and allows the next spin.
 */
using System;
using UnityEngine;

public class MoveBarMniGame_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject[] Main;
    public GameObject[] Title;
    public GameObject[] Multiple;
    public UISprite BG;
    public UISprite x5bgBG;
    public UISprite x3bgBG;
    public UISprite x2bgBG;
    public UILabel WinNumLab;
    /// <summary>
    /// The number of tiles opened so far, which is also the TopCollectMinigame index the next tap
    /// reads.
    /// </summary>
    private int Num = 0;
    /// <summary>
    /// 0-based indexes of the opened tiles, so that GameEnd skips them.
    /// </summary>
    System.Collections.Generic.List<int> HasOpen = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Each counter starts at 1 and names the next mark child, "1" to "3", to light under its Title
    /// entry. Reaching 4 after the third mark ends the game.
    /// </summary>
    private int red = 1;
    private int green = 1;
    private int bule = 1;
    void Start()
    {
        safeUseDB();
        InitBG();
        for (int i = 0; i < Multiple.Length; i++)
        {
            // Setting a component's name renames its GameObject, here to "x" plus the multiplier
            // at the same position. TopCollectMinigame must have at least as many entries as
            // Multiple.
            Multiple[i].GetComponent<UISprite>().name = "x" + m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectMinigame[i];
        }
        WinNumLab.text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.OnlyRewardCoins.ToString("n0");
    }
    void InitBG()
    {
        string srcName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        string imgName = "MiniGamebg";
        Texture2D imgtex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(srcName, imgName);
        // Each picture is a texture from the level's pack, put onto its sprite through the atlas
        // manager with the same "AllPngWH" arguments every time.
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BG, imgName, imgtex, "AllPngWH", string.Empty);
        BG.MakePixelPerfect();

        imgName = "x2bg";
        imgtex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(srcName, imgName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(x2bgBG, imgName, imgtex, "AllPngWH", string.Empty);

        imgName = "x3bg";
        imgtex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(srcName, imgName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(x3bgBG, imgName, imgtex, "AllPngWH", string.Empty);

        imgName = "x5bg";
        imgtex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(srcName, imgName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(x5bgBG, imgName, imgtex, "AllPngWH", string.Empty);

        imgName = "MiniGameIcon";
        imgtex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(srcName, imgName);
        // Every tile gets the same MiniGameIcon picture.
        for (int i = 0; i < Main.Length; i++)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Main[i].GetComponent<UISprite>(), imgName, imgtex, "AllPngWH", string.Empty);
            Main[i].GetComponent<UISprite>().MakePixelPerfect();
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        
    }

    public void F_ShowAlert(string Parameter)
    {
        
    }
    void Update()
    {
        // Every frame, the collect sprites of the MoveBarObj object are hidden for as long as this
        // panel exists.
        MoveBar_pre mp = GameObject.Find("MoveBarObj").GetComponent<MoveBar_pre>();
        for (int i = 0; i < mp.SpriteCollects.Length; i++)
        {
            mp.SpriteCollects[i].SetActive(false);
        }
    }
    void OnClickGoto(GameObject indexObj)
    {
        // The collider is turned off first, so each tile can be counted only once.
        indexObj.GetComponent<BoxCollider>().enabled = false;
        // Tiles are named "Icon1", "Icon2" and so on, so the index is 1-based: tile "Icon3" shows
        // Multiple[2] and is stored as 2 in HasOpen.
        int index = int.Parse(indexObj.name.Replace("Icon", string.Empty));
        HasOpen.Add(index - 1);
        // The multiplier comes from list order, not from which tile was tapped.
        string EffectName = "x" + m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectMinigame[Num];
        string srcName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D imgtex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(srcName, EffectName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Multiple[index - 1].GetComponent<UISprite>(), EffectName, imgtex, "AllPngWH", string.Empty);
        Multiple[index - 1].GetComponent<UISprite>().MakePixelPerfect();
        Multiple[index - 1].SetActive(true);
        indexObj.GetComponent<TweenAlpha>().enabled = true;
        // A multiplier other than x2, x3 or x5 still shows its picture but lights no mark and
        // cannot end the game.
        switch (EffectName)
        {
            case "x2":
                Title[0].transform.Find(bule.ToString()).gameObject.SetActive(true);
                bule ++;
                if (bule == 4)
                    GameEnd();
                break;
            case "x3":
                Title[1].transform.Find(green.ToString()).gameObject.SetActive(true);
                green ++;
                if (green == 4)
                    GameEnd();
                break;
            case "x5":
                Title[2].transform.Find(red.ToString()).gameObject.SetActive(true);
                red ++;
                if (red == 4)
                    GameEnd();
                break;
        }
        Num ++;
    }
    /// <summary>
    /// Reveals every unopened tile with the next list entries after the picks', in tile order, and
    /// disables its collider, then shrinks the panel and destroys it after 2.2 s so the reveal stays
    /// visible.
    /// </summary>
    private void GameEnd()
    {
        string srcName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string EffectName = string.Empty;
        for (int i = 0; i < Multiple.Length; i++)
        {
            if(!HasOpen.Contains(i))
            {
                EffectName = "x" + m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectMinigame[++Num];
                Texture2D imgtex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(srcName, EffectName);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Multiple[i].GetComponent<UISprite>(), EffectName, imgtex, "AllPngWH", string.Empty);
                Multiple[i].GetComponent<UISprite>().MakePixelPerfect();

                Main[i].GetComponent<BoxCollider>().enabled = false;
                Main[i].GetComponent<TweenAlpha>().enabled = true;
                Multiple[i].SetActive(true);
            }
        }
        HasOpen.Clear();
        // The 2.2 s delay keeps the reveal and the shrink visible; the destroy then runs
        // OnDestroy, which pays and opens the prize pop-up.
        GetComponent<TweenScale>().Play(false);
        Destroy(gameObject, 2.2f);
    }
    void OnDestroy()
    {
        // Sends RewardCoins through AddCoin and sets the pending alert's return to Cancel before
        // opening the prize pop-up with "5", which shows RewardCoins as coins.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddCoin, m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString(), null);
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoveBarWinStep, "5", null, string.Empty, false);
    }
}

/// <summary>
/// The prize pop-up of a top-collect reward. F_ShowAlert fills it by parameter, and every way of
/// closing it, whether tap, Esc or the timer, goes through OnClickClose.
/// </summary>
public class MoveBarWinStep_Pre : ViewBase, AlertHandler, EventHandler
{

    public UISprite BG;
    public UISprite ButtonBG;
    string ButtonBGName = string.Empty;
    public UILabel label1;
    public UILabel label2;
    public UILabel label3;
    public GameObject[] CoinsEff;
    public GameObject[] FreeSpinEff;
    /// <summary>
    /// The effect slot to use: 0 for LilRed and 1 for RoseAndBeast. Any other level keeps 0.
    /// </summary>
    private int index = 0;
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        InitBG();
        // Closes itself after 10 s unless it has already been closed.
        Invoke("OnClickGoto", 10f);
    }

    void InitBG()
    {

        string srcName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        string imgName = "WinStepBG";
        Texture2D imgtex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(srcName, imgName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BG, imgName, imgtex, "AllPngWH", string.Empty);
        BG.MakePixelPerfect();

        imgName = ButtonBGName;
        imgtex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(srcName, imgName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ButtonBG, imgName, imgtex, "AllPngWH", string.Empty);
        ButtonBG.MakePixelPerfect();

    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    public void F_ShowAlert(string Parameter)
    {
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name)
        {
            case "LilRed":
                index = 0;
                break;
            case "RoseAndBeast":
                index = 1;
                break;
        }
        // "1", "3" and "5" show RewardCoins as coins and hide BG; "2" and "4" show FreeSpinNum as
        // free spins and keep BG. Any other parameter leaves the labels unchanged.
        switch (Parameter)
        {
            case "1":
                this.label1.text = string.Empty;
                this.label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString("n0");
                this.label3.text = "Coins";
                BG.enabled = false;
                CoinsEff[index].SetActive(true);
                break;
            case "2":
                this.label1.text = string.Empty;
                this.label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinNum.ToString();
                this.label3.text = "FreeSpin";
                FreeSpinEff[index].SetActive(true);
                break;
            case "3":
                this.label1.text = string.Empty;
                this.label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString("n0");
                this.label3.text = "Coins";
                BG.enabled = false;
                CoinsEff[index].SetActive(true);
                break;
            case "4":
                this.label1.text = string.Empty;
                this.label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinNum.ToString();
                this.label3.text = "FreeSpin";
                FreeSpinEff[index].SetActive(true);
                break;
            case "5":
                this.label1.text = string.Empty;
                this.label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString("n0");
                this.label3.text = "Coins";
                BG.enabled = false;
                CoinsEff[index].SetActive(true);
                break;
        }
    }

    public void OnClickClose()
    {
        // The collect count is reset before paying out.
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        // The label3 text chosen in F_ShowAlert decides the payout path: coins go out through
        // OnlyAddCoinAdmin with "true".
        if (label3.text == "Coins")
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString(), "true");
        else if (label3.text == "FreeSpin")
        {
            m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
            // V_IfTopFreeSpin is cleared as it is read, so AddRank "3" is sent only once for each
            // time the flag is set.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "3", null);
            }
        }
        // Every close path lets the machine spin again and ends the alert with forgo.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
    /// <summary>
    /// The target of the 10 s Invoke in Start.
    /// </summary>
    void OnClickGoto()
    {
        OnClickClose();
    }
}
