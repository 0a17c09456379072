/*
 * Wires the design module: it maps views to mediators and event types to commands. It also defines
 * the event classes and the roof parameter holders that those events carry. Roof and drawing
 * requests reach their commands only through the mappings set up in Configure.
 */
using System;
using System.Collections.Generic;
using SunHouse.Bean;

public class DesignConfig : BaseConfig
{
	public override void Configure()
	{
		// Base configuration runs before this module adds its own mappings.
		base.Configure();

		//绘图页面
		mediatorMap.Map<DrawTmpView>().ToMediator<DrawTmpMediator>();
		
		//操作界面
		mediatorMap.Map<Assets.Scripts.App.Module.Design.ToolView>().ToMediator<ToolMediator>();
	
		//画屋顶参数界面
		mediatorMap.Map<CreateRoofParamView>().ToMediator<CreateRoofMediator>();

        //创建图形
        eventCommandMap.Map(CreateDrawTmpEvent.Type.CreateDuobianxingByBianchang).ToCommand<CreateDrawTmpCommand>();
        // All eight CreateDrawTmpEvent types go to the single CreateDrawTmpCommand, which
        // therefore has to tell requests apart by event type.
        eventCommandMap.Map(CreateDrawTmpEvent.Type.CreateDuobianxingByRadius).ToCommand<CreateDrawTmpCommand>();
        eventCommandMap.Map(CreateDrawTmpEvent.Type.CreateLxing).ToCommand<CreateDrawTmpCommand>();
        eventCommandMap.Map(CreateDrawTmpEvent.Type.CreateRectangle).ToCommand<CreateDrawTmpCommand>();
        eventCommandMap.Map(CreateDrawTmpEvent.Type.CreateAoxing).ToCommand<CreateDrawTmpCommand>();
        eventCommandMap.Map(CreateDrawTmpEvent.Type.CreateTuxing).ToCommand<CreateDrawTmpCommand>();
        eventCommandMap.Map(CreateDrawTmpEvent.Type.CreateUnRegularByBianchang).ToCommand<CreateDrawTmpCommand>();
        eventCommandMap.Map(CreateDrawTmpEvent.Type.CreateUnRegularByRadius).ToCommand<CreateDrawTmpCommand>();
       
        //创建屋顶
        eventCommandMap.Map(CreateRoofEvent.Type.CreateHuRoof).ToCommand<CreateRoofCommand>();
        // All four roof types share CreateRoofCommand. Each event carries only the parameter
        // object matching its constructor.
        eventCommandMap.Map(CreateRoofEvent.Type.CreateZhuiRoof).ToCommand<CreateRoofCommand>();
        eventCommandMap.Map(CreateRoofEvent.Type.CreatePoRoof).ToCommand<CreateRoofCommand>();
        eventCommandMap.Map(CreateRoofEvent.Type.CreateRenZhiRoof).ToCommand<CreateRoofCommand>();
        
        //墙拖动命令
        eventCommandMap.Map(InsertEvent.Type.ScalePlane).ToCommand<InsertCommand>();
        // A ClearHuXingEvent carries nothing but its type, so the command gets no other data from
        // it.
        eventCommandMap.Map(ClearHuXingEvent.Type.ClearHuXing).ToCommand<ClearHuXingCommand>();
	}
		
}

public class ClearHuXingEvent : BaseEvent
{
    public ClearHuXingEvent(Enum type) : base(type)
    {
    }

    public enum Type
    {
        ClearHuXing
    }
}

/// <summary>
/// One event class serves every drawing request. Each constructor fills a subset of fields and the
/// rest keep their defaults of 0, so which fields mean anything depends on the constructor used.
/// </summary>
public class CreateDrawTmpEvent : BaseEvent
{
    public enum Type
    {
        CreateDuobianxingByRadius,
        CreateDuobianxingByBianchang,
        CreateRectangle,
        CreateLxing,
        CreateAoxing,
        CreateTuxing,
        CreateUnRegularByBianchang,
        CreateUnRegularByRadius,
    }

