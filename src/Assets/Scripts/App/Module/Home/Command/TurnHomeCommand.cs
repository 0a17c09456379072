/*
 * Command for the turn-home event. It closes every open view, shows the home view, then loads the
 * home scene, in that order.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using Assets.Scripts.App.Module.Home.Event;
using Assets.Scripts.Utils;

namespace Assets.Scripts.App.Module.Home.Command
{
  class TurnHomeCommand :  BaseCommand
  {

    [Inject]
    public  Student _st;

    public override void Execute()
    {
      base.Execute();

      UIManager<BaseView>.CloseAll();
      UIManager<HomeView>.ShowView();

      SceneMgr.LoadScene(AppConstant.Scene.HomeScene);
    }
  }
}
