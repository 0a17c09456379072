/*
 * Defines the serializable records a window-frame layout is stored in: the frame's two outline
 * points, its frame and bar join types, a product id, a guid and one list for each kind of part
 * (sashes, mullion bars, glass panes with holes, fly screens and their leaves, double leaves,
 * handles, folding leaves, security frames). BaseJsonFrame holds what all frames share, and each
 * subclass adds the measurements of one outline shape. Every constructor takes Vector3 points and
 * keeps only x and y. Part lists are stored as passed, while the four guid group lists start empty
 * for callers to fill.
 */
using Assets.Scripts.Comm;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// 绘制图纸参数对象
/// </summary>
[Serializable]
public struct DrawPictureParameter
{
    [SerializeField]
    public int produceID; //生产Id
    [SerializeField]
    public float totalWidthMM; //绘图窗框尺寸宽度（MM）
    [SerializeField]
    public float totalHeightMM;//绘图窗框尺寸高度（MM）

    /// <summary>
    /// Parameters come as width, height, id, which is not the field order, so positional callers
    /// must pass the production id last.
    /// </summary>
    public DrawPictureParameter(float _totalWidthMM, float _totalHeightMM, int _produceID)
    {
        totalWidthMM = _totalWidthMM;
        totalHeightMM = _totalHeightMM;
        produceID = _produceID;
    }
}

/// <summary>
/// 带json数据窗框对象(兼容json 1.0窗型无guid字段)
/// </summary>
[Serializable]
public struct JsonFrameStruct{
    [SerializeField]
    public string typeName; //json文件里的typeName字段
    [SerializeField]
    public string jsonData; //数据结构，即json文件

    /// <summary>
    /// Keeps a whole frame's JSON as one raw string beside its typeName, so the text is carried
    /// without being parsed here.
    /// </summary>
    public JsonFrameStruct(string _typeName, string _jsonData)
    {
        typeName = _typeName;
        jsonData = _jsonData;
    }
}

/// <summary>
/// 基础窗型json对象
/// </summary>
[Serializable]
public class BaseJsonFrame {
    /// <summary>
    /// Set from the x and y of the constructor's p1MM; any z value is dropped.
    /// </summary>
    public Vector2 p1;
    public Vector2 p2;
    public FrameType FrameType;
    public BarJoinType BarJoinType;

    [SerializeField]
    public int ProductID;
    /// <summary>
    /// Not marked SerializeField, but Unity's serializer still writes it because it is a public
    /// field of a Serializable class.
    /// </summary>
    public string guid;

    [SerializeField]
    public List<JsonLeaves> Leaves;//扇(推拉等)边框数据
    [SerializeField]
    public List<JsonBar> Mullions;//窗格边框数据
    [SerializeField]
    public List<JsonGlass> Glasses;//玻璃数据
    [SerializeField]
    public List<JsonFlyScreen> FlyScreens;//防蚊网
    [SerializeField]
    public List<JsonScreenLeave> ScreenLeaves;//防蚊网边框
    [SerializeField]
    public List<JsonDoubleLeaves> DoubleLeaves; //双扇中间调和
    [SerializeField]
    public List<JsonDoubleScreenLeaves> DoubleScreenLeaves; //双扇中间防蚊网调和
    [SerializeField]
    public List<JsonGlassSashs> Sashs; //拉手
    [SerializeField]
    public List<JsonScreenSashs> ScreenSashs; //防蚊网中间 拉手
    [SerializeField]
    public List<JsonFoldLeaf> FoldLeafs; //折叠门
    [SerializeField]
    public List<JsonSecurityFrame> SecurityFrames; //安全牖

    /// <summary>
    /// These four guid lists are never taken from constructor arguments; a freshly built frame has
    /// all four empty and callers add entries afterwards.
    /// </summary>
    [SerializeField]
    public List<string> UpGuidGroup;
    [SerializeField]
    public List<string> DownGuidGroup;
    [SerializeField]
    public List<string> LeftGuidGroup;
    [SerializeField]
    public List<string> RightGuidGroup;

