/// <summary>
/// Holds values as given. The character, length and emptiness rules in the constructor summary are
/// not checked here.
/// </summary>
public sealed class MtaGameUser
{

    /// <summary>
    /// Fields start as empty strings and become null only if null is passed or set.
    /// </summary>
    string worldName = string.Empty;
    /// <summary>
    /// 账号所属的大区
    /// </summary>
    public string WorldName
    {
        set
        {
            this.worldName = value;
        }
        get
        {
            return worldName;
        }
    }

    string account = string.Empty;
    /// <summary>
    /// 账号名称
    /// </summary>
    public string Account
    {
        set
        {
            this.account = value;
        }
        get
        {
            return account;
        }
    }

    string level = string.Empty;
    /// <summary>
    /// 游戏等级
    /// </summary>
    public string Level
    {
        set
        {
            this.level = value;
        }
        get
        {
            return level;
        }
    }

    /// <summary>
    /// 各参数是英文字母数字和下划线"_"组成;
    /// 长度不超过30个字节；
    /// 大小写不敏感；
    /// 没有前后顺序；
    /// 不可以为空，如果是空会被过滤掉。
    /// account和username要保持唯一性,多设备使用,不然导致统计统计数据紊乱.
    /// </summary>
    /// <param name="account">账号</param>
    /// <param name="worldName">账号所属的大区</param>
    /// <param name="level">游戏等级</param>
    public MtaGameUser(string account, string worldName, string level)
    {
        this.account = account;
        this.worldName = worldName;
        this.level = level;
    }
    /// <summary>
    /// 账号
    /// </summary>
    /// <param name="account"></param>
    public MtaGameUser(string account)
    {
        this.account = account;
    }
}
