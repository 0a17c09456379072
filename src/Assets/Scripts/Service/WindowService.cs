/*
 * Implements IWindowService with an empty constructor and an UpdateWindow that does nothing.
 */
using Assets.Scripts.Interface;

namespace Assets.Scripts.Service
{
    public class WindowService : IWindowService
    {
        public WindowService()
        {
        }

        public void UpdateWindow()
        {
        }
    }
}
