using UnityEngine;

/// <summary>
/// 英雄等级和经验存储
/// </summary>
public class SaveXiaobu
{

    /// <summary>
    /// These field values are the defaults a fresh instance starts with, before any saved data
    /// replaces them.
    /// </summary>
    public int Level = 1;
    public int Exp = 12;

}
/// <summary>
/// 英雄等级和经验存储
/// </summary>
public class SaveDali
{
    public int Level = 5;
    public int  Exp   = 44;

}
/// <summary>
/// 英雄等级和经验存储
/// </summary>
public class SaveYida
{
    public int Level = 7;
    public int  Exp   = 54;

}
/// <summary>
/// 英雄等级和经验存储
/// </summary>
public class SaveDiaochan
{
    public int Level = 3;
    public int  Exp   = 14;

}
