/*
 * Static hub for the app. Init creates the AppModule singleton as App.Data and the
 * ScheduleManager, and starts SunHouseData's timed caching. It then builds the Robotlegs context
 * on the given root transform, maps Student and applies each feature config. Dispatch and the
 * listener methods fetch the IEventDispatcher from that context's injector, so they only work
 * after Init. The Show helpers open views through UIManager and hand content to them. AppConstant
 * and AppTips hold shared scene names, layer numbers, style values and display strings.
 */
using FairyGUI;
using Robotlegs.Bender.Extensions.EventManagement.API;
using Robotlegs.Bender.Framework.API;
using System;
using UnityEngine;

namespace Assets.Scripts.App.Core
{
    public class App
    {
        //当前app上下文环境
        public static IContext context;

        public static GameObject ShareSdk;

        public static void Init(Transform rootTransform)
        {
            // Must come before the next lines, because Data.SunHouseData reads through this
            // App.Data property.
            App.Data = AppModule.GetIns();

            App.Schedule = new Assets.Scripts.Utils.ScheduleManager();
            Data.SunHouseData.AutoCacheCur(30);

            //Robotlegs 上下文环境
            context = new Robotlegs.Bender.Framework.Impl.Context();
            // The Unity bundle is installed first so that the context view set next, and the
            // mappings after it, have its extensions available.
            context.Install<Robotlegs.Bender.Platforms.Unity.Bundles.UnitySingleContextBundle>();
            context.Configure(new Robotlegs.Bender.Platforms.Unity.Extensions.ContextViews.Impl.TransformContextView(rootTransform));

            // Every injection of Student gets the same instance.
            context.injector.Map<Student>().ToSingleton<Student>();

            //init
            context.Configure<Module.Home.HomeConfig>();
            // Each config is registered on the context before Initialize below, not on its own.
            context.Configure<House.Scripts.Net.NetConfig>();
            context.Configure<SunHouseConfig>();
            context.Configure<DesignConfig>();
            context.Configure<CameraConfig>();
            context.Configure<MoveAxisConfig>();
            context.Configure<SunHouseAttributeConfig>();
            context.Configure<SunHouseOpConfig>();
            context.Configure<CanvasConfig>();

            context.Initialize();
        }


        //定义全局数据
        public static AppModule Data { get; set; }

        //定时器
        public static Assets.Scripts.Utils.ScheduleManager Schedule { get; set; }



        //全局事件相关 注意在start里面监听，ondestory里面注销
        public static void Dispatch(Robotlegs.Bender.Extensions.EventManagement.API.IEvent evt)
        {
            // This method has no try/catch. An exception from the lookup, or from a listener,
            // reaches the caller.
            IInjector injector = context.injector;
            IEventDispatcher dispatcher = injector.GetInstance<IEventDispatcher>();
            dispatcher.Dispatch(evt);
        }

        public static void AddEventListener<T>(Enum type, Action<T> action)
        {
            // Failures are only logged with Debug.Log. The listener is then simply not added and
            // the caller is not told.
            try
            {
                IInjector injector = context.injector;
                IEventDispatcher dispatcher = injector.GetInstance<IEventDispatcher>();
                dispatcher.AddEventListener(type, action);
            }
            catch (Exception e)
            {
                Debug.Log("Dispatch warring " +e.Message);
            }
            finally
            {
            }
        }

        public static void RemoveEventListener<T>(Enum type, Action<T> action)
        {
            // Failures are handled the same way as in AddEventListener: logged, not rethrown.
            try
            {
                IInjector injector = context.injector;
                IEventDispatcher dispatcher = injector.GetInstance<IEventDispatcher>();
                dispatcher.RemoveEventListener(type, action);
            }
            catch (Exception e)
            {
                Debug.Log("Dispatch warring " + e.Message);
            }
            finally
            {
            }
        }

        public static void ShowMsg(string msg)
        {
            // ShowView re-shows an existing view or adds a new one, so repeated calls reuse one
            // MsgView.
            var v = UIManager<Assets.Scripts.App.Module.Tips.MsgView>.ShowView();
            v.Show(msg);
        }

        public static void ShowTips(string content)
        {
            var v = UIManager<Assets.Scripts.App.Module.Tips.TipsView>.ShowView();
            v.ShowTips(content);
        }