    /// <summary>
    /// Assigns every argument to its field as given: the lists are kept by reference, so later
    /// changes the caller makes to a passed list show up in this frame, and a null list stays null.
    /// Subclasses forward their arguments here but take them in their own order.
    /// </summary>
    public BaseJsonFrame(string _guid, Vector3 p1MM, Vector3 p2MM, FrameType frameType, int productID, BarJoinType barJoinType,
        List<JsonLeaves> leaves, List<JsonBar> mullions, List<JsonGlass> glasses, List<JsonFlyScreen> flyScreens, List<JsonScreenLeave> screenLeaves,
        List<JsonDoubleLeaves> doubleLeaves, List<JsonDoubleScreenLeaves> doubleScreenLeaves, List<JsonGlassSashs> glassSashs,
        List<JsonScreenSashs> screenSashs, List<JsonFoldLeaf> foldLeaf, List<JsonSecurityFrame> securityFrames)
    {
        guid = _guid;
        // Only x and y are kept, so a point (1200, 800, 5) is stored as (1200, 800).
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
        FrameType = frameType;
        ProductID = productID;
        BarJoinType = barJoinType;
        Leaves = leaves;
        Mullions = mullions;
        Glasses = glasses;
        FlyScreens = flyScreens;
        ScreenLeaves = screenLeaves;
        DoubleLeaves = doubleLeaves;
        DoubleScreenLeaves = doubleScreenLeaves;
        Sashs = glassSashs;
        ScreenSashs = screenSashs;
        FoldLeafs = foldLeaf;
        SecurityFrames = securityFrames;

        // Built new on each construction, so these lists are never null after the constructor runs
        // even though no caller supplies them.
        UpGuidGroup = new List<string>();
        DownGuidGroup = new List<string>();
        LeftGuidGroup = new List<string>();
        RightGuidGroup = new List<string>();
    }
}

/// <summary>
/// 普通形窗型Json定义
/// </summary>
[Serializable]
public class JsonFrame : BaseJsonFrame {
    /// <summary>
    /// Adds no fields and passes every argument to BaseJsonFrame in the same order, so it differs
    /// from the base only by its type.
    /// </summary>
    public JsonFrame(string guid, Vector3 p1MM, Vector3 p2MM,FrameType frameType,int productID,BarJoinType barJoinType,
        List<JsonLeaves> leaves,List<JsonBar> mullions,List<JsonGlass> glasses, List<JsonFlyScreen> flyScreens, List<JsonScreenLeave> screenLeaves,
        List<JsonDoubleLeaves> doubleLeaves, List<JsonDoubleScreenLeaves> doubleScreenLeaves, List<JsonGlassSashs> glassSashs, 
        List<JsonScreenSashs> screenSashs, List<JsonFoldLeaf> foldLeaf, List<JsonSecurityFrame> securityFrames) : 
        base(guid,p1MM,p2MM,frameType,productID,barJoinType,leaves,mullions,glasses,flyScreens,screenLeaves,doubleLeaves,doubleScreenLeaves,glassSashs,screenSashs,foldLeaf,securityFrames) {}
}

/// <summary>
/// 尖-缺角窗json对象定义
/// </summary>
[Serializable]
public struct JsonUnfilledCornerStruct {
    [SerializeField]
    public int pos;//0:左上 1:右上 2:右下 3:左下
    [SerializeField]
    public float widthMM; //缺角长度
    [SerializeField]
    public float heightMM; //缺角高度

    /// <summary>
    /// Stores pos, widthMM and heightMM as given; nothing checks that pos is one of the four listed
    /// corner codes.
    /// </summary>
    public JsonUnfilledCornerStruct(int pos, float widthMM, float heightMM) {
        this.pos = pos;
        this.widthMM = widthMM;
        this.heightMM = heightMM;
    }
}

/// <summary>
/// 尖-切角窗json对象定义
/// </summary>
[Serializable]
public class JsonFrameUC : BaseJsonFrame {
    /// <summary>
    /// Kept as the list passed in, with no length check, so nothing enforces four entries or
    /// distinct pos values.
    /// </summary>
    [SerializeField]
    public List<JsonUnfilledCornerStruct> cornerList;//四个切角

