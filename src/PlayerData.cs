/*
 * Holds each character's base stats and per-level growth as string arrays, looked up by character
 * name so that RoomManager.LoadData can parse them.
 */
using UnityEngine;

//角色数据
public class PlayerData : MonoBehaviour
{
    //角色名字 血量 攻击 防御 血量成长 攻击成长 防御成长
    private string[] Listxiaobu = new string[] { "猪小布", "300", "50", "10", "72.73", "14.65", "2.93" };
    private string[] Listdali = new string[] { "猪大力", "280", "48", "11", "67.87", "13.66", "3.02" };
    private string[] Listyida = new string[] { "猪益达", "270", "52", "9", "65.96", "15.63", "2.84" };
    private string[] Listdiaochan = new string[] { "猪貂蝉", "290", "50", "9", "69.8", "15.66", "2.79" };

    /// <summary>
    /// 得到角色数据
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    public string[] GetData(string n)
    {
        // Returns the stored array itself, not a copy, so a caller that writes into it changes the
        // data for later lookups; any name other than the four cases returns null.
        switch (n)
        {
            case "Xiaobu":
                return Listxiaobu;
            case "Dali":
                return Listdali;
            case "Yida":
                return Listyida;
            case "Diaochan":
                return Listdiaochan;
        }
        return null;
    }

}
