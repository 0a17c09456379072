// Stand-in for FairyGUI's Transition (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>Called when a transition has played.</summary>
    public delegate void PlayCompleteCallback();

    /// <summary>
    /// A component's named animation. Nothing is animated here: playing ends at once, calling the
    /// completion callback.
    /// </summary>
    public class Transition
    {
        internal Transition(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }

        public void Play()
        {
            Play(null);
        }

        public void Play(PlayCompleteCallback onComplete)
        {
            if (onComplete != null)
                onComplete();
        }

        public void Stop()
        {
            Stop(true, false);
        }

        /// <summary>Stops it; playing has always ended already, so there is nothing to finish.</summary>
        public void Stop(bool setToComplete, bool processCallback)
        {
        }
    }
}