        public static void ShowWating(string content)
        {
            var v = UIManager<Assets.Scripts.App.Module.Tips.WattingView>.ShowView();
            v.Play(content);
        }

        public static void HideWating()
        {
            // Closes, and so disposes, the waiting view rather than hiding it. The next ShowWating
            // creates it again.
            UIManager<Assets.Scripts.App.Module.Tips.WattingView>.CloseView();
        }

        //弹窗口
        public static void ShowDilog(string content, Action onConfirm = null, Action OnCancel = null, string title = "提示",int index = 0)
        {
            var v = UIManager<Assets.Scripts.App.Module.Tips.DialogView>.ShowView();
            v.ShowDilog(content, onConfirm, OnCancel, title, index);
        }

        /// <summary>
        /// Unlike ShowDilog, both callbacks are required, and the view is returned so the caller
        /// can act on it later.
        /// </summary>
        public static BaseView ShowDilog2(string content, Action onConfirm, Action OnCancel, string title = "提示",int index = 0)
        {
            var v = UIManager<Assets.Scripts.App.Module.Tips.DialogView>.ShowView();
            v.ShowDilog2(content, onConfirm, OnCancel, title, index);
            return v;
        }

        public static void ShowException(string msg)
        {
            var v = UIManager<House.Scripts.App.Module.Tips.ExceptionView>.ShowView();
            v.ShowException(msg);
        }
    }

    class AppConstant
    {
        public static float LiangWidth = 0.1f;
        /// <summary>
        /// Evaluates to (0, 10000, 0).
        /// </summary>
        public static Vector3 DefaultV3 = Vector3.up * 10000;

        public class Scene
        {
            public static string EditorSunHouse = "EditorSunHouse";
            public static string TmpScene = "TmpScene";
            public static string HomeScene = "HomeScene";
            public static string DesignScene = "DesignScene";
            public static string LoadScene = "LoadScene";
            public static string SunRoomDesignScene = "SunRoomDesign";
        }

        /// <summary>
        /// Unity layers must be in the range 0 to 31 and match the project's layer settings.
        /// </summary>
        public class Layer {
            //unity 系统标签
            public static int Canvas = 9;

            //自定义标签
            public static int Plane = 10;
            public static int Vectrosity = 11;
            public static int Vertex = 12;
            public static int Wall = 13;
            public static int Ding = 14;
            public static int Liang = 15;
            public static int MLayer = 16;
            public static int Plants = 17;
            public static int Decoration = 18;//部品和背景物
            public static int UI3D = 19;
            public static int Environment = 20;
            /// <summary>
            /// Has the same number as Wall, 13, so a layer mask for one also matches the other.
            /// </summary>
            public static int CustomTexture = 13;
            public static int VText = 21;
        }

        public class Biaozhu {
            public static Color Color = Color.black;
            public static float Width = 1f;
        }
        public class Luomazhu{
            public static string X3 = "luomaozhu";
            public static string X1 = "x1luomazhu";
            public static string Aizoom = "Aizoom";
            /// <summary>
            /// Copies Aizoom's value when the type initializes. Assigning Aizoom later does not
            /// change Calsarel.
            /// </summary>
            public static string Calsarel = Aizoom;
        }
    }

    /// <summary>
    /// Static display strings. They are not readonly, so any code can overwrite them at runtime.
    /// </summary>
    public class AppTips {
        public static string OpeningCC = "加载中...";
        public static string NOWindow = "当前立面不包含窗户";
        public static string SelectShuqiang = "请选择依赖竖墙";
        public static string SelectQianQiang = "请选择前墙";
        public static string SelectHouQiang = "请选择后墙";
        public static string ShouldCloseFangxing = "请先闭合房型";
        public static string ShouldCreateDing = "请先生成顶面";
        public static string NotExists = "不存在";
        public static string TipReBuildDing = "当前已经存在坡顶，继续将重新生成";
        public static string PodingIllegalParameter = "坡顶参数非法，请更改参数";
        public static string Save = "正在保存";
        public static string RestartAppByChangePort = "端口已更改，请修改CC端口，并重启应用";
        public static string NotSupport = "当前形状暂不支持";

        public static string CanNotCreateLiangWithSamePoint = "无法用同一个点创建梁";

        public static string OutOfRange = "超出范围";



    }


}
