/*
 * Spawns enemies and the boss. In every unpaused frame the g countdown runs, and each time it
 * reaches zero LoadEnemyData picks a random enemy prefab. It looks up that enemy's base stats and
 * per-level growth from EnemyData, scales them by roomLevel, stores them in the public stat
 * fields, and instantiates the prefab under one of three spawn points. The new enemy reads those
 * fields in its StartEnemy. Once killNum reaches maxKill, LoadBossData does the same once for a
 * boss, filling the boss fields and updating the boss UI.
 */
using System.Globalization;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public RoomManager roomManager;
    public ManagerVars vars;

    private EnemyData enemyData;
    /// <summary>
    /// Seconds between spawns. g starts at this value, so the first enemy appears after 4 seconds.
    /// </summary>
    private float GenerateCD = 4f;//少于初始cd没用
    public float g;
    public Transform point1;
    public Transform point2;
    public Transform point3;
    /// <summary>
    /// Six strings from EnemyData: base health, power and armour as integers, then their per-level
    /// growth as floats.
    /// </summary>
    public string[] enemydata = new string[6];

    public int enemyhealth;
    public int enemypower;
    public int enemygoard;

    /// <summary>
    /// Cleared by LoadBossData, so the boss spawns only once after the kill target is met.
    /// </summary>
    private bool loadBoss;

    public int bosshealth;
    public int bosspower;
    public int bossgoard;


    private void Awake()
    {
        FindPoint();
    }

    private void Start()
    {
        enemyData = GetComponent<EnemyData>();
        vars = ManagerVars.GetManagerVars();
        roomManager = GameObject.Find("GameManager").GetComponent<RoomManager>();
        g = GenerateCD;
        loadBoss = true;
    }

    private void Update()
    {
        if (roomManager.Pause)
        {
            return;
        }
        GenerateEnemy();
        if (roomManager.killNum >= roomManager.maxKill&&loadBoss)//杀到最大值后，生成boss，杀了boss就会切换
        {
            LoadBossData();
        }
    }

    public void InvokeFindPoint()
    {
        // Delays FindPoint by 0.1 seconds before the spawn points are read.
        Invoke("FindPoint", 0.1f);
    }
    public void FindPoint()
    {
        // The spawn points are the first three children of this object, so it needs at least three
        // children.
        point1 = this.transform.GetChild(0);
        point2 = this.transform.GetChild(1);
        point3 = this.transform.GetChild(2);
    }
    public void GenerateEnemy()//生成怪物
    {
        g -= Time.deltaTime;
        if (g <= 0)
        {
            g = GenerateCD;
            LoadEnemyData();
        }
    }
    public void LoadEnemyData()
    {
        // The index selects both the prefab in vars.enemy and the data name below, so their orders
        // must match. An index above 4 matches no branch and reuses the previous enemydata.
        int index = UnityEngine.Random.Range(0, vars.enemy.Count);
        if (index == 0)
        {
            enemydata = enemyData.GetData("Dumplings");
        }
        else if (index == 1)
        {
            enemydata = enemyData.GetData("Pillow");
        }
        else if (index == 2)
        {
            enemydata = enemyData.GetData("BoomPepper");
        }
        else if (index == 3)
        {
            enemydata = enemyData.GetData("Shoes");
        }
        else if (index == 4)
        {
            enemydata = enemyData.GetData("Pen");
        }

        int health = int.Parse(enemydata[0]);
        int power = int.Parse(enemydata[1]);
        int goard = int.Parse(enemydata[2]);
        // InvariantCulture makes the growth values parse with a dot as the decimal separator on
        // any system locale.
        float mhealth = float.Parse(enemydata[3], CultureInfo.InvariantCulture);
        float mpower = float.Parse(enemydata[4], CultureInfo.InvariantCulture);
        float mgoard = float.Parse(enemydata[5], CultureInfo.InvariantCulture);

        // Stats grow linearly from room 1; for example, health 20 with growth 5 in room 3 gives 20
        // + 5 * 2 = 30. The cast below truncates any fraction.
        float nowhealth = health + mhealth * (roomManager.roomLevel - 1);
        float nowpower = power + mpower * (roomManager.roomLevel - 1);
        float nowgoard = goard + mgoard * (roomManager.roomLevel - 1);


        enemyhealth = (int)nowhealth;
        enemypower = (int)nowpower;
        enemygoard = (int)nowgoard;

        // Range(1, 4) yields 1, 2 or 3.
        int pointIndex = UnityEngine.Random.Range(1, 4);

        if (pointIndex == 1)
        {
            Instantiate(vars.enemy[index], point1);
        }
        else if (pointIndex == 2)
        {
            Instantiate(vars.enemy[index], point2);
        }
        if (pointIndex == 3)
        {
            Instantiate(vars.enemy[index], point3);
        }
    }

    public void LoadBossData()
    {
        loadBoss = false;
        // Only index 0 has a data name here, so any other boss index reuses the last enemydata.
        int index = UnityEngine.Random.Range(0, vars.boss.Count);
        if (index == 0)
        {
            enemydata = enemyData.GetData("PepperKing");
        }
        int health = int.Parse(enemydata[0]);
        int power = int.Parse(enemydata[1]);
        int goard = int.Parse(enemydata[2]);
        float mhealth = float.Parse(enemydata[3], CultureInfo.InvariantCulture);
        float mpower = float.Parse(enemydata[4], CultureInfo.InvariantCulture);
        float mgoard = float.Parse(enemydata[5], CultureInfo.InvariantCulture);

        float nowhealth = health + mhealth * (roomManager.roomLevel - 1);
        float nowpower = power + mpower * (roomManager.roomLevel - 1);
        float nowgoard = goard + mgoard * (roomManager.roomLevel - 1);


        bosshealth = (int)nowhealth;
        bosspower = (int)nowpower;
        bossgoard = (int)nowgoard;
        // The boss always spawns at point1, and its icon comes from bossIcon at the same index as
        // the prefab.
        Instantiate(vars.boss[index], point1);
        roomManager.roomUI.bossicon.sprite = vars.bossIcon[index];
        // maxbossRed takes the full starting health before RefreshBoss is called.
        roomManager.roomUI.maxbossRed = bosshealth;
        roomManager.roomUI.bosstext.text = "辣酱大魔王";
        roomManager.roomUI.RefreshBoss();
    }
}