    /// <summary>
    /// Unlike the base constructor, the corner list comes before securityFrames here, so positional
    /// callers must keep that order.
    /// </summary>
    public JsonFrameUC(string guid, Vector3 p1MM, Vector3 p2MM,FrameType frameType, 
        int productID, BarJoinType barJoinType, List<JsonLeaves> leaves, List<JsonBar> mullions,
        List<JsonGlass> glasses,List<JsonFlyScreen> flyScreens,List<JsonScreenLeave> screenLeaves,
        List<JsonDoubleLeaves> doubleLeaves, List<JsonDoubleScreenLeaves> doubleScreenLeaves, List<JsonGlassSashs> glassSashs,
        List<JsonScreenSashs> screenSashs, List<JsonFoldLeaf> foldLeaf, 
        List<JsonUnfilledCornerStruct> _cornerList, List<JsonSecurityFrame> securityFrames) : 
            base(guid, p1MM, p2MM,frameType,productID, barJoinType, leaves, mullions, glasses, flyScreens, screenLeaves, doubleLeaves, doubleScreenLeaves, glassSashs, screenSashs, foldLeaf, securityFrames) {
        cornerList = _cornerList;
    }
}

/// <summary>
/// 尖-斜边窗json对象定义
/// </summary>
[Serializable]
public class JsonFrameBEW : BaseJsonFrame {
    [SerializeField]
    public float leftHeightMM; //左立边的高度
    [SerializeField]
    public float rightHeightMM; //右立边的高度
    [SerializeField]
    public float widthMM; //下底边的长度
    [SerializeField]
    public QuaDrangleBarJoinType quaDrangleBarJoinType; //角点类型，暂不可修改

    /// <summary>
    /// Shape values sit between productID and frameType, and the width comes before the two
    /// heights; all three are floats, so passing them in the wrong order still compiles and
    /// silently swaps the measurements.
    /// </summary>
    public JsonFrameBEW(string guid, Vector3 p1MM, Vector3 p2MM, BarJoinType barJoinType,
        int productID, QuaDrangleBarJoinType _quaDrangleBarJoinType, float _widthMM,
        float _leftHeightMM, float _rightHeightMM, FrameType frameType,
        List<JsonLeaves> leaves, List<JsonBar> mullions,List<JsonGlass> glasses, List<JsonFlyScreen> flyScreens,List<JsonScreenLeave> screenLeaves,
        List<JsonDoubleLeaves> doubleLeaves, List<JsonDoubleScreenLeaves> doubleScreenLeaves, List<JsonGlassSashs> glassSashs,
        List<JsonScreenSashs> screenSashs, List<JsonFoldLeaf> foldLeaf, List<JsonSecurityFrame> securityFrames) : 
           base(guid, p1MM, p2MM,frameType,productID, barJoinType, leaves, mullions, glasses, flyScreens, screenLeaves, doubleLeaves, doubleScreenLeaves, glassSashs, screenSashs, foldLeaf, securityFrames) {
        leftHeightMM = _leftHeightMM;
        rightHeightMM = _rightHeightMM;
        widthMM = _widthMM;
        quaDrangleBarJoinType = _quaDrangleBarJoinType;
    }
}

/// <summary>
/// 尖形三角窗json对象定义
/// </summary>
[Serializable]
public class JsonFrameTR : BaseJsonFrame {
    [SerializeField]
    public float heightMM; //P1P4 直边的高度
    [SerializeField]
    public float triHeightMM; //右下角三角的P1P2高度
    [SerializeField]
    public float widthMM; //P3P4长度

    /// <summary>
    /// Takes width, then height, then triangle height, all floats; a swapped order compiles without
    /// error and stores the values in the wrong fields.
    /// </summary>
    public JsonFrameTR(string guid, Vector3 p1MM, Vector3 p2MM, BarJoinType barJoinType,
        int productID,float _widthMM,float _heightMM,float _triHeightMM, FrameType frameType, List<JsonLeaves> leaves, 
        List<JsonBar> mullions,List<JsonGlass> glasses, List<JsonFlyScreen> flyScreens, List<JsonScreenLeave> screenLeaves,
        List<JsonDoubleLeaves> doubleLeaves, List<JsonDoubleScreenLeaves> doubleScreenLeaves, List<JsonGlassSashs> glassSashs,
        List<JsonScreenSashs> screenSashs, List<JsonFoldLeaf> foldLeaf, List<JsonSecurityFrame> securityFrames) :
        base(guid, p1MM, p2MM,frameType,productID, barJoinType,leaves, mullions, glasses, flyScreens, screenLeaves,doubleLeaves,doubleScreenLeaves, glassSashs,screenSashs,foldLeaf,securityFrames) {
        heightMM = _heightMM;
        triHeightMM = _triHeightMM;
        widthMM = _widthMM;
    }
}

