/*
 * Shows one decoration as a model built from a DecorationBean's ID, position, rotation and scale
 * coefficient, kept under this view's transform, with helpers that copy later bean changes onto
 * the model's position, rotation and scale. ShowDirecBtns places four world-space arrow buttons
 * around the model, one beyond each side of its mesh bounds. Clicking one of them adds
 * cloneInfo.Num copies of the bean in that direction inside a single undo transaction and then
 * removes all arrow buttons. Most model-touching methods return early while no model exists, but
 * ShowDirecBtns and GetArrowBtnsTransferMatrix need CreateModel to have run.
 */
using FairyGUI;
using SunHouse.Bean;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SunHouse.View
{
    class DecorationView : BaseView, IDisposable
    {
        private DecorationBean bean;
        private GameObject model;
        /// <summary>
        /// Arrow button objects from ShowDirecBtns; the list is emptied by ClearArwBtns, by the
        /// next ShowDirecBtns call, or by a click on any button.
        /// </summary>
        List<GameObject> arrowBtns = new List<GameObject>();
        public DecorationBean Bean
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

        public GameObject Model
        {
            get
            {
                return model;
            }

            set
            {
                model = value;
            }
        }

        public void Dispose()
        {
            UnityEngine.Object.DestroyObject(gameObject);
        }

        protected override GComponent GetUIInstance()
        {
            return null;
        }

        public void CreateModel()
        {
            // Replaces any existing model, so repeated calls leave one model under this view.
            if (model != null)
            {
                UnityEngine.Object.Destroy(model);
            }
            model = Assets.House.Scripts.Utils.DecorationModel.DecorationModelFactory.Create(bean.ID, bean.Position, bean.Rotation, bean.ScaleCoefficient);
            model.transform.parent = transform;
            model.layer = Assets.Scripts.App.Core.AppConstant.Layer.Decoration;
            // The BoxCollider is added to the root model object only.
            model.AddComponent<BoxCollider>();
        }

        public void UpdateModelPos()
        {
            if (model == null)
            {
                return;
            }
            // Only the position is copied here; rotation and scale are applied by UpdateRotation
            // and Scale.
            model.transform.position = bean.Position;
        }

        public void ShowBound(bool isShow)
        {
            if (model == null)
            {
                return;
            }
            // Each branch checks for an existing ShowBound component first, so repeated calls
            // never stack components and removing an absent one does nothing.
            if (isShow)
            {
                if (model.GetComponent<ShowBound>() != null)
                {
                    return;
                }
                model.AddComponent<ShowBound>();
            }
            else
            {
                if (model.GetComponent<ShowBound>() == null)
                {
                    return;
                }
                UnityEngine.Object.Destroy(model.GetComponent<ShowBound>());
            }
        }

        public void ClearArwBtns()
        {
            if (arrowBtns.Count > 0)
            {
                for (int i = 0; i < arrowBtns.Count; i++)
                {
                    UnityEngine.Object.Destroy(arrowBtns[i]);
                }
                arrowBtns.Clear();
            }
        }
        public void Scale()
        {
            if (model == null)
            {
                return;
            }
            // Uniform scale: a coefficient of 2 gives a localScale of (2, 2, 2).
            model.transform.localScale = bean.ScaleCoefficient * Vector3.one;
        }

        public void UpdateRotation()
        {
            if (model == null)
            {
                return;
            }
            model.transform.rotation = bean.Rotation;
        }

        public void ShowDirecBtns(CloneInfo cloneInfo)
        {
            // Previous buttons are cleared first, so each call leaves one fresh set of four.
            for (int i = 0; i < arrowBtns.Count; i++)
            {
                UnityEngine.Object.Destroy(arrowBtns[i]);
            }
            arrowBtns.Clear();
            for (int i = 0; i < 4; i++)
            {
                // Copies the loop variable so each click closure keeps its own direction index
                // instead of the shared final value.
                int index = i;
                var matrix = GetArrowBtnsTransferMatrix(i);

                GameObject btn = new GameObject("ArrowButton");

                btn.layer = 12;

                btn.transform.position = Vector3.zero;
                btn.transform.rotation = Quaternion.identity;
                arrowBtns.Add(btn);
                UIPanel panel = btn.AddComponent<UIPanel>();
                panel.packageName = "Design";
                panel.componentName = "ArrowButton";
                ///和3D场景一起渲染
                panel.container.renderMode = RenderMode.WorldSpace;
                panel.container.renderCamera = GameObject.Find("3DCamera").GetComponent("Camera") as Camera; ;
                panel.container.fairyBatching = true;
                panel.CreateUI();
                // Starting from the origin with identity rotation, the button's final position and
                // rotation come from the matrix alone.
                btn.transform.position = matrix.MultiplyPoint(btn.transform.position);
                btn.transform.localScale = Vector3.one * 0.01f;
                btn.transform.rotation = matrix.rotation;
                btn.transform.parent = model.transform;
                // Click handlers are attached two scheduled frames after creation and use the
                // panel.ui object that CreateUI built.
                Assets.Scripts.App.Core.App.Schedule.ScheduleByFrameOnce(2, () =>
                 {
                     panel.ui.onClick.Add(() =>
                     {
                         // Mesh bounds are in local mesh space, so their sizes are multiplied by
                         // the scale coefficient, while directions come from the model's current
                         // axes.
                         var boundBox = model.GetComponent<MeshFilter>().mesh.bounds;

                         List<DecorationBean> decorationBeans = new List<DecorationBean>();
                         float distance = 0;
                         Vector3 dir = Vector3.zero;
                         // Indices 0 and 1 step along the model's forward and back by its Z
                         // extent; 2 and 3 step along its right and left by its X extent.
                         switch (index)
                         {
                             case 0:
                                 dir = model.transform.forward.normalized;
                                 distance = boundBox.size.z * bean.ScaleCoefficient;
                                 break;
                             case 1:
                                 dir = -model.transform.forward.normalized;
                                 distance = boundBox.size.z * bean.ScaleCoefficient;
                                 break;
                             case 2:
                                 dir = model.transform.right.normalized;
                                 distance = boundBox.size.x * bean.ScaleCoefficient;
                                 break;
                             case 3:
                                 dir = -model.transform.right.normalized;
                                 distance = boundBox.size.x * bean.ScaleCoefficient;
                                 break;
                             default:
                                 break;
                         }
                         // Copy n sits at (distance + Jianju) × (n + 1) along dir; with a Z size
                         // of 1, a coefficient of 2, Jianju 0.5, index 0 and Num 3, the copies
                         // land 2.5, 5 and 7.5 units forward.
                         for (int n = 0; n < cloneInfo.Num; n++)
                         {
                             decorationBeans.Add(new DecorationBean(bean.ID, model.transform.position + (distance + cloneInfo.Jianju) * dir * (n + 1), bean.Rotation, bean.ScaleCoefficient));
                         }
                         // The using block wraps every AddDecoration call of this batch in one
                         // UndoTransaction.
                         using (new UndoMethods.UndoTransaction("撤销批量复制"))
                         {
                             decorationBeans.ForEach((DecorationBean d) => {
                                 SunHouseBean.Cur().AddDecoration(d);
                             });
                         }
                         decorationBeans.Clear();
                     });

                     // Registered after the copy handler, this one destroys every arrow button
                     // once a click has been handled.
                     panel.ui.onClick.Add(() =>
                      {
                          for (int k = 0; k < arrowBtns.Count; k++)
                          {
                              UnityEngine.Object.Destroy(arrowBtns[k]);
                          }
                          arrowBtns.Clear();
                      });

                 });
            }
        }

        /// <summary>
        /// Builds the frame for button i. Its origin lies half the mesh extent plus 0.1 beyond
        /// bean.Position along the chosen side, and its right axis points outward; for i = 0 and a
        /// Z size of 2, the offset is forward × 1.1. Any other i leaves the offset at zero, which
        /// makes the right and forward axes zero as well.
        /// </summary>
        public Matrix4x4 GetArrowBtnsTransferMatrix(int i)
        {
            Vector3 offPos = Vector3.zero;
            var boundBox = model.GetComponent<MeshFilter>().mesh.bounds;
            switch (i)
            {
                case 0:
                    offPos = model.transform.forward * (boundBox.size.z / 2 + 0.1f);
                    break;
                case 1:
                    offPos = -model.transform.forward * (boundBox.size.z / 2 + 0.1f);
                    break;
                case 2:
                    offPos = model.transform.right * (boundBox.size.x / 2 + 0.1f);
                    break;
                case 3:
                    offPos = -model.transform.right * (boundBox.size.x / 2 + 0.1f);
                    break;
                default:
                    break;
            }
            Vector3 rightDir = offPos.normalized;
            Vector3 upDir = Vector3.up;
            // Forward is Cross(up, offPos) taken with the unnormalized offset, so its length grows
            // with the offset.
            Vector3 forwardDir = Vector3.Cross(upDir, offPos);
            return TransferMatrixUtils.GetTransferMatrixFromDefault(new List<Vector3>
                {
                    rightDir,forwardDir,upDir
                }, offPos + bean.Position);
        }
    }
}
