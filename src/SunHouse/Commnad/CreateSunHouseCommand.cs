/*
 * Builds the scene for a loaded sun house model: it switches to the 3D camera, creates the root
 * view object, shows a loading overlay and spreads the creation of the model's parts over later
 * frames. Each loader schedules event dispatches with ScheduleByFrameOnce. LoadByFrame calls the
 * loaders in a fixed order, and each one reads and advances a shared frame counter, so kinds of
 * parts come in that order and most items get a frame of their own. Every scheduled callback
 * updates the progress text through UpdateProcess, and one more callback at the final frame
 * removes the overlay.
 */
using System.Collections.Generic;
using Assets.House.Scripts.App.Module.SunHouse.Bean;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Scene;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Commnad
{
    /// <summary>
    /// 创建景观房
    /// </summary>
    public class CreateSunHouseCommand : BaseCommand
    {
        [Inject]
        public CreateSunHouseEvent CreateSunHouseEvent;

        /// <summary>
        /// Number of scheduled loader callbacks that have run so far; UpdateProcess raises it by
        /// one per call.
        /// </summary>
        private int processFrame;
        /// <summary>
        /// Final value of the frame counter, set at the end of LoadByFrame after every callback is
        /// scheduled; it is the denominator of the progress percentage.
        /// </summary>
        private int totalFrame;

        public override void Execute()
        {
            base.Execute();
            var scene = SingletonBehaviour<DesignScene>.instance;   
            scene.Activity3DCamera(true);
            // The root object gets a SunHouseView bound to the event's bean, and UpdateCenter runs
            // only after the bean is assigned.
            GameObject sunHouse = new GameObject("SunHouse");
            SunHouseView sunHouseView = sunHouse.AddComponent<SunHouseView>();
            sunHouseView.SunHouseBean = CreateSunHouseEvent.SunHouseBean;
            sunHouseView.UpdateCenter();
            // 根据配置设置光照
            QualitySettings.SetQualityLevel(App.Data.SettingData.EnableShadow ? 6 : 7);
            App.ShowWating("加载中");
            // The returned value is the last frame any loader used, so the overlay-removal
            // callback is scheduled no earlier than the last load callback.
            int delayFrame = LoadByFrame();
            // 延迟帧数移除加载遮罩
            App.Schedule.ScheduleByFrameOnce(delayFrame, () =>
            {
                App.HideWating();
                // 顶点默认隐藏
                App.Data.SettingData.VertexVisible = false;
            });
            // The move-axis event is dispatched at once, before any scheduled loader runs.
            dispatcher.Dispatch(new CreateMoveAxisEvent(CreateMoveAxisEvent.Type.CreateMoveAxis, new MoveAxisBean()));
        }

        // 分帧加载数据
        private int LoadByFrame()
        {
            // The counter starts at 1. LoadEnv, LoadDecoration and LoadSky schedule at the current
            // value and then increment; every other loader increments first. With 2 liangs, the
            // environment goes to frame 1, the counter becomes 2, and the liangs go to frames 3
            // and 4, leaving frame 2 with no callback.
            int frame = 1;
            LoadEnv(ref frame);
            LoadLiang(ref frame);
            LoadVertex(ref frame);
            LoadPlane(ref frame);
            LoadFlume(ref frame);
            LoadDecoration(ref frame);
            LoadXingCaiMat(ref frame);
            LoadCustomFlowPath(ref frame);
            LoadDimension(ref frame);
            LoadTextDimension(ref frame);
            LoadCustomTexture(ref frame);
            LoadVText(ref frame);
            LoadSky(ref frame);
            LoadStairs(ref frame);
            LoadDownpipe(ref frame);
            // Each callback adds exactly one to the counter, so there are totalFrame minus 1
            // callbacks; with 9 callbacks totalFrame is 10.
            totalFrame = frame;
            return frame;
        }

        private void LoadCustomTexture(ref int frame)
        {
            List<CustomTextureBean> beans = CreateSunHouseEvent.SunHouseBean.CustomTextureBeans;
            for (var i = 0; i < beans.Count; i++)
            {
                frame++;
                // The element is copied into a variable declared inside the loop so each closure
                // captures its own item; a closure over i would read the loop's final value when
                // it runs later.
                var bean = beans[i];
                App.Schedule.ScheduleByFrameOnce(frame, () =>
                {
                    UpdateProcess();
                    App.Dispatch(new CustomTextureEvent(CustomTextureEvent.Type.Create, bean));
                });
            }
        }

        private void LoadCustomFlowPath(ref int frame)
        {
            List<CustomFlowPathBean> beans = CreateSunHouseEvent.SunHouseBean.CustomFlowPathBeans;
            for (var i = 0; i < beans.Count; i++)
            {
                frame++;
                CustomFlowPathBean bean = beans[i];
                App.Schedule.ScheduleByFrameOnce(frame, () =>
                {
                    UpdateProcess();
                    App.Dispatch(new CreateCustomFlowPathEvent(
                        CreateCustomFlowPathEvent.Type.CreateCustomFlowPath,
                        bean));
                });
            }
        }

        /// <summary>
        /// 加载落水管
        /// </summary>
        /// <param name="frame"></param>
        private void LoadDownpipe(ref int frame)
        {
            // One downpipe is created per frame, after the stairs.
            for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.downpipeBeans.Count; i++)
            {
                ++frame;
                var downpipe = CreateSunHouseEvent.SunHouseBean.downpipeBeans[i];
                App.Schedule.ScheduleByFrameOnce(frame, () =>
                {
                    UpdateProcess();
                    dispatcher.Dispatch(new DownpipeEvent(DownpipeEvent.Type.Create, downpipe));
                });
            }
        }


        private void LoadXingCaiMat(ref int frame)
        {
            ++frame;
            App.Schedule.ScheduleByFrameOnce(frame, () =>
            {
                UpdateProcess();
                // Each stored texture URL is passed back through its matching setter, so the
                // setter's handling of a URL runs for the loaded values.
                var url = CreateSunHouseEvent.SunHouseBean.XingCaiTextureUrl;
                CreateSunHouseEvent.SunHouseBean.SetXingCaiTextureUrl(url);
                url = CreateSunHouseEvent.SunHouseBean.BoLiTextureUrl;
                CreateSunHouseEvent.SunHouseBean.SetBoLiTextureUrl(url);
                url = CreateSunHouseEvent.SunHouseBean.LiQingWaTextureUrl;
                CreateSunHouseEvent.SunHouseBean.SetLiQingWaTextureUrl(url);
                url = CreateSunHouseEvent.SunHouseBean.ZhuanQiangTextureUrl;
                CreateSunHouseEvent.SunHouseBean.SetZhuanQiangTextureUrl(url);
                url = CreateSunHouseEvent.SunHouseBean.DaLiShiTextureUrl;
                CreateSunHouseEvent.SunHouseBean.SetDaLiShiTextureUrl(url);
                url = CreateSunHouseEvent.SunHouseBean.QiQiangTextureUrl;
                CreateSunHouseEvent.SunHouseBean.SetQiQiangTextureUrl(url);
                url = CreateSunHouseEvent.SunHouseBean.FloorTextureUrl;
                CreateSunHouseEvent.SunHouseBean.SetFloorTextureUrl(url);
                var fonts = App.Data.MatData.FontList;
                // The first font is passed to Change with 0 only when the font list is not empty.
                if (fonts.Count > 0)
                {
                    fonts[0].Change(0);

                }
            });
        }

        private void LoadLiang(ref int frame)
        {
            // Liangs are queued before vertices and planes, one per frame.
            for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.SunHouseLiangBeans.Count; i++)
            {
                ++frame;
                SunHouseLiangBean liang = CreateSunHouseEvent.SunHouseBean.SunHouseLiangBeans[i];
                App.Schedule.ScheduleByFrameOnce(frame,
                    () =>
                    {
                        UpdateProcess();
                        dispatcher.Dispatch(new CreateLiangEvent(CreateLiangEvent.Type.CreateLiang,
                            liang));
                    });
            }
        }

        private void LoadVertex(ref int frame)
        {
            ++frame;
            App.Schedule.ScheduleByFrameOnce(frame, () =>
            {
                UpdateProcess();
                // All vertices are dispatched together in this single callback, not one per frame.
                for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.SunHouseVertexBeans.Count; i++)
                {
                    SunHouseVertexBean vertex = CreateSunHouseEvent.SunHouseBean.SunHouseVertexBeans[i];
                    dispatcher.Dispatch(new CreateVertexEvent(CreateVertexEvent.Type.CreateVertex, vertex));
                }
            });
        }

        private void LoadPlane(ref int frame)
        {
            for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.SunHousePlaneBeans.Count; i++)
            {
                ++frame;
                SunHousePlaneBean plane = CreateSunHouseEvent.SunHouseBean.SunHousePlaneBeans[i];
                App.Schedule.ScheduleByFrameOnce(frame,
                    () =>
                    {
                        UpdateProcess();
                        dispatcher.Dispatch(new CreatePlaneEvent(CreatePlaneEvent.Type.CreatePlane,
                            plane));
                    });
            }
        }

        private void LoadWall(ref int frame)
        {
            for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.wallBeans.Count; i++)
            {
                ++frame;
                WallBean wall = CreateSunHouseEvent.SunHouseBean.wallBeans[i];
                App.Schedule.ScheduleByFrameOnce(frame,
                    () =>
                    {
                        UpdateProcess();
                        dispatcher.Dispatch(new WallEvent(WallEvent.Type.Create,
                            wall));
                    });
            }
        }

        private void LoadFlume(ref int frame)
        {
            for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.flumeBeans.Count; i++)
            {
                ++frame;
                FlumeBean flume = CreateSunHouseEvent.SunHouseBean.flumeBeans[i];
                App.Schedule.ScheduleByFrameOnce(frame,
                    () =>
                    {
                        UpdateProcess();
                        dispatcher.Dispatch(new FlumeEvent(FlumeEvent.Type.Create,
                            flume));
                    });
            }
        }

        private void LoadDecoration(ref int frame)
        {
            // Scheduled at the current counter before incrementing, so this callback shares a
            // frame with the last flume, or with the last plane or the vertex step if the earlier
            // lists are empty; all decorations are then dispatched together.
            App.Schedule.ScheduleByFrameOnce(frame, () =>
            {
                UpdateProcess();
                for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.decorationBeans.Count; i++)
                {
                    DecorationBean dbean = CreateSunHouseEvent.SunHouseBean.decorationBeans[i];
                    dispatcher.Dispatch(new DecorationEvent(DecorationEvent.Type.Create,
                        dbean));
                }
            });
            ++frame;
        }

        private void LoadEnv(ref int frame)
        {
            // Runs at frame 1, the starting value of the counter.
            App.Schedule.ScheduleByFrameOnce(frame, () =>
            {
                UpdateProcess();
                var bean = CreateSunHouseEvent.SunHouseBean.EnvironmentBean;
                dispatcher.Dispatch(new EnvironmentEvent(EnvironmentEvent.Type.Create, bean));
            });
            ++frame;
        }

        private void LoadSky(ref int frame)
        {
            // Every loader just before this one increments before scheduling, so the sky shares a
            // frame with the last item scheduled ahead of it.
            App.Schedule.ScheduleByFrameOnce(frame, () =>
            {
                UpdateProcess();
                var bean = CreateSunHouseEvent.SunHouseBean.SkyBean;
                // A missing SkyBean is replaced by a new default one, so a sky create event is
                // always dispatched.
                if (bean == null)
                {
                    bean = new SkyBean();
                }
                dispatcher.Dispatch(new SkyEvent(SkyEvent.Type.CreateSky, bean));
            });
            ++frame;
        }

        private void LoadStairs(ref int frame)
        {
            // One stair per frame, each closure holding its own stair.
            for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.stairsBeans.Count; i++)
            {
                ++frame;
                StairsBean stair = CreateSunHouseEvent.SunHouseBean.stairsBeans[i];
                App.Schedule.ScheduleByFrameOnce(frame, () =>
                {
                    UpdateProcess();
                    dispatcher.Dispatch(new StairsEvent(StairsEvent.Type.Create, stair));
                });
            }
        }

        private void LoadDimension(ref int frame)
        {
            for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.dimensionBeans.Count; i++)
            {
                ++frame;
                LengthDimensionBean dimension = CreateSunHouseEvent.SunHouseBean.dimensionBeans[i];
                App.Schedule.ScheduleByFrameOnce(frame, () =>
                {
                    UpdateProcess();
                    dispatcher.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.Create,
                        dimension));
                });
            }
        }

        private void LoadTextDimension(ref int frame)
        {
            for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.textDimensionBeans.Count; i++)
            {
                ++frame;
                TextDimensionBean tdimension = CreateSunHouseEvent.SunHouseBean.textDimensionBeans[i];
                App.Schedule.ScheduleByFrameOnce(frame, () =>
                {
                    UpdateProcess();
                    dispatcher.Dispatch(new TextDimensionEvent(TextDimensionEvent.Type.Create,
                        tdimension));
                });
            }
        }


        /// <summary>
        /// 加载文字模型
        /// </summary>
        /// <param name="frame"></param>
        private void LoadVText(ref int frame)
        {
            for (int i = 0; i < CreateSunHouseEvent.SunHouseBean.VTextBeans.Count; i++)
            {
                ++frame;
                VTextBean vtextBean = CreateSunHouseEvent.SunHouseBean.VTextBeans[i];
                App.Schedule.ScheduleByFrameOnce(frame, () =>
                {
                    UpdateProcess();
                    dispatcher.Dispatch(new VTextEvent(VTextEvent.Type.Create, vtextBean));
                });
            }
        }

        private void UpdateProcess()
        {
            // Rises by one per scheduled loader callback.
            processFrame++;
            // With processFrame 3 and totalFrame 8, the ratio is 0.375, which truncates to 37
            // percent; with totalFrame 10, the last of the 9 callbacks shows 90.
            float process = processFrame / (float)totalFrame;
            var value = (int)(process * 100);
            // The cap keeps the displayed value at no more than 100.
            if (value > 100)
            {
                value = 100;
            }

            string msg = $"加载中{value}%";
            App.ShowWating(msg);
        }
    }
}
