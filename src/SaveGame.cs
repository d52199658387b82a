/*
 * Keeps game data as JSON files in Application.persistentDataPath, using LitJson. Save holds gold,
 * room and the chosen name, and it is written to byBin.txt and read back from it. Loaded values go
 * to the virtual SetGame for subclasses to apply. ForeverSave and ForeverLoad pick one of five
 * held objects by a key string that also serves as the file name, and ForeverLoad writes the
 * in-memory object first when its file is missing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using LitJson;


/// <summary>
/// save类
/// </summary>
[System.Serializable]
public class Save
{

    public int gold;
    public int room;
    public string choosename = "Xiaobu";
}

//购买角色状态类
public class SavePlayer
{
    /// <summary>
    /// Default flags: the first entry is 1 and the other five are 0. ForeverLoad writes these
    /// defaults when no savePlayer file exists yet.
    /// </summary>
    public int[] savePlayer = { 1, 0, 0, 0, 0, 0 };
}
public class SaveGame : MonoBehaviour
{
    /// <summary>
    /// Live objects: ForeverSave writes them out and ForeverLoad replaces them with new
    /// deserialized instances.
    /// </summary>
    public Save save = new Save();
    public SavePlayer savePlayer = new SavePlayer();
    public SaveXiaobu saveXiaobu = new SaveXiaobu();
    public SaveDali saveDali = new SaveDali();
    public SaveYida saveYida = new SaveYida();
    public SaveDiaochan saveDiaochan = new SaveDiaochan();

    public GameObject tip;
    //生成气泡弹窗
    public void SetTip(string tiptext)
    {
        GameObject go = Instantiate(tip, transform);

        go.GetComponent<Text>().text = tiptext;

        Destroy(go, 1.5f);

    }
    /// <summary>
    /// 存取save数据方法
    /// xiaobu测试用
    /// </summary>
    public void SaveDataByBin()
    {
        //xiaobu数据的存储路径
        string path = Application.persistentDataPath + "/byBin.txt";

        //保存数据--写入要保存的数据
        string jsonStr = JsonMapper.ToJson(save);
        // Replaces any earlier contents of byBin.txt.
        File.WriteAllText(path, jsonStr);
        // The tip prefab is optional; without it the save happens silently.
        if (tip != null)
        {
            SetTip("新建数据成功");
        }

    }

    public void LoadDataByBin()
    {
        //指定数据路径
        string path = Application.persistentDataPath + "/byBin.txt";

        //将数据从存储文件中读取出来
        string jsonStr = File.ReadAllText(path);
        // This local hides the field, so loading leaves this.save unchanged and only SetGame sees
        // the loaded values. File.ReadAllText above throws if byBin.txt does not exist.
        Save save = JsonMapper.ToObject<Save>(jsonStr);

        //加载游戏数据
        SetGame(save);
    }
    /// <summary>
    ///  已经完成实现(在子类重写方法)
    /// 加载游戏数据时自动调用该方法
    /// 将加载得到的数据save
    /// 让游戏属性数据==加载的数据
    /// </summary>
    /// <param name="save"></param>
    public virtual void SetGame(Save save)
    {




    }

    //通过Json格式读取文件

    //写一个函数专门实现永久保存数据(添加)
    public void ForeverSave(string n)
    {
        // The key forms the file name, so "saveDali" becomes saveDali.txt in persistentDataPath.
        string path = Application.persistentDataPath + "/" + n + ".txt";

        string jsonstr;

        if (n == "savePlayer")
        {
            jsonstr = JsonMapper.ToJson(savePlayer);
            Debug.Log("保存角色购买成功");
        }
        else if(n == "saveXiaobu")
        {
            jsonstr = JsonMapper.ToJson(saveXiaobu);
            Debug.Log("保存小布成功");
        }
        else if(n == "saveDali")
        {
            jsonstr = JsonMapper.ToJson(saveDali);
            Debug.Log("保存大力成功");
        }
        else if (n == "saveYida")
        {
            jsonstr = JsonMapper.ToJson(saveYida);
            Debug.Log("保存益达成功");
        }
        else if (n == "saveDiaochan")
        {
            jsonstr = JsonMapper.ToJson(saveDiaochan);
            Debug.Log("保存貂蝉成功");
        }
        else
        {
            jsonstr = null;
        }

        // StreamWriter(path) creates the file or overwrites it rather than appending.
        StreamWriter sw = new StreamWriter(path);
        sw.Write(jsonstr);
        sw.Close();
    }

    //写一个函数专门实现永久加载 (添加)
    public void ForeverLoad(string n)
    {
        string path = Application.persistentDataPath + "/" + n + ".txt";

        if (File.Exists(path))
        {
            //判断文件是否存在

            //读取文件的内容
            StreamReader sr = new StreamReader(path);

            string jsonStr = sr.ReadToEnd();

            sr.Close();
            // The same keys as ForeverSave; each branch swaps the field for a new object built
            // from the file.
            if (n == "savePlayer")
            {
                savePlayer = JsonMapper.ToObject<SavePlayer>(jsonStr);
            }
            else if(n == "saveXiaobu")
            {
                saveXiaobu = JsonMapper.ToObject<SaveXiaobu>(jsonStr);
            }
            else if(n == "saveDali")
            {
                saveDali = JsonMapper.ToObject<SaveDali>(jsonStr);
            }
            else if(n == "saveYida")
            {
                saveYida = JsonMapper.ToObject<SaveYida>(jsonStr);
            }
            else if(n == "saveDiaochan")
            {
                saveDiaochan = JsonMapper.ToObject<SaveDiaochan>(jsonStr);
            }
            else
            {
                Debug.Log("啥也不是");
            }
        }
        else
        {

            Debug.Log("文件不存在");
            //不存在的话先保存一份文件，再调用加载函数 
            ForeverSave(n);
            ForeverLoad(n);
        }
    }
}
