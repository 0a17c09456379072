/*
 * Data shapes for a login result. AuthenticateUser bundles the Company, the User, a list of
 * privilege actions and a Parameters block of settings, and AuthenticateUserError is the failure
 * form. The classes hold only public fields and no logic, so under a field-based serializer such
 * as Unity's JsonUtility each field name is the key it binds to. Renaming a field or changing its
 * type changes what gets read.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Company
{
    public int id;
    public string name;
    public string info;
    public string tel;
    public string fax;
    public string email;
    public string address;
    public string account;
    public string logo;
    public string zip_code;
    public string msn;
    public string qq;
    public string hotline;
    public string phone;
    public string linkman;
	public string theme_id;
	public string province;
	public string lot;
	public string background;
	public string web;
	/// <summary>
	/// coefficient holds whole numbers only; insurance_account below is the only floating-point
	/// field in Company.
	/// </summary>
	public int coefficient;
	public string kshow_name;
	public string kshow_password;
	public string kshow_key;
	public double insurance_account;
}
[Serializable]
public class User
{
    /// <summary>
    /// Agency appears both here and on AuthenticateUser. They are separate fields, and nothing in
    /// these classes keeps them equal.
    /// </summary>
    public string Agency;
    public int id; // 参考User表
    public string username;
    public string password;
    public string create_time;
    public string login_time;
    public string role;
    public string user_type;
    public string last_active;
    public string master;
    public string expire;
    public string visit;
    public string sex;
    public string photo;
    public string phone;
    public string cmCode;
    public string workid;
    public string andriod_password;
    public string customer_id;
    public string if_login_factory;
    /// <summary>
    /// ucenter_id and is_remark are the only integer fields besides id. Every other User field, the
    /// times included, is kept as a string, so any date parsing has to happen wherever they are
    /// read.
    /// </summary>
    public int ucenter_id;
    public int is_remark;
    public string ucenter_phone;
}
[Serializable]
public class PrivilegeAction
{
    /// <summary>
    /// One entry of AuthenticateUser.PrivilegeActionList; nothing in this file orders entries by
    /// priority.
    /// </summary>
    public int id;
    public string name;
    public string note;
    public int priority;
}
/// <summary>
/// Flat settings record in which each cc_ field is one setting, typed as bool for switches, int or
/// double for amounts and string for named choices. No constructor assigns values, so a field that
/// is never filled stays false, 0 or null.
/// </summary>
[Serializable]
public class Parameters
{
	/// <summary>
	///控件初始默认是否带边框，以及默认的副框大小
	/// </summary>
	public bool cc_hasFrame;

	/// <summary>
	/// 料头。每根型材减少的长度
	/// </summary>
	public int cc_remnant;

	/// <summary>
	/// 锯口。每根型材减少的长度
	/// </summary>
	public int cc_sawWidth;

	/// <summary>
	/// 与副框相连的横竖筋默认产品种类
	/// </summary>
	public int cc_barJoinType;

	/// <summary>
	/// 定尺长度
	/// </summary>
	public int cc_stockLength;

	/// <summary>
	/// 优化时包含窗型
	/// </summary>
	public bool cc_optimizerWithWH;

	/// <summary>
	/// 优化时包含BOM
	/// </summary>
	public bool cc_optimizerWithBom;

	/// <summary>
	/// 客户订单可删除
	/// </summary>
	public bool cc_allowDeleteOrder;

	/// <summary>
	/// 允许参考使用的颜色
	/// </summary>
	public bool cc_optimizerWithColor;

	/// <summary>
	/// 铝锭价格
	/// </summary>
	public int cc_aluingotPrice;

	/// <summary>
	/// 使用铝型材价格
	/// </summary>
	public bool cc_useAluingotPrice;

	/// <summary>
	/// 允许删除自己订单
	/// </summary>
	public bool cc_deleteOnlyOwner;

	/// <summary>
	/// 玻璃最小面积
	/// </summary>
	public double cc_glassMiniArea;

	/// <summary>
	/// 允许优化页面显示成本米价
	/// </summary>
	public bool cc_useCostMetrePrice;

	/// <summary>
	/// 默认的平开开启方式,朔门默认内开外开
	/// </summary>
	public int cc_defaultLeafOpenWay;

	/// <summary>
	/// 默认的玻璃压条
	/// </summary>
	public string cc_defaultBeads;

	/// <summary>
	/// 默认的推拉锁
	/// </summary>
	public string cc_defaultPushHandle;

	/// <summary>
	/// 铝锭折扣
	/// </summary>
	public double cc_aluingotPriceRebate;

	/// <summary>
	/// 面积保留小数点
	/// </summary>
	public int cc_areaDecimalPlaces;

	/// <summary>
	/// 数量小数点
	/// </summary>
	public int cc_amountDecimalPlaces;

	/// <summary>
	/// 自动匹配压条
	/// </summary>
	public bool cc_autoMatchBead;

	/// <summary>
	/// 铝材与玻璃的比例
	/// </summary>
	public double cc_alumMeterWeightRatio;

	/// <summary>
	/// 是否开启自动设置扣符位置
	/// </summary>
	public bool cc_autoSetUDAlignment;

	/// <summary>
	/// 副框的连接方式
	/// </summary>
	public bool cc_hasOuterFrame;

	/// <summary>
	/// 窗户有翻转功能
	/// </summary>
	public bool cc_hasFlip;

	/// <summary>
	/// 扇型材辅助线
	/// </summary>
	public int cc_leafAuxLineType;

	/// <summary>
	/// 窗户保存时候是否需要保存窗体变形比例
	/// </summary>
	public bool cc_showPerspectiveTrans;

	/// <summary>
	/// 型材名称中文还是英文
	/// </summary>
	public string cc_productNameUse;

	/// <summary>
	/// 是否允许显示扇型材尺寸标注
	/// </summary>
	public bool cc_allowDrawLeafDim;

	public bool cc_showGlassMaterial;

	public bool cc_autoSetCoverBar;

	public int cc_agentAccountCount;

	/// <summary>
	/// 默认的三坡开启方式
	/// </summary>
	public string cc_defaultThreeOpenway;

	/// <summary>
	/// 扇料费用的比例
	/// </summary>
	public int cc_gasketMeterWeightRatio;
	/// <summary>
	/// 保存己创前检查型材参数
	/// </summary>
	public bool cc_checkProfileOnSavingOrder;

	public bool cc_showWidthContainedByCouple;

	public int cc_curveMakingReserveLength;

	public int cc_inAngleMakingReserveLength;

	public bool cc_hasArcHeight;

	public string cc_orderView;

	public string cc_handledim;

	public string cc_cshenId;


	public bool cc_showFixedGlassInstallInfo;

	public int cc_antiTheftWindowMinGrid;

	public int cc_antiTheftWindowMaxGrid;

	public int cc_handleMaxUpFloat;

	public int cc_handleMaxDownFloat;

	public bool cc_addonSelectFromWh;

	public bool cc_showSmallFlyScreenInPrint;

	public bool cc_allowEditFinanceGroupCode;

	public bool cc_profileSelectFromWh;

	public bool cc_glassSameSizeSameMark;

	public string cc_OptimizerAccuracy;

	public bool cc_sashAnotherOpenWay;

	public bool cc_containWidthByFrame;

	public bool cc_showTopViewHandle;

	public bool cc_editDimFixGlassFirst;

	public int cc_containerDefaultAlignment;

	public bool cc_fillBarInPrint;

	public bool cc_checkOrderFormatOnSaving;

	public int cc_version;

	public bool cc_topviewShowText;

	public bool cc_topviewShowOpenWay;

	public bool cc_topviewShowSimple;

	public bool cc_wallContainerShowText;

	public bool cc_glassPrintSpec;

	public bool cc_glassPrintName;

	public bool cc_quoteAreaIncludeSquareBar;

	public bool cc_kefushenhe;

	public bool cc_yewushenhe;

	public bool cc_glass_allshowblind;

	public bool cc_orderAreaWidthCount;

	public bool cc_showWidthContainedByCorner;

	public bool cc_containWidthByFrameCouple;

	public bool cc_autoMatchProfile;

	/// <summary>
	/// 多窗户时候钉子是否和副框对齐
	/// </summary>
	public bool cc_mullionAlignToFrame;

	public bool cc_recalcJoinTypeByTopbarAndBottombar;

	public int cc_vipCustomer;
	public string cc_fogPrefix;
	public string cc_prefix_finance;
	public string cc_prefix_order;
	public string cc_cornerType;
	public string cc_innerOpen;
	public string cc_outterOpen;
	public bool cc_showCoverWall;
	public bool cc_showSteelTypeOnGlass;
	public bool cc_allowFineReport;
	public bool cc_isPrintProjectPicture;
	public bool cc_useNewMoneySetting;
	public bool cc_showWindowHeight;
	public bool cc_hideBeadOnPrint;
	public bool cc_lookFromOutside;
	public bool cc_autoSetInOutByDoorWindow;
	public bool cc_showCornerMarking;
	public string cc_profileOrderIndex;
	public bool cc_mainNewVersion;
	public bool cc_issuborder;
	public bool cc_useNewOptimizer;
}

/// <summary>
/// Top-level login result. Its role, id, name and password sit beside the nested User, which has
/// its own id, role and password; the two sets are independent fields.
/// </summary>
[Serializable]
public class AuthenticateUser
{
    public Company Company;
    public User User;
    public string Agency;
    public List<PrivilegeAction> PrivilegeActionList;
    public string role;
    public int id;
    public string name;
    public string password;
    public Parameters Parameters;
    public int soft_days;
}
/// <summary>
/// Failure shape; StatusCode is held as a string rather than a number.
/// </summary>
[Serializable]
public class AuthenticateUserError
{
    public string Message;
    public string StatusCode;
}
