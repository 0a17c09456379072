using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Comm
{
	/// <summary>
	/// 任意边形参数类（宽矩形圆弧型）
	/// </summary>
	public class AnyFrameParameter_RectangleWidthArc : AnyFrameParameter {
		
		/// <summary>
		/// 圆弧高度尺寸。
		/// </summary>
		/// <value>The arc height m.</value>
		[ JsonProperty ]private double arcHeightM;
		/// <summary>
		/// Parameterless constructor for deserialization; Newtonsoft fills arcHeightM through its
		/// JsonProperty attribute.
		/// </summary>
		public AnyFrameParameter_RectangleWidthArc ()
		{
		}
		
		public AnyFrameParameter_RectangleWidthArc (string _typeName, AnyFrameType _frameType, UnityEngine.Vector2 _p1M, double _widthM, double _heightM, double _arcHeightM) : base (_typeName, _frameType, _p1M, _widthM, _heightM)
		{
			ArcHeightM = _arcHeightM;
		}


		public AnyFrameParameter_RectangleWidthArc(AnyFrameParameter_RectangleWidthArc _anyFrameParameter_RectangleWidthArc):base(_anyFrameParameter_RectangleWidthArc)
		{
			ArcHeightM = _anyFrameParameter_RectangleWidthArc.ArcHeightM;
		}

		/// <summary>
		/// Gets or sets the height of the arc m.
		/// </summary>
		/// <value>The height of the arc m.</value>
		[ JsonIgnore ]
		public double ArcHeightM {
			// The arc height is stored without clamping, unlike the edge lengths of the other
			// shapes.
			set {
				arcHeightM = value;
			}
			get {
				return arcHeightM;
			}
		}
		
	}

}
