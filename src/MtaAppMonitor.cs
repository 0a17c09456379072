/// <summary>
/// Holds the measurements of one monitored request: request and response sizes, elapsed
/// milliseconds, return code, sampling rate, a result type, and an interface name fixed by the
/// constructor. The setters store values without checks, so negative sizes or unknown codes are
/// kept as given. A new instance starts with result type success (0), sampling 1 and every other
/// number 0.
/// </summary>
public sealed class MtaAppMonitor
{

    /// <summary>
    /// 成功
    /// </summary>
    public static int SUCCESS_RESULT_TYPE = 0;
    /// <summary>
    /// 请求失败
    /// </summary>
    public static int FAILURE_RESULT_TYPE = 1;

    public static int LOGIC_FAILURE_RESULT_TYPE = 2;


    private long requestSize = 0;

    /// <summary>
    /// 请求包大小
    /// </summary>
    public long RequestSize
    {
        set
        {
            this.requestSize = value;
        }

        get
        {
            return this.requestSize;
        }
    }
    private long responseSize = 0;

    /// <summary>
    /// 响应包大小
    /// </summary>
    public long ResponseSize
    {
        set
        {
            this.responseSize = value;
        }

        get
        {
            return this.responseSize;
        }
    }
    /// <summary>
    /// Copied from SUCCESS_RESULT_TYPE as each instance is built; that static field is not
    /// readonly, so the starting value is whatever it holds at that moment.
    /// </summary>
    private int resultType = SUCCESS_RESULT_TYPE;

    /// <summary>
    /// 请求结果类型
    /// </summary>
    public int ResultType
    {
        set
        {
            this.resultType = value;
        }

        get
        {
            return this.resultType;
        }
    }
    private long millisecondsConsume = 0;

    /// <summary>
    /// 请求消耗时间
    /// </summary>
    public long MillisecondsConsume
    {
        set
        {
            this.millisecondsConsume = value;
        }

        get
        {
            return this.millisecondsConsume;
        }
    }
    private int returnCode = 0;

    /// <summary>
    /// 请求返回码
    /// </summary>
    public int ReturnCode
    {
        set
        {
            this.returnCode = value;
        }

        get
        {
            return this.returnCode;
        }
    }

    private int sampling = 1;

    /// <summary>
    /// 请求采样率
    /// </summary>
    public int Sampling
    {
        set
        {
            this.sampling = value;
        }

        get
        {
            return this.sampling;
        }
    }
    private string interfaceName = string.Empty;

    public string InterfaceName
    {
        get
        {
            return this.interfaceName;
        }
    }

    /// <summary>
    /// InterfaceName has no setter, so this is the only place the name is set; a null argument
    /// replaces the string.Empty default as is.
    /// </summary>
    public MtaAppMonitor(string interfaceName)
    {
        this.interfaceName = interfaceName;
    }
}
