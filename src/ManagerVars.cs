/*
 * ScriptableObject holding the prefab and sprite lists the game indexes into. GetManagerVars loads
 * it from a Resources folder by the name ManagerVarsContainer. Callers index some lists in
 * parallel, such as boss with bossIcon, or enemy with the names in EnemyManager.LoadEnemyData.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "CreatManagerVarsContainer")]
public class ManagerVars : ScriptableObject
{
    public static ManagerVars GetManagerVars()
    {
        return Resources.Load<ManagerVars>("ManagerVarsContainer");
    }

    public List<GameObject> main_Figure = new List<GameObject>();
    public List<Sprite> player_photograph = new List<Sprite>();
    public List<GameObject> player = new List<GameObject>();
    public List<Sprite> player_icon = new List<Sprite>();
    public List<GameObject> enemy = new List<GameObject>();
    public List<GameObject> boss = new List<GameObject>();
    public List<Sprite> bossIcon = new List<Sprite>();
    public List<GameObject> room_num = new List<GameObject>();
    public List<GameObject> hurtText = new List<GameObject>();
    public List<GameObject> Prop = new List<GameObject>();
    public List<Sprite> SkillThreeBG = new List<Sprite>();
    public List<Sprite> SkillIcon = new List<Sprite>();
    /// <summary>
    /// BossPepperKing reads index 0 as a Pepper and index 1 as Redenvelopes.
    /// </summary>
    public List<GameObject> BossBall = new List<GameObject>();
    public List<GameObject> PlayerBall = new List<GameObject>();
}