/// <summary>
/// 钥匙-半圆拱json对象定义
/// </summary>
[Serializable]
public class JsonFrameSA : BaseJsonFrame {
    [SerializeField]
    public float heightMM; //P2P3高度
    [SerializeField]
    public float arcHeightMM; //圆弧高度
    [SerializeField]
    public float widthMM; //P3P4长度

    /// <summary>
    /// Width, height and arc height arrive in that order, all floats, and are copied without any
    /// range or relation check between them.
    /// </summary>
    public JsonFrameSA(string guid, Vector3 p1MM, Vector3 p2MM, BarJoinType barJoinType,
        int productID,float _widthMM, float _heightMM,float _arcHeightMM, FrameType frameType,  
        List<JsonLeaves> leaves, List<JsonBar> mullions,List<JsonGlass> glasses, List<JsonFlyScreen> flyScreens, List<JsonScreenLeave> screenLeaves,
        List<JsonDoubleLeaves> doubleLeaves, List<JsonDoubleScreenLeaves> doubleScreenLeaves, List<JsonGlassSashs> glassSashs,
        List<JsonScreenSashs> screenSashs, List<JsonFoldLeaf> foldLeaf, List<JsonSecurityFrame> securityFrames) :
        base(guid, p1MM, p2MM, frameType, productID, barJoinType,leaves, mullions, glasses, flyScreens, screenLeaves, doubleLeaves, doubleScreenLeaves, glassSashs, screenSashs, foldLeaf, securityFrames) {
        heightMM = _heightMM;
        arcHeightMM = _arcHeightMM;
        widthMM = _widthMM;
    }
}

/// <summary>
/// 钥匙-平拱内缩json对象定义
/// </summary>
[Serializable]
public class JsonFrameCA : BaseJsonFrame {
    [SerializeField]
    public float heightMM; //P2P3高度
    [SerializeField]
    public float arcHeightMM; //圆弧高度
    [SerializeField]
    public float widthMM; //P3P4长度

    /// <summary>
    /// Same fields and argument layout as JsonFrameSA; only the class type separates the two shapes
    /// once serialized.
    /// </summary>
    public JsonFrameCA(string guid, Vector3 p1MM, Vector3 p2MM, BarJoinType barJoinType,
        int productID, float _widthMM, float _heightMM,float _arcHeightMM, FrameType frameType, 
        List<JsonLeaves> leaves, List<JsonBar> mullions,List<JsonGlass> glasses, List<JsonFlyScreen> flyScreens, List<JsonScreenLeave> screenLeaves,
        List<JsonDoubleLeaves> doubleLeaves, List<JsonDoubleScreenLeaves> doubleScreenLeaves, 
        List<JsonGlassSashs> glassSashs, List<JsonScreenSashs> screenSashs, List<JsonFoldLeaf> foldLeaf, List<JsonSecurityFrame> securityFrames) :
        base(guid, p1MM, p2MM, frameType, productID, barJoinType, leaves, mullions, glasses, flyScreens, screenLeaves, doubleLeaves, doubleScreenLeaves, glassSashs, screenSashs, foldLeaf, securityFrames) {
        heightMM = _heightMM;
        arcHeightMM = _arcHeightMM;
        widthMM = _widthMM;
    }
}

/// <summary>
/// 钥匙-平拱内缩-半圆形json对象定义
/// </summary>
[Serializable]
public class JsonFrameCAS : BaseJsonFrame {
    [SerializeField]
    public float heightMM; //P2P3高度
    [SerializeField]
    public float arcHeightMM; //圆弧高度
    [SerializeField]
    public float widthMM; //P3P4长度

