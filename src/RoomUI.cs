/*
 * Drives the in-room heads-up display and the pause and result panel. Start looks up each widget
 * by its scene path under Canvas, and the RoomManager on the GameManager object. A coroutine then
 * fills the player icon and the skill button sprites after a short delay. Every frame, Update
 * copies RoomManager's player stats into the texts and sliders, plus the boss health once
 * RefreshBoss has found a boss. The button handlers forward input to the player's PlayerFather
 * component, and Win records which panel is showing so StartGame knows how to continue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class RoomUI : MonoBehaviour
{

    //玩家面板状态
    private Animator pausePanel;
    private Image pause_icon;
    private Text pause_level;
    private Text pause_name;
    private Text pause_power;
    private Text pause_goard;
    private Text pause_health;
    private Text pause_exp;
    private Text pause_game;
    /// <summary>
    /// Panel state shared by the pause and result methods: 0 before any panel, 1 when paused by
    /// PauseGame, 2 after a death and 3 after a clear reported to StopGame. StartGame branches on
    /// it.
    /// </summary>
    public int Win = 0;
    //玩家面板，游戏Ui
    private Button btn_up;//上
    private Button btn_left;//左
    private Button btn_right;//右
    private GameObject btn_skillOne;
    private GameObject btn_skillTwo;
    private GameObject btn_skillThree;
    private Text leveltext, nametext, goldtext, redtext, bluetext, yellowtext, killtext;

    private Image playericon;
    private Slider red, blue, yellow;
    /// <summary>
    /// Copied from roomManager.playermaxhealth on every frame by AlwaysUI; it is the red slider's
    /// divisor and the health figure the pause panel shows.
    /// </summary>
    private int maxRed;
    //BOSS面板
    public Animator bossPanel;
    public BossFather bossObj;
    public Image bossicon;
    public Text bosstext, bosshealth;
    public Slider bossSlider;
    /// <summary>
    /// Divisor for the boss bar in Update; this class never assigns it, so it must hold the boss's
    /// full health before bossObj is set.
    /// </summary>
    public int maxbossRed;
    //常用组件
    private RoomManager roomManager;
    private ManagerVars vars;
    public GameObject tip;
    void Start()
    {
        // Each lookup below needs its object to exist and be active at Start, because
        // GameObject.Find skips inactive objects.
        vars = ManagerVars.GetManagerVars();

        //游戏界面
        killtext = GameObject.Find("Canvas/playerPanel/killText").GetComponent<Text>();
        
        leveltext = GameObject.Find("Canvas/playerPanel/LevelText").GetComponent<Text>();
        nametext = GameObject.Find("Canvas/playerPanel/nameText").GetComponent<Text>();
        goldtext = GameObject.Find("Canvas/playerPanel/goldText").GetComponent<Text>();
        redtext = GameObject.Find("Canvas/playerPanel/redSlider/redText").GetComponent<Text>();
        bluetext = GameObject.Find("Canvas/playerPanel/blueSlider/blueText").GetComponent<Text>();
        yellowtext = GameObject.Find("Canvas/playerPanel/yellowSlider/yellowText").GetComponent<Text>();

        playericon = GameObject.Find("Canvas/playerPanel/playerIcon").GetComponent<Image>();
        red = GameObject.Find("Canvas/playerPanel/redSlider").GetComponent<Slider>();
        blue = GameObject.Find("Canvas/playerPanel/blueSlider").GetComponent<Slider>();
        yellow = GameObject.Find("Canvas/playerPanel/yellowSlider").GetComponent<Slider>();
        roomManager = GameObject.Find("GameManager").GetComponent<RoomManager>();
        //右下角四个按钮
        btn_up = GameObject.Find("Canvas/upButton").GetComponent<Button>();
        btn_left = GameObject.Find("Canvas/leftButton").GetComponent<Button>();
        btn_right = GameObject.Find("Canvas/rightButton").GetComponent<Button>();
        btn_skillOne = GameObject.Find("Canvas/SkillOneButton");
        btn_skillTwo = GameObject.Find("Canvas/SkillTwoButton");
        btn_skillThree = GameObject.Find("Canvas/SkillThreeButton");

        //玩家面板
        pausePanel = GameObject.Find("Canvas/PausePanel").GetComponent<Animator>();
        pause_icon = GameObject.Find("Canvas/PausePanel/Image").GetComponent<Image>();
        pause_name = GameObject.Find("Canvas/PausePanel/nameText").GetComponent<Text>();
        pause_level = GameObject.Find("Canvas/PausePanel/levelText").GetComponent<Text>();
        pause_health = GameObject.Find("Canvas/PausePanel/healthText").GetComponent<Text>();
        pause_exp = GameObject.Find("Canvas/PausePanel/expText").GetComponent<Text>();
        pause_power = GameObject.Find("Canvas/PausePanel/powerText").GetComponent<Text>();
        pause_goard = GameObject.Find("Canvas/PausePanel/goardText").GetComponent<Text>();
        pause_game = GameObject.Find("Canvas/PausePanel/gameText").GetComponent<Text>();
        //boss血条
        bossicon = GameObject.Find("Canvas/BossPanel/bossIcon").GetComponent<Image>();
        bosshealth = GameObject.Find("Canvas/BossPanel/redSlider/redText").GetComponent<Text>();
        bosstext = GameObject.Find("Canvas/BossPanel/nameText").GetComponent<Text>();
        bossSlider = GameObject.Find("Canvas/BossPanel/redSlider").GetComponent<Slider>();
        bossPanel = GameObject.Find("Canvas/BossPanel").GetComponent<Animator>();
       
        
        
        StartCoroutine(LaterStart());
    }
    IEnumerator LaterStart()
    {
        // OnceUI and the skill sprites run 0.1 seconds after Start, so they read roomManager's
        // name and skill indices as they stand at that point rather than during Start.
        yield return new WaitForSeconds(0.1f);
        OnceUI();
        // The three slot numbers held by roomManager index vars.SkillIcon directly, so each must
        // be a valid index into that array.
        btn_skillOne.GetComponent<Image>().sprite = vars.SkillIcon[roomManager.one];
        btn_skillTwo.GetComponent<Image>().sprite = vars.SkillIcon[roomManager.two];
        btn_skillThree.GetComponent<Image>().sprite = vars.SkillIcon[roomManager.three];
    }
    void Update()
    {
        AlwaysUI();

        // Stays null until RefreshBoss finds a boss, so the boss bar is left alone before then.
        if (bossObj != null)
        {
            bosshealth.text = bossObj.bosshealth.ToString();
            // Both casts keep the division in floats: 150 of 300 gives 0.5, where integer division
            // would give 0.
            bossSlider.value = (float)bossObj.bosshealth / (float)maxbossRed;
        }
    }

    public void OnceUI()
    {
        
        // Maps the four names to player_icon slots 0 to 3. A name matching none leaves the icon
        // unchanged, and the pause panel copies whatever sprite it already has.
        if (roomManager.playername == "猪小布")
        {
            playericon.sprite = vars.player_icon[0];
        }
        else if (roomManager.playername == "猪大力")
        {
            playericon.sprite = vars.player_icon[1];
        }
        else if (roomManager.playername == "猪益达")
        {
            playericon.sprite = vars.player_icon[2];
        }
        else if (roomManager.playername == "猪貂蝉")
        {
            playericon.sprite = vars.player_icon[3];
        }

        pause_icon.sprite = playericon.sprite;
        pause_name.text = "角色：" + roomManager.playername;
    }
    public void AlwaysUI()
    {
        maxRed = roomManager.playermaxhealth;
        nametext.text = roomManager.playername + "  LV" + roomManager.playerlevel;
        goldtext.text = roomManager.goldnum.ToString();
        bluetext.text = roomManager.playerblue.ToString();
        redtext.text = roomManager.playerhealth.ToString();
        yellowtext.text = roomManager.playerexp.ToString();
        // Mana and experience use a fixed scale of 100, so 40 fills the bar to 0.4. Health is
        // scaled by maxRed, so 30 of 120 gives 0.25.
        blue.value = roomManager.playerblue / 100f;
        red.value = (float)roomManager.playerhealth / (float)maxRed;
        yellow.value = roomManager.playerexp / 100f;
        // The cast drops the fraction of playTime, so 12.8 shows as 12 seconds.
        leveltext.text = "第" + roomManager.roomLevel + "层  " + (int)roomManager.playTime + "秒";
        killtext.text = "击杀数：" + roomManager.killNum + "/" + roomManager.maxKill;
    }
    //四个虚拟按键方法
    public void UpButton()
    {
        // The jump flag is set only while jumpnum is above zero; with no jumps left, the press
        // does nothing.
        if(roomManager.player.GetComponent<PlayerFather>().jumpnum>0)
        {
            roomManager.player.GetComponent<PlayerFather>().jumpPressed = true;
        }
    }
    public void AttackButton()
    {
       roomManager.player.GetComponent<PlayerFather>().Attack();
    }
    public void LeftButton()
    {
       // h is set before Move is called, so Move uses the new direction; StopButton later puts h
       // back to 0.
       roomManager.player.GetComponent<PlayerFather>().h = -1;
       roomManager.player.GetComponent<PlayerFather>().Move();
    }
    public void RightButton()
    {
        roomManager.player.GetComponent<PlayerFather>().h = 1;
        roomManager.player.GetComponent<PlayerFather>().Move();
    }
    public void SkillOneButton()
    {
        roomManager.player.GetComponent<PlayerFather>().SkillOne();
    }
    public void SkillTwoButton()
    {
        roomManager.player.GetComponent<PlayerFather>().SkillTwo();
    }
    public void SkillThreeButton()
    {
        roomManager.player.GetComponent<PlayerFather>().SkillThree();
    }
    public void StopButton()
    {
        // Only clears the direction; unlike the move buttons, it does not call Move.
        roomManager.player.GetComponent<PlayerFather>().h = 0;
        
    }
    //返回菜单方法
    public void QuitButton()
    {
        // Saves through RoomManager before the main scene replaces this one.
        roomManager.QuitSave();
        SceneManager.LoadScene("MainScene");
    }
    //暂停游戏
    public void PauseGame()
    {
        // Win 1 tells StartGame that this panel is a plain pause that may be resumed.
        Win = 1;
        roomManager.Pause = true;
        SetTip("暂停游戏");
        pause_game.text = "暂停游戏";
        pause_game.color = new Color32(106, 180, 226, 255);
        pausePanel.Play("pause_appear");
        pause_level.text = "等级：" + roomManager.playerlevel;
        // maxRed is the value AlwaysUI stored on the last frame.
        pause_health.text = "生命力：" + maxRed;
        pause_exp.text = "经验：" + roomManager.playerexp;
        pause_power.text = "攻击力：" + roomManager.playerpower;
        pause_goard.text = "防御力：" + roomManager.playergoard;
    }
    //通关游戏
    public void StopGame(bool w)
    {
        // w false means the player died and gives Win 2; w true means the floor is cleared and
        // gives Win 3. After that, the stats are filled as in PauseGame, but no tip is shown.
        if (!w)
        {
            Win = 2;
            pause_game.text = "角色死亡";
            pause_game.color = new Color32(255, 0, 0, 255);
        }
        else
        {
            Win = 3;
            pause_game.text = "恭喜通关";
            pause_game.color = new Color32(255, 153, 0, 255);
        }


        roomManager.Pause = true;
        pausePanel.Play("pause_appear");
        pause_level.text = "等级：" + roomManager.playerlevel;
        pause_health.text = "生命力：" + maxRed;
        pause_exp.text = "经验：" + roomManager.playerexp;
        pause_power.text = "攻击力：" + roomManager.playerpower;
        pause_goard.text = "防御力：" + roomManager.playergoard;

    }
    //继续游戏
    public void StartGame()
    {
        // Resume: shows a tip, hides the panel and clears Pause.
        if (Win == 1)
        {
            SetTip("游戏继续");
            pausePanel.Play("pause_quit");
            roomManager.Pause = false;
        }
        else if (Win == 2)
        {
            // A dead player gets only a tip: the panel stays open and Pause stays true.
            SetTip("角色已死亡");
        }
        else if (Win == 3)
        {
            // Next floor: the kill count resets, the floor number goes up, and both panels close
            // before NextRoom runs.
            roomManager.killNum = 0;
            SetTip("进入下一层");
            roomManager.roomLevel += 1;
            bossPanel.SetTrigger("quit");
            pausePanel.Play("pause_quit");
            roomManager.Pause = false;
            // A player at or below 0 health is set back to 1 with isDie cleared, so they enter the
            // next room alive.
            if (roomManager.playerhealth <= 0)
            {
                roomManager.playerhealth = 1;
                roomManager.player.GetComponent<PlayerFather>().isDie = false;
            }
            roomManager.NextRoom();
        }
    }
    //重新开始方法
    //方法：重新加载本场景
    //在按键onclick对象直接调用
    public void AgainGame()
    {
        // Reloading the Room scene discards everything held by this scene's objects.
        SceneManager.LoadScene("Room");
    }
    //出现boss方法
    public void RefreshBoss()
    {
        // Once bossObj is assigned, Update starts driving the boss bar on each frame.
        bossObj = GameObject.FindGameObjectWithTag("Boss").GetComponent<BossFather>();
        if (bossObj!=null)
        {
            bossPanel.SetTrigger("appear");
        }
    }
    //气泡文字的方法
    public void SetTip(string tiptext)
    {
        // Each call makes its own copy of the tip prefab under this object and removes it 1.5
        // seconds later, so calls made close together show tips that overlap.
        GameObject go = Instantiate(tip, transform);
        go.GetComponent<Text>().text = tiptext;
        Destroy(go, 1.5f);
    }
}
