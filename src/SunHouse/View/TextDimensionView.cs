/*
 * Draws a text annotation that points at a vertex, a beam midpoint or a plane centre. Initialize
 * creates a TextInput at the bean's text position and two Vectrosity lines: a leader to the text
 * and a two-armed arrowhead near the target. UpdatePos recomputes the line points from the bean,
 * and UpdateText sizes the panel to the text. Clicks and edits in the input field are sent back
 * out as selection and update events.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using Assets.Scripts.App.Scene;
using Assets.Scripts.UI;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using System;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

namespace SunHouse.View
{

	public class TextDimensionView : BaseView, IDisposable
	{

		#region Field
		private bool isMoving;
		private bool isMovable;
		#endregion Field

		#region Property
		private TextDimensionBean bean;
		public TextDimensionBean Bean
		{
			get
			{
				return bean;
			}
			set
			{
				bean = value;
			}
		}
		private VectorLine associationLine;		
		public VectorLine AssociationLine
		{
			get
			{
				return associationLine;
			}
			set
			{
				associationLine = value;
			}
		}
        private VectorLine arrowLine;
        private TextInput textInput;
		public TextInput TextInput
		{
			get
			{
				return textInput;
			}
			set
			{
				textInput = value;
			}
		}
		#endregion Property

		#region Constructor & Destructor
		public TextDimensionView()
		{
		}

		#endregion Constructor & Destructor

		#region Method

		protected override GComponent GetUIInstance()
		{
			return null;
		}

		internal void UpdateView()
		{
			UpdatePos();
			UpdateText();
		}

		public void UpdateText()
		{
            // Height grows by 40 per character, so a 5-character text gives a panel height of 200.
            textInput.Panel.ui.height = bean.Text.Length * 40;
			textInput.Text = bean.Text;
		}

		public void SetLayer(int layer)
		{
			textInput.SetLayer(layer);
			// Only the text input takes the given layer; both lines are put on layer 0.
			associationLine.layer = 0;
			arrowLine.layer = 0;
		}

		public void SetParent(Transform parent)
		{
			textInput.transform.SetParent(parent);
			associationLine.rectTransform.parent = parent;
			arrowLine.rectTransform.parent = parent;
		}

		public void Draw3DAuto()
		{
			VectorLine.SetCamera3D(Camera.main);
			associationLine.Draw3DAuto();
			arrowLine.Draw3DAuto();
		}

		public void SetColor(Color color)
		{
			var start = Resources.Load<Texture2D>("Textures/_VectorTextures/ThinLine");
			associationLine.texture = start;
			arrowLine.texture = start;
			// The texture is set now, the shader is swapped to Solid Color one frame later, and
			// the colour is written two frames after that. This way the colour lands on the
			// material that already uses that shader.
			App.Schedule.ScheduleByFrameOnce(1, () =>
			{
				associationLine.material.shader = Shader.Find("Solid Color");
				arrowLine.material.shader = Shader.Find("Solid Color");
				App.Schedule.ScheduleByFrameOnce(2, () =>
				{
					associationLine.material.color = color;
					arrowLine.material.color = color;
				});
			});
		}

		//高亮选中
		public void HighlightView(bool b)
		{
			if (b)
				SetColor(Color.green);
			else
				SetColor(Color.red);
		}

		public void Dispose()
		{
			GameObject.DestroyObject(gameObject);
		}

		private void UpdatePos(){
			// The anchor comes from the first non-null reference, checked in the order vertex,
			// beam, plane; with none set, an error is logged and nothing is moved.
			Vector3 pointSecond;

			//计算第二个点
			if (bean.VertexBean != null)
			{
				var vertex = bean.VertexBean;
				{
					pointSecond = vertex.Point;
				}
			}
			else if (bean.LiangBean != null)
			{
				var liang = bean.LiangBean;
				pointSecond = (liang.Start.Point + liang.End.Point) / 2;
			}
			else if (bean.PlaneBean != null)
			{
				var plane = bean.PlaneBean;
				pointSecond = plane.GetCenterPoint();
			}
			else
			{
				Debug.LogError("object error,can not find position");
				return;
			}

			//计算第三个点(中心点)
			Vector3 pointThird = Vector3.Lerp(pointSecond, bean.TextPosition, 0.25f / Vector3.Distance(pointSecond, bean.TextPosition) / 2);

            //计算第四个点
            Vector3 pointLast = Vector3.Lerp(pointThird, bean.TextPosition, 0.2f / Vector3.Distance(pointThird, bean.TextPosition) / 2);

            //计算第四个点从中心点逆时针旋转25度
            Vector3 arrowDir = (Camera.main.transform.position - pointSecond).normalized;
            // pointThird sits 0.125 units from the anchor toward the text (t = 0.25 / distance /
            // 2, so at distance 2, t is 0.0625), and pointLast lies a further 0.1 units on.
            // Rotating pointLast by plus and minus 25 degrees about pointThird, around the
            // direction to the camera, gives the two arrow tips.
            Vector3 arrow1 = pointLast.PointRotateAround(pointThird, arrowDir, 25);
            //计算第五个点从中心点顺时针旋转25度
            Vector3 arrow2 = pointLast.PointRotateAround(pointThird, arrowDir, -25);

			associationLine.points3 = new List<Vector3>() { pointThird, bean.TextPosition };
            arrowLine.points3 = new List<Vector3>() { arrow1, pointThird, arrow2 };
			textInput.transform.position = (bean.TextPosition);
		}

		public void Initialize()
		{
			// The input and both lines must exist before UpdatePos and UpdateText run, because
			// those methods write into them.
			textInput = TextInput.Create();
			textInput.transform.localScale = new Vector3(-1, 1, 1);
			textInput.transform.position = bean.TextPosition;
			textInput.gameObject.AddComponent<LookAtCamera>();

			//根据相关点生成引用线
			associationLine = new VectorLine("AssociationLine", new List<Vector3>(), 3, LineType.Continuous, Joins.Weld);
			arrowLine = new VectorLine("ArrowLine", new List<Vector3>(), 3, LineType.Continuous, Joins.Weld);
			UpdatePos();
			UpdateText();
			SetColor(Color.red);
			SetLayer(12);
			Draw3DAuto();
			SetParent(transform);
			// Listeners are attached two frames later, so edits made before then neither resize
			// the panel nor update the bean.
			App.Schedule.ScheduleByFrameOnce(2, () =>
			{
				//监听文本输入框尺寸变化
				textInput.GetTextInput().inputTextField.onKeyDown.Add(() => {
                    textInput.Panel.ui.height = textInput.GetTextInput().inputTextField.text.Length * 40;
				});
				textInput.GetTextInput().onClick.Add(() =>
				{
					// Selection only happens while the OpTextDimension or OpSelect component on
					// the SunHouseOp object is active and enabled. It first clears every
					// selection, then selects this annotation's bean.
					if (UnityEngine.GameObject.Find("SunHouseOp").GetComponent<OpTextDimension>().isActiveAndEnabled || UnityEngine.GameObject.Find("SunHouseOp").GetComponent<OpSelect>().isActiveAndEnabled)
					{
						App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
						App.Dispatch(new SelectEvent(SelectEvent.Type.SelectTextDimension,bean));
					}
				});
				textInput.GetTextInput().onChanged.Add(() =>
				{
					var text = TextInput.Text;
					Bean.Text = text;
					App.Dispatch(new TextDimensionEvent(TextDimensionEvent.Type.Update, Bean));
				});
			});
		}

		#endregion Method
	}
}
