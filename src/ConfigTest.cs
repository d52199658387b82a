using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads a sectioned text file of "[section]" headers and "key=value" lines into a nested
/// dictionary keyed by section, then key.
/// </summary>
public class ConfigTest : MonoBehaviour
{
    public Text text;
    public string configPath;//保存配置文件的地址

    public Dictionary<string, Dictionary<string, string>> dic;//保存数据的字典结构

    private void Awake()
    {
        // Requires a scene object named "Text" carrying a Text component.
        text = GameObject.Find("Text").GetComponent<Text>();
        //加载当前平台下streamingAssets的文件路径
        configPath = Path.Combine(Application.streamingAssetsPath, "playerData.txt");
        //确保字典的创建
        if (dic == null)
        {
            dic = new Dictionary<string, Dictionary<string, string>>();
            // Loading only happens when the dictionary was just created, so data already present
            // is not reloaded.
            LoadConfig();
        }
    }

    /// <summary>
    /// 加载配置文件
    /// </summary>
    private void LoadConfig()
    {
        text.text = configPath;

        //查找文件地址是否存在
        if (File.Exists(configPath))
        {
            Debug.Log("查到文件但无法读取");
            string[] lines = File.ReadAllLines(configPath);
            // The file needs at least three lines here before parsing starts.
            text.text = "读取成功" + lines[2];
            BuildDic(lines);
        }
    }

    private void BuildDic(string[] lines)
    {
        string currentKey = null;
        string value = null;
        string key = null;

        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            if (string.IsNullOrEmpty(line))
            {
                continue;
            }
            if (line.StartsWith("[")) //开头是[ 的一定是存储块的标题
            {
                // Section name is the text between the leading "[" and the first "]", so
                // "[Player]" gives "Player".
                currentKey = line.Substring(1, line.IndexOf("]") - 1);
                if (dic.ContainsKey(currentKey))
                {
                    // A repeated section name stops parsing altogether; lines after it are not
                    // read.
                    return;
                }
                dic.Add(currentKey, new Dictionary<string, string>());

            }
            else
            {

                // Empty pieces are dropped, so "a==b" still yields "a" and "b", and anything after
                // a second "=" is ignored. "a=" or a line with no "=" gives an empty value.
                string[] line_ent = line.Split(new char[1] { '=' }, System.StringSplitOptions.RemoveEmptyEntries);
                key = line_ent[0].Trim();
                value = line_ent.Length > 1 ? line_ent[1].Trim() : "";

                if (value.StartsWith("\""))
                {
                    // Both the leading and the trailing quote are removed.
                    value = value.Substring(1).TrimEnd('"');
                }
                // Keys before any section header, or a key repeated within one section, make this
                // call throw.
                dic[currentKey].Add(key, value);

            }
            Debug.Log("数据录入游戏成功");
        }
    }
}
