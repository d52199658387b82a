/*
 * Scene-wide state for one run. Awake loads the saved run, spawns the saved room prefab and the
 * chosen character, and Start turns the character's level into health, attack and defence through
 * PlayerData. Other scripts read and write the public fields (health, energy, experience, gold,
 * Pause) directly. Update levels up at 100 experience and caps energy at 100. NextRoom saves,
 * swaps in a random room and respawns the player; QuitSave writes the shared run save and the
 * per-character level save.
 */
using LitJson;
using System.Globalization;
using UnityEngine;

//房间管理器
public class RoomManager : SaveGame
{
    public Transform playerpoint;

    public ManagerVars vars;
    private PlayerData playerData;

    //存储角色属性
    public string[] playerdata = new string[7];                                                   
    public GameObject player;
    public GameObject roomScene;

    public RoomUI roomUI;

    //暂停
    public bool Pause;

    //-------------存档用变量------------------
    public int goldnum;
    public string choosename;
    public int room;
    public int roomLevel;
    public float playTime;
    public float killNum;
    public float maxKill;
    public int one;
    public int two;
    public int three;

    //-------------角色属性--------------------
    public string playername;
    public int playerlevel;
    public int playerhealth;                                                              
    public int playerpower;                                                                
    public int playergoard;
	public int playerblue = 100;
    public int playerexp;
    public int playermaxhealth;   

    /// <summary>
    /// Order matters: the save must be loaded before room and choosename are used, and LastSet must
    /// set playerlevel before roomLevel copies it.
    /// </summary>
    void Awake()
    {
        //将游戏的帧数设置为60
        Application.targetFrameRate = 60;

        playerData = GetComponent<PlayerData>();
        vars = ManagerVars.GetManagerVars();
        LoadDataByBin();

        //生成房间下的面板
        roomScene = Instantiate(vars.room_num[room], transform);

        LastSet();

        roomLevel = playerlevel;
    }

    private void Start()
    {
        // Runs after Awake, so the level that LastSet read from the character save is already in
        // place.
        LoadData();
        roomUI = GameObject.Find("Canvas").GetComponent<RoomUI>();
    } 

    void Update()
    {
        if (Pause == false)
        {
            playTime += Time.deltaTime;
        }

        // One level per frame, so 250 experience takes two frames to reach 50. Each level-up
        // recomputes the stats and so refills health.
        if (playerexp >= 100)
        {
            playerlevel+=1;
            playerexp -= 100;
            TipText("等级提升", new Vector4(255, 255, 255, 255),player.transform);
            LoadData();
        }

		if (playerblue >= 100)
		{
			playerblue = 100;
		}
	}

    //开始下一个房间
    public void NextRoom()
    {
        QuitSave();

        //销毁当前房间
        Destroy(roomScene);

        //随机抽取一个房间
        room = Random.Range(0, vars.room_num.Count);
        //生成房间下的面板
        roomScene = Instantiate(vars.room_num[room], transform);

        // Destroy only takes effect at the end of the frame, so LastSet is delayed to let
        // GameObject.Find locate the new room's playerPoint rather than the old one.
        Invoke("LastSet", 0.1f);
    }

    //继续游戏
    public override void SetGame(Save save)
    {
        // Builds the per-character key, for example "saveXiaobu", which is the same key QuitSave
        // writes.
        ForeverLoad("save" + save.choosename);
        room = save.room;
        goldnum = save.gold;
        choosename = save.choosename;
    }

