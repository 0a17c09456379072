/*
 * Plain data holders for drawing commands. BarStruct and CCBaseStruct each pair one element with a
 * list of related elements, and both keep the caller's list object itself, so edits made through
 * either reference are seen by both. BaseParameter carries only the command type, and each derived
 * parameter class adds the position, size or owner data that one kind of command needs. The
 * [Serializable] and [SerializeField] markings let Unity's field-based serializer read and write
 * these parameters by field name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 使用它目的在于分开存储。my_list[0] 存储着List<Bar> 而 my_list[1] 存储着 List<WH>.
    /// 这样在调用的时候释放的时候可以按需要处理
    /// </summary>
    public class BarStruct
    {
        public Bar bar; // 与主框相交的筋

        public List<CCBase> releationlist; // 目前只存储跟它存在关系的Bar或者CCContianer.双向关系

        /// <summary>
        /// Keeps the passed list object as it is: no copy is made, and a null list is stored as
        /// null.
        /// </summary>
        public BarStruct(Bar _bar, List<CCBase> _releationlist)
        {
            bar = _bar;
            releationlist = _releationlist;
        }
    }

    public class CCBaseStruct
    {
        public CCBase ccBase; // 计算区域内的筋或扇

        public List<CCBase> releationlist; // list 第1个单向表示 CCbase在左边或上边，最后一个单向表示ccbase在右边或下边

        /// <summary>
        /// Same storage rule as BarStruct: the list is held by reference, and its first and last
        /// entries carry the side meaning noted on the field.
        /// </summary>
        public CCBaseStruct(CCBase _ccBase, List<CCBase> _releationlist)
        {
            ccBase = _ccBase;
            releationlist = _releationlist;
        }
    }

    [Serializable]
    public class BaseParameter
    {
        public CommandType type; // 为了挖掘命令的父类属性。目前只访问了这个字段
        public BaseParameter(CommandType _type)
        {
            type = _type;
        }

        /// <summary>
        /// Leaves type at the enum's zero value, so any derived class that relies on this
        /// constructor has to set type itself.
        /// </summary>
        public BaseParameter()
        {
        }
    }

    /// <summary>
    /// 绘制窗体时候需要用到的参数
    /// </summary>
    [Serializable]
    public class FrameParameter : BaseParameter
    {
        [SerializeField]
        public Vector2 P1MM; // 窗体主框对应的P1点

        [SerializeField]
        public float WidthMM; // 窗体主框宽度

        [SerializeField]
        public float HeightMM; // 窗体主框高度

        [SerializeField]
        public FrameJoinType FrmJoinType; // 窗体主框材料类型

        [SerializeField]
        public FrameJoinPos FrmJoinPos; // 窗体主框与墙体连接的方式

        [SerializeField]
        public FrameType FrameType; // 窗型类型

        [SerializeField]
        public DoorWindowType DoorWindowType; // 门窗类型

        [SerializeField]
        public int ProductID;

        [SerializeField]
        public int DependOnID;

        /// <summary>
        /// Short form: type is fixed to Create_Frame and ProductID to -1. DependOnID keeps the int
        /// default of 0, whereas the longer constructor defaults it to -1.
        /// </summary>
        public FrameParameter(Vector2 pt, float widthMM, float heightMM,
            FrameJoinType joinType, FrameJoinPos joinPos, FrameType frameType, DoorWindowType doorWindowType)
        {
            type = CommandType.Create_Frame;
            P1MM = pt;
            WidthMM = widthMM;
            HeightMM = heightMM;
            FrmJoinType = joinType;
            FrmJoinPos = joinPos;
            FrameType = frameType;
            DoorWindowType = doorWindowType;
            this.ProductID = -1;
        }

        /// <summary>
        /// Full form, for when a product is known; leaving out dependOnID stores -1. Both
        /// constructors assign type directly instead of calling base(_type), and they reach the
        /// same state.
        /// </summary>
        public FrameParameter(Vector2 pt, float widthMM, float heightMM,
            FrameJoinType joinType, FrameJoinPos joinPos, FrameType frameType, DoorWindowType doorWindowType, int productID,
            int dependOnID = -1)
        {
            type = CommandType.Create_Frame;
            P1MM = pt;
            WidthMM = widthMM;
            HeightMM = heightMM;
            FrmJoinType = joinType;
            FrmJoinPos = joinPos;
            FrameType = frameType;
            DoorWindowType = doorWindowType;
            ProductID = productID;
            DependOnID = dependOnID;
        }
    }

    /// <summary>
    /// 绘制Bar时候需要用到的参数。
    /// </summary>
    [Serializable]
    public class BarParameter : BaseParameter
    {
        [SerializeField]
        public int OwnID; // BarParameter添加到命令时把容器的ID获取，并且设置到Bar中.这样在撤销添加命令后移除BarParameter中的Bar
        public Frame OwnFrame;

        [SerializeField]
        public Vector3 MousePos;

        [SerializeField]
        public Vector3 WorldPos;

        [SerializeField]
        public BarPosition BarPosition;

        public BarParameter()
        {
        }

        /// <summary>
        /// Stores every argument unchanged and passes the type to BaseParameter, so this one class
        /// serves whichever CommandType the caller names.
        /// </summary>
        public BarParameter(CommandType _type, int _ownID, Frame _ownFram,
            Vector3 _mousePos, Vector3 _worldPos, BarPosition _barPosition)
            : base(_type)
        {
            OwnID = _ownID;
            OwnFrame = _ownFram;
            MousePos = _mousePos;
            WorldPos = _worldPos;
            BarPosition = _barPosition;
        }

        /// <summary>
        /// Copy constructor: it takes the type and all five fields from the source. MousePos and
        /// WorldPos are Vector3 values, so the copy gets its own, while OwnFrame is assigned from
        /// the source field as it is. A null source throws NullReferenceException.
        /// </summary>
        public BarParameter(BarParameter _barParameter)
            : base(_barParameter.type)
        {
            OwnID = _barParameter.OwnID;
            OwnFrame = _barParameter.OwnFrame;
            MousePos = _barParameter.MousePos;
            WorldPos = _barParameter.WorldPos;
            BarPosition = _barParameter.BarPosition;
        }
    }

    /// <summary>
    /// 绘制Glass时候需要用到的参数。
    /// </summary>
    [Serializable]
    public class GlassParameter : BaseParameter
    {
        [SerializeField]
        public int OwnID; // GlassParameter添加到命令时把容器的ID获取，并且设置到Windowrider中.这样在撤销添加命令后移除BarParameter中的Bar
        public Frame OwnFrame;

        [SerializeField]
        public Vector3 MousePos;

        [SerializeField]
        public Vector3 WorldPos;

        public GlassParameter()
        {
        }

        /// <summary>
        /// Copies the four glass fields and the type in the same way as the BarParameter copy
        /// constructor.
        /// </summary>
        public GlassParameter(GlassParameter glassParameter)
            : base(glassParameter.type)
        {
            OwnID = glassParameter.OwnID;
            OwnFrame = glassParameter.OwnFrame;
            MousePos = glassParameter.MousePos;
            WorldPos = glassParameter.WorldPos;
        }
    }

    /// <summary>
    /// 绘制纱窗时候需要用到的参数。
    /// </summary>
    [Serializable]
    public class FlyScreenParameter : BaseParameter
    {
        [SerializeField]
        public int OwnID; // FlyScreenParameter添加到命令时把容器的ID获取，并且设置到Windowrider中.这样在撤销添加命令后移除FlyScreenParameter中的flyScreen
        public Frame OwnFrame;

        [SerializeField]
        public Vector3 MousePos;

        [SerializeField]
        public Vector3 WorldPos;

        /// <summary>
        /// This class has only a parameterless constructor, so callers fill OwnID, OwnFrame and the
        /// positions after construction, and type stays at the enum's zero value until it is set.
        /// </summary>
        public FlyScreenParameter()
        {
        }
    }

    /// <summary>
    /// 绘制墙体时候需要用到的参数。
    /// </summary>
    [Serializable]
    public class WallParameter : BaseParameter
    {
        [SerializeField]
        public int OwnID; // WallParameter添加到命令时把容器的ID获取，并且设置到Windowrider中.这样在撤销添加命令后移除WallParameter中的wall
        public Frame OwnFrame;

        [SerializeField]
        public Vector3 MousePos;

        [SerializeField]
        public Vector3 WorldPos;

        /// <summary>
        /// Same as FlyScreenParameter: every field, type included, is assigned after construction.
        /// </summary>
        public WallParameter()
        {
        }
    }

    /// <summary>
    /// 绘制扇时候需要用到的参数
    /// </summary>
    [Serializable]
    public class LeafParameter : BaseParameter
    {
        [SerializeField]
        public int OwnID;
        public Frame OwnFrame;

        [SerializeField]
        public Vector3 MousePos;

        [SerializeField]
        public Vector3 WorldPos;

        /// <summary>
        /// Fields are likewise left at their defaults until the caller assigns them.
        /// </summary>
        public LeafParameter()
        {
        }
    }
}