    public int Count;
    public float Length;
    public float Height;
    public float X1;
    public float X2;
    public float X3;
    public float Y1;
    public float Y2;
    public float Y3;
    public int ResCount;
    public float EntentLength;

    /// <summary>
    /// Argument types pick the overload: (type, 3, 2f) binds here because int matches Count
    /// exactly, while (type, 3f, 2f) binds to the length-and-height constructor.
    /// </summary>
    public CreateDrawTmpEvent(Enum type,int count,float length) : base(type)
    {
        Count = count;
        Length = length;
    }

    /// <summary>
    /// X3 stays 0 here; only the five-float constructor fills it.
    /// </summary>
    public CreateDrawTmpEvent(Enum type,float outLen,float innerLen,float outHeight,float innerHeight) : base(type)
    {
        X1 = outLen;
        X2 = innerLen;
        Y1 = outHeight;
        Y2 = innerHeight;
    }

    public CreateDrawTmpEvent(Enum type, float length,float height) : base(type)
    {
        Length = length;
        Height = height;
    }


    public CreateDrawTmpEvent(Enum type, float sunLen,float leftLen,float rightLen,float sunHeight,float innerHeight) : base(type)
    {
        X1 = sunLen;
        X2 = leftLen;
        X3 = rightLen;
        Y1 = sunHeight;
        Y2 = innerHeight;
        
    }

    /// <summary>
    /// A call such as (type, 4, 1.5f, 2, 0.3f) binds here, not to the four-float constructor,
    /// because its int arguments match exactly.
    /// </summary>
    public CreateDrawTmpEvent(Enum type, int count, float length,int resCount,float ententLength) : base(type)
    {
        Count = count;
        Length = length;
        ResCount = resCount;
        EntentLength = ententLength;
    }
}

/// <summary>
/// Plain holder for one roof's values. RoofHeight, HuRoofSuoJin and HuHeight are set by the
/// parameter view, while PlaneBean and CorVertices stay null until assigned.
/// </summary>
public class HuRoofParam
{
    private int directionIndex;
    private float huRoofSuoJin;
    private float huHeight;
    private float roofHeight;
    private SunHousePlaneBean planeBean;
    private List<SunHouseVertexBean> corVertices;

    /// <summary>
    /// Sets the four numeric fields only; PlaneBean and CorVertices remain null.
    /// </summary>
    public HuRoofParam(int directionIndex, float huRoofSuoJin, float huHeight, float roofHeight)
    {
        this.directionIndex = directionIndex;
        this.huRoofSuoJin = huRoofSuoJin;
        this.huHeight = huHeight;
        this.roofHeight = roofHeight;
    }

    public HuRoofParam()
    {
        
    }

    public int DirectionIndex
    {
        get => directionIndex;
        set => directionIndex = value;
    }

    public float HuRoofSuoJin
    {
        get => huRoofSuoJin;
        set => huRoofSuoJin = value;
    }

    public float HuHeight
    {
        get => huHeight;
        set => huHeight = value;
    }

    public float RoofHeight
    {
        get => roofHeight;
        set => roofHeight = value;
    }

    public SunHousePlaneBean PlaneBean
    {
        get => planeBean;
        set => planeBean = value;
    }

    public List<SunHouseVertexBean> CorVertices
    {
        get => corVertices;
        set => corVertices = value;
    }
}

public class PoRoofParam
{
    private int directionIndex;
    private float roofHeight;
    private SunHousePlaneBean planeBean;
    private List<SunHouseVertexBean> corVertices;

    public PoRoofParam()
    {
    }

    public int DirectionIndex
    {
        get => directionIndex;
        set => directionIndex = value;
    }

    public float RoofHeight
    {
        get => roofHeight;
        set => roofHeight = value;
    }

    public SunHousePlaneBean PlaneBean
    {
        get => planeBean;
        set => planeBean = value;
    }

    public List<SunHouseVertexBean> CorVertices
    {
        get => corVertices;
        set => corVertices = value;
    }
}