    [SerializeField]
    public float arcInSDisMM;//圆弧内框与窗框之间的距离

    [SerializeField]
    public float arcInSFrameDisMM;//立板内框与窗框之间的距离

    /// <summary>
    /// The constructor stores this count as given, so a value other than 1 or 2 is not rejected
    /// here.
    /// </summary>
    [SerializeField]
    public int arcInOutCount;//圆弧的内缩层数（只可能为1或者2）

    /// <summary>
    /// The three distance values and the count come between the arc height and frameType; a caller
    /// must match this order because the distances are all floats.
    /// </summary>
    public JsonFrameCAS(string guid, Vector3 p1MM, Vector3 p2MM, BarJoinType barJoinType, int productID, float _widthMM, 
        float _heightMM, float _arcHeightMM,  float _arcInSDisMM, float _arcInSFrameDisMM, int _arcInOutCount, FrameType frameType,
        List<JsonLeaves> leaves, List<JsonBar> mullions, List<JsonGlass> glasses, List<JsonFlyScreen> flyScreens, List<JsonScreenLeave> screenLeaves,
        List<JsonDoubleLeaves> doubleLeaves, List<JsonDoubleScreenLeaves> doubleScreenLeaves, List<JsonGlassSashs> glassSashs,
        List<JsonScreenSashs> screenSashs, List<JsonFoldLeaf> foldLeaf, List<JsonSecurityFrame> securityFrames) :
        base(guid, p1MM, p2MM, frameType, productID, barJoinType, leaves, mullions, glasses, flyScreens, screenLeaves, doubleLeaves,doubleScreenLeaves,glassSashs,screenSashs,foldLeaf,securityFrames) {
        heightMM = _heightMM;
        arcHeightMM = _arcHeightMM;
        widthMM = _widthMM;
        arcInSDisMM = _arcInSDisMM;
        arcInSFrameDisMM = _arcInSFrameDisMM;
        arcInOutCount = _arcInOutCount;
    }
}

/// <summary>
/// 钥匙-弓型json对象定义
/// </summary>
[Serializable]
public class JsonFrameA : BaseJsonFrame {
    [SerializeField]
    public int arcCount;//弧形的条数
    [SerializeField]
    public bool secondArc;//是否有第二个圆弧

    /// <summary>
    /// The second arc's size is stored whatever secondArc holds, so these values may be set while
    /// secondArc is false.
    /// </summary>
    [SerializeField]
    public float sArcWidthMM;//第二条弧线的宽
    [SerializeField]
    public float sArcHeightMM;//第二条弧线的高
    [SerializeField]
    public bool hasJoinBar;//是否有连接棒

    /// <summary>
    /// Copies the arc count, the second-arc flag and size, and the join-bar flag as given; none of
    /// them are checked against each other.
    /// </summary>
    public JsonFrameA(string guid, Vector3 p1MM, Vector3 p2MM, BarJoinType barJoinType, int productID, int _arcCount, 
        bool _secondArc, float _sArcWidthMM, float _sArcHeightMM, bool _hasJoinBar, FrameType frameType,
        List<JsonLeaves> leaves, List<JsonBar> mullions, List<JsonGlass> glasses, List<JsonFlyScreen> flyScreens, List<JsonScreenLeave> screenLeaves,
        List<JsonDoubleLeaves> doubleLeaves, List<JsonDoubleScreenLeaves> doubleScreenLeaves, List<JsonGlassSashs> glassSashs,
        List<JsonScreenSashs> screenSashs, List<JsonFoldLeaf> foldLeaf, List<JsonSecurityFrame> securityFrames) :
        base(guid, p1MM, p2MM, frameType, productID, barJoinType, leaves, mullions, glasses, flyScreens, screenLeaves, doubleLeaves, doubleScreenLeaves, glassSashs, screenSashs, foldLeaf, securityFrames) {
        arcCount = _arcCount;
        secondArc = _secondArc;
        sArcWidthMM = _sArcWidthMM;
        sArcHeightMM = _sArcHeightMM;
        hasJoinBar = _hasJoinBar;
    }
}