    //打开游戏初始化
    public void LastSet()
    {
        playerpoint = GameObject.Find("playerPoint").transform;

        // A name outside the four cases spawns no character and leaves level and experience
        // unchanged.
        if (choosename == "Xiaobu")
        {
            player = Instantiate(vars.player[0], playerpoint);
            playerlevel = saveXiaobu.Level;
            playerexp = saveXiaobu.Exp;
        }
        else if (choosename == "Dali")
        {
            player = Instantiate(vars.player[1], playerpoint);
            playerlevel = saveDali.Level;
            playerexp = saveDali.Exp;
        }
        else if (choosename == "Yida")
        {
            player = Instantiate(vars.player[2], playerpoint);
            playerlevel = saveYida.Level;
            playerexp = saveYida.Exp;

        }
        else if (choosename == "Diaochan")
        {
            player = Instantiate(vars.player[3], playerpoint);
            playerlevel = saveDiaochan.Level;
            playerexp = saveDiaochan.Exp;
        }

        //保证相机还可以跟随
        GameObject.Find("Main Camera").GetComponent<CameraFallow>().FindPlayer();

        Debug.Log("金币:" + goldnum + "角色:" + choosename +"等级:"+ playerlevel +"经验:"+playerexp+ "房间号:" + room);

    }

    //加载游戏中角色等级属性
    public void LoadData()
    {
        // GetData returns null for an unknown name, and the indexing below then throws.
        playerdata = playerData.GetData(choosename);

        playername = playerdata[0];//角色名称
        int health = int.Parse(playerdata[1]);//初始血量
        int power = int.Parse(playerdata[2]);//初始攻击
        int goard = int.Parse(playerdata[3]);//初始防御
        // Growth values are parsed with the invariant culture, so the decimal point is read the
        // same under any system locale.
        float mhealth = float.Parse(playerdata[4], CultureInfo.InvariantCulture);//血量成长
        float mpower = float.Parse(playerdata[5], CultureInfo.InvariantCulture);//攻击成长
        float mgoard = float.Parse(playerdata[6], CultureInfo.InvariantCulture);//防御成长

        // Stats grow linearly from level 1. Xiaobu at level 3 has 300 + 72.73 × 2 = 445.46 health,
        // truncated to 445, and that value becomes both current and max health.
        float nowhealth = health + mhealth * (playerlevel - 1);
        float nowpower = power + mpower * (playerlevel - 1);
        float nowgoard = goard + mgoard * (playerlevel - 1);

        playerhealth = (int)nowhealth;
        playermaxhealth = (int)nowhealth;
        playerpower = (int)nowpower;
        playergoard = (int)nowgoard;


        Debug.Log("名字" + playername + "等级" + playerlevel + "血量" + playerhealth + "攻击力" + playerpower + "防御力" + playergoard);
    }

    //退出
    public void QuitSave()
    {
        // The shared save holds gold, character and room; level and experience go to a separate
        // save for each character.
        save.gold = goldnum;
        save.choosename = choosename;
        save.room = room;

        SaveDataByBin();

        if (choosename == "Xiaobu")
        {
            saveXiaobu.Level = playerlevel;
            saveXiaobu.Exp = playerexp;
            ForeverSave("saveXiaobu");

            Debug.Log(choosename);
        }
        else if (choosename == "Dali")
        {
            saveDali.Level = playerlevel;
            saveDali.Exp = playerexp;
            ForeverSave("saveDali");

        }
        else if (choosename == "Yida")
        {
            saveYida.Level = playerlevel;
            saveYida.Exp = playerexp;
            ForeverSave("saveYida");
        }
        else if (choosename == "Diaochan")
        {
            saveDiaochan.Level = playerlevel;
            saveDiaochan.Exp = playerexp;
            ForeverSave("saveDiaochan");
        }
    }

    //播放文本提示
    public void TipText(string text, Vector4 colorNum,Transform tr)
    {
        // The Vector4 is converted to a Color for the TextMesh, and the text object is removed
        // after 1 second.
        GameObject go = Instantiate(vars.hurtText[0], tr.position, Quaternion.identity);
        go.transform.GetChild(0).GetComponent<TextMesh>().text = text;
        go.transform.GetChild(0).GetComponent<TextMesh>().color = colorNum;

        Destroy(go, 1f);
    }
}
