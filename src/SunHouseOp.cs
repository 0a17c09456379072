public enum SunHouseOp
{
    /// <summary>
    /// Select is the default value, so an unset operation means selection mode.
    /// </summary>
    Select,
    AddLiang,
    CreateFlume,
    CreateWall,
    //drylayer墙体导入中 画线
    DrawLine,
    //drylayer墙体导入中 修改线 共用体
    EditLine,
    //drylayer墙体导入中 画布拖拽
    CanvasDrag,
    //drylayer墙体导入中 墙饰
    Decorate,
    /// <summary>
    /// Members carry implicit numbers in declared order; inserting one shifts every later value,
    /// including any stored ones.
    /// </summary>
    CreatePlane,
    EditPosition,
    //drylayer墙体导入中 流道绘制
    OpCreateCustomFlowPath,

    /// <summary>
    /// 画标注
    /// </summary>
    DrawDimension,

    /// <summary>
    /// 长度标注
    /// </summary>
    LengthDimension,

    /// <summary>
    /// 文字标注 - 即回戈标注 主要是端面使用  
    /// </summary>
    TextDimension,

    /// <summary>
    /// The numbering continues implicitly after TextDimension.
    /// </summary>
    CustomTexture,

    /// <summary>
    /// 礼祝
    /// </summary>
    CreateLizhu,

    //水雨层字
    VText,

    //水雨层  水落管
    CreateDownpipe
}