/// <summary>
/// 钥匙-三分json对象定义
/// </summary>
[Serializable]
public class JsonFrameTF : BaseJsonFrame {
    [SerializeField]
    public float Width1MM; //P2最低点与P3间的距离
    /// <summary>
    /// Stored as given; the [2,5] range in the comment is not enforced by the constructor.
    /// </summary>
    [SerializeField]
    public int DivideCount; //划分钥匙窗的最大区域数目([2,5])

    /// <summary>
    /// Takes divideCount before width1MM, the reverse of the field order above.
    /// </summary>
    public JsonFrameTF(string guid, Vector3 p1MM, Vector3 p2MM, BarJoinType barJoinType, int productID, int divideCount,
        float width1MM, FrameType frameType, List<JsonLeaves> leaves, List<JsonBar> mullions, List<JsonGlass> glasses, 
        List<JsonFlyScreen> flyScreens, List<JsonScreenLeave> screenLeaves,
        List<JsonDoubleLeaves> doubleLeaves, List<JsonDoubleScreenLeaves> doubleScreenLeaves, List<JsonGlassSashs> glassSashs,
        List<JsonScreenSashs> screenSashs, List<JsonFoldLeaf> foldLeaf, List<JsonSecurityFrame> securityFrames) : 
        base(guid, p1MM, p2MM, frameType, productID, barJoinType, leaves, mullions, glasses, flyScreens, screenLeaves, doubleLeaves, doubleScreenLeaves, glassSashs, screenSashs, foldLeaf, securityFrames) {
        DivideCount = divideCount;
        Width1MM = width1MM;
    }
}

/// <summary>
/// 窗格bar条json对象
/// </summary>
[Serializable]
public class JsonBar {
    /// <summary>
    /// Both points are set from the x and y of the constructor arguments, dropping z; a bar has no
    /// other data.
    /// </summary>
    public Vector2 p1;
    public Vector2 p2;

    public JsonBar(Vector3 p1MM, Vector3 p2MM) {
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
    }
}

/// <summary>
/// 圆孔信息json对象
/// </summary>
[Serializable]
public struct JsonCircleHoleStruct {
    [SerializeField]
    public int pos;//2:中央
    [SerializeField]
    public Vector2 offsetMM;//孔距(玻璃顶点)偏移距离
    [SerializeField]
    public float radiusMM;//圆孔半径

    public JsonCircleHoleStruct(int pos,Vector2 offsetMM,float radiusMM) {
        // The pos argument is not used: every instance built here has pos 2, while an instance
        // read from JSON keeps whatever pos the text holds.
        this.pos = 2;
        this.offsetMM = offsetMM;
        this.radiusMM = radiusMM;
    }
}

/// <summary>
/// 方孔信息json对象
/// </summary>
[Serializable]
public struct JsonRectHoleStruct {
    [SerializeField]
    public int pos;//2:中央
    [SerializeField]
    public Vector2 offsetMM;//孔距(玻璃顶点)偏移距离
    [SerializeField]
    public float widthMM;//方孔宽
    [SerializeField]
    public float heightMM;//方孔高

    public JsonRectHoleStruct(int pos, Vector2 offsetMM, float widthMM, float heightMM) {
        // As with the circle hole, pos is always set to 2 here and the pos argument is not read.
        this.pos = 2;
        this.offsetMM = offsetMM;
        this.widthMM = widthMM;
        this.heightMM = heightMM;
    }
}
/// <summary>
/// A glass pane with its two points and its square and round hole lists; both lists are stored by
/// reference and may be null if the caller passes null.
/// </summary>
[Serializable]
public class JsonGlass {
    public Vector2 p1;
    public Vector2 p2;
    public List<JsonRectHoleStruct> rectHoleList; //方孔列表
    public List<JsonCircleHoleStruct> circleHoleList; //圆孔列表

    /// <summary>
    /// Hole offsets inside each list are kept exactly as the caller built them; nothing here checks
    /// that a hole fits within the pane.
    /// </summary>
    public JsonGlass(Vector3 p1MM,Vector3 p2MM, List<JsonRectHoleStruct> _rectHoleList, List<JsonCircleHoleStruct> _circleHoleList) {
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
        rectHoleList = _rectHoleList;
        circleHoleList = _circleHoleList;
    }
}

