/*
 * Plain state holder for one stair object with no validation: CreateStairsParView fills it from
 * dialog input, and commands and mediators pass it along to identify and build the stairs.
 * StairType is 1 for normal and 2 for screw stairs, matching the dialog's controller indices.
 * UpOrDown and LeftOrRight store the dialog's selected controller indices. Length, height and
 * center values are stored after the dialog divides them by 1000. The texture URLs start empty.
 */
using FairyGUI;
using SunHouse.Bean;
using UndoMethods;
using UnityEngine;

public class StairsBean : SunHouseBaseBean
{
	private int stairType;
	private SunHousePlaneBean planeBean;
	private int stairDir;
	private int stairCount;
	private float extentLength;
	private float stairHeight;
	private float center;
	private float rollNum;
	private int upOrDown;
	private int leftOrRight;
	private bool ifFlip;
	public string RollTextureUrl = string.Empty;
	public string StairTextureUrl = string.Empty;

	/// <summary>
	/// Every new bean starts flipped; IsFlip has to be cleared explicitly to get the other
	/// orientation.
	/// </summary>
	public StairsBean()
	{
		IsFlip = true;
	}

    public int StairType
    {
		get { return stairType; }
		set {
            stairType = value;
		}
    }
    /// <summary>
    /// Plane the stairs are built on, set by CreateStairsParView.UpdateView; screw stairs are
    /// offered only for creation on a plane.
    /// </summary>
    public SunHousePlaneBean PlaneBean
    {
		get { return planeBean; }
		set { planeBean = value; }
    }
    public int StairDir
    {
        get { return stairDir; }
        set
        {
            stairDir = value;
        }
    }

    public int StairCount
    {
        get { return stairCount; }
        set
        {
            stairCount = value;
        }
    }
    public float ExtentLength
    {
        get { return extentLength; }
        set
        {
            extentLength = value;
        }
    }
    public float StairHeight
    {
        get { return stairHeight; }
        set
        {
            stairHeight = value;
        }
    }
    public float Center
    {
        get { return center; }
        set
        {
            center = value;
        }
    }
    public float RollNum
    {
		get { return rollNum; }
		set {
            rollNum = value;
		}
    }

    public int UpOrDown
    {
        get { return upOrDown; }
        set
        {
            upOrDown = value;
        }
    }

    public int LeftOrRight
    {
        get { return leftOrRight; }
        set
        {
            leftOrRight = value;
        }
    }

    public bool IsFlip { get => ifFlip; set => ifFlip = value; }
}
