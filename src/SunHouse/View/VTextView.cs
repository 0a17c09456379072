/*
 * Builds and updates a 3D text mesh for a VTextBean. InitModel sets FlyingText's static options
 * and makes private copies of the face and edge materials named by the bean. It then creates the
 * text mesh through the scene's FontLoader and parents it to this view. UpdateTransform applies
 * scale, position and rotation and loads textures from URLs into the copied materials. Changing
 * the font, text or material destroys the mesh and builds it again.
 */
using Assets.Scripts.App.Module.Design;
using FairyGUI;
using SunHouse.Bean;
using System;
using UnityEngine;

namespace SunHouse.View
{

	public class VTextView : BaseView, IDisposable
	{

		#region Property
		public VTextBean Bean { get; set; }
		public GameObject MeshObject { get; private set; }

		private Material _faceMat;
		private Material _edgeMat;
		#endregion Property

		#region Constructor & Destructor
		#endregion Constructor & Destructor

		#region Method
		protected override GComponent GetUIInstance()
		{
			return null;
		}

		public void Dispose()
		{
			GameObject.DestroyObject(gameObject);
		}

		public void InitModel()
		{
			// These are static settings, so they also apply to any other text built through
			// FlyingText afterwards.
			FlyingText.useEdgeMaterial = true;
			FlyingText.anchor = TextAnchor.MiddleCenter;
			FlyingText.zAnchor = FlyingText3D.ZAnchor.Back;

			// 材质初始化
			if (Bean.FaceMaterial != null)
				_faceMat = UnityEngine.Object.Instantiate(Resources.Load<Material>("Materials/" + Bean.FaceMaterial));
			if (Bean.EdgeMaterial != null)
				_edgeMat = UnityEngine.Object.Instantiate(Resources.Load<Material>("Materials/" + Bean.EdgeMaterial));
			// 字体、文字内容、材质初始化
			var fontLoader = GameObject.Find("FlyingText").GetComponent<FontLoader>();
			MeshObject = fontLoader.CreateTextModel(Bean.FontIndex, Bean.Text, _faceMat, _edgeMat);
			MeshObject.transform.SetParent(transform);
			UpdateTransform();
		}

		public void UpdateTransform()
		{
			UpdateDepth();
			UpdateSize();
			UpdatePos();
			Rotate();
			// Textures arrive through a callback, so mainTexture and the name change only after
			// loading finishes, and only on this view's material copy.
			if (Bean.FaceUrl != null && Bean.FaceUrl.Length > 0)
			{
				ResouceUtil.Instance().LoadTextureByUrl(Bean.FaceUrl, PathManager.MatPath(), (Texture2D texture) =>
				{
					_faceMat.mainTexture = texture;
					_faceMat.name += texture.name;
				});
			}
			if (Bean.EdgeUrl != null && Bean.EdgeUrl.Length > 0)
			{
				ResouceUtil.Instance().LoadTextureByUrl(Bean.EdgeUrl, PathManager.MatPath(), (Texture2D texture) =>
				{
					_edgeMat.mainTexture = texture;
					_edgeMat.name += texture.name;
				});
			}
		}

		public void UpdatePos()
		{
			if (MeshObject != null)
				MeshObject.transform.position = Bean.Position;
		}

		public void Rotate()
		{
			if (MeshObject != null)
			{
				// The mesh's forward axis is first turned to point along minus PlaneInfo[1], then
				// the mesh is spun Bean.Angle degrees about PlaneInfo[1]. With PlaneInfo[1] equal
				// to up and an angle of 0, forward points straight down.
				var rot0 = Quaternion.FromToRotation(Vector3.forward, -Bean.PlaneInfo[1]);
				MeshObject.transform.rotation = Quaternion.AngleAxis(Bean.Angle, Bean.PlaneInfo[1]) * rot0;
			}
		}

		public void UpdateSize()
		{
			if (MeshObject != null)
				MeshObject.transform.localScale = new Vector3(Bean.Size, Bean.Size, Bean.Depth);
		}

		public void UpdateDepth()
		{
			if (MeshObject != null)
				MeshObject.transform.localScale = new Vector3(Bean.Size, Bean.Size, Bean.Depth);
		}

		public void UpdateFont()
		{
			if (MeshObject != null)
				GameObject.DestroyObject(MeshObject);
			InitModel();
			UpdateTransform();
		}

		public void UpdateText()
		{
			if (MeshObject != null)
				GameObject.DestroyObject(MeshObject);
			InitModel();
			UpdateTransform();
		}

		public void UpdateMaterial()
		{
			if (MeshObject != null)
				GameObject.DestroyObject(MeshObject);
			InitModel();
			UpdateTransform();
		}

		public void HighlightView(bool isHighlight) {
			if (MeshObject == null) {
				return;
			}
			// A collider is added on the first highlight and kept afterwards. ShowBound is added
			// when highlighting and destroyed when clearing, so repeated calls with the same flag
			// change nothing.
			if (MeshObject.GetComponent<BoxCollider>() == null) {
				MeshObject.AddComponent<BoxCollider>();
			}
			ShowBound sb = MeshObject.GetComponent<ShowBound>();
			if (sb == null) {
				if (isHighlight) {
					MeshObject.AddComponent<ShowBound>();
				}
			}
			else {
				if (!isHighlight) {
					GameObject.Destroy(sb);
				}
			}
		}
		#endregion Method
	}
}