/// <summary>
/// Carries only two points, built from the x and y of its Vector3 arguments.
/// </summary>
[Serializable]
public class JsonFlyScreen {
    public Vector2 p1;
    public Vector2 p2;
    public JsonFlyScreen(Vector3 p1MM, Vector3 p2MM) {
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
    }
}

/// <summary>
/// Constructor argument _frameJoinType is what lands in barJoinType, and openWay is stored as a raw
/// int with no check of its value.
/// </summary>
[Serializable]
public class JsonLeaves {
    public Vector2 p1;
    public Vector2 p2;
    public int openWay; //开启方向
    public BarJoinType barJoinType; //开启位置

    public JsonLeaves(Vector3 p1MM, Vector3 p2MM, int _openWay, BarJoinType _frameJoinType) {
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
        openWay = _openWay;
        barJoinType = _frameJoinType;
    }
}

/// <summary>
/// Two points plus a count; the count is copied as given with no lower or upper bound.
/// </summary>
[Serializable]
public class JsonSecurityFrame {
    public Vector2 p1;
    public Vector2 p2;

    public int count;

    public JsonSecurityFrame(Vector3 p1MM, Vector3 p2MM, int _count) {
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
        count = _count;
    }
}

/// <summary>
/// Same fields and constructor layout as JsonLeaves, kept as a separate type for screen leaves.
/// </summary>
[Serializable]
public class JsonScreenLeave {
    public Vector2 p1;
    public Vector2 p2;
    public int openWay; //开启方向
    public BarJoinType barJoinType; 

    public JsonScreenLeave(Vector3 p1MM, Vector3 p2MM, int _openWay, BarJoinType _frameJoinType) {
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
        openWay = _openWay;
        barJoinType = _frameJoinType;
    }
}

/// <summary>
/// openMethod is a plain int copied as given, so values beyond the 0 and 1 in its comment are still
/// accepted.
/// </summary>
[Serializable]
public class JsonDoubleLeaves {
    public Vector2 p1;
    public Vector2 p2;
    public int openMethod; //开启方式(0:左右 1:平开)
    public BarJoinType barJoinType;

    public JsonDoubleLeaves(Vector3 p1MM, Vector3 p2MM, int _openMethod, BarJoinType _frameJoinType) {
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
        openMethod = _openMethod;
        barJoinType = _frameJoinType;
    }
}

/// <summary>
/// Mirrors JsonDoubleLeaves field for field, used for the screen variant.
/// </summary>
[Serializable]
public class JsonDoubleScreenLeaves {
    public Vector2 p1;
    public Vector2 p2;
    public int openMethod; //开启方式(0:左右 1:平开)
    public BarJoinType barJoinType;

    public JsonDoubleScreenLeaves(Vector3 p1MM, Vector3 p2MM, int _openMethod, BarJoinType _frameJoinType) {
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
        openMethod = _openMethod;
        barJoinType = _frameJoinType;
    }
}

/// <summary>
/// openPath is copied as the string passed in, including null, and count is not checked against
/// anything.
/// </summary>
[Serializable]
public class JsonGlassSashs {
    public Vector2 p1;
    public Vector2 p2;
    public int count; //拉手数量
    public string openPath;
    public BarJoinType barJoinType;

    public JsonGlassSashs(Vector3 p1MM, Vector3 p2MM, int _count,string _openpath, BarJoinType _frameJoinType) {
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
        count = _count;
        openPath = _openpath;
        barJoinType = _frameJoinType;
    }
}

/// <summary>
/// Same fields and constructor layout as JsonGlassSashs, kept as a separate type for screen
/// handles.
/// </summary>
[Serializable]
public class JsonScreenSashs {
    public Vector2 p1;
    public Vector2 p2;
    public int count; //拉手数量
    public string openPath;
    public BarJoinType barJoinType;

    public JsonScreenSashs(Vector3 p1MM, Vector3 p2MM, int _count, string _openpath, BarJoinType _frameJoinType) {
        p1 = new Vector2(p1MM.x, p1MM.y);
        p2 = new Vector2(p2MM.x, p2MM.y);
        count = _count;
        openPath = _openpath;
        barJoinType = _frameJoinType;
    }
}
