/*
 * Gathers static helpers and shared global state for a Unity scene that designs window and sunroom
 * frames built from bars, mullions, leaves and glass. Most methods are pure 2D geometry in float
 * (Vector2) and double (Vector2d) pairs: rounding, angle normalisation, line, segment, circle and
 * polygon tests, and parallel offsets of edges. CalPtIn ties these together by offsetting the two
 * edges that meet at a hole corner with GetLineMovePt, then intersecting them through
 * GetIntersection, StraightLineInterCircle or CircleIntersectCircle when a bar is an arc. The id
 * and tree lookups read the public static maps GALSARENObjectScript, GALSARENReleationMap and
 * DrawTree, so those must be filled before they are queried. Mesh export to OBJ text, TextMesh and
 * LineRenderer label updates, and tuning constants such as FloatEpsilon, which every tolerance
 * check here shares, complete the class.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Data;
using System.Text;
using DG.Tweening;
using Newtonsoft.Json;
using System.Xml.Linq;
using Assets.Scripts.Views;
using FairyGUI;
using System.Collections;
using System.Linq.Expressions;
using UnityEngine.UI;
using System.Reflection;
using System.ComponentModel;

namespace Assets.Scripts.Comm
{
	/// <summary>
	/// 阳光房的库文件
	/// </summary>
	public static class VirtualSunHouseHelper
	{
		public static double ConvertDegreesToRadians(double degrees)
		{
			// Multiplies by π/180, so 180 becomes π (about 3.14159) and 90 becomes π/2. No
			// wrapping is applied, so 540 maps to 3π.
			return (Math.PI / 180) * degrees;
		}

		public static double ConvertRadiansToDegrees(double Radians)
		{
			// Inverse of ConvertDegreesToRadians: dividing by π/180 turns π/2 back into 90, and
			// negative inputs stay negative.
			return Radians / (Math.PI / 180);
		}

		public static void UpdateTextSize(TextMesh _textMesh, AnyInfoLabelType _infoLabelType)
		{
			// Maps the label level to a TextMesh.characterSize. Level2 is the smallest at 0.75,
			// Level1, Level3 and Level4 share 1.25, and Level5 is the largest at 1.5. Any other
			// enum value, including one added later, falls back to 1.0.
			if (_infoLabelType==AnyInfoLabelType.Level1)
			{
				_textMesh.characterSize = 1.25f;
			}
			else if (_infoLabelType == AnyInfoLabelType.Level2)
			{
				_textMesh.characterSize = 0.75f;
			}
			else if (_infoLabelType == AnyInfoLabelType.Level3)
			{
				_textMesh.characterSize = 1.25f;
			}
			else if (_infoLabelType == AnyInfoLabelType.Level4)
			{
				_textMesh.characterSize = 1.25f;
			}
			else if (_infoLabelType == AnyInfoLabelType.Level5)
			{
				_textMesh.characterSize = 1.5f;
			}
			else
			{
				_textMesh.characterSize = 1.0f;
			}
		}
		/// <summary>
		///打开叶子
		///目标物体、打开方式、打开角度（负值为向左打开，正直为向右打开）
		/// </summary>
		/// <param name="target">目标物体.</param>
		/// <param name="leafOpenWay">打开方式.</param>
		/// <param name="angle">打开角度.</param>
		public static void SetLeafRotation(GameObject target, LeafOpenWay leafOpenWay, int angle)
		{
			// Starting from identity means a LeafOpenWay matched by no branch resets the leaf to
			// its unrotated local pose, instead of leaving the previous rotation in place.
			Quaternion quaternion = Quaternion.identity;
			// Side-hung ways turn about the local Y axis and top- or bottom-hung ways turn about
			// X. With angle 30, InwardLeft gives Euler(0, 30, 0) and InwardRight gives Euler(0,
			// -30, 0). The Outward variant of each side uses the opposite sign, and the LeftDown,
			// LeftUp, RightDown and RightUp variants reuse the plain Left and Right results.
			if (leafOpenWay == LeafOpenWay.InwardLeft)
			{
				quaternion = Quaternion.Euler(0.0f, angle, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.OutwardLeft)
			{
				quaternion = Quaternion.Euler(0.0f, -angle, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.InwardDown)
			{
				// InwardDown and OutwardUp both tilt by -angle about X, while InwardUp and
				// OutwardDown below both tilt by +angle. A value of 15 therefore gives Euler(-15,
				// 0, 0) for the first pair and Euler(15, 0, 0) for the second.
				quaternion = Quaternion.Euler(-angle, 0.0f, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.OutwardUp)
			{
				quaternion = Quaternion.Euler(-angle, 0.0f, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.InwardUp)
			{
				quaternion = Quaternion.Euler(angle, 0.0f, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.OutwardDown)
			{
				quaternion = Quaternion.Euler(angle, 0.0f, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.InwardLeftDown)
			{
				quaternion = Quaternion.Euler(0.0f, angle, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.OutwardLeftUp)
			{
				quaternion = Quaternion.Euler(0.0f, -angle, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.InwardRight)
			{
				quaternion = Quaternion.Euler(0.0f, -angle, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.OutwardRight)
			{
				quaternion = Quaternion.Euler(0.0f, angle, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.InwardRightDown)
			{
				quaternion = Quaternion.Euler(0.0f, -angle, 0.0f);
			}
			else if (leafOpenWay == LeafOpenWay.OutwardRightUp)
			{
				quaternion = Quaternion.Euler(0.0f, angle, 0.0f);
			}
			// localRotation is assigned, not composed, so the result is relative to the parent.
			// Repeated calls with the same arguments give the same pose rather than accumulating.
			target.transform.localRotation = quaternion;

		}

		/// <summary>
		/// 获取目标对象的ID
		/// </summary>
		/// <returns>The target I.</returns>
		/// <param name="_galsaRenBase">M CC base.</param>
		public static int GetTargetID(GALSARENBase _galsaRenBase)
		{
			// Scans every entry of GALSARENReleationMap and compares values with ==. There is no
			// break, so if one object is stored under several keys, the last key in enumeration
			// order wins; GetIDByCCGameObject returns the first match instead. A result of -1
			// means no entry holds the object.
			int targetID = -1;
			foreach (var item in GALSARENReleationMap)
			{
				if (item.Value == _galsaRenBase)
				{
					targetID = item.Key;
				}
			}
			return targetID;
		}

		/// <summary>
		/// 检测类型
		/// </summary>
		/// <returns><c>true</c>, if on UG was ised, <c>false</c> otherwise.</returns>
		public static bool IsOnUGUI()
		{
			// On Android and iOS only the first touch is tested, and only while a touch is
			// present; with no touches the method falls through to false. Windows player and
			// editor use the mouse-based EventSystem check, which needs an active EventSystem in
			// the scene. Every other platform always reports false.
			if (Application.platform == RuntimePlatform.Android ||
			    Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (Input.touchCount > 0)
				{ 
				
					if (ClickIsOverUI.Instance.IsPointerOverUIObject(Input.GetTouch(0).position))
					{
						return true;
					}
				} 
			}
			else if (Application.platform == RuntimePlatform.WindowsPlayer ||
			         Application.platform == RuntimePlatform.WindowsEditor)
			{
				return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
			}
			return false;
		}

		/// <summary>
		/// 获取特性上注释的值
		/// </summary>
		/// <returns>The struct name.</returns>
		public static string GetDescriptionByName<T>(this T enumItemName)
		{
			// Reads the field named by the value's ToString, which for a single enum member is its
			// declaration, and returns the text of its first DescriptionAttribute. Without the
			// attribute, the member name itself is returned. T is expected to be an enum holding
			// one named value, since any other input has no matching field and leaves fieldInfo
			// null.
			System.Reflection.FieldInfo fieldInfo = enumItemName.GetType().GetField(enumItemName.ToString());

			DescriptionAttribute[] EnumAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

			// GetCustomAttributes returns an empty array when the attribute is absent, so the
			// Length check is what routes such members to the name fallback. Inherit is false, so
			// only attributes on this field count.
			if (EnumAttributes != null && EnumAttributes.Length > 0)
			{

				return EnumAttributes[0].Description;

			}

			return enumItemName.ToString();
		}
		/// <summary>
		/// Transes the type of the bool to int.
		/// </summary>
		/// <returns>The bool to int.</returns>
		/// <param name="_value">If set to <c>true</c> value.</param>
		public static int TransBoolToInt(bool _value)
		{
			// Encodes true as 1 and false as 0; TransIntToBool reverses it.
			if (_value)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// Trans the type of the int to bool.
		/// </summary>
		/// <returns>The int to bool.</returns>
		/// <param name="_value">Value.</param>
		public static bool TransIntToBool(int _value)
		{
			// Only 0 maps to false. Any other value, including negatives such as -3, maps to true,
			// so a round trip through TransBoolToInt turns 5 into 1.
			if (_value == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		/// <summary>
		/// Rounding off.精确到米
		/// </summary>
		/// <returns>The m.</returns>
		/// <param name="_value">Value.</param>
		public static Vector3 RoundM(Vector3 _value)
		{
			// Rounds each component to five decimal places through decimal with
			// MidpointRounding.AwayFromZero, then converts back to float, which can reintroduce
			// binary noise below the fifth place. The float-to-decimal cast throws
			// OverflowException for NaN or infinite components.
			decimal _h = Math.Round((decimal)_value.x, 5, MidpointRounding.AwayFromZero);
			decimal _w = Math.Round((decimal)_value.y, 5, MidpointRounding.AwayFromZero);
			decimal _y = Math.Round((decimal)_value.z, 5, MidpointRounding.AwayFromZero);
			return new Vector3((float)_h, (float)_w, (float)_y);
		}
		/// <summary>
		/// Rounding off.精确到毫米
		/// </summary>
		/// <returns>The mm.</returns>
		/// <param name="_value">Value.</param>
		public static Vector3 RoundMM(Vector3 _value)
		{
			// Same as RoundM but to two decimal places. AwayFromZero sends halves outward, so
			// 12.345 becomes 12.35 and -12.345 becomes -12.35, where the default banker's rounding
			// would give 12.34.
			decimal _h = Math.Round((decimal)_value.x, 2, MidpointRounding.AwayFromZero);
			decimal _w = Math.Round((decimal)_value.y, 2, MidpointRounding.AwayFromZero);
			decimal _y = Math.Round((decimal)_value.z, 2, MidpointRounding.AwayFromZero);
			return new Vector3((float)_h, (float)_w, (float)_y);
		}

		/// <summary>
		/// Rounding off.精确到米
		/// </summary>
		/// <returns>The m.</returns>
		/// <param name="_value">Value.</param>
		public static Vector2 RoundM(Vector2 _value)
		{
			// Two-component form of the Vector3 RoundM: x and y go to five decimals, with halves
			// rounded away from zero.
			decimal _h = Math.Round((decimal)_value.x, 5, MidpointRounding.AwayFromZero);
			decimal _w = Math.Round((decimal)_value.y, 5, MidpointRounding.AwayFromZero);
			return new Vector2((float)_h, (float)_w);
		}
		/// <summary>
		/// Rounding off.精确到毫米
		/// </summary>
		/// <returns>The mm.</returns>
		/// <param name="_value">Value.</param>
		public static Vector2 RoundMM(Vector2 _value)
		{
			// Two-component form of RoundMM: x and y go to two decimals, so (0.125, 2.004) becomes
			// (0.13, 2.0).
			decimal _h = Math.Round((decimal)_value.x, 2, MidpointRounding.AwayFromZero);
			decimal _w = Math.Round((decimal)_value.y, 2, MidpointRounding.AwayFromZero);
			return new Vector2((float)_h, (float)_w);
		}

		/// <summary>
		/// Rounds off.精确到米
		/// </summary>
		/// <returns>The m.</returns>
		/// <param name="_value">Value.</param>
		public static float RoundM(float _value)
		{
			// Scalar form of RoundM: one value goes to five decimals, halves away from zero, and
			// is returned as float.
			return (float)Math.Round((decimal)_value, 5, MidpointRounding.AwayFromZero);
		}
		/// <summary>
		/// Rounds off.精确到毫米
		/// </summary>
		/// <returns>The mm.</returns>
		/// <param name="_value">Value.</param>
		public static float RoundMM(float _value)
		{
			// Scalar form of RoundMM, so 3.005 becomes 3.01 rather than the 3.0 that banker's
			// rounding would give.
			return (float)Math.Round((decimal)_value, 2, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Calculation angle.
		/// </summary>
		/// <returns>The angle */.</returns>
		/// <param name="_value">Value.</param>
		public static float CalAngle(float _value)
		{

			// Normalises an angle in degrees into [0, 360) by adding or subtracting 360 one step
			// at a time: -30 becomes 330, and 725 becomes 365 and then 5. The number of loop
			// passes grows with the size of the input. NaN fails both tests and is returned
			// unchanged.
			if (_value < 0)
			{
				while (true)
				{
					_value += 360;
					if (_value >= 0)
					{
						break;
					}
				}
			}
			else if (_value >= 360)
			{
				while (true)
				{
					_value -= 360;
					if (_value < 360)
					{
						break;
					}
				}
			}
			return _value;
		}
		/// <summary>
		/// Angles the between.
		/// </summary>
		/// <returns>The between.</returns>
		/// <param name="vector1">Vector1.</param>
		/// <param name="vector2">Vector2.</param>
		public static float AngleBetween(Vector2 vector1, Vector2 vector2)
		{
			// sin holds the 2D cross product and cos the dot product, so Atan2 yields the signed
			// angle in degrees from vector1 to vector2. The result lies within -180 to 180 and is
			// positive for a counterclockwise turn: (1, 0) and (0, 1) give 90, and swapping them
			// gives -90. Both terms scale by the same lengths, so the vectors need not be unit
			// length. A zero vector yields Atan2(0, 0), which is 0.
			double sin = vector1.x * vector2.y - vector2.x * vector1.y;
			double cos = vector1.x * vector2.x + vector1.y * vector2.y;

			return (float)(Math.Atan2(sin, cos) * (180 / Math.PI));

		}
		/// <summary>
		/// 线段交点.相交返回交点，不相交返回零点
		/// </summary>
		/// <returns>The intersection.</returns>
		/// <param name="lineFirstStar">Line first star.第一条线第一个坐标</param>
		/// <param name="lineFirstEnd">Line first end.第一条线第二个坐标</param>
		/// <param name="lineSecondStar">Line second star.第二条线第二个坐标</param>
		/// <param name="lineSecondEnd">Line second end.第二条线第二个坐标</param>
		public static Vector2 GetIntersection(Vector2 lineFirstStar, Vector2 lineFirstEnd,
										Vector2 lineSecondStar, Vector2 lineSecondEnd)
		{
			// Works on the infinite lines through each pair of points, not the segments. fA1 and
			// fA2 are the slopes; bAFlag gains 1 when the first line is not vertical and 2 when
			// the second is not. A vertical line has no slope, so the switch picks a formula that
			// avoids dividing by zero.
			float fA1 = 0.0f, fA2 = 0.0f;
			int bAFlag = 0;//如果a1存在按位加1，a2存在按位加2
			if (lineFirstStar.x != lineFirstEnd.x)//判断竖直状况
			{
				fA1 = (lineFirstEnd.y - lineFirstStar.y) / (lineFirstEnd.x - lineFirstStar.x);//如果存在a1计算
				bAFlag |= 1;
			}
			if (lineSecondStar.x != lineSecondEnd.x)
			{
				fA2 = (lineSecondEnd.y - lineSecondStar.y) / (lineSecondEnd.x - lineSecondStar.x);
				bAFlag |= 2;
			}
			float x, y;
			switch (bAFlag) //断不同情况计算b
			{
				case 0://两个直线都垂直就需特殊处理
					// With both lines vertical, whether parallel or coincident, the result is the
					// zero vector, the same value returned for parallel sloped lines. A caller
					// therefore cannot tell a real crossing at the origin from no crossing.
					if (lineFirstStar.x == lineSecondStar.x)
					{
						return Vector2.zero;
					}
					else
					{
						return Vector2.zero;//或者说永远不会相交
					}
				case 1://1直线垂直,2存在有a
					// Here only the first line has a slope, so the second is vertical. x is the
					// second line's x, and y is the first line evaluated there, fA1·(x − x1) + y1,
					// written with the sign flipped on both factors.
					x = lineSecondStar.x;
					y = (lineFirstStar.x - x) * (-fA1) + lineFirstStar.y;
					
					return new Vector2(x,y);

				case 2://2直线垂直,就转换为上面的情况
					// Mirror case: the first line is vertical, so x is taken from it and y from
					// the second line's slope.
					x = lineFirstStar.x;
					y = (lineSecondStar.x - x) * (-fA2) + lineSecondStar.y;
					
					return new Vector2(x,y);
				case 3://两直线都不垂直
					// Slopes are compared exactly, so nearly parallel lines pass this test and
					// yield a very distant point.
					if (fA1 == fA2)//二直线平行
					{
						return Vector2.zero;
					}
					// Solves fA1·(x − x1) + y1 = fA2·(x − x3) + y3 for x. For the lines through
					// (0,0)-(2,2) and (0,2)-(2,0), fA1 = 1 and fA2 = -1, giving x = (0 − 0 − 0 +
					// 2) / 2 = 1 and then y = 1, so the crossing is (1, 1).
					x = ((fA1 * lineFirstStar.x -
						fA2 * lineSecondStar.x - lineFirstStar.y + lineSecondStar.y)) /
						(fA1 - fA2);

					y = fA1 * x - fA1 * lineFirstStar.x + lineFirstStar.y;
					
					return new Vector2(x, y);
			}

			return Vector2.zero;
		}
		/// <summary>
		/// 线段交点.相交返回交点，不相交返回零点
		/// </summary>
		/// <returns>The intersection.</returns>
		/// <param name="lineFirstStar">Line first star.第一条线第一个坐标</param>
		/// <param name="lineFirstEnd">Line first end.第一条线第二个坐标</param>
		/// <param name="lineSecondStar">Line second star.第二条线第二个坐标</param>
		/// <param name="lineSecondEnd">Line second end.第二条线第二个坐标</param>
		public static Vector2d GetIntersection(Vector2d lineFirstStar, Vector2d lineFirstEnd,
			Vector2d lineSecondStar, Vector2d lineSecondEnd)
		{
			// Double-precision twin of the Vector2 overload, with the same flag cases and the same
			// zero result for vertical or parallel pairs.
			double fA1 = 0.000000, fA2 = 0.000000;
			int bAFlag = 0;//如果a1存在按位加1，a2存在按位加2
			if (lineFirstStar.x != lineFirstEnd.x)//判断竖直状况
			{
				fA1 = (lineFirstEnd.y - lineFirstStar.y) / (lineFirstEnd.x - lineFirstStar.x);//如果存在a1计算
				bAFlag |= 1;
			}
			if (lineSecondStar.x != lineSecondEnd.x)
			{
				fA2 = (lineSecondEnd.y - lineSecondStar.y) / (lineSecondEnd.x - lineSecondStar.x);
				bAFlag |= 2;
			}
			double x, y;
			switch (bAFlag) //断不同情况计算b
			{
				case 0://两个直线都垂直就需特殊处理
					if (lineFirstStar.x == lineSecondStar.x)
					{
						return new Vector2d(0,0);
					}
					else
					{
						return new Vector2d(0, 0);//或者说永远不会相交
					}
				case 1://1直线垂直,2存在有a
					x = lineSecondStar.x;
					y = (lineFirstStar.x - x) * (-fA1) + lineFirstStar.y;

					return new Vector2d(x, y);

				case 2://2直线垂直,就转换为上面的情况
					x = lineFirstStar.x;
					y = (lineSecondStar.x - x) * (-fA2) + lineSecondStar.y;

					return new Vector2d(x, y);
				case 3://两直线都不垂直
					if (fA1 == fA2)//二直线平行
					{
						return Vector2d.zero;
					}
					x = ((fA1 * lineFirstStar.x -
						fA2 * lineSecondStar.x - lineFirstStar.y + lineSecondStar.y)) /
						(fA1 - fA2);

					y = fA1 * x - fA1 * lineFirstStar.x + lineFirstStar.y;

					return new Vector2d(x, y);
			}

			return new Vector2d(0, 0);
		}
		/// <summary>
		/// Gets the arc center point.
		/// </summary>
		/// <returns>The arc center point.</returns>
		/// <param name="leftPt">Left point.</param>
		/// <param name="topPt">Top point.</param>
		/// <param name="rightPt">Right point.</param>
		public static Vector2 GetArcCenterPt(Vector2 leftPt,Vector2 topPt, Vector2 rightPt)
		{
			
				// Finds the centre of the circle through the three points by intersecting
				// perpendicular bisectors. Each chord's midpoint is paired with that midpoint
				// moved one unit along the negated Normal of the chord's Line, and GetIntersection
				// meets the two resulting lines; this needs the Normal to be perpendicular to the
				// chord. Three collinear points give parallel bisectors, so the zero vector comes
				// back.
				Vector2 leftMiddlePt = ( leftPt + topPt) * 0.5f;
				Line leftArcLine = new Line(leftPt, topPt);

				UnitPoint leftMiddleUnitPoint = new UnitPoint(leftMiddlePt);

				var leftLeftLeftArcMove = leftMiddleUnitPoint.Move(-leftArcLine.Normal * 1);

				Vector2 leftEndPt = leftLeftLeftArcMove.ToVector2();
			
				Vector2 rightMiddlePt = ( rightPt + topPt) * 0.5f;
				Line rightArcLine = new Line(rightPt, topPt);

				UnitPoint rightMiddleUnitPoint = new UnitPoint(rightMiddlePt);

				var rightLeftLeftArcMove = rightMiddleUnitPoint.Move(-rightArcLine.Normal * 1);

				Vector2 rightEndPt = rightLeftLeftArcMove.ToVector2();

				return VirtualSunHouseHelper.GetIntersection(leftMiddlePt, leftEndPt, rightMiddlePt, rightEndPt);
			
		}


		/// <summary>
		/// Double overload of GetArcCenterPt. The helper point on each bisector passes through
		/// float Vector2 for UnitPoint, so each bisector's direction carries float precision even
		/// though the midpoints stay double.
		/// </summary>
		public static Vector2d GetArcCenterPt(Vector2d leftPt, Vector2d topPt, Vector2d rightPt)
		{

			Vector2d leftMiddlePt = (leftPt + topPt) * 0.5;
			Line leftArcLine = new Line(leftPt, topPt);

			UnitPoint leftMiddleUnitPoint = new UnitPoint((Vector2)leftMiddlePt);

			var leftLeftLeftArcMove = leftMiddleUnitPoint.Move(-leftArcLine.Normal * 1);

			Vector2d leftEndPt = (Vector2d)leftLeftLeftArcMove.ToVector2();

			Vector2d rightMiddlePt = (rightPt + topPt) * 0.5;
			Line rightArcLine = new Line(rightPt, topPt);

			UnitPoint rightMiddleUnitPoint = new UnitPoint((Vector2)rightMiddlePt);

			var rightLeftLeftArcMove = rightMiddleUnitPoint.Move(-rightArcLine.Normal * 1);

			Vector2d rightEndPt = (Vector2d)rightLeftLeftArcMove.ToVector2();

			return VirtualSunHouseHelper.GetIntersection(leftMiddlePt, leftEndPt, rightMiddlePt, rightEndPt);

		}
		/// <summary>
		/// 直线与圆求交点
		/// 返回值:是否存在交点
		/// ptInter1与ptInter2表示点不存在
		/// </summary>
		/// <returns><c>true</c>, if inter circle was lined, <c>false</c> otherwise.</returns>
		/// <param name="ptStart">Pt start.</param>
		/// <param name="ptEnd">Pt end.</param>
		/// <param name="ptCenter">Pt center.</param>
		/// <param name="Radius2">Radius2.</param>
		/// <param name="ptInter1">Pt inter1.</param>
		/// <param name="ptInter2">Pt inter2.</param>
		public static bool LineInterCircle(Vector2 ptStart, Vector2 ptEnd, Vector2 ptCenter, double Radius2, ref Vector2
			ptInter1,
			ref Vector2 ptInter2)
		{
			// 65536 in both outputs marks "no intersection on the segment". The method returns
			// true whenever the infinite line meets the circle, even if both hits lie outside the
			// segment, so callers must compare against this marker. Radius2 is the squared radius.
			ptInter1.x = ptInter2.x = 65536f;
			ptInter1.y = ptInter2.y = 65536f;

			//线段的长度
			float f_seglen = (float)Math.Sqrt((double)((ptEnd.x - ptStart.x) * (ptEnd.x - ptStart.x) + (ptEnd.y - ptStart.y) * (ptEnd.y - ptStart.y)));

			//线段方向向量
			Vector2 v1 = Vector2.zero;
			// v1 is the unit direction from ptStart to ptEnd. f_seglen is the divisor, so ptStart
			// and ptEnd must differ.
			v1.x = (ptEnd.x - ptStart.x) / f_seglen;
			v1.y = (ptEnd.y - ptStart.y) / f_seglen;

			//圆心相对于线段的起始点的向量
			Vector2 vOC = Vector2.zero;
			vOC.x = ptCenter.x - ptStart.x;
			vOC.y = ptCenter.y - ptStart.y;

			//计算一个临界值，根据判别式，小于0则无交点
			float t = vOC.x * v1.x + vOC.y * v1.y;
			// t is the distance along v1 from ptStart to the foot of the perpendicular from the
			// circle centre, and f_ll is the squared distance from the start to the centre.
			// Radius2 − f_ll + t² is therefore r² − d² for the perpendicular distance d, and a
			// negative value means the line misses the circle.
			var f_t1 = t * t;

			//计算垂直距离的平方
			float f_ll = vOC.x * vOC.x + vOC.y * vOC.y;
			if (Radius2 - f_ll + f_t1 < 0)
			{
				return false;
			}
			//徤阶ti⑾摺S体然斯或者自身角度算法
			float f_s = (float)Math.Sqrt(Radius2 - f_ll + f_t1);
			// The two hits sit at t − f_s and t + f_s along the line. For segment (0,0)-(10,0),
			// centre (5,0) and Radius2 4: t = 5, f_ll = 25, the discriminant is 4 and f_s = 2, so
			// the hits are at 3 and 7, giving (3, 0) and (7, 0). A tangent line gives f_s = 0 and
			// the same point twice.
			float f_pos = t - f_s;
			//交点必须在线段上，有且只有一个交点
			if (f_pos > float.Epsilon * -1 && f_pos - f_seglen < float.Epsilon)
			{

				// A hit is kept only if it lies between 0 and the segment length. float.Epsilon is
				// the smallest positive float, so the bounds act as exact endpoints, and a hit
				// outside leaves its output at 65536.
				ptInter1.x = ptStart.x + f_pos * v1.x;
				ptInter1.y = ptStart.y + f_pos * v1.y;
			}

			f_pos = t + f_s;
			if (f_pos > float.Epsilon * -1 && f_pos - f_seglen < float.Epsilon)
			{
				ptInter2.x = ptStart.x + f_pos * v1.x;
				ptInter2.y = ptStart.y + f_pos * v1.y;
			}
			return true;
		}

		/// <summary>
		/// 直线与圆求交点
		/// 返回值:是否存在交点
		/// ptInter1与ptInter2表示点不存在
		/// </summary>
		/// <returns><c>true</c>, if inter circle was lined, <c>false</c> otherwise.</returns>
		/// <param name="ptStart">Pt start.</param>
		/// <param name="ptEnd">Pt end.</param>
		/// <param name="ptCenter">Pt center.</param>
		/// <param name="Radius2">Radius2.</param>
		/// <param name="ptInter1">Pt inter1.</param>
		/// <param name="ptInter2">Pt inter2.</param>
		public static bool LineInterCircle(Vector2d ptStart, Vector2d ptEnd, Vector2d ptCenter, double Radius2, ref Vector2d
			ptInter1,
			ref Vector2d ptInter2)
		{
			// Vector2d overload of LineInterCircle with the same result rules. f_seglen, t, f_ll
			// and the hit offsets are held in float, so precision is float-level despite the
			// double inputs.
			ptInter1.x = ptInter2.x = 65536d;
			ptInter1.y = ptInter2.y = 65536d;

			//线段的长度
			float f_seglen = (float)Math.Sqrt((ptEnd.x - ptStart.x) * (ptEnd.x - ptStart.x) + (ptEnd.y - ptStart.y) * (ptEnd.y - ptStart.y));

			//线段方向向量
			Vector2d v1 = Vector2d.zero;
			v1.x = (ptEnd.x - ptStart.x) / f_seglen;
			v1.y = (ptEnd.y - ptStart.y) / f_seglen;

			//圆心相对于线段的起始点的向量
			Vector2d vOC = Vector2d.zero;
			vOC.x = ptCenter.x - ptStart.x;
			vOC.y = ptCenter.y - ptStart.y;

			//计算一个临界值，根据判别式，小于0则无交点
			float t = (float)(vOC.x * v1.x + vOC.y * v1.y);
			var f_t1 = t * t;

			//计算垂直距离的平方
			float f_ll = (float)(vOC.x * vOC.x + vOC.y * vOC.y);
			if (Radius2 - f_ll + f_t1 < 0)
			{
				return false;
			}
			//徤阶ti⑾摺S体然斯或者自身角度算法
			float f_s = (float)Math.Sqrt(Radius2 - f_ll + f_t1);
			float f_pos = t - f_s;
			//交点必须在线段上，有且只有一个交点
			if (f_pos > float.Epsilon * -1 && f_pos - f_seglen < float.Epsilon)
			{

				ptInter1.x = ptStart.x + f_pos * v1.x;
				ptInter1.y = ptStart.y + f_pos * v1.y;
			}

			f_pos = t + f_s;
			if (f_pos > float.Epsilon * -1 && f_pos - f_seglen < float.Epsilon)
			{
				ptInter2.x = ptStart.x + f_pos * v1.x;
				ptInter2.y = ptStart.y + f_pos * v1.y;
			}
			return true;
		}

		/// <summary>
		/// Gets the line inter circle count.
		/// </summary>
		/// <returns>The line inter circle count.</returns>
		/// <param name="ptStart">Pt start.</param>
		/// <param name="ptEnd">Pt end.</param>
		/// <param name="ptCenter">Pt center.</param>
		/// <param name="Radius2">Radius2.</param>
		public static int GetLineInterCircleCount(Vector2 ptStart, Vector2 ptEnd, Vector2 ptCenter, double Radius2)
		{
			// Counts how many line–circle hits fall on the segment, from 0 to 2, using the same
			// discriminant and range tests as LineInterCircle. With segment (0,0)-(10,0), centre
			// (5,0) and Radius2 4 the count is 2. Shortening the segment to (0,0)-(5,0) keeps only
			// the hit at 3, so the count is 1.
			int _interCount = 0;
			//线段的长度
			float f_seglen = (float)Math.Sqrt((double)((ptEnd.x - ptStart.x) * (ptEnd.x - ptStart.x) + (ptEnd.y - ptStart.y) * (ptEnd.y - ptStart.y)));

			//线段方向向量
			Vector2 v1 = Vector2.zero;
			v1.x = (ptEnd.x - ptStart.x) / f_seglen;
			v1.y = (ptEnd.y - ptStart.y) / f_seglen;

			//圆心相对于线段的起始点的向量
			Vector2 vOC = Vector2.zero;
			vOC.x = ptCenter.x - ptStart.x;
			vOC.y = ptCenter.y - ptStart.y;

			//计算一个临界值，根据判别式，小于0则无交点
			float t = vOC.x * v1.x + vOC.y * v1.y;
			var f_t1 = t * t;

			//计算垂直距离的平方
			float f_ll = vOC.x * vOC.x + vOC.y * vOC.y;
			if (Radius2 - f_ll + f_t1 < 0)
			{
				return _interCount;
			}
			//徤阶ti⑾摺S体然斯或者自身角度算法
			float f_s = (float)Math.Sqrt(Radius2 - f_ll + f_t1);
			float f_pos = t - f_s;
			//交点必须在线段上，有且只有一个交点
			if (f_pos > float.Epsilon * -1 && f_pos - f_seglen < float.Epsilon)
			{
				// A tangent hit inside the segment passes both tests at equal positions, so it is
				// counted twice.
				_interCount++;
			}

			f_pos = t + f_s;
			if (f_pos > float.Epsilon * -1 && f_pos - f_seglen < float.Epsilon)
			{
				_interCount++;
			}
			return _interCount;
		}
		/// <summary>
		/// straights the line inter circle.求直线圆交点容错不完善。需要修改
		/// </summary>
		/// <returns><c>true</c>, if line inter circle was straighted, <c>false</c> otherwise.</returns>
		/// <param name="ptStart">Pt start.</param>
		/// <param name="ptEnd">Pt end.</param>
		/// <param name="ptCenter">Pt center.</param>
		/// <param name="Radius2">Radius2.</param>
		/// <param name="ptInter1">Pt inter1.</param>
		/// <param name="ptInter2">Pt inter2.</param>
		public static bool StraightLineInterCircle(Vector2d ptStart, Vector2d ptEnd, Vector2d ptCenter, double Radius2, ref Vector2d
			ptInter1,
			ref Vector2d ptInter2)
		{
			// Treats ptStart–ptEnd as a line rather than a segment. The tangent case is tested
			// first against FloatEpsilon: if the squared distance from the centre to the line
			// matches Radius2 within 0.0001, both outputs get the foot of the perpendicular and
			// the method returns true at once. Squaring makes any sign of DistanceTo irrelevant.
			Line _currentLine = new Line(ptStart, ptEnd);

			UnitPoint _originPoint = new UnitPoint(ptCenter.x, ptCenter.y);

			var _offLine = _currentLine.DistanceTo(_originPoint);

			if (double_equals(_offLine * _offLine, Radius2))
			{
				var _centerPoint = _currentLine.GetProjectction(_originPoint);
				ptInter1 = ptInter2 = new Vector2d(_centerPoint.X, _centerPoint.Y);
				return true;
			}

			// Stretches the segment to start − 10·d through start + 10·d, with d = end − start;
			// for example, (0,0)-(1,0) becomes (-10,0)-(10,0). The segment algorithm is then
			// reused, so hits farther than ten segment lengths from ptStart stay at 65536.
			var v_star = ptStart - 10 * (ptEnd - ptStart);
			var v_end = ptStart + 10 * (ptEnd - ptStart);
			ptStart = v_star;
			ptEnd = v_end;

			// The sentinels are set only after the tangent check, because that branch has already
			// written both outputs.
			ptInter1.x = ptInter2.x = 65536d;
			ptInter1.y = ptInter2.y = 65536d;

			//线段的长度
			float f_seglen = (float)Math.Sqrt((ptEnd.x - ptStart.x) * (ptEnd.x - ptStart.x) + (ptEnd.y - ptStart.y) * (ptEnd.y - ptStart.y));

			//线段方向向量
			Vector2d v1 = Vector2d.zero;
			v1.x = (ptEnd.x - ptStart.x) / f_seglen;
			v1.y = (ptEnd.y - ptStart.y) / f_seglen;

			//圆心相对于线段的起始点的向量
			Vector2d vOC = Vector2d.zero;
			vOC.x = ptCenter.x - ptStart.x;
			vOC.y = ptCenter.y - ptStart.y;

			//计算一个临界值，根据判别式，小于0则无交点
			float t = (float)(vOC.x * v1.x + vOC.y * v1.y);
			var f_t1 = t * t;

			//计算垂直距离的平方
			float f_ll = (float)(vOC.x * vOC.x + vOC.y * vOC.y);
			if (Radius2 - f_ll + f_t1 < 0)
			{
				return false;
			}
			//徤阶ti⑾摺S体然斯或者自身角度算法
			float f_s = (float)Math.Sqrt(Radius2 - f_ll + f_t1);
			float f_pos = t - f_s;
			//交点必须在线段上，有且只有一个交点
			if (f_pos > float.Epsilon * -1 && f_pos - f_seglen < float.Epsilon)
			{

				ptInter1.x = ptStart.x + f_pos * v1.x;
				ptInter1.y = ptStart.y + f_pos * v1.y;
			}

			f_pos = t + f_s;
			if (f_pos > float.Epsilon * -1 && f_pos - f_seglen < float.Epsilon)
			{
				ptInter2.x = ptStart.x + f_pos * v1.x;
				ptInter2.y = ptStart.y + f_pos * v1.y;
			}
			return true;
		}


		/// <summary>
		/// 求直线圆交点容错不完善。需要修改
		/// </summary>
		/// <returns><c>true</c>, if line inter circle was straighted, <c>false</c> otherwise.</returns>
		/// <param name="unitPointStart">Pt start.</param>
		/// <param name="unitPointEnd">Pt end.</param>
		/// <param name="ptCenter">Pt center.</param>
		/// <param name="Radius2">Radius2.</param>
		/// <param name="ptInter1">Pt inter1.</param>
		/// <param name="ptInter2">Pt inter2.</param>
		public static bool StraightLineInterCircle(UnitPoint unitPointStart, UnitPoint unitPointEnd, Vector2d ptCenter, double Radius2, ref Vector2d
			ptInter1,
			ref Vector2d ptInter2)
		{
		    // UnitPoint overload. The endpoints are cut to float Vector2 first and the tangent
		    // test uses AbsDistanceTo. After that it follows the Vector2d overload, extending ten
		    // lengths each way under the same sentinel rules.
		    var ptStart = new Vector2((float)unitPointStart.X, (float)unitPointStart.Y);
			var ptEnd = new Vector2((float)unitPointEnd.X, (float)unitPointEnd.Y);

			Line _currentLine = new Line(ptStart, ptEnd);

			UnitPoint _originPoint = new UnitPoint(ptCenter.x, ptCenter.y);

			var _offLine = _currentLine.AbsDistanceTo(_originPoint);

			if (double_equals(_offLine * _offLine, Radius2))
			{
				var _centerPoint = _currentLine.GetProjectction(_originPoint);
				// The projected foot passes through float Vector2 before becoming Vector2d.
				ptInter1 = ptInter2 = (Vector2d)new Vector2((float)_centerPoint.X, (float)_centerPoint.Y);
				return true;
			}
			var v_star = ptStart - 10 * (ptEnd - ptStart);
			var v_end = ptStart + 10 * (ptEnd - ptStart);
			ptStart = v_star;
			ptEnd = v_end;

			ptInter1.x = ptInter2.x = 65536d;
			ptInter1.y = ptInter2.y = 65536d;

			//线段的长度
			float f_seglen = (float)Math.Sqrt((ptEnd.x - ptStart.x) * (ptEnd.x - ptStart.x) + (ptEnd.y - ptStart.y) * (ptEnd.y - ptStart.y));

			//线段方向向量
			Vector2d v1 = Vector2d.zero;
			v1.x = (ptEnd.x - ptStart.x) / f_seglen;
			v1.y = (ptEnd.y - ptStart.y) / f_seglen;

			//圆心相对于线段的起始点的向量
			Vector2d vOC = Vector2d.zero;
			vOC.x = ptCenter.x - ptStart.x;
			vOC.y = ptCenter.y - ptStart.y;

			//计算一个临界值，根据判别式，小于0则无交点
			float t = (float)(vOC.x * v1.x + vOC.y * v1.y);
			var f_t1 = t * t;

			//计算垂直距离的平方
			float f_ll = (float)(vOC.x * vOC.x + vOC.y * vOC.y);
			if (Radius2 - f_ll + f_t1 < 0)
			{
				return false;
			}
			//徤阶ti⑾摺S体然斯或者自身角度算法
			float f_s = (float)Math.Sqrt(Radius2 - f_ll + f_t1);
			float f_pos = t - f_s;
			//交点必须在线段上，有且只有一个交点
			if (f_pos > float.Epsilon * -1 && f_pos - f_seglen < float.Epsilon)
			{

				ptInter1.x = ptStart.x + f_pos * v1.x;
				ptInter1.y = ptStart.y + f_pos * v1.y;
			}

			f_pos = t + f_s;
			if (f_pos > float.Epsilon * -1 && f_pos - f_seglen < float.Epsilon)
			{
				ptInter2.x = ptStart.x + f_pos * v1.x;
				ptInter2.y = ptStart.y + f_pos * v1.y;
			}
			return true;
		}
		/// <summary>
		/// 判断线段是否相交.并获取交点
		/// </summary>
		/// <returns><c>true</c>, if intr was segmentsed, <c>false</c> otherwise.</returns>
		/// <param name="a">The alpha component.</param>
		/// <param name="b">The blue component.</param>
		/// <param name="c">C.</param>
		/// <param name="d">D.</param>
		public static bool segmentsIntr(Vector2 a, Vector2 b, Vector2 c, Vector2 d, out Vector2 intersectionPt)
		{
			// Detects a proper crossing of segments ab and cd from signed doubled triangle areas.
			// c and d must lie strictly on opposite sides of ab, and then a and b strictly on
			// opposite sides of cd. intersectionPt stays zero whenever false is returned.
			intersectionPt = Vector2.zero;
			// 三角形abc 面积的2倍  
			float area_abc = (a.x - c.x) * (b.y - c.y) - (a.y - c.y) * (b.x - c.x);

			// 三角形abd 面积的2倍  
			float area_abd = (a.x - d.x) * (b.y - d.y) - (a.y - d.y) * (b.x - d.x);

			// 面积符号相同则两点在线段同侧,不相交 (对点在线段上的情况,本例当作不相交处理);  
			if (area_abc * area_abd >= 0)
			{
				return false;
			}

			// 三角形cda 面积的2倍  
			float area_cda = (c.x - a.x) * (d.y - a.y) - (c.y - a.y) * (d.x - a.x);

			// 三角形cdb 面积的2倍  
			// 注意: 这里有一个小优化.不需要再用公式计算面积,而是通过已知的三个面积加减得出.  
			float area_cdb = area_cda + area_abc - area_abd;
			if (area_cda * area_cdb >= 0)
			{
				return false;
			}

			//计算交点坐标  
			float t = area_cda / (area_abd - area_abc);
			// t = area_cda / (area_abd − area_abc) is the fraction of ab at which the crossing
			// lies. For a (0,0), b (2,0), c (1,-1) and d (1,1): area_abc = -2, area_abd = 2 and
			// area_cda = 2, so t = 0.5 and the point is (1, 0).
			float dx = t * (b.x - a.x);
			float dy = t * (b.y - a.y);
			intersectionPt.x = a.x + dx;
			intersectionPt.y = a.y + dy;
			return true;
		}
		/// <summary>
		/// 射线法判断点在多边形内，输入点point,以point为端点，向左方作射线L,由于多边形是有界的，所以射线L的左端一定在多边形外，考虑沿着L从无穷远处开始自左向右移动，遇到和多边形的第一个交点的时候，
		///进入到了多边形的内部，遇到第二个交点的时候，离开了多边形，….所以很容易看到当L和多边形的焦点数目pCross是奇数的时候，
		///P在多边形内；是偶数的时候，P在外部。当pCross是偶数的时候直接返回false，当pCross是奇数的时候返回true。 
		/// 没有写为特殊情况判定，即对于点在多边形的边上的情况，本算法将返回false。
		/// </summary>
		/// <returns><c>true</c>, if in polygon was ised, <c>false</c> otherwise.</returns>
		/// <param name="checkPoint">Check point.</param>
		/// <param name="polygonPoints">Polygon points.</param>
		public static bool IsInPolygon(Vector2d checkPoint, List<Vector2d> polygonPoints)
		{
			// Even-odd crossing test. Each vertex i is paired with the previous one, j, starting
			// with the last vertex, so the polygon closes itself and the first point must not be
			// repeated at the end. An empty list gives false.
			bool inside = false;
			int pointCount = polygonPoints.Count;
			Vector2d p1, p2;
			for (int i = 0, j = pointCount - 1; i < pointCount; j = i, i++)
			{
				p1 = polygonPoints[i];
				p2 = polygonPoints[j];//第i个点和第（i-1）个点
				// A pair is handled only when the horizontal line through checkPoint lies between
				// the two y values under a half-open rule: one end strictly above, the other at or
				// below. A vertex exactly at that height is therefore counted once, not twice, and
				// horizontal edges are skipped.
				if (checkPoint.y < p2.y)
				{//p2在射线之下
					if (p1.y <= checkPoint.y)
					{//p1正好在射线上或者在射线下方
						// The cross-multiplied comparison avoids dividing by the edge's height.
						// With p2 above p1, it is true when the edge meets the horizontal line
						// through checkPoint at an x greater than checkPoint.x.
						if ((checkPoint.y - p1.y) * (p2.x - p1.x) > (checkPoint.x - p1.x) * (p2.y - p1.y))
						{//斜率判断,在P1和P2之间且在P1P2右侧
							inside = !inside;
						}
					}
				}
				else if (checkPoint.y < p1.y)
				{//p2正好在射线上或者在射线下方，p1在射线上
					// Here p1 is above and p2 is at or below, so the edge height is negative and
					// the flipped inequality again means the crossing lies at an x greater than
					// checkPoint.x. For the square (0,0),(2,0),(2,2),(0,2) and point (1,1), only
					// edge (2,0)-(2,2) toggles, through this branch, so the result is true. For
					// (3,1) nothing toggles and the result is false.
					if ((checkPoint.y - p1.y) * (p2.x - p1.x) < (checkPoint.x - p1.x) * (p2.y - p1.y))
					{
						inside = !inside;
					}
				}
			}
			return inside;
		}
		/// <summary>
		/// Determines whether this instance is in polygon the specified checkPoint polygonPoints.
		/// </summary>
		/// <returns><c>true</c> if this instance is in polygon the specified checkPoint polygonPoints; otherwise, <c>false</c>.</returns>
		/// <param name="checkPoint">Check point.</param>
		/// <param name="polygonPoints">Polygon points.</param>
		public static bool IsInPolygon(Vector3d checkPoint, List<Vector2d> polygonPoints)
		{
			// The z component is ignored.
			return IsInPolygon(new Vector2d(checkPoint.x, checkPoint.y), polygonPoints);
		}
		
		/// <summary>
		/// 在向左向上的方向上移动一个距离
		/// </summary>
		/// <returns>The line up point.</returns>
		/// <param name="_lineStart">Line start.Z不起作用</param>
		/// <param name="_lineEnd">Line end.Z不起作用</param>
		/// <param name="_oriPt">Ori point.Z不起作用</param>
		/// <param name="_width">Width.</param>
		public static Vector2 GetLineUpPt(Vector2 _lineStart, Vector2 _lineEnd, Vector2 _oriPt, float _width)
		{

			// Shifts _oriPt by _width along the Normal of the line from _lineStart to _lineEnd,
			// and returns it cut to float. GetLineDownPt uses the negated Normal, so the two land
			// on opposite sides at equal distance, and a negative _width moves to the other side.
			Line _line = new Line(_lineStart, _lineEnd);

			var unitPoint2 = new UnitPoint(_oriPt.x, _oriPt.y);

			var unitPoint3 = unitPoint2.Move(_line.Normal * _width);
			return new Vector2((float)unitPoint3.X, (float)unitPoint3.Y);
		}

		/// <summary>
		/// Gets the line move pt.
		/// </summary>
		/// <returns>The line move pt.</returns>
		/// <param name="_lineStart">Line start.</param>
		/// <param name="_lineEnd">Line end.</param>
		/// <param name="_oriPt">Ori pt.</param>
		/// <param name="_targetPos">Target position.</param>
		/// <param name="_width">Width.</param>
		public static Vector2 GetLineMovePt(Vector2 _lineStart, Vector2 _lineEnd, Vector2 _oriPt, Vector2 _targetPos, float _width)
		{
			// Chooses the side from the sign of the 2D cross product of the line direction and the
			// vector to _targetPos. A positive value, meaning the target is to the left when
			// walking from start to end, moves via GetLineUpPt; a negative value moves via
			// GetLineDownPt. Line (0,0)-(1,0) with target (0.5, 1) gives n = 1, so GetLineUpPt is
			// used. A target exactly on the line returns the zero vector, not _oriPt.
			var currentLineSpan = _lineEnd - _lineStart;
			var currentToolSpan = _targetPos - _lineStart;

			//如果n为正则a在b的逆时针方向，n为负则顺时针方向，如果n为零所以在p两侧
			float n = currentLineSpan.x * currentToolSpan.y - currentLineSpan.y * currentToolSpan.x;

			if (n > 0)
			{
				return VirtualSunHouseHelper.GetLineUpPt(_lineStart, _lineEnd, _oriPt, _width);
			}
			else if (n < 0)
			{
				// The down case goes through the Vector2d overload and is cast back to Vector2.
				return (Vector2)VirtualSunHouseHelper.GetLineDownPt((Vector2d)_lineStart, (Vector2d)_lineEnd, (Vector2d)_oriPt, _width);
			}
			return Vector2.zero;
		}
		
		/// <summary>
		/// 在向左向上的方向上移动一个距离
		/// </summary>
		/// <returns>The line up point.</returns>
		/// <param name="_lineStart">Line start.Z不起作用</param>
		/// <param name="_lineEnd">Line end.Z不起作用</param>
		/// <param name="_oriPt">Ori point.Z不起作用</param>
		/// <param name="_width">Width.</param>
		public static Vector2d GetLineUpPt(Vector2d _lineStart, Vector2d _lineEnd, Vector2d _oriPt, double _width)
		{
			
			// Double overload of GetLineUpPt; the Vector2d is built directly from the moved
			// UnitPoint.
			Line _line = new Line(_lineStart, _lineEnd);

			var unitPoint2 = new UnitPoint(_oriPt.x, _oriPt.y);

			var unitPoint3 = unitPoint2.Move(_line.Normal * _width);
			return new Vector2d(unitPoint3);
		}
		/// <summary>
		/// Gets the line down point.
		/// </summary>
		/// <returns>The line down point.</returns>
		/// <param name="_lineStart">Line start.</param>
		/// <param name="_lineEnd">Line end.</param>
		/// <param name="_oriPt">Ori point.</param>
		/// <param name="_width">Width.</param>
		public static Vector2d GetLineDownPt(Vector2d _lineStart, Vector2d _lineEnd, Vector2d _oriPt, double _width)
		{

			// Moves opposite to GetLineUpPt, to _oriPt plus −Normal·_width.
			Line _line = new Line(_lineStart, _lineEnd);

			var unitPoint2 = new UnitPoint(_oriPt.x, _oriPt.y);

			var unitPoint3 = unitPoint2.Move(-_line.Normal * _width);
			return new Vector2d(unitPoint3);
		}
		/// <summary>
		/// 求某个点相对线边向目标点移动了多少的点
		/// </summary>
		/// <returns>The line move target point.</returns>
		/// <param name="_lineStart">Line start.</param>
		/// <param name="_lineEnd">Line end.</param>
		/// <param name="_targetPt">Target pt.</param>
		/// <param name="_oriPt">Ori pt.</param>
		/// <param name="_width">Width.</param>
		public static Vector2d GetLineMoveTargetPt(Vector2d _lineStart, Vector2d _lineEnd, Vector2d _targetPt, Vector2d _oriPt, double _width)
		{
			// Unlike GetLineMovePt, this never returns zero. A positive z of the cross product
			// makes m = -1 and the move is +Normal·_width. A negative or zero z keeps m = 1 and
			// moves by −Normal·_width, so a target on the line is treated like one on the negative
			// side.
			Line _line = new Line(_lineStart, _lineEnd);

			int m = 1;
			var cross = Vector3d.Cross((_lineEnd - _lineStart), (_targetPt - _lineStart));

			if (cross.z > 0)
			{
				m = -1;
			}

			var _unitPoint = new UnitPoint(_oriPt.x, _oriPt.y);
			var unitPoint3 = _unitPoint.Move(-_line.Normal * (m * _width));
			return new Vector2d(unitPoint3);
		}
		/// <summary>
		/// 同上
		/// </summary>
		/// <returns>The line move point.</returns>
		/// <param name="_lineStart">Line start.</param>
		/// <param name="_lineEnd">Line end.</param>
		/// <param name="_oriPt">Ori point.</param>
		/// <param name="_targetPos">Target position.</param>
		/// <param name="_width">Width.</param>
		public static Vector2d GetLineMovePt(Vector2d _lineStart, Vector2d _lineEnd, Vector2d _oriPt, Vector2d _targetPos, double _width)
		{
			// Double version of GetLineMovePt, with the same cross-product choice and the same
			// zero result for a target on the line. CalPtIn relies on it, and a negative _width
			// there flips the side.
			var currentLineSpan = _lineEnd - _lineStart;
			var currentToolSpan = _targetPos - _lineStart;

			//如果n为正则a在b的逆时针方向，n为负则顺时针方向，如果n为零所以在p两侧
			double n = currentLineSpan.x * currentToolSpan.y - currentLineSpan.y * currentToolSpan.x;

			if (n > 0)
			{
				return VirtualSunHouseHelper.GetLineUpPt(_lineStart, _lineEnd, _oriPt, _width);
			}
			else if (n < 0)
			{
				return VirtualSunHouseHelper.GetLineDownPt(_lineStart, _lineEnd, _oriPt, _width);
			}
			return Vector2d.zero;
		}
		/// <summary>
		/// Gets the I dby CC game object.
		/// </summary>
		/// <returns>The I dby CC game object.</returns>
		/// <param name="gameObject">Game object.</param>
		public static int GetIDByCCGameObject(GameObject gameObject)
		{
			GALSARENBase _galsaRenBase = null;
			// The lookup runs in two steps: GameObject to GALSARENBase, then a reverse scan of
			// GALSARENReleationMap for the first key holding that object. -1 covers both a missing
			// GameObject and a missing id.
			GALSARENObjectScript.TryGetValue(gameObject, out _galsaRenBase);
			if (_galsaRenBase == null)
			{
				return -1;
			}
			foreach (var item in GALSARENReleationMap)
			{
				if (item.Value == _galsaRenBase)
				{
					return item.Key;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Gets the CC game object by I.
		/// </summary>
		/// <returns>The CC game object by I.</returns>
		/// <param name="_id">The identifier.</param>
		public static GameObject GetCCGameObjectByID(int _id)
		{
			GALSARENBase _galsaRenBase = null;
			// Inverse of GetIDByCCGameObject. Null when the id is absent or no GameObject maps to
			// the same GALSARENBase.
			GALSARENReleationMap.TryGetValue(_id, out _galsaRenBase);
			if (_galsaRenBase == null)
			{
				return null;
			}
			foreach (var item in GALSARENObjectScript)
			{
				if (item.Value == _galsaRenBase)
				{
					return item.Key;
				}
			}
			return null;
		}
		/// <summary>
		/// 获取树第一个元素之前连接的元素
		/// desending降序
		/// </summary>
		/// <returns>The all releation I.</returns>
		/// <param name="boTree">Bo tree.</param>
		public static List<int> GetAllReleationID(BoTree<int> boTree, bool descending = true)
		{
			// Only boTree.Data is used. The matching node is found again in DrawTree.Nodes via
			// GetBoTree and traversed from there, so a detached node with the same id works. If no
			// node matches, the traversal sees null and the list is empty. boTree itself must not
			// be null. The default order is descending, so {3, 7, 5} becomes [7, 5, 3].
			List<int> _boTreeList = new List<int>();
			var _boTree = GetBoTree(boTree.Data);
			TraverseID(_boTree, _boTreeList);
			if (descending)
			{
				_boTreeList = _boTreeList.OrderByDescending(x => x).ToList();
			}
			else
			{
				_boTreeList = _boTreeList.OrderBy(x => x).ToList();
			}
			return _boTreeList;
		}

		private static void TraverseID(BoTree<int> _boTree, List<int> _boTreeList)
		{
			if (_boTree == null)
			{
				return;
			}
			// Post-order traversal: children are added before their parent. Ids already listed are
			// skipped, and ids not present in GALSARENReleationMap are filtered out, so the order is
			// later fixed by the sort only.
			_boTree.ReleationData.ForEach(x => { TraverseID(x, _boTreeList); });
			if (!_boTreeList.Contains(_boTree.Data))
			{
				// Ids with no entry in GALSARENReleationMap are filtered out by building a list of
				// the map's keys for each visited node.
				var _diataList = VirtualSunHouseHelper.GALSARENReleationMap.Select(item => item.Key).ToList();
				if (_diataList.Contains(_boTree.Data))
				{
					_boTreeList.Add(_boTree.Data);
				}
			}
		}

		/// <summary>
		/// 获取树第一个元素之前连接的元素
		/// desending降序
		/// </summary>
		/// <returns>The all releation I.</returns>
		/// <param name="boTree">Bo tree.</param>
		public static List<int> GetContionReleationID(BoTree<int> boTree, bool descending = true)
		{
			// A null tree gives null rather than an empty list. The result lists the ids of
			// DrawTree nodes that have a node with boTree's id somewhere below them, so it reports
			// the containers of the given id rather than its descendants.
			if (boTree == null)
			{
				return null;
			}
			List<int> _containsList = new List<int>();
			var _boTree = GetBoTree(boTree.Data);
			TraverseContionID(boTree, _containsList);
			if (descending)
			{
				_containsList = _containsList.OrderByDescending(x => x).ToList();
			}
			else
			{
				_containsList = _containsList.OrderBy(x => x).ToList();
			}
			return _containsList;
		}

		private static void TraverseContionID(BoTree<int> _boTree, List<int> _boTreeList)
		{
			if (_boTree == null)
			{
				return;
			}
			// Every node in DrawTree.Nodes is tested, in descending id order. That order does not
			// shape the output, because GetContionReleationID sorts afterwards, and the Contains
			// check keeps each id once.
			var _drawBoTreeList = VirtualSunHouseHelper.DrawTree.Nodes.OrderByDescending(x => x.Data).ToList();
			_drawBoTreeList.ForEach(x =>
				{
					bool _bContions = false;
					IsContionsKey(_boTree, x, ref _bContions);
					if (_bContions && !_boTreeList.Contains(x.Data))
						_boTreeList.Add(x.Data);
				}
			);
		}

		/// <summary>
		/// Depth-first search of _currentBoTree's descendants for a child whose Data equals
		/// _boTree.Data. Only children are compared, so a node does not count as containing itself
		/// unless its id also appears below it. The flag is only ever set, never cleared, and the
		/// whole subtree is still walked after a match. ReleationData must not form a cycle, or the
		/// recursion never ends.
		/// </summary>
		private static void IsContionsKey(BoTree<int> _boTree, BoTree<int> _currentBoTree, ref bool _bContions)
		{
			if (_currentBoTree == null)
			{
				return;
			}
			for (int _i = 0; _i < _currentBoTree.ReleationData.Count; _i++)
			{
				IsContionsKey(_boTree, _currentBoTree.ReleationData[_i], ref _bContions);
				if (_currentBoTree.ReleationData[_i].Data == _boTree.Data)
				{
					_bContions = true;
				}
			}
		}
		/// <summary>
		/// Gets the bo tree.
		/// </summary>
		/// <returns>The bo tree.</returns>
		/// <param name="_id">The identifier.</param>
		public static BoTree<int> GetBoTree(int _id)
		{
			// Scans DrawTree.Nodes without descending into children. There is no early exit, so
			// with duplicate ids the last match wins, and null comes back when nothing matches.
			BoTree<int> _boTreeTarget = null;
			VirtualSunHouseHelper.DrawTree.Nodes.ForEach(
				x => {
					if (x.Data == _id)
					{
						_boTreeTarget = x;
					}
				}
				);
			return _boTreeTarget;
		}

		/// <summary>
		/// Copies the texture2d.
		/// </summary>
		/// <returns>The texture2d.</returns>
		/// <param name="source">Source.</param>
		/// <param name="targetWidth">Target width.</param>
		/// <param name="targetHeight">Target height.</param>
		public static Texture2D CopyTexture2d(Texture2D source, int targetWidth, int targetHeight)
		{
			// Resamples source to the new size by bilinear sampling at u = x/width and v =
			// y/height, so the last column samples at (width−1)/width rather than 1; shrinking a
			// 4-wide texture to 2 samples u = 0 and u = 0.5. The destination takes the source's
			// format and has no mipmaps. GetPixelBilinear needs the source to be CPU-readable.
			Texture2D destination = new Texture2D(targetWidth, targetHeight, source.format, false);

			for (int _y = 0; _y < destination.height; _y++)
			{
				for (int _x = 0; _x < destination.width; _x++)
				{
					Color _color = source.GetPixelBilinear((float)_x / destination.width, (float)_y / destination.height);
					destination.SetPixel(_x, _y, _color);
				}
			}
			// Apply uploads the SetPixel changes to the GPU; without it the copy would render with
			// its initial contents.
			destination.Apply();
			return destination;
		}
		/// <summary>
		/// 由Mesh生成Obj文件字符串
		/// </summary>
		/// <returns>The to string.</returns>
		/// <param name="mf">Mf.</param>
		/// <param name="scale">Scale.</param>
		public static string MeshToString(MeshFilter mf, Vector3 scale)
		{
			// MeshFilter.mesh and Renderer.material give this renderer its own instances in Unity,
			// so the export reads those instances rather than the shared assets.
			Mesh mesh = mf.mesh;
			Material[] sharedMaterials = mf.GetComponent<Renderer>().sharedMaterials;
			Vector2 _texOffset = new Vector2();
			Vector2 _texScale = new Vector2();

			// The main texture's tiling and offset are baked into the exported UVs, so the file
			// carries the mapping the material applies at run time.
			_texOffset = mf.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
			_texScale = mf.GetComponent<Renderer>().material.GetTextureScale("_MainTex");

			// The header line refers to a material library named design.mtl and opens a group
			// named after the GameObject.
			StringBuilder sb = new StringBuilder().Append("mtllib design.mtl")
											.Append("\n")
											.Append("g ").Append(mf.name)
											.Append("\n");
			foreach (Vector3 vv in mesh.vertices)
			{
				// Vertices stay in mesh local space and are only scaled per axis by scale;
				// rotation and position are not applied. string.Format uses the current culture,
				// so decimal separators follow the machine's locale.
				sb.Append(string.Format("v {0} {1} {2}\n", vv.x * scale.x, vv.y * scale.y, vv.z * scale.z));
			}
			sb.Append("\n");
			Dictionary<int, int> _dictionaryMaterial2 = new Dictionary<int, int>();

			// Submesh 1 holds the logo. Every vertex index used by its triangles is collected,
			// with the dictionary acting as a set whose value 1 carries no meaning, so those
			// vertices keep their raw UVs instead of the main texture's tiling and offset.
			if (mesh.subMeshCount > 1)
			{
				var t1 = mesh.GetTriangles(1);
				for (int _i = 0; _i < t1.Length; _i += 3)
				{
					if (!_dictionaryMaterial2.ContainsKey(t1[_i]))
					{
						_dictionaryMaterial2.Add(t1[_i], 1);
					}
					if (!_dictionaryMaterial2.ContainsKey(t1[_i + 1]))
					{
						_dictionaryMaterial2.Add(t1[_i + 1], 1);
					}
					if (!_dictionaryMaterial2.ContainsKey(t1[_i + 2]))
					{
						_dictionaryMaterial2.Add(t1[_i + 2], 1);
					}
				}
			}
			// One vt is written per vertex, in vertex order, matching the v list, so each face can
			// reuse the same 1-based index for position and texture coordinate. A vertex shared by
			// both submeshes keeps its raw UV.
			for (int i = 0; i != mesh.uv.Length; i++)
			{
				Vector2 _newS2 = (Vector2.Scale(mesh.uv[i], _texScale) + _texOffset);
				if (_dictionaryMaterial2.ContainsKey(i))
				{
					sb.Append(string.Format("vt {0} {1}\n", mesh.uv[i].x, mesh.uv[i].y));
				}
				else
				{
					sb.Append(string.Format("vt {0} {1}\n", _newS2.x, _newS2.y));
				}
			}
			// Submesh 0 is written under Material_design and submesh 1 under Material_logo. Any
			// further submesh gets no usemtl line and inherits the last material.
			for(int _i = 0; _i < mesh.subMeshCount;_i++)
			{
				sb.Append("\n");
				if (_i == 0)
				{
					sb.Append("usemtl ").Append("Material_design").Append("\n");
				}
				if (_i == 1)
				{
					sb.Append("usemtl ").Append("Material_logo").Append("\n");
				}
				var _triangles = mesh.GetTriangles(_i);
				for (int _j = 0; _j < _triangles.Length; _j += 3)
				{
					// OBJ indices are 1-based, so each index gets +1. The second and third indices
					// are swapped, reversing the winding, so triangle (0, 1, 2) is written as "f
					// 1/1 3/3 2/2".
					sb.Append(string.Format("f {0}/{0} {1}/{1} {2}/{2}\n",
					_triangles[_j] + 1, _triangles[_j + 2] + 1, _triangles[_j + 1] + 1));
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// CC转web.
		/// </summary>
		/// <returns>The to screen.</returns>
		/// <param name="_world">World.</param>
		public static Vector2 WorldToScrren(Vector2 _world)
		{
			// Uses Camera.main, the first enabled camera tagged MainCamera, so a scene without one
			// fails here. The point is treated as z = 0, and the returned depth is dropped when
			// converted back to Vector2. The result is in pixels, with the origin at the
			// bottom-left.
			return Camera.main.WorldToScreenPoint(_world);
		}
		/// <summary>
		/// Worlds to scrren.
		/// </summary>
		/// <returns>The to scrren.</returns>
		/// <param name="_worldList">World list.</param>
		public static List<Vector2d> WorldToScrren(List<Vector2d> _worldList)
		{
			// List form of WorldToScrren. Each point is cut to float for the camera, and the
			// screen results come back as a new Vector2d list in the same order.
			var scrennPtList = new List<Vector2d>();
			_worldList.ForEach(item => {
				var p3 = Camera.main.WorldToScreenPoint(new Vector3((float)item.x, (float)item.y));
				scrennPtList.Add(new Vector2d(p3.x, p3.y));
			});
			return scrennPtList;
		}
		/// <summary>
		/// Doubles the equals.
		/// </summary>
		/// <returns><c>true</c>, if both equals was doubled, <c>false</c> otherwise.</returns>
		/// <param name="r1">The red component.</param>
		/// <param name="r2">The second r component.</param>
		public static bool double_equals(float r1, float r2)
		{
			// Uses an absolute tolerance of FloatEpsilon (0.0001) regardless of magnitude, so
			// 1.00005 equals 1 but 1.0002 does not.
			return Math.Abs(r1 - r2) < FloatEpsilon ? true : false;
		}
		/// <summary>
		/// Doubles the equals.
		/// </summary>
		/// <returns><c>true</c>, if both equals was doubled, <c>false</c> otherwise.</returns>
		/// <param name="r1">The red component.</param>
		/// <param name="r2">The second r component.</param>
		public static bool double_equals(double r1, double r2)
		{
			// Same test for doubles, but the difference is cast to float before the comparison; a
			// NaN difference compares false.
			return (float)Math.Abs(r1 - r2) < FloatEpsilon ? true : false;
		}


		/// <summary>
		/// Circles the intersect circle.
		/// </summary>
		/// <returns>The intersect circle.</returns>
		/// <param name="c1">C1.</param>
		/// <param name="c2">C2.</param>
		/// <param name="_value">Value.</param>
		public static Vector2 CircleIntersectCircle(Circle c1, Circle c2, Vector2 _value)
		{
			// Computes the circle–circle crossings with CircleInsect and keeps the one nearest
			// _value. This lets CalPtIn choose between the two points of a crossing by their
			// distance to the original corner. Distances are measured in float.
			Vector2 intersectionPt = Vector2.zero;
			var _intersectionPt = CircleInsect(c1, c2);
			var _value2 = _intersectionPt.OrderBy(item => Vector2.Distance(new Vector2((float)item.X, (float)item.Y), _value));
			var _currentPt = _value2.ToList().FirstOrDefault();
			return new Vector2((float)_currentPt.X, (float)_currentPt.Y);
		}

		/// <summary>
		/// Circles the intersect circle.
		/// </summary>
		/// <returns>The intersect circle.</returns>
		/// <param name="c1">C1.</param>
		/// <param name="c2">C2.</param>
		/// <param name="_value">Value.</param>
		public static Vector2 CircleIntersectCircle(Circle c1, Circle c2, Vector2d _value)
		{
			Vector2 intersectionPt = Vector2.zero;
			var _intersectionPt = CircleInsect(c1, c2);
			// Overload with a double reference point: candidates are ranked by Vector2d distance,
			// but the chosen point is still returned as a float Vector2.
			var _value2 = _intersectionPt.OrderBy(item => Vector2d.Distance(new Vector2d(item.X, item.Y), _value));
			var _currentPt = _value2.ToList().FirstOrDefault();
			return new Vector2((float)_currentPt.X, (float)_currentPt.Y);
		}
		/// <summary>
		/// Circles the insect.
		/// </summary>
		/// <returns>The insect.</returns>
		/// <param name="A">The alpha component.</param>
		/// <param name="B">The blue component.</param>
		public static List<Point> CircleInsect(Circle A, Circle B)
		{
			// Despite the names, R12 and R22 are the radii themselves, as the comparisons with dis
			// show. The centre distance is taken through float Vector2. The Console messages only
			// log and do not return, so coincident or disjoint circles fall through branches that
			// add nothing, and the list comes back empty.
			List<Point> L = new List<Point>();
			double x1 = A.Pt.x;
			double y1 = A.Pt.y;
			double R12 = A.R;
			double x2 = B.Pt.x;
			double y2 = B.Pt.y;
			double R22 = B.R;
			double dis = Vector2.Distance((Vector2)A.Pt, (Vector2)B.Pt);
			if (dis < FloatEpsilon)
			{
				Console.WriteLine("The two circles are the same");
			}
			if (dis > R12 + R22 || dis < Math.Abs(R12 - R22))
			{
				Console.WriteLine("The two circles have no intersection");
			}
			if (Math.Abs((dis - (R12 + R22))) < FloatEpsilon ||
				Math.Abs((dis - Math.Abs(R12 - R22))) < FloatEpsilon)
			{
				// External tangency: the single point lies on the segment between the centres, R12
				// from A. For A (0,0) with radius 1 and B (3,0) with radius 2, dis = 3 = 1 + 2,
				// the centres share y and x1 < x2, so the point is (1, 0).
				if (Math.Abs((dis - (R12 + R22))) < FloatEpsilon)
				{
					if (double_equals(x1, x2) && !double_equals(y1, y2))
					{
						if (y1 > y2)
						{
							L.Add(new Point(x1, y1 - R12));
						}
						else
						{
							L.Add(new Point(x1, y1 + R12));
						}
					}
					else if (!double_equals(x1, x2) && double_equals(y1, y2))
					{
						if (x1 > x2)
						{
							L.Add(new Point(x1 - R12, y1));
						}
						else
						{
							L.Add(new Point(x1 + R12, y1));
						}
					}
					else if (!double_equals(x1, x2) && !double_equals(y1, y2))
					{
						double k = (y2 - y1) / (x2 - x1);
						double kp = -1 / k;

						// Slanted external tangency: A's centre plus the unit vector toward B,
						// scaled by R12.
						L.Add(new Point(x1 + (x2 - x1) * R12 / dis, y1 + (y2 - y1) * R12 / dis));
					}
				}
				else if (double_equals(dis, Math.Abs(R12 - R22)))
				{
					// Internal tangency, where one circle sits inside the other and touches it
					// once. The point lies on the centre line R12 from A, on the side chosen by
					// which radius is larger. For A (0,0) with radius 2 and B (1,0) with radius 1,
					// dis = 1 = 2 − 1, R12 > R22 and x1 < x2, so the point is (2, 0).
					if (double_equals(x1, x2) && !double_equals(y1, y2))//COVER
					{
						if (R12 > R22)
						{
							if (y1 > y2)
							{
								L.Add(new Point(x1, y1 - R12));
							}
							else
							{
								L.Add(new Point(x1, y1 + R12));
							}
						}
						else
						{
							if (y1 > y2)
							{
								L.Add(new Point(x1, y1 + R12));
							}
							else
							{
								L.Add(new Point(x1, y1 - R12));
							}
						}
					}
					else if (!double_equals(x1, x2) && double_equals(y1, y2))
					{
						if (R12 > R22)
						{
							if (x1 > x2)
							{
								L.Add(new Point(x1 - R12, y1));
							}
							else
							{
								L.Add(new Point(x1 + R12, y1));
							}
						}
						else
						{
							if (x1 > x2)
							{
								L.Add(new Point(x1 + R12, y1));
							}
							else
							{
								L.Add(new Point(x1 - R12, y1));
							}
						}
					}
					else if (!double_equals(x1, x2) && !double_equals(y1, y2))
					{
						double k = (y2 - y1) / (x2 - x1);
						double kp = -1 / k;
						// For centres on a slant, the point is taken R12 from A directly away from
						// B, with no branch on which radius is larger.
						L.Add(new Point(x1 + (x1 - x2) * R12 / dis, y1 + (y1 - y2) * R12 / dis));
					}
				}
			}
			// Two crossings: the strict inequalities exclude the tangent cases handled above. The
			// foot of the common chord lies (R12² − R22² + dis²)/(2·dis) from A along the centre
			// line, and h is the half chord. For A (0,0) and B (8,0), both with radius 5, the
			// centres share y, the foot is at x = 8·64/128 = 4 and h = √(25 − 16) = 3, giving (4,
			// -3) and (4, 3).
			if (dis < R12 + R22 && dis > Math.Abs(R12 - R22))
			{
				if (double_equals(x1, x2) && !double_equals(y1, y2))
				{
					double _x3 = x1 = x2;
					double _y3 = y1 + (y2 - y1) * (R12 * R12 - R22 * R22 + dis * dis) / (2 * dis * dis);
					double h = Math.Sqrt(R12 * R12 - (_x3 - x1) * (_x3 - x1) - (_y3 - y1) * (_y3 - y1));
					L.Add(new Point(_x3 - h, _y3));
					L.Add(new Point(_x3 + h, _y3));
				}
				else if (!double_equals(x1, x2) && double_equals(y1, y2))
				{
					double _y3 = y1 = y2;
					double _x3 = x1 + (x2 - x1) * (R12 * R12 - R22 * R22 + dis * dis) / (2 * dis * dis);
					double h = Math.Sqrt(R12 * R12 - (_x3 - x1) * (_x3 - x1) - (_y3 - y1) * (_y3 - y1));
					L.Add(new Point(_x3, _y3 - h));
					L.Add(new Point(_x3, _y3 + h));
				}
				else if (!double_equals(x1, x2) && !double_equals(y1, y2))
				{
					// Slanted centre line: k is its slope and kp the slope of the chord
					// perpendicular to it. _h is the squared half chord, and dividing it by 1 +
					// kp² turns it into the squared x offset along that chord. The two points are
					// therefore the foot ± _h2 in x, with y following kp.
					double k = (y2 - y1) / (x2 - x1);
					double kp = -1 / k;
					double _x3 = x1 + (x2 - x1) * (R12 * R12 - R22 * R22 + dis * dis) / (2 * dis * dis);
					double _y3 = y1 + k * (_x3 - x1);
					double _h = R12 * R12 - (_x3 - x1) * (_x3 - x1) - (_y3 - y1) * (_y3 - y1);
					double _h2 = Math.Sqrt(_h / (1 + kp * kp));
					L.Add(new Point(_x3 - _h2, _y3 + kp * (_x3 - _h2 - _x3)));
					L.Add(new Point(_x3 + _h2, _y3 + kp * (_x3 + _h2 - _x3)));
				}
			}
			return L;
		}

		/// <summary>
		/// Determines whether this instance is same side the specified l1 l2 p1 p2.
		/// </summary>
		/// <returns><c>true</c> if this instance is same side the specified l1 l2 p1 p2; otherwise, <c>false</c>.</returns>
		/// <param name="l1">L1.</param>
		/// <param name="l2">L2.</param>
		/// <param name="p1">P1.</param>
		/// <param name="p2">P2.</param>
		public static bool IsSameSide(Vector2 l1, Vector2 l2, Vector2 p1, Vector2 p2)
		{
			// The two cross products have z components of the same sign exactly when p1 and p2 lie
			// on the same side of the line through l1 and l2, which makes the dot product
			// positive. Line (0,0)-(1,0) with p1 (0,1) and p2 (5,2) gives z values 1 and 2, so
			// true; p2 (5,-2) gives -2, so false. A point on the line gives 0 and therefore false.
			var value = Vector3.Dot(
				Vector3.Cross((l2 - l1), (p1 - l2)),
				Vector3.Cross((l2 - l1), (p2 - l2))) > 0;
			return value;
		}

		/// <summary>
		/// Determines whether this instance is same side the specified l1 l2 p1 p2.
		/// </summary>
		/// <returns><c>true</c> if this instance is same side the specified l1 l2 p1 p2; otherwise, <c>false</c>.</returns>
		/// <param name="l1">L1.</param>
		/// <param name="l2">L2.</param>
		/// <param name="p1">P1.</param>
		/// <param name="p2">P2.</param>
		public static bool IsSameSide(Vector2d l1, Vector2d l2, Vector2d p1, Vector2d p2)
		{
			// Double version of the 2D same-side test, using Vector3d cross and dot products on
			// the Vector2d inputs.
			var value = Vector3d.Dot(
				Vector3d.Cross((l2 - l1), (p1 - l2)),
				Vector3d.Cross((l2 - l1), (p2 - l2))) > 0;
			return value;
		}
		/// <summary>
		/// Determines whether this instance is same side the specified l1 l2 p1 p2.
		/// </summary>
		/// <returns><c>true</c> if this instance is same side the specified l1 l2 p1 p2; otherwise, <c>false</c>.</returns>
		/// <param name="l1">L1.</param>
		/// <param name="l2">L2.</param>
		/// <param name="p1">P1.</param>
		/// <param name="p2">P2.</param>
		public static bool IsSameSide(Vector3 l1, Vector3 l2, Vector3 p1, Vector3 p2)
		{
			// In 3D the cross products are normals of the planes through the line and each point.
			// The dot product is positive when those normals are less than 90 degrees apart, which
			// for points coplanar with the line means they lie on the same side.
			var value = Vector3.Dot(
				Vector3.Cross((l2 - l1), (p1 - l2)),
				Vector3.Cross((l2 - l1), (p2 - l2))) > 0;
			return value;
		}

		/// <summary>
		/// Determines whether this instance is same side the specified l1 l2 p1 p2.
		/// </summary>
		/// <returns><c>true</c> if this instance is same side the specified l1 l2 p1 p2; otherwise, <c>false</c>.</returns>
		/// <param name="l1">L1.</param>
		/// <param name="l2">L2.</param>
		/// <param name="p1">P1.</param>
		/// <param name="p2">P2.</param>
		public static bool IsSameSide(Vector3d l1, Vector3d l2, Vector3d p1, Vector3d p2)
		{
			// Double version of the 3D test.
			var value = Vector3d.Dot(
				Vector3d.Cross((l2 - l1), (p1 - l2)),
				Vector3d.Cross((l2 - l1), (p2 - l2))) > 0;
			return value;
		}

		/// <summary>
		/// Splits an outline around a mullion bar into two polygons. A horizontal bar gives [upper,
		/// lower], a vertical bar gives [left, right], and any other bar type yields an empty list.
		/// Bar corners come from Vertices offset by CenterPt3, cut to 2D.
		/// </summary>
		public static List<List<Vector2>> GetEndCuttingPolygonVerticles(List<Vector2> _originPoints, MullionBar _mullionBar)
		{
			//描述第一个是上方,第二个是下方
			List<List<Vector2>> ptArrayGroup = new List<List<Vector2>>();
			if (_mullionBar.BarType == AnyBarType.Horizental)
			{
				List<Vector2> ptUpArrayGroup = new List<Vector2>();
				List<Vector2> ptDownArrayGroup = new List<Vector2>();

				// Points inside the bar's band, within half of BarWidthM of P1M, are dropped. The
				// filtered result is a new list, so the caller's list is untouched.
				_originPoints = _originPoints.
					Where(item => (item.y > (_mullionBar.P1M.y + 0.5f * _mullionBar.BarWidthM))
						  || (item.y < (_mullionBar.P1M.y - 0.5f * _mullionBar.BarWidthM))).
					ToList();
				//找出所有横框上的点
				int _firstItemIndex = _originPoints.FindIndex(item => (item.y > _mullionBar.P1M.y));
				// The points above the bar must form one contiguous run in list order, from the
				// first index found to the last. If no point is above, both indices are -1: the
				// upper polygon holds only two bar corners, and the lower one gets the corners
				// followed by every point.
				int _lastItemIndex = _originPoints.FindLastIndex(item => (item.y > _mullionBar.P1M.y));

				// Upper polygon order is bar corner 1, then the run above the bar, then corner 2.
				ptUpArrayGroup.Add(TransVector3To2(_mullionBar.Vertices[1] + _mullionBar.CenterPt3));

				//1,2
				for (int _i = _firstItemIndex; _i <= _lastItemIndex; _i++)
				{
					ptUpArrayGroup.Add(_originPoints[_i]);
				}
				ptUpArrayGroup.Add(TransVector3To2(_mullionBar.Vertices[2] + _mullionBar.CenterPt3));


				//23,0
				for (int _i = 0; _i < _firstItemIndex; _i++)
				{
					// Lower polygon: the points before the run, then corners 0 and 3, then the
					// points after the run, so the outline keeps its original direction.
					ptDownArrayGroup.Add(_originPoints[_i]);
				}
				ptDownArrayGroup.Add(TransVector3To2(_mullionBar.Vertices[0] + _mullionBar.CenterPt3));
				ptDownArrayGroup.Add(TransVector3To2(_mullionBar.Vertices[3] + _mullionBar.CenterPt3));

				for (int i = _lastItemIndex + 1; i < _originPoints.Count; i++)
				{
					ptDownArrayGroup.Add(_originPoints[i]);
				}

				ptArrayGroup.Add(ptUpArrayGroup);
				ptArrayGroup.Add(ptDownArrayGroup);
			}
			else if (_mullionBar.BarType == AnyBarType.Vertical)
			{
				List<Vector2> ptLeftArrayGroup = new List<Vector2>();
				List<Vector2> ptRightArrayGroup = new List<Vector2>();

				_originPoints = _originPoints.
					Where(item => (item.x > (_mullionBar.P1M.x + 0.5f * _mullionBar.BarWidthM))
						  || (item.x < (_mullionBar.P1M.x - 0.5f * _mullionBar.BarWidthM))).
					ToList();
				//找出所有横框上的点
				int _firstItemIndex = _originPoints.FindIndex(item => (item.x > _mullionBar.P1M.x));
				int _lastItemIndex = _originPoints.FindLastIndex(item => (item.x > _mullionBar.P1M.x));

				// Vertical bar: the right polygon starts with corners 0 and 3, then the run of
				// points right of P1M.x. The left polygon takes the points after the run, wraps to
				// those before it, and closes with corners 2 and 1.
				ptRightArrayGroup.Add(TransVector3To2(_mullionBar.Vertices[0] + _mullionBar.CenterPt3));
				ptRightArrayGroup.Add(TransVector3To2(_mullionBar.Vertices[3] + _mullionBar.CenterPt3));
				//1,2
				for (int _i = _firstItemIndex; _i <= _lastItemIndex; _i++)
				{
					ptRightArrayGroup.Add(_originPoints[_i]);
				}
				//23,0
				for (int i = _lastItemIndex + 1; i < _originPoints.Count; i++)
				{
					ptLeftArrayGroup.Add(_originPoints[i]);
				}

				for (int _i = 0; _i < _firstItemIndex; _i++)
				{
					ptLeftArrayGroup.Add(_originPoints[_i]);
				}

				ptLeftArrayGroup.Add(TransVector3To2(_mullionBar.Vertices[2] + _mullionBar.CenterPt3));
				ptLeftArrayGroup.Add(TransVector3To2(_mullionBar.Vertices[1] + _mullionBar.CenterPt3));
				ptArrayGroup.Add(ptLeftArrayGroup);
				ptArrayGroup.Add(ptRightArrayGroup);
			}
			return ptArrayGroup;
		}
		/// <summary>
		/// 获取中点
		/// </summary>
		/// <returns>The hole center.</returns>
		/// <param name="intersectionPtGroup">Intersection point group.</param>
		public static Vector2 GetHoleCenter(List<Vector2> intersectionPtGroup)
		{
			// Exactly three points give the centroid; any other count gives the centre of the
			// bounding box. The triangle (0,0),(3,0),(0,3) gives (1, 1) here, where the box centre
			// would be (1.5, 1.5), and the rectangle (0,0),(4,0),(4,2),(0,2) gives (2, 1). An
			// empty list throws from Min.
			if (intersectionPtGroup.Count == 3)
			{
				return new Vector2(intersectionPtGroup.Average(item => item.x),
									intersectionPtGroup.Average(item => item.y));
			}
			return new Vector2(intersectionPtGroup.Min(item => item.x) +
							   intersectionPtGroup.Max(item => item.x),
							   intersectionPtGroup.Min(item => item.y) +
							   intersectionPtGroup.Max(item => item.y)) * 0.5f;
		}
		/// <summary>
		/// Gets the hole center.
		/// </summary>
		/// <returns>The hole center.</returns>
		/// <param name="intersectionPtGroup">Intersection point group.</param>
		public static Vector2d GetHoleCenter(List<Vector2d> intersectionPtGroup)
		{
			// Double twin, with the same three-point rule.
			if (intersectionPtGroup.Count == 3)
			{
				return new Vector2d(intersectionPtGroup.Average(item => item.x),
									intersectionPtGroup.Average(item => item.y));
			}
			return new Vector2d(intersectionPtGroup.Min(item => item.x) +
							   intersectionPtGroup.Max(item => item.x),
							   intersectionPtGroup.Min(item => item.y) +
							   intersectionPtGroup.Max(item => item.y)) * 0.5;
		}

		/// <summary>
		/// 获取最左下角坐标
		/// </summary>
		/// <returns>The hole left down.</returns>
		/// <param name="intersectionPtGroup">Intersection point group.</param>
		public static Vector2 GetHoleLeftDown(List<Vector2> intersectionPtGroup)
		{
			// The minimum x and minimum y are taken separately, so the result can be a point not
			// in the list: (0,1) and (1,0) give (0,0).
			return new Vector2(intersectionPtGroup.Min(item => item.x),
							   intersectionPtGroup.Min(item => item.y)); ;
		}
		/// <summary>
		/// Gets the hole left down.
		/// </summary>
		/// <returns>The hole left down.</returns>
		/// <param name="intersectionPtGroup">Intersection point group.</param>
		public static Vector2d GetHoleLeftDown(List<Vector2d> intersectionPtGroup)
		{
			// Double twin of GetHoleLeftDown.
			return new Vector2d(intersectionPtGroup.Min(item => item.x),
							   intersectionPtGroup.Min(item => item.y)); ;
		}
		/// <summary>
		/// Transes the vector3 to2.
		/// </summary>
		/// <returns>The vector3 to2.</returns>
		/// <param name="_value3">Value3.</param>
		public static Vector2 TransVector3To2(Vector3 _value3)
		{
			// Drops z.
			return new Vector2(_value3.x, _value3.y);
		}

		/// <summary>
		/// Transes the vector3 to2.
		/// </summary>
		/// <returns>The vector3 to2.</returns>
		/// <param name="_value3">Value3.</param>
		public static Vector2d TransVector3To2(Vector3d _value3)
		{
			return new Vector2d(_value3.x, _value3.y);
		}

		/// <summary>
		/// Transes the vector list2 to3.
		/// </summary>
		/// <returns>The vector list2 to3.</returns>
		/// <param name="_value2List">Value2 list.</param>
		public static List<Vector3> TransVectorList2To3(List<Vector2> _value2List)
		{
			// Each Vector2 converts implicitly to a Vector3 with z = 0, and the order is kept.
			var _vector3List = new List<Vector3>();
			_value2List.ForEach(item => _vector3List.Add(item));
			return _vector3List;
		}

		/// <summary>
		/// Transes the vector list2 to3.
		/// </summary>
		/// <returns>The vector list2 to3.</returns>
		/// <param name="_value2List">Value2 list.</param>
		public static List<Vector3d> TransVectorList2To3(List<Vector2d> _value2List)
		{
			// Relies on Vector2d's implicit conversion to Vector3d.
			var _vector3List = new List<Vector3d>();
			_value2List.ForEach(item => _vector3List.Add(item));
			return _vector3List;
		}

		/// <summary>
		/// Transes the vector list2 to3.
		/// </summary>
		/// <returns>The vector list2 to3.</returns>
		/// <param name="_value2List">Value2 list.</param>
		/// <param name="_centerPt">Center point.</param>
		public static List<Vector3> TransVectorList2To3(List<Vector2> _value2List, Vector2 _centerPt)
		{
			// Points are made relative to _centerPt before conversion, so (3,4) with centre (1,1)
			// becomes (2, 3, 0).
			var _vector3List = new List<Vector3>();
			_value2List.ForEach(item => _vector3List.Add(item - _centerPt));
			return _vector3List;
		}
		/// <summary>
		/// Transes the vector list2 to3.
		/// </summary>
		/// <returns>The vector list2 to3.</returns>
		/// <param name="_value2List">Value2 list.</param>
		/// <param name="_centerPt">Center point.</param>
		public static List<Vector3d> TransVectorList2To3(List<Vector2d> _value2List, Vector2d _centerPt)
		{
			// Double twin, with the centre subtracted first.
			var _vector3List = new List<Vector3d>();
			_value2List.ForEach(item => _vector3List.Add(item - _centerPt));
			return _vector3List;
		}

		/// <summary>
		/// Calculates the pt in.
		/// 点内求单位值算法
		/// </summary>
		/// <returns>The pt in.</returns>
		/// <param name="_index">Index.</param>
		/// <param name="_holeBarlist">Hole barlist.</param>
		/// <param name="_holeIntersectionPtList">Hole intersection point list.</param>
		public static Vector2 CalPtIn(int _index, List<BarBase> _holeBarlist, List<Vector2d> _holeIntersectionPtList)
		{
			// Finds the inner corner at vertex _index of a hole outline. Bar k runs from point k
			// to point k+1 with wrapping, so _holeBarlist[_prv] lies on edge A→B and
			// _holeBarlist[_index] on edge B→C. Each edge is offset by half its BarWidthM, and the
			// offset lines or arc circles are intersected. When a line meets an arc, the candidate
			// nearest the original point B is kept, so a 65536 sentinel loses to any real hit.
			Vector2d intersectionPt = Vector2d.zero;
			Vector2d holeCenter = VirtualSunHouseHelper.GetHoleCenter(_holeIntersectionPtList);

			// A two-bar hole starts with its centre raised by the bars' average HeightM. This
			// centre survives only when A, B and C are collinear, since the code below replaces it
			// otherwise.
			if (_holeBarlist.Count == 2)
			{
				holeCenter = VirtualSunHouseHelper.GetHoleCenter(_holeIntersectionPtList) +
					new Vector2d(0, _holeBarlist.Average(item => item.HeightM));
			}

			// Neighbours wrap around: with four points, index 0 has previous 3 and index 3 has
			// next 0. The bar list and the point list must have the same length.
			int _prv = ((_index - 1) < 0) ? _holeBarlist.Count - 1 : _index - 1;
			int _next = ((_index + 1) >= _holeBarlist.Count) ? 0 : _index + 1;
			// 将交点组用单位向量偏移
			Vector2d ptA = _holeIntersectionPtList[_prv];
			Vector2d ptB = _holeIntersectionPtList[_index];
			Vector2d ptC = _holeIntersectionPtList[_next];

			int reverse = 1;
			var _spanPt = ptA - ptB;
			var _spanPt2 = ptC - ptB;
			// The cross product of BA and BC is non-zero for a real corner, and the centroid of A,
			// B and C then becomes the side reference. For A (0,0), B (1,0) and C (1,1): BA =
			// (-1,0) and BC = (0,1), so the value is -1. reverse becomes -1, every offset width
			// below is negated, and the side chosen by GetLineMovePt flips.
			var _valueKey = (_spanPt.x * _spanPt2.y - _spanPt.y * _spanPt2.x);
			if (_valueKey > 0)
			{
				holeCenter = (ptA + ptB + ptC) / 3;
			}
			if (_valueKey < 0)
			{
				holeCenter = (ptA + ptB + ptC) / 3;
				reverse = -1;
			}
			// line0_0 and line0_1 are A and B pushed off edge A→B, and line1_0 and line1_1 are B
			// and C pushed off edge B→C, each by half that edge's bar width.
			var line0_0 = VirtualSunHouseHelper.GetLineMovePt(ptA, ptB, ptA, holeCenter,
															  reverse * _holeBarlist[_prv].BarWidthM * 0.5);
			var line0_1 = VirtualSunHouseHelper.GetLineMovePt(ptA, ptB, ptB, holeCenter,
															  reverse * _holeBarlist[_prv].BarWidthM * 0.5);

			var line1_0 = VirtualSunHouseHelper.GetLineMovePt(ptB, ptC, ptB, holeCenter,
															  reverse * _holeBarlist[_index].BarWidthM * 0.5);
			var line1_1 = VirtualSunHouseHelper.GetLineMovePt(ptB, ptC, ptC, holeCenter,
															  reverse * _holeBarlist[_index].BarWidthM * 0.5);

			bool _bLastArc = _holeBarlist[_prv].IsArcBar();
			bool _bCurrentArc = _holeBarlist[_index].IsArcBar();

			// For each bar, _arcRadiusIn is OutRadiusM and _arcRadiusOut is OutRadiusM minus
			// BarWidthM. In the mixed arc/straight branches, the arc bar's HeightM decides which
			// radius is used: the reduced one when HeightM is positive.
			double _deepValueIn = _holeBarlist[_prv].HeightM;
			var _arcCenterPt = _holeBarlist[_prv].ArcCenterPtWorld;
			double _arcRadiusIn = _holeBarlist[_prv].OutRadiusM;
			double _arcRadiusOut = _holeBarlist[_prv].OutRadiusM - _holeBarlist[_prv].BarWidthM;

			double _deepValueIn2 = _holeBarlist[_index].HeightM;
			var _arcCenterPt2 = _holeBarlist[_index].ArcCenterPtWorld;
			double _arcRadiusIn2 = _holeBarlist[_index].OutRadiusM;
			double _arcRadiusOut2 = _holeBarlist[_index].OutRadiusM - _holeBarlist[_index].BarWidthM;
			if (_bLastArc)
			{
				if (_bCurrentArc)
				{
					//两个圆求交点
					var _circle1 = new Circle(_arcCenterPt2, _arcRadiusOut2);
					var _circle0 = new Circle(_arcCenterPt, _arcRadiusOut);
					// Two arcs whose circles are equal under Circle's == cannot be crossed with
					// each other. The line from B through the shared centre is met with the circle
					// instead, and the hit nearer B is kept.
					if (_circle1 == _circle0)
					{
						Vector2d _arcInterPt1 = Vector2d.zero;
						Vector2d _arcInterPt2 = Vector2d.zero;
						VirtualSunHouseHelper.
							StraightLineInterCircle(ptB, _circle1.Pt,
													_arcCenterPt,
													_arcRadiusOut * _arcRadiusOut,
																  ref _arcInterPt1,
																  ref _arcInterPt2);
						//直线求交点
						intersectionPt = Vector2d.Distance(_arcInterPt1, _holeIntersectionPtList[_index]) <
						   Vector2d.Distance(_arcInterPt2, _holeIntersectionPtList[_index]) ? _arcInterPt1 : _arcInterPt2;
					}
					else
					{
						//相交
						intersectionPt = CircleIntersectCircle(_circle1, _circle0, _holeIntersectionPtList[_index]);
					}
				}
				else
				{
					// The previous bar is an arc and the current one straight, so the offset
					// current edge is met with the previous arc's circle.
					if (_deepValueIn > 0)
					{
						//直线求交点
						Vector2d _arcInterPt1 = Vector2d.zero;
						Vector2d _arcInterPt2 = Vector2d.zero;
						VirtualSunHouseHelper.
							StraightLineInterCircle(line1_1,
													line1_0,
													_arcCenterPt,
													_arcRadiusOut * _arcRadiusOut,
													ref _arcInterPt1,
													ref _arcInterPt2);
						intersectionPt = Vector2d.Distance(_arcInterPt1, _holeIntersectionPtList[_index]) <
							Vector2d.Distance(_arcInterPt2, _holeIntersectionPtList[_index]) ? _arcInterPt1 : _arcInterPt2;
					}
					else
					{
						//直线求交点
						Vector2d _arcInterPt1 = Vector2d.zero;
						Vector2d _arcInterPt2 = Vector2d.zero;
						VirtualSunHouseHelper.
							StraightLineInterCircle(line1_1,
													line1_0,
													_arcCenterPt,
													_arcRadiusIn * _arcRadiusIn,
													ref _arcInterPt1,
													ref _arcInterPt2);
						intersectionPt = Vector2d.Distance(_arcInterPt1, _holeIntersectionPtList[_index]) <
							Vector2d.Distance(_arcInterPt2, _holeIntersectionPtList[_index]) ? _arcInterPt1 : _arcInterPt2;
					}
				}
			}
			else
			{
				if (_bCurrentArc)
				{
					// The previous bar is straight and the current one an arc, so the offset
					// previous edge is met with the current arc's circle, using the radius chosen
					// by the current bar's HeightM.
					if (_deepValueIn2 > 0)
					{
						//直线求交点
						Vector2d _arcInterPt1 = Vector2d.zero;
						Vector2d _arcInterPt2 = Vector2d.zero;
						VirtualSunHouseHelper.
							StraightLineInterCircle(line0_0,
													line0_1,
													_arcCenterPt2,
													_arcRadiusOut2 * _arcRadiusOut2,
													ref _arcInterPt1, ref _arcInterPt2);
						intersectionPt = Vector2d.Distance(_arcInterPt1, _holeIntersectionPtList[_index]) <
							Vector2d.Distance(_arcInterPt2, _holeIntersectionPtList[_index]) ? _arcInterPt1 : _arcInterPt2;
					}
					else
					{
						//直线求交点
						Vector2d _arcInterPt1 = Vector2d.zero;
						Vector2d _arcInterPt2 = Vector2d.zero;
						VirtualSunHouseHelper.
							StraightLineInterCircle(line0_0,
													line0_1,
													_arcCenterPt2,
													_arcRadiusIn2 * _arcRadiusIn2,
													ref _arcInterPt1, ref _arcInterPt2);
						intersectionPt = Vector2d.Distance(_arcInterPt1, _holeIntersectionPtList[_index]) <
							Vector2d.Distance(_arcInterPt2, _holeIntersectionPtList[_index]) ? _arcInterPt1 : _arcInterPt2;
					}
				}
				else
				{
					// Both bars are straight, so this is the plain intersection of the two offset
					// lines, which is the zero vector when they are parallel.
					intersectionPt = VirtualSunHouseHelper.GetIntersection(line0_0, line0_1, line1_0, line1_1);
				}
			}
			// The double result is converted to Vector2 on return.
			return intersectionPt;
		}

		/// <summary>
		/// Calculates the pt in.
		/// </summary>
		/// <returns>The pt in.</returns>
		/// <param name="_index">Index.</param>
		/// <param name="ptOutList">Pt out list.</param>
		/// <param name="barList">Bar list.</param>
		/// <param name="widthM">Width m.</param>
		public static Vector2 CalPtIn(int _index, List<Vector2> ptOutList, List<BarBase> barList, float widthM)
		{
			// Variant taking the corner list and a uniform widthM. Both edges move by widthM to
			// the side GetLineMovePt picks from GetHoleCenter(ptOutList), with no reverse step.
			// Each arc radius shrinks by BarWidthM and by widthM, so OutRadiusM 1.5, BarWidthM 0.1
			// and widthM 0.05 give 1.35. The arc and line pairing matches the other CalPtIn, and
			// HeightM plays no part.
			Vector2 intersectionPt = Vector2.zero;
			Vector2 holeCenter = VirtualSunHouseHelper.GetHoleCenter(ptOutList);

			int _prv = ((_index - 1) < 0) ? ptOutList.Count - 1 : _index - 1;
			int _next = ((_index + 1) >= ptOutList.Count) ? 0 : _index + 1;
			// 将交点组用单位向量偏移
			Vector2 ptA = ptOutList[_prv];
			Vector2 ptB = ptOutList[_index];
			Vector2 ptC = ptOutList[_next];
			// Float points go through the float GetLineMovePt, so the offsets keep float
			// precision.
			var line0_0 = VirtualSunHouseHelper.GetLineMovePt(ptA, ptB, ptA, holeCenter, widthM);
			var line0_1 = VirtualSunHouseHelper.GetLineMovePt(ptA, ptB, ptB, holeCenter, widthM);

			var line1_0 = VirtualSunHouseHelper.GetLineMovePt(ptB, ptC, ptB, holeCenter, widthM);
			var line1_1 = VirtualSunHouseHelper.GetLineMovePt(ptB, ptC, ptC, holeCenter, widthM);

			bool _bLastArc = barList[_prv].IsArcBar();
			bool _bCurrentArc = barList[_index].IsArcBar();

			var _arcCenterPt = barList[_prv].ArcCenterPtWorld;
			double _arcRadiusOut = barList[_prv].OutRadiusM - barList[_prv].BarWidthM - widthM;


			var _arcCenterPt2 = barList[_index].ArcCenterPtWorld;
			double _arcRadiusOut2 = barList[_index].OutRadiusM - barList[_index].BarWidthM - widthM;

			if (_bLastArc)
			{
				if (_bCurrentArc)
				{
					//两个圆求交点
					var _circle1 = new Circle(_arcCenterPt2, _arcRadiusOut2);
					var _circle0 = new Circle(_arcCenterPt, _arcRadiusOut);
					if (_circle1 == _circle0)
					{
						Vector2d _arcInterPt1 = Vector2d.zero;
						Vector2d _arcInterPt2 = Vector2d.zero;
						VirtualSunHouseHelper.StraightLineInterCircle(ptB, _circle1.Pt, _arcCenterPt,
																	  _arcRadiusOut * _arcRadiusOut,
																	  ref _arcInterPt1,
																	  ref _arcInterPt2);
						//直线求交点
						intersectionPt = Vector2d.Distance(_arcInterPt1, ptOutList[_index]) <
							Vector2d.Distance(_arcInterPt2, ptOutList[_index]) ? _arcInterPt1 : _arcInterPt2;
					}
					else
					{
						//相交
						intersectionPt = CircleIntersectCircle(_circle1, _circle0, ptOutList[_index]);
					}
				}
				else
				{
					//直线求交点
					Vector2d _arcInterPt1 = Vector2d.zero;
					Vector2d _arcInterPt2 = Vector2d.zero;
					VirtualSunHouseHelper.StraightLineInterCircle(line1_0,
																  line1_1,
																  _arcCenterPt,
																  _arcRadiusOut * _arcRadiusOut,
																  ref _arcInterPt1,
																  ref _arcInterPt2);
					intersectionPt = Vector2d.Distance(_arcInterPt1, ptOutList[_index]) <
						Vector2d.Distance(_arcInterPt2, ptOutList[_index]) ? _arcInterPt1 : _arcInterPt2;
				}
			}
			else
			{
				if (_bCurrentArc)
				{
					//直线求交点
					Vector2d _arcInterPt1 = Vector2d.zero;
					Vector2d _arcInterPt2 = Vector2d.zero;
					VirtualSunHouseHelper.StraightLineInterCircle(line0_0,
																  line0_1,
																  _arcCenterPt2,
																  _arcRadiusOut2 * _arcRadiusOut2,
																  ref _arcInterPt1, ref _arcInterPt2);
					intersectionPt = Vector2d.Distance(_arcInterPt1, ptOutList[_index]) <
						Vector2d.Distance(_arcInterPt2, ptOutList[_index]) ? _arcInterPt1 : _arcInterPt2;
				}
				else
				{
					intersectionPt = VirtualSunHouseHelper.GetIntersection(line0_0, line0_1, line1_0, line1_1);
				}
			}
			return intersectionPt;
		}

		/// <summary>
		/// Calculates the pt in.
		/// 点内求单位值算法
		/// </summary>
		/// <returns>The pt in.</returns>
		/// <param name="_index">Index.</param>
		/// <param name="ptOutList">Pt out list.</param>
		/// <param name="barList">Bar list.</param>
		/// <param name="widthM">Width m.</param>
		public static Vector2d CalPtIn(int _index, List<Vector2d> ptOutList, List<BarBase> barList, double widthM)
		{
			// Double overload of the previous CalPtIn. ptA, ptB and ptC are declared as Vector2,
			// so the corners are cut to float before the offsets and intersections are computed,
			// and the result is returned as Vector2d.
			Vector2d intersectionPt = Vector2d.zero;
			Vector2d holeCenter = VirtualSunHouseHelper.GetHoleCenter(ptOutList);

			int _prv = ((_index - 1) < 0) ? ptOutList.Count - 1 : _index - 1;
			int _next = ((_index + 1) >= ptOutList.Count) ? 0 : _index + 1;
			// 将交点组用单位向量偏移
			Vector2 ptA = ptOutList[_prv];
			Vector2 ptB = ptOutList[_index];
			Vector2 ptC = ptOutList[_next];
			var line0_0 = VirtualSunHouseHelper.GetLineMovePt(ptA, ptB, ptA, holeCenter, widthM);
			var line0_1 = VirtualSunHouseHelper.GetLineMovePt(ptA, ptB, ptB, holeCenter, widthM);

			var line1_0 = VirtualSunHouseHelper.GetLineMovePt(ptB, ptC, ptB, holeCenter, widthM);
			var line1_1 = VirtualSunHouseHelper.GetLineMovePt(ptB, ptC, ptC, holeCenter, widthM);

			bool _bLastArc = barList[_prv].IsArcBar();
			bool _bCurrentArc = barList[_index].IsArcBar();

			var _arcCenterPt = barList[_prv].ArcCenterPtWorld;
			double _arcRadiusOut = barList[_prv].OutRadiusM - barList[_prv].BarWidthM - widthM;


			var _arcCenterPt2 = barList[_index].ArcCenterPtWorld;
			double _arcRadiusOut2 = barList[_index].OutRadiusM - barList[_index].BarWidthM - widthM;

			if (_bLastArc)
			{
				if (_bCurrentArc)
				{
					//两个圆求交点
					var _circle1 = new Circle(_arcCenterPt2, _arcRadiusOut2);
					var _circle0 = new Circle(_arcCenterPt, _arcRadiusOut);
					if (_circle1 == _circle0)
					{
						Vector2d _arcInterPt1 = Vector2d.zero;
						Vector2d _arcInterPt2 = Vector2d.zero;
						VirtualSunHouseHelper.StraightLineInterCircle(ptB, _circle1.Pt, _arcCenterPt,
																	  _arcRadiusOut * _arcRadiusOut,
																	  ref _arcInterPt1,
																	  ref _arcInterPt2);
						//直线求交点
						intersectionPt = Vector2d.Distance(_arcInterPt1, ptOutList[_index]) <
							Vector2d.Distance(_arcInterPt2, ptOutList[_index]) ? _arcInterPt1 : _arcInterPt2;
					}
					else
					{
						//相交
						intersectionPt = CircleIntersectCircle(_circle1, _circle0, ptOutList[_index]);
					}
				}
				else
				{
					//直线求交点
					Vector2d _arcInterPt1 = Vector2d.zero;
					Vector2d _arcInterPt2 = Vector2d.zero;
					VirtualSunHouseHelper.StraightLineInterCircle(line1_0,
																  line1_1,
																  _arcCenterPt,
																  _arcRadiusOut * _arcRadiusOut,
																  ref _arcInterPt1,
																  ref _arcInterPt2);
					intersectionPt = Vector2d.Distance(_arcInterPt1, ptOutList[_index]) <
						Vector2d.Distance(_arcInterPt2, ptOutList[_index]) ? _arcInterPt1 : _arcInterPt2;
				}
			}
			else
			{
				if (_bCurrentArc)
				{
					//直线求交点
					Vector2d _arcInterPt1 = Vector2d.zero;
					Vector2d _arcInterPt2 = Vector2d.zero;
					VirtualSunHouseHelper.StraightLineInterCircle(line0_0,
																  line0_1,
																  _arcCenterPt2,
																  _arcRadiusOut2 * _arcRadiusOut2,
																  ref _arcInterPt1, ref _arcInterPt2);
					intersectionPt = Vector2d.Distance(_arcInterPt1, ptOutList[_index]) <
						Vector2d.Distance(_arcInterPt2, ptOutList[_index]) ? _arcInterPt1 : _arcInterPt2;
				}
				else
				{
					intersectionPt = VirtualSunHouseHelper.GetIntersection(line0_0, line0_1, line1_0, line1_1);
				}
			}
			return intersectionPt;
		}

		/// <summary>
		/// Gets the app peiz hi value.
		/// </summary>
		/// <returns>The app peiz hi value.</returns>
		/// <param name="key">Key.</param>
		public static string GetAppPeiZhiValue(string key)
		{
			// Looks up the first entry of VirtualCCHelper.appInfo whose key matches exactly. A
			// missing key returns the literal "no message", which a caller cannot tell apart from
			// a stored value with that text.
			var _peiZhiValue = VirtualCCHelper.appInfo.Find(f => f.key == key);
			if (_peiZhiValue != null)
			{
				return _peiZhiValue.value;
			}
			return "no message";
		}

		/// <summary>
		/// Sets the line render.
		/// </summary>
		/// <param name="_name">Name.</param>
		/// <param name="_targetGameObject">T.</param>
		/// <param name="_ptArray">Pt array.</param>
		private static void SetLineRender(string _name, GameObject _targetGameObject, Vector3d[] _ptArray)
		{
			// Transform.Find checks direct children by name, so the line object must sit right
			// under the target. A missing child or LineRenderer makes the call a silent no-op.
			var _SLine = _targetGameObject.transform.Find(_name);
			if (_SLine == null)
			{
				return;
			}
			var _lineRenderer = _SLine.GetComponent<LineRenderer>();
			if (_lineRenderer == null)
			{
				return;
			}
			// positionCount is set first, so the renderer draws exactly the array's points and
			// none left over from an earlier, longer line. The double points are converted through
			// TransVectorDToVectorArray.
			_lineRenderer.positionCount = _ptArray.Length;
			_lineRenderer.SetPositions(_ptArray.TransVectorDToVectorArray());
		}
		/// <summary>
		/// Sets the line render start.
		/// </summary>
		/// <param name="_targetGameObject">Target game object.</param>
		/// <param name="_ptArray">Pt array.</param>
		public static void SetLineRenderStart(GameObject _targetGameObject, Vector3d[] _ptArray)
		{
			// Updates the child named SLine.
			SetLineRender("SLine", _targetGameObject, _ptArray);
		}

		public static void SetLineRenderEnd(GameObject _targetGameObject, Vector3d[] _ptArray)
		{
			// Updates the child named ELine; otherwise identical to SetLineRenderStart.
			SetLineRender("ELine", _targetGameObject, _ptArray);
		}

		/// <summary>
		/// Sets the line rendervalue.
		/// </summary>
		/// <param name="_targetGameObject">Target game object.</param>
		/// <param name="_anyInfoLabel">Any info label.</param>
		public static void SetLineRenderValue(GameObject _targetGameObject, AnyInfoLabel _anyInfoLabel)
		{
			// The CValue child is moved to the label's CenterPos in world space, and its character
			// size is set from InfoType before the text is written.
			var _CValue = _targetGameObject.transform.Find("CValue");
			if (_CValue == null)
			{
				return;
			}
			_CValue.transform.position = _anyInfoLabel.CenterPos;
			var _textMesh = _CValue.GetComponent<TextMesh>();
			if (_textMesh == null)
			{
				return;
			}
			VirtualSunHouseHelper.UpdateTextSize(_textMesh, _anyInfoLabel.InfoType);
			// The value is rounded to two decimals and formatted with MMAccuracy "0.##", so 12.5
			// prints as "12.5" and 3 as "3". It is then wrapped in a rich-text color tag using
			// LabelInfoTextColor.
			float _showValue = _anyInfoLabel.ValueMM.RoundMM();
			_textMesh.text = _showValue.ToString(VirtualSunHouseHelper.MMAccuracy);
			_textMesh.text = "<color=" + VirtualSunHouseHelper.LabelInfoTextColor +
				">" + _showValue.ToString(VirtualSunHouseHelper.MMAccuracy) + "</color>";
		}
		/// <summary>
		/// Sets the line rendervalue.
		/// </summary>
		/// <param name="_targetGameObject">Target game object.</param>
		/// <param name="_anyInfoLabel">Any info label.</param>
		public static void SetLineRenderValue(GameObject _targetGameObject, AnyInfoLabelArcBar _anyInfoLabel)
		{
			// Arc labels also rotate CValue about world Z by ZRotation degrees. They print three
			// lines, radius (半径), arc length (弧长) and arc height (弧高), each rounded and formatted
			// like the straight label.
			var _CValue = _targetGameObject.transform.Find("CValue");
			if (_CValue == null)
			{
				return;
			}
			_CValue.transform.position = _anyInfoLabel.CenterPos;
			_CValue.transform.rotation = Quaternion.Euler(0, 0, (float)_anyInfoLabel.ZRotation);
			var _textMesh = _CValue.GetComponent<TextMesh>();
			if (_textMesh == null)
			{
				return;
			}
			VirtualSunHouseHelper.UpdateTextSize(_textMesh, _anyInfoLabel.InfoType);
			float _showValue2 = _anyInfoLabel.ArcHeightMM.RoundMM();
			float _showValue3 = _anyInfoLabel.ArcLengthMM.RoundMM();
			float _showValue4 = _anyInfoLabel.ArcRadiusMM.RoundMM();
			_textMesh.text = "<color=" + VirtualSunHouseHelper.LabelInfoTextColor +
				">半径:" +
				_showValue4.ToString(VirtualSunHouseHelper.MMAccuracy) +
				"\n弧长:" + _showValue3.ToString(VirtualSunHouseHelper.MMAccuracy) + "\n弧高:" +
				_showValue2.ToString(VirtualSunHouseHelper.MMAccuracy) + "</color>";

		}

		public static string GetVersionServerURL = @"http://storage.example/SunHouse/Version/Update_SunHouse.json";
		public static string GetProductSeriousURL = @"http://storage.example/SunHouse/ProductSerious/ProductSerious.json";
		/// <summary>
		/// 脚本映射map.
		/// </summary>
		public static Dictionary<GameObject, GALSARENBase> GALSARENObjectScript = new Dictionary<GameObject, GALSARENBase>();
		/// <summary>
		/// The releation map.
		/// </summary>
		public static Dictionary<int, GALSARENBase> GALSARENReleationMap = new Dictionary<int, GALSARENBase>();
		/// <summary>
		/// 每个对象之间的关系.
		/// </summary>
		public static BoTree<int> DrawTree = new BoTree<int>();

		public static GameObject CurrentGameObject = null;
		public static GameObject RootGroup = null;
		public static string RootFolderPath;

		/// <summary>
		/// Show light default 0 Car，1，阴影投影2
		/// </summary>
		public static ShowMode GALSARENShowMode = ShowMode.None;


		public static GameObject BackgroundPanel = null;

		public static GameObject ResetConfirmObject = null;

		public static GameObject SaveConfirmObject = null;

		public static GameObject GUIArcUniform = null;

		public static GameObject ModiBarObject = null;

		public static GameObject ModiLeafObject = null;

		public static GameObject ModiFoldableLeafObject = null;

		public static GameObject FoldableOptionsObject = null;

		public static GameObject ModiDoubleLeafObject = null;

		public static GameObject ModiBarAncillaryObject = null;

		public static GameObject ModiFrameBarObject = null;

		public static GameObject ModiPosPointObject = null;

		public static GameObject ModiFrameValueObject = null;

		public static GameObject ModiGlassObject = null;

		public static GameObject ModiSashsGlassObject = null;

		public static GameObject CameraThreeObject = null;

		/// <summary>
		/// These fields are declared double but set from float literals, so each holds the float's
		/// nearest value: 0.05f widens to about 0.0500000007, not exactly 0.05.
		/// </summary>
		public static double FrameWidthM = 0.05f;

		public static double MullionWidthM = 0.10f;

		public static double LeafWidthM = 0.08f;

		public static double MaxValue = 0.9f;

		public static float OutLineOffset = -0.001f;

		public static float LockHingsOffset = -0.002f;

		public static float OutOpenWayLineOffset = -0.003f;

		public static float OutLineOffsetPop = -0.005f;

		public static float LineBarOffset = -0.002f;

		public static double AdsorptiveRange = 0.2f;

		public static bool AutoAdsorptive = true;
		public static ParaConfigStruct ParaConfig = new ParaConfigStruct();

		public static float LinerWidth = 0.01f;

		/// <summary>
		/// Computed once during static initialisation from LinerWidth, giving 0.005. This works
		/// only because the field is declared after LinerWidth, and later changes to LinerWidth do
		/// not update it.
		/// </summary>
		public static float HalfLinerWidth = 0.5f * LinerWidth;


		public static UnityEngine.EventSystems.EventSystem UIEventSystem = null;
		public static GraphicRaycaster UIGraphicRaycaster = null;

		public static CCSHCenterView CCCenterView = null;

		public static CCSHShowModeView CCShowModeView = null;

		public static CCOpeEleSunHouseView CCOpeEleSunHouseView = null;

		public static CCSHCaptureView CCCaptureView = null;


		/// <summary>
		/// Label sizes, also double fields fed from float literals like the widths above.
		/// </summary>
		public static double AnyInfoLabelBase = 0.1f;
		public static double AnyInfoLabelUniform = 0.1f;
		public static double AnyInfoLabelHeight = 0.025f;
		public static double AnyInfoLabelTextWidth = 0.4f;
		public static double AnyInfoLabelLineWidth = 0.01f;

		public static SHCommandType CmdType = SHCommandType.None;


		/// <summary>
		/// MMAccuracy prints up to two decimals and drops trailing zeros, while MAccuracy always
		/// prints five, so 1.5 gives "1.5" and "1.50000". The digit counts match RoundMM and
		/// RoundM.
		/// </summary>
		public static string MMAccuracy = "0.##";
		public static string MAccuracy = "#0.00000";


		public static Camera CameraTwo = null;

		public static Camera CameraThree = null;

		/// <summary>
		/// Non-generic ArrayLists store plain objects, so entries need a cast when read back.
		/// </summary>
		public static System.Collections.ArrayList undoList = new System.Collections.ArrayList();

		public static System.Collections.ArrayList redoList = new System.Collections.ArrayList();

		public static bool TBOribitEnable = true;

		/// <summary>
		/// Shared tolerance for double_equals, CircleInsect and the tangent test of
		/// StraightLineInterCircle; changing it shifts all of them at once.
		/// </summary>
		public static float FloatEpsilon = 0.0001f;

		/// <summary>
		/// Inserted verbatim into a &lt;color=...&gt; tag, so it must be a colour name or hex form
		/// that Unity rich text accepts.
		/// </summary>
		public static string LabelInfoTextColor = "red";
	}
}