public class RenZhiRoofParam
{
    private int directionIndex;
    private float roofHeight;
    private float roofLength;
    private SunHousePlaneBean planeBean;
    private List<SunHouseVertexBean> corVertices;

    public RenZhiRoofParam()
    {
    }

    public int DirectionIndex
    {
        get => directionIndex;
        set => directionIndex = value;
    }

    public float RoofHeight
    {
        get => roofHeight;
        set => roofHeight = value;
    }

    public float RoofLength
    {
        get => roofLength;
        set => roofLength = value;
    }

    public List<SunHouseVertexBean> CorVertices
    {
        get => corVertices;
        set => corVertices = value;
    }

    public SunHousePlaneBean PlaneBean
    {
        get => planeBean;
        set => planeBean = value;
    }
}

/// <summary>
/// Unlike the other holders, this one has no direction index or vertex list.
/// </summary>
public class ZhuiRoofParam
{
    private float roofHeight;
    private SunHousePlaneBean planeBean;

    public ZhuiRoofParam()
    {
    }

    public float RoofHeight
    {
        get => roofHeight;
        set => roofHeight = value;
    }

    public SunHousePlaneBean PlaneBean
    {
        get => planeBean;
        set => planeBean = value;
    }
}

/// <summary>
/// Each constructor stores one parameter object and leaves the other three null, so a handler must
/// read the property that matches the event type. Nothing checks that the Enum passed agrees with
/// the kind of parameter given.
/// </summary>
public class CreateRoofEvent : BaseEvent
{
    private HuRoofParam huParam;
    private ZhuiRoofParam zhuiParam;
    private RenZhiRoofParam renZhiParam;
    private PoRoofParam poParam;

    public enum Type{
        CreateHuRoof,  //创建 弧形屋顶
        CreateZhuiRoof,  //创建 锥形屋顶
        CreatePoRoof,   //创建 破屋顶
        CreateRenZhiRoof,   //创建 人字屋顶
    }

    public CreateRoofEvent(Enum type,HuRoofParam huPram) : base(type)
    {
        huParam = huPram;
    }

    public CreateRoofEvent(Enum type,ZhuiRoofParam zhuiPram) : base(type)
    {
        zhuiParam = zhuiPram;
    }

    public CreateRoofEvent(Enum type,RenZhiRoofParam renZhiPram) : base(type)
    {
        renZhiParam = renZhiPram;
    }

    public CreateRoofEvent(Enum type,PoRoofParam poParam) : base(type)
    {
        this.poParam = poParam;
    }

    public HuRoofParam HuParam
    {
        get => huParam;
        set => huParam = value;
    }

    public ZhuiRoofParam ZhuiParam
    {
        get => zhuiParam;
        set => zhuiParam = value;
    }

    public RenZhiRoofParam RenZhiParam
    {
        get => renZhiParam;
        set => renZhiParam = value;
    }

    public PoRoofParam poRoofParam
    {
        get => poParam;
        set => poParam = value;
    }
}

/// <summary>
/// Carries a plane, an integer scale type and a scale amount; DesignConfig routes ScalePlane to
/// InsertCommand.
/// </summary>
public class InsertEvent : BaseEvent
{
    private int scaleType;
    private float scaleNum;
    private SunHousePlaneBean sunHousePlaneBean;

    public enum Type
    {
        ScalePlane,
    }

    public int ScaleType
    {
        get => scaleType;
        set => scaleType = value;
    }

    public float ScaleNum
    {
        get => scaleNum;
        set => scaleNum = value;
    }

    public SunHousePlaneBean SunHousePlaneBean
    {
        get => sunHousePlaneBean;
        set => sunHousePlaneBean = value;
    }

    public InsertEvent(Enum type, SunHousePlaneBean planeBean,int scaleType, float scale) : base(type)
    {
        this.scaleType = scaleType;
        this.scaleNum = scale;
        this.sunHousePlaneBean = planeBean;
    }
}
