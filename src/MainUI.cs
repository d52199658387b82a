/*
 * The main-menu controller builds on SaveGame. Awake reloads the savePlayer record and the binary
 * save, writing the save file first if it does not exist, and SetGame copies a Save's gold and
 * name into gold and the static playerName. Buttons open and close the character and market panels
 * by playing animator states. MainSave writes gold, playerName and a random room index back before
 * the Room scene loads. Update copies gold into goldtext every frame, so changes made by other
 * classes such as MarketUI show at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 主页面UI
/// </summary>
public class MainUI : SaveGame
{
    public Animator figurePanel;

    public Animator marketPanel;

    public Text goldtext;

    public int room;

    public  int gold;
    /// <summary>
    /// Because this is static, FigureUI and other classes share one selection without holding a
    /// MainUI reference, and the value outlives scene loads.
    /// </summary>
    public static string playerName;

    public ManagerVars vars;

    void Awake()
    {
        Application.targetFrameRate = 60;
        ForeverLoad("savePlayer");
        // On first run a save is written from the current values before loading, so LoadDataByBin
        // always has a file to read.
        if (!System.IO.File.Exists(Application.persistentDataPath + "/byBin.txt"))
        {

            SaveDataByBin();
            SetTip("新建再读取完成");
        }   
        LoadDataByBin();

    }

    void Start()
    {
        figurePanel = GameObject.Find("FigurePanel").GetComponent<Animator>();
        marketPanel = GameObject.Find("MarketPanel").GetComponent<Animator>();
        goldtext = GameObject.Find("GoldPanel/goldText").GetComponent<Text>();
        // vars is assigned only here, so MainSave, which reads vars.room_num, needs Start to have
        // run.
        vars = ManagerVars.GetManagerVars();

    }

    // Update is called once per frame
    void Update()
    {
        goldtext.text = gold.ToString();
    }

    /// <summary>
    /// 进入角色页面按钮方法
    /// </summary>
    public  void FigureButton()
    {
        // Reloading before the panel opens lets the character panel see purchases saved since
        // Awake.
        ForeverLoad("savePlayer");
        figurePanel.Play("figurepanel_appear");
        
    }

    /// <summary>
    /// 进入商店页面按钮方法
    /// </summary>
    public  void MarketButton()
    {
        ForeverLoad("savePlayer");
        marketPanel.Play("figurepanel_appear");
    }

    /// <summary>
    /// 进入游戏主场景方法
    /// </summary>
    public void UnilimitedButton()
    {
        MainSave();
        SceneManager.LoadScene("Room");
    }

    /// <summary>
    /// 退出角色页面按钮方法
    /// </summary>
    public   void FigureQuitMainButton()
    {
        figurePanel.Play("figurepanel_quit");
    }

    /// <summary>
    /// 退出商店页面方法
    /// </summary>
    public  void MarketQuitMainButton()
    {
        marketPanel.Play("figurepanel_quit");
    }

    public  void Gold()
    {
        gold += 12;
        SetTip("添加金币成功");
    }

    public  void Setting()
    {
        SetTip("设置");
    }
    /// <summary>
    /// 存储主页面数据
    /// </summary>
    public void MainSave(){
        save.gold = gold;
        save.choosename = playerName;
        // The upper bound is exclusive, so with three entries in room_num the index is 0, 1 or 2.
        save.room = Random.Range(0, vars.room_num.Count);
        SaveDataByBin();
        SetTip("临时存储金币数量" + gold + "角色" + playerName +"房间号" + save.room);
    }
    /// <summary>
    /// 重写保存方法
    /// </summary>
    /// <param name="save">存储类</param>
    public override void SetGame(Save save){
        gold = save.gold;
        playerName = save.choosename;
        SetTip("数据读取使用成功：金币数量" + gold + "角色" + playerName +"房间号" + save.room);
    }

    /// <summary>
    /// 测试用
    /// </summary>
    public void C(){
        // Resets gold, the stored name and the four character level and experience records to
        // starting values, writing each under its own key. Only savePlayer index 0 stays owned.
        gold = 0;
        save.gold = 0;
        save.choosename = "Xiaobu";
        SaveDataByBin();

        savePlayer.savePlayer = new int[]{1,0,0,0,0,0};
        ForeverSave("savePlayer");

        saveDali.Level = 1;
        saveDali.Exp = 0;
        ForeverSave("saveDali");

        saveXiaobu.Level = 1;
        saveXiaobu.Exp = 0;
        ForeverSave("saveXiaobu");

        saveYida.Level = 1;
        saveYida.Exp = 0;
        ForeverSave("saveYida");

        saveDiaochan.Level = 1;
        saveDiaochan.Exp = 0;
        ForeverSave("saveDiaochan");
        
        SetTip("重置存档完毕");
    }

    public void OnlineBtn(){
        SetTip("正在开发，暂未开放");
    }
    public void ChooseBtn(){
        SetTip("正在开发，暂未开放");
    }
}
